/*
 * Builds the fixed byte layout of registers keyed by DispoRegisterName and creates Register
 * objects from it. The static constructor records each register's type and element count.
 * AssignAddress then packs the entries end to end to fix each start address and the total
 * ByteLength. An instance is a list holding one fresh register per enum member in index order,
 * which the name indexer relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NTFMaster.Registers
{
    public class DispoRegisters : List<Register>
    {
        /// <summary>
        /// Indexed by enum value and sized from the count of enum names, so the static constructor
        /// must fill every slot.
        /// </summary>
        private static readonly RegisterArrangement[] baseInfoMap =
            new RegisterArrangement[Enum.GetNames(typeof(DispoRegisterName)).Length];

        public static ushort ByteLength { get; private set; }

        /// <summary>
        /// A slot left unfilled stays null and AssignAddress then throws, which fails type
        /// initialization. The sizes set here sum to 116 bytes; for example, a float array of 5
        /// takes 20 and the 12-character serial takes 12.
        /// </summary>
        static DispoRegisters()
        {
            SetRegister<float>(DispoRegisterName.FLW_RATING);
            SetRegister<float>(DispoRegisterName.FLW_OUT_CUTOFF);
            SetRegister<float>(DispoRegisterName.NTF_HEATER_VOLT);
            SetRegister<float>(DispoRegisterName.NTF_HEATER_mSEC);
            SetRegister<float[]>(DispoRegisterName.NTF_Q1_CIRCA, 5);
            SetRegister<float[]>(DispoRegisterName.NTF_Q2_CIRCA, 5);
            SetRegister<float>(DispoRegisterName.NTF_AMP1_MAX);
            SetRegister<float>(DispoRegisterName.NTF_AMP1_MIN);
            SetRegister<float>(DispoRegisterName.NTF_AMP2_MAX);
            SetRegister<float>(DispoRegisterName.NTF_AMP2_MIN);

            SetRegister<byte>(DispoRegisterName.FLW_OUT_MOV_AVE);
            SetRegister<byte>(DispoRegisterName.NTF_RAMP_UP_ZERO);
            SetRegister<byte>(DispoRegisterName.NTF_RAMP_DOWN_ZERO);
            SetRegister<byte>(DispoRegisterName.DUMMY_BYTE_1);

            SetRegister<int>(DispoRegisterName.MODEL_CODE);

            SetRegister<float>(DispoRegisterName.TAU1_C1);
            SetRegister<float>(DispoRegisterName.TAU2_C1);

            SetRegister<float>(DispoRegisterName.DPOT_SENS1_SPAN);
            SetRegister<float>(DispoRegisterName.DPOT_SENS2_SPAN);
            SetRegister<float>(DispoRegisterName.DPOT_SENS1_OFFSET);
            SetRegister<float>(DispoRegisterName.DPOT_SENS2_OFFSET);

            SetRegister<char[]>(DispoRegisterName.SERIAL_SENS, 12);

            AssignAddress();
        }

        /// <summary>
        /// A length of 0 picks the constructor whose arrayLength defaults to 1, and AssignAddress
        /// later overwrites the 0 address.
        /// </summary>
        private static void SetRegister<T>(DispoRegisterName name, ushort length = 0)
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
           
            int count = baseInfoMap.Count();
            ushort address = 0;
            // Addresses follow array index (the enum value), not the order of the calls above,
            // with no padding: an entry at 0 of 4 bytes puts the next at 4. The ushort total wraps
            // past 65535 unless arithmetic is checked.
            for (int i = 0; i < count; i++)
            {
                baseInfoMap[i].address = address;
                address += baseInfoMap[i].byteLength;
            }
            ByteLength = address;
        }

        public static IReadOnlyList<RegisterArrangement> GetBaseInfoMap()
        {
            // Copies the array but shares the RegisterArrangement objects, so their addresses are
            // the same ones the layout uses.
            return baseInfoMap.ToArray();
        }

        public static Register GenerateRegister(DispoRegisterName name)
        {
            var temp = baseInfoMap[(int)name];
            return new Register(temp.type, temp.address, temp.arrayLength);
        }

        public static Register GenerateRegisterByIndex(int registerIndex)
        {

            var temp = baseInfoMap[registerIndex];
            return new Register(temp.type, temp.address, temp.arrayLength);
        }

        public static Register[] GenerateRegisters(DispoRegisterName startRegisterName, int count)
        {
            Register[] result = new Register[count];

            for (int i = 0; i < count; i++)
            {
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
                var temp = baseInfoMap[startRegisterIndex + i];

                result[i] = new Register(temp.type, temp.address, temp.arrayLength);
            }
            return result;
        }

        public static Register GenerateRegisterByAddress(ushort address)
        {
            // Only start addresses match; an address inside a register or past the end makes First
            // throw InvalidOperationException.
            return new Register(baseInfoMap.First(x => x.address == address));
        }


        public DispoRegisters() : base(Enum.GetNames(typeof(DispoRegisterName)).Length)
        {
            // Capacity still equals the enum name count passed to base, so this adds one register
            // per member at a list index equal to its enum value.
            AddRange(GenerateRegistersByIndex(0, Capacity));
        }

        public int GetRegisterLength()
        {
            return this.Count();
        }

        public Register GetRegisterByAddress(ushort address)
        {
            return this.First(x => x.address == address);
        }

        public ushort GetIndex(Register register)
        {
            // IndexOf gives -1 when the register is absent, which the cast turns into 65535.
            return (ushort)this.IndexOf(register);
        }


        public new Register this[DispoRegisterName name]
        {
            get => base[(int)name];
            // Keeps the stored Register object and writes value's byte values into it instead of
            // replacing the list entry, so references already held stay current.
            set => base[(int)name].SetByteValues(value.byteValues, 0);
        }
    }
}
