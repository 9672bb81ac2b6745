/*
 * Builds the layout of one register area from typed SetRegister calls, one per FRomRegisterName,
 * then lays the entries end to end to give each a byte address. The static constructor must fill
 * every slot before AssignAddress runs. The Generate methods turn entries into Registers, and an
 * instance is a List with one Register per name, read and written through the enum indexer.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace NTFMaster.Registers
{
    public class FRomRegisters : List<Register>
    {
        /// <summary>
        /// Holds one layout entry per FRomRegisterName, indexed by enum value. It is written only
        /// inside the static constructor.
        /// </summary>
        static private readonly RegisterArrangement[] baseInfoMap;
        static public ushort ByteLength { get; private set; }

        #region コンストラクタ
        static FRomRegisters()
        {            
            // Has one slot per enum name, and each slot is filled by the SetRegister call for that
            // name. Adding an enum member therefore needs a matching call below.
            baseInfoMap = new RegisterArrangement[Enum.GetNames(typeof(FRomRegisterName)).Length];
            
            // Entries are stored by enum value, not by call order, so addresses follow the enum.
            // Reordering these calls changes nothing, and a name set twice keeps its last layout.
            SetRegister<char[]>(FRomRegisterName.SERIAL_NO,                    width: 12);
            SetRegister<char[]>(FRomRegisterName.CUST_ID,                      width: 12);
            SetRegister<char[]>(FRomRegisterName.PROD_ID,                      width: 11);
            SetRegister<byte>(  FRomRegisterName.FLW_OUT_MOV_AVE);
            SetRegister<float>( FRomRegisterName.FLW_OUT_4_20MA_SPAN);
            SetRegister<float>( FRomRegisterName.FLW_OUT_4_20MA_OFFSET);
            SetRegister<float>( FRomRegisterName.FLW_RATING);
            SetRegister<float>( FRomRegisterName.FLW_OUT_CUTOFF);
            SetRegister<float>( FRomRegisterName.FLW_IN_CUTOFF);
            SetRegister<float>( FRomRegisterName.FLW_LOW_LIMIT);
            SetRegister<float>( FRomRegisterName.FLW_IN_RCVQT_SPAN1);
            SetRegister<float>( FRomRegisterName.FLW_IN_RCVQT_OFS1);
            SetRegister<float>( FRomRegisterName.MOTOR_MOVE_SPAN);
            SetRegister<float>( FRomRegisterName.MOTOR_MOVE_OFS);
            SetRegister<float>( FRomRegisterName.FLW_CNG_CONTROL);
            SetRegister<float>( FRomRegisterName.VALV_FLW_TO_VALVE_FAST);
            SetRegister<float>( FRomRegisterName.Z_MO_AMOUNT_THRESHOLD);
            SetRegister<float>( FRomRegisterName.CNG_VALV_MOVE_CONF_LOW);
            SetRegister<float>( FRomRegisterName.AVE_CNG_CONF);
            SetRegister<int>(   FRomRegisterName.Z_MO_DELAY_1);
            SetRegister<int>(   FRomRegisterName.Z_MO_DELAY_2);
            SetRegister<int>(   FRomRegisterName.Z_MO_DELAY_3);
            SetRegister<int>(   FRomRegisterName.Z_MO_AMOUNT_MOVE);
            // A width makes a multi-element register of the array type. A call without a width
            // gets one element.
            SetRegister<float[]>(FRomRegisterName.VALV_FLW_TO_VALVE,           width: 3);
            SetRegister<float>( FRomRegisterName.VALV_FLW_TO_VALVE_10INSIDE);
            SetRegister<float>( FRomRegisterName.VALV_FLW_TO_VALVE_10OVER);
            SetRegister<int>(   FRomRegisterName.VALV_FULL_POSI);
            SetRegister<int>(   FRomRegisterName.VALV_CNTR_UPPER);
            SetRegister<int>(   FRomRegisterName.VALV_WAIT_POSI);
            SetRegister<int>(   FRomRegisterName.VALV_LOWEST_POSI);
            SetRegister<int>(   FRomRegisterName.VALV_LOWEST_MOVE_POSI);
            SetRegister<char[]>(FRomRegisterName.NTF_SENSOR_TYPE,              width: 7);
            SetRegister<byte>(  FRomRegisterName.NTF_PULSE_POL);
            SetRegister<float>( FRomRegisterName.NTF_HEATER_VOLT);
            SetRegister<float>( FRomRegisterName.NTF_HEATER_mSEC);
            SetRegister<float>( FRomRegisterName.NTF_DISCONNECT_LV_MAX);
            SetRegister<float>( FRomRegisterName.NTF_DISCONNECT_LV_MIN);
            SetRegister<float[]>(FRomRegisterName.NTF_Q1_CIRCA,                width: 5);
            SetRegister<float[]>(FRomRegisterName.NTF_Q2_CIRCA,                width: 5);
            SetRegister<float>( FRomRegisterName.NTF_AMP1_MAX);
            SetRegister<float>( FRomRegisterName.NTF_AMP1_MIN);
            SetRegister<float>( FRomRegisterName.NTF_AMP2_MAX);
            SetRegister<float>( FRomRegisterName.NTF_AMP2_MIN);
            SetRegister<float>( FRomRegisterName.NTF_C1_MAX);
            SetRegister<float>( FRomRegisterName.NTF_C1_MIN);
            SetRegister<float>( FRomRegisterName.NTF_C1_MIN_2);
            SetRegister<float>( FRomRegisterName.NTF_C2_MIN_2);
            SetRegister<float>( FRomRegisterName.NTF_C2_MAX);
            SetRegister<float>( FRomRegisterName.NTF_C2_MIN);
            SetRegister<float>( FRomRegisterName.NTF_DSP_TH);
            SetRegister<float[]>(FRomRegisterName.NTF_DRUG_CONV,                width:5);
            SetRegister<byte>(  FRomRegisterName.NTF_RAMP_UP_ZERO);
            SetRegister<byte>(  FRomRegisterName.NTF_RAMP_DOWN_ZERO);
            SetRegister<byte>(  FRomRegisterName.ALM_WAIT_TIME);
            SetRegister<byte>(  FRomRegisterName.ALM_WAIT_RNG);
            SetRegister<float>( FRomRegisterName.NTF_CORRECTION_SPAN);
            SetRegister<float>( FRomRegisterName.NTF_CORRECTION_OFS);
            SetRegister<float[]>(FRomRegisterName.VALV_FtoP,                     width: 5);
            SetRegister<float[]>(FRomRegisterName.VALV_RESPONSE_MOVE_CONF,       width: 6);
            SetRegister<float[]>(FRomRegisterName.VALV_STEPUP_MOVE_CONF,         width: 6);
            SetRegister<float[]>(FRomRegisterName.VALV_STEPDOWN_MOVE_CONF,       width: 6);
            SetRegister<float>( FRomRegisterName.VALV_RESPONSE_MOVE_CONF_FARST_OST);
            SetRegister<float>( FRomRegisterName.VALV_STEPUP_MOVE_CONF_FARST_OST);
            SetRegister<float>( FRomRegisterName.VALV_STEPDOWN_MOVE_CONF_FARST_OST);
            SetRegister<float>( FRomRegisterName.VALV_RESPONSE_MOVE_CONF_FARST_SPAN);
            SetRegister<float>( FRomRegisterName.VALV_STEPUP_MOVE_CONF_FARST_SPAN);
            SetRegister<float>( FRomRegisterName.VALV_STEPDOWN_MOVE_CONF_FARST_SPAN);
            SetRegister<float>( FRomRegisterName.VALV_RESPONSE_MOVE_CONF_LOW_OST);
            SetRegister<float>( FRomRegisterName.VALV_STEPUP_MOVE_CONF_LOW_OST);
            SetRegister<float>( FRomRegisterName.VALV_STEPDOWN_MOVE_CONF_LOW_OST);
            SetRegister<float>( FRomRegisterName.VALV_RESPONSE_MOVE_CONF_LOW_SPAN);
            SetRegister<float>( FRomRegisterName.VALV_STEPUP_MOVE_CONF_LOW_SPAN);
            SetRegister<float>( FRomRegisterName.VALV_STEPDOWN_MOVE_CONF_LOW_SPAN);
            SetRegister<int>(   FRomRegisterName.VALV_RESPONSE_WAIT);
            SetRegister<int>(   FRomRegisterName.VALV_STEPUP_WAIT);
            SetRegister<int>(   FRomRegisterName.VALV_STEPDOWN_WAIT);
            SetRegister<int>(   FRomRegisterName.VALV_RESPONSE_WAIT_FARST);
            SetRegister<int>(   FRomRegisterName.VALV_STEPUP_WAIT_FARST);
            SetRegister<int>(   FRomRegisterName.VALV_STEPDOWN_WAIT_FARST);
            SetRegister<int>(   FRomRegisterName.VALV_RESPONSE_WAIT_LOW);
            SetRegister<int>(   FRomRegisterName.VALV_STEPUP_WAIT_LOW);
            SetRegister<int>(   FRomRegisterName.VALV_STEPDOWN_WAIT_LOW);
            SetRegister<float>( FRomRegisterName.VALV_RESPONSE_STABA_IN_CONF);
            SetRegister<float>( FRomRegisterName.VALV_STEPUP_STABA_IN_CONF);
            SetRegister<float>( FRomRegisterName.VALV_STEPDOWN_STABA_IN_CONF);
            SetRegister<float>( FRomRegisterName.VALV_RESPONSE_STABA_IN_CONF_LOW);
            SetRegister<float>( FRomRegisterName.VALV_STEPUP_STABA_IN_CONF_LOW);
            SetRegister<float>( FRomRegisterName.VALV_STEPDOWN_STABA_IN_CONF_LOW);
            SetRegister<int>(   FRomRegisterName.VALV_STABA_WAIT);
            SetRegister<float>( FRomRegisterName.VALV_STABA_OUT_CONF);
            SetRegister<int>(   FRomRegisterName.VALV_STABB_WAIT);
            SetRegister<float>( FRomRegisterName.VALV_STABB_OUT_CONF);
            SetRegister<float>( FRomRegisterName.VALV_STABB_IN_CONF_MAX);
            SetRegister<float>( FRomRegisterName.VALV_STABB_IN_CONF_MIN);
            SetRegister<int>(   FRomRegisterName.VALV_STABB_IN_COUNT);
            SetRegister<float>( FRomRegisterName.VALV_STABB_MOTOR_STOP_CONF);
            SetRegister<float[]>(FRomRegisterName.VALV_RESPONSE_OVER_MOVE_CONF,  width: 6);
            SetRegister<float[]>(FRomRegisterName.VALV_STEPUP_OVER_MOVE_CONF,    width: 6);
            SetRegister<float[]>(FRomRegisterName.VALV_STEPDOWN_OVER_MOVE_CONF,  width: 6);
            SetRegister<float>(FRomRegisterName.dummy_from);

			// Runs after all slots are set, because it walks every slot in index order.
			AssignAddress();
        }

        /// <summary>
        /// 型とアレイ長での定型のレジスタ型を設定する
        /// </summary>
        static private void SetRegister<T>(FRomRegisterName name, ushort width = 0)
        {
            RegisterArrangement tmpBaseInfo;

            // Width 0, the default, gives arrayLength 1, the same as width 1.
            if (width == 0)
            {
                tmpBaseInfo = new RegisterArrangement(type: typeof(T), arrayLength: 1);

            }
            else
            {
                tmpBaseInfo = new RegisterArrangement(type: typeof(T), arrayLength: width);
            }
            baseInfoMap[(int)name] = tmpBaseInfo;
        }

        /// <summary>
        /// 先頭から順にアドレスを設定する。
        /// </summary>
        static private void AssignAddress()
        {
            int count = baseInfoMap.Count();
            ushort tmpAddress = 0x0;

			for (int i = 0; i < count; i++)
			{
                // Each address is the running sum of byteLength in enum order, since the
                // SetRegister calls set no address. For example, if the first two entries span 12
                // bytes each, the third starts at 24.
                baseInfoMap[i].address = tmpAddress;
                // The ushort total wraps modulo 65536 without raising an error.
                tmpAddress += baseInfoMap[i].byteLength;
            }

            // The size of the whole area in bytes, which is also one past the last register's
            // address.
            ByteLength = tmpAddress;
        }
        #endregion

        #region 静的メソッド
        static public IReadOnlyList<RegisterArrangement> GetBaseInfoMap()
        {
            // A fresh array on each call, which NTFConstants casts back to RegisterArrangement[].
            return baseInfoMap.ToArray();
        }

        static public Register GenerateRegister(FRomRegisterName name)
        {
            // The enum value is the slot that SetRegister filled for that name.
            RegisterArrangement tmpBaseInfo = baseInfoMap[(int)name];
            // Makes a new arrangement and a zero-filled buffer on each call, so registers made
            // here share nothing with the list members.
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }

        static public Register GenerateRegisterByIndex(int registerIndex)
        {
            // An index outside the table throws IndexOutOfRangeException.
            RegisterArrangement tmpBaseInfo = baseInfoMap[registerIndex];
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }

        static public Register[] GenerateRegisters(FRomRegisterName startRegisterName, int count)
        {
            // Builds count registers from consecutive slots. Start 3 with count 2 gives slots 3
            // and 4, count 0 gives an empty array, and running past the end throws
            // IndexOutOfRangeException.
            Register[] result = new Register[count];
            for (int i = 0; i < count; i++)
            {
                RegisterArrangement tmpBaseInfo = baseInfoMap[(int)startRegisterName + i];
                result[i] = new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
            }

            return result;
        }

        /// <summary>
        /// Used by the constructor with start 0 over the full capacity.
        /// </summary>
        static public Register[] GenerateRegistersByIndex(int startRegisterIndex, int count)
        {
            Register[] result = new Register[count];
            for (int i = 0; i < count; i++)
            {
                RegisterArrangement tmpBaseInfo = baseInfoMap[startRegisterIndex + i];
                result[i] = new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
            }

            return result;
        }

        static public Register GenerateRegisterByAddress(ushort address)
        {
            // Only start addresses match. When none matches, First throws
            // InvalidOperationException.
            RegisterArrangement tmpBaseInfo = baseInfoMap.First(x => x.address == address);
            // Unlike the other Generate methods, this passes the table entry itself to the
            // Register constructor instead of a new arrangement built from its fields.
            return new Register(tmpBaseInfo);
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// コンストラクタ。全レジスタ分を生成する
        /// </summary>
		public FRomRegisters() : base(capacity: Enum.GetNames(typeof(FRomRegisterName)).Length)
		{
			// Capacity equals the enum name count given to base, so the list receives one new
			// Register per name, with position i matching enum value i.
			AddRange(GenerateRegistersByIndex(0, Capacity));
        }

        /// <summary>
        /// レジスタの長さを取得。(Fromの数)
        /// </summary>
        public int GetRegisterLength()
        {
            return this.Count();
        }

        /// <summary>
        /// 指定したアドレスのレジスタを取得
        /// </summary>
        public Register GetRegisterByAddress(ushort address)
        {
            // Returns the live list member whose start address equals the argument. Throws
            // InvalidOperationException when no register starts there.
            return this.First(x => x.address == address);
        }

        /// <summary>
        /// 指定したRegisterの属性名を取得
        /// </summary>
        public ushort GetIndex(Register register)
        {
            // Returns the list position. Register keeps reference equality, so only the same
            // instance matches, and a miss gives -1, cast to 65535.
            return (ushort)this.IndexOf(register);
        }

        /// <summary>
        /// NTFRomValueを値渡しバージョン
        /// </summary>
        public Register this[FRomRegisterName name]
        {
            get
            {
                // Returns the stored instance, so writes through it persist in the list.
                return this[(int)name];
            }

            set
            {
                // Copies bytes into the stored register instead of replacing it. Extra source
                // bytes are dropped, a shorter source leaves the tail as it was, and the source's
                // type and address are not checked.
                this[(int)name].SetByteValues(value.byteValues);
            }
        }
        #endregion

    }
}
