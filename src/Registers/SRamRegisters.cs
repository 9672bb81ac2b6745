/*
 * Defines the byte layout of SRAM registers keyed by SRamRegisterName and produces Register
 * objects placed at it. The static constructor records a type and element count for every member.
 * AssignAddress then packs the entries end to end to set each start address and the total
 * ByteLength. The Generate methods build fresh registers from layout entries. An instance is a
 * list of one register per member in enum order, which the name indexer relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NTFMaster.Registers
{
    public class SRamRegisters : List<Register>
    {
        /// <summary>
        /// Slot i belongs to the enum member whose value is i; the array is sized from the number
        /// of enum names.
        /// </summary>
        private static readonly RegisterArrangement[] baseInfoMap =
            new RegisterArrangement[Enum.GetNames(typeof(SRamRegisterName)).Length];

        public static ushort ByteLength { get; private set; }

        /// <summary>
        /// Every member needs a call before AssignAddress, since a null slot makes it throw during
        /// type initialization. A scalar type given a length still multiplies: ADC1_SAMPLE as
        /// ushort with 6 has arrayLength 6 and takes 12 bytes. The whole table sums to 162 bytes.
        /// </summary>
        static SRamRegisters()
        {
            SetRegister<byte[]>(SRamRegisterName.VER_ROM, 4);
            SetRegister<byte>(SRamRegisterName.OP_MODE);
            SetRegister<byte>(SRamRegisterName.FLW_CNTR_MODE);
            SetRegister<byte>(SRamRegisterName.TARGET_IN_MODE);
            SetRegister<byte>(SRamRegisterName.NTF_HEATER_ON_MODE);
            SetRegister<byte>(SRamRegisterName.NTF_LOG);
            SetRegister<byte>(SRamRegisterName.dummy);
            SetRegister<byte>(SRamRegisterName.PID);
            SetRegister<byte>(SRamRegisterName.PID_OUT);
            SetRegister<float>(SRamRegisterName.MO_APERTURE);
            SetRegister<int>(SRamRegisterName.MO_PLS_NOW);
            SetRegister<int>(SRamRegisterName.MO_PLS_TARGET);
            SetRegister<float>(SRamRegisterName.FLW_TARGET_AD);
            SetRegister<float>(SRamRegisterName.FLW_TARGET_UART);
            SetRegister<float>(SRamRegisterName.FLW_TARGET);
            SetRegister<float>(SRamRegisterName.FLW_NOW);
            SetRegister<float>(SRamRegisterName.FLW_NOW_MAVE);
            SetRegister<float>(SRamRegisterName.FLW_OUT);
            SetRegister<float>(SRamRegisterName.NTF_TAU1);
            SetRegister<float>(SRamRegisterName.NTF_TAU2);
            SetRegister<float>(SRamRegisterName.NTF_Q1);
            SetRegister<float>(SRamRegisterName.NTF_Q2);
            SetRegister<byte>(SRamRegisterName.NTF_DIS_FLG);
            SetRegister<byte>(SRamRegisterName.ALM_FLW_CNTR);
            SetRegister<byte>(SRamRegisterName.ALM_MO_CNTR);
            SetRegister<byte>(SRamRegisterName.LOG_OUT);
            SetRegister<ushort>(SRamRegisterName.ADC1_SAMPLE, 6);
            SetRegister<ushort>(SRamRegisterName.ADJ_DAC_IN);
            SetRegister<byte[]>(SRamRegisterName.dummy2, 2);
            SetRegister<float>(SRamRegisterName.FLW_NOW_MAVE2);
            SetRegister<float>(SRamRegisterName.FLW_TARGET2);
            SetRegister<byte>(SRamRegisterName.OP_MODE2);
            SetRegister<byte>(SRamRegisterName.FLW_CNTR_MODE2);
            SetRegister<byte>(SRamRegisterName.TARGET_IN_MODE2);
            SetRegister<byte>(SRamRegisterName.PID2);
            SetRegister<float>(SRamRegisterName.MO_APERTURE2);
            SetRegister<byte>(SRamRegisterName.NTF_DIS_FLG2);
            SetRegister<byte>(SRamRegisterName.ALM_FLW_CNTR2);
            SetRegister<byte>(SRamRegisterName.ALM_MO_CNTR2);
            SetRegister<byte>(SRamRegisterName.ALM_WAIT_TIME2);
            SetRegister<char[]>(SRamRegisterName.SERIAL_NO2, 12);
            SetRegister<float>(SRamRegisterName.NTF_CORRECTION_SPAN2);
            SetRegister<float>(SRamRegisterName.NTF_CORRECTION_OFS2);
            SetRegister<int>(SRamRegisterName.MO_INIT_PLS_WIDTH);
            SetRegister<int>(SRamRegisterName.MO_INIT_PLS_ROT);
            SetRegister<float>(SRamRegisterName.FLW_NOW2);
            SetRegister<int>(SRamRegisterName.MO_PLS_NOW2);
            SetRegister<int>(SRamRegisterName.FROM_BYTE);
            SetRegister<float>(SRamRegisterName.PS_NOW);
            SetRegister<byte>(SRamRegisterName.DTF_STATE);
            SetRegister<byte>(SRamRegisterName.DTF_MODEL_ERROR);
            SetRegister<byte>(SRamRegisterName.DTF_DP_CONNECTION_ERROR);
            SetRegister<byte>(SRamRegisterName.DTF_E2PROM_ERROR);
            SetRegister<byte>(SRamRegisterName.DTF_E2PROM_ILLEGAL);
            SetRegister<byte>(SRamRegisterName.DTF_CALIBRATE_FAILURE);
            SetRegister<byte>(SRamRegisterName.DTF_CALIBRATE_RETRY_ERROR);
            SetRegister<byte>(SRamRegisterName.DTF_PASSING_WATER);
            SetRegister<byte>(SRamRegisterName.DUMMY_BYTE_1);
            SetRegister<byte>(SRamRegisterName.NTY_Y_COUNTER);
            SetRegister<float>(SRamRegisterName.TEST_DUMMY);

            AssignAddress();
        }

        /// <summary>
        /// A length of 0 uses the default arrayLength of 1; AssignAddress replaces the 0 address.
        /// </summary>
        private static void SetRegister<T>(SRamRegisterName name, ushort length = 0)
        {
            RegisterArrangement arrangement;
            if (length == 0)
            {
                arrangement = new RegisterArrangement(typeof(T), 0);
            }
            else
            {
                arrangement = new RegisterArrangement(typeof(T), 0, length);
            }

            baseInfoMap[(int)name] = arrangement;
        }

        private static void AssignAddress()
        {

            // Walks the entries in index order, which is enum value rather than call order,
            // packing them with no gaps: VER_ROM's 4 bytes at 0 would put the next entry at 4. The
            // ushort running sum wraps past 65535 unless checked.
            int count = baseInfoMap.Count();
            ushort address = 0;
            for (int i = 0; i < count; i++)
            {
                baseInfoMap[i].address = address;
                address += baseInfoMap[i].byteLength;
            }
            ByteLength = address;
        }

        public static IReadOnlyList<RegisterArrangement> GetBaseInfoMap()
        {
            // Returns the static array itself with no copy, so every caller sees the same entries
            // the layout uses.
            return baseInfoMap;
        }

        public static Register GenerateRegister(SRamRegisterName name)
        {
            var temp = baseInfoMap[(int)name];
            return new Register(temp.type, temp.address, temp.arrayLength);
        }

        public static Register GenerateRegisterByIndex(int registerIndex)
        {

            // A negative index or one past the last member throws IndexOutOfRangeException.
            var temp = baseInfoMap[registerIndex];
            return new Register(temp.type, temp.address, temp.arrayLength);
        }

        public static Register[] GenerateRegisters(SRamRegisterName startRegisterName, int count)
        {
            Register[] result = new Register[count];

            for (int i = 0; i < count; i++)
            {
                // Entries from the start member's value to that value plus count minus 1; a range
                // past the end throws IndexOutOfRangeException.
                var temp = baseInfoMap[(int)startRegisterName + i];

                result[i] = new Register(temp.type, temp.address, temp.arrayLength);
            }
            return result;
        }

        public static Register[] GenerateRegistersByIndex(int startRegisterIndex, int count)
        {
            Register[] result = new Register[count];

            for (int i = 0; i < count; i++)
            {
                // Same as the name-based version but starting from a raw index; a negative count
                // fails when the array is created.
                var temp = baseInfoMap[startRegisterIndex + i];

                result[i] = new Register(temp.type, temp.address, temp.arrayLength);
            }
            return result;
        }

        public static Register GenerateRegisterByAddress(ushort address)
        {
            // Matches start addresses only; any other address makes First throw
            // InvalidOperationException.
            return new Register(baseInfoMap.First(x => x.address == address));
        }


        public SRamRegisters() : base(Enum.GetNames(typeof(SRamRegisterName)).Length)
        {
            // Capacity is still the enum name count passed to base, so this adds one register per
            // member at a list index equal to its enum value.
            AddRange(GenerateRegistersByIndex(0, Capacity));
        }

        public int GetRegisterLength()
        {
            // Counts registers, not bytes; the byte total is ByteLength.
            return this.Count;
        }

        public Register GetRegisterByAddress(ushort address)
        {
            // Searches this instance's registers, so it finds the live object rather than a new
            // one.
            return this.First(x => x.address == address);
        }

        public ushort GetIndex(Register register)
        {
            // An absent register gives -1 from IndexOf, which the cast turns into 65535.
            return (ushort)this.IndexOf(register);
        }


        public new Register this[SRamRegisterName name]
        {
            get => base[(int)name];
            // Writes value's byte values into the stored register rather than swapping in value,
            // so existing references keep seeing updates.
            set => base[(int)name].SetByteValues(value.byteValues, 0);
        }
    }
}
