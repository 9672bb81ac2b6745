/*
 * Lays out a block of log registers keyed by NTFLogRegisterName and creates Register objects at
 * the computed addresses. The static constructor fills one type and element count per member and
 * then runs AssignAddress, which packs the entries contiguously and totals ByteLength. Instances
 * are lists with one new register per enum member in index order, and the name indexer depends on
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NTFMaster.Registers
{
    internal class NTFLogRegisters : List<Register>
    {
        /// <summary>
        /// One entry per enum member, indexed by the member's numeric value; the array length comes
        /// from the number of enum names.
        /// </summary>
        private static readonly RegisterArrangement[] baseInfoMap =
            new RegisterArrangement[Enum.GetNames(typeof(NTFLogRegisterName)).Length];

        public static ushort ByteLength { get; private set; }

        /// <summary>
        /// Each member needs a call here before AssignAddress runs, or its null slot makes
        /// AssignAddress throw. The sizes sum to 68 bytes: two 2-byte ushorts, one 4-byte int and
        /// fifteen 4-byte floats.
        /// </summary>
        static NTFLogRegisters()
        {
            SetRegister<ushort>(NTFLogRegisterName.DUMMY_0);
            SetRegister<int>(NTFLogRegisterName.CULC_SAMPLE_NO);
            SetRegister<float>(NTFLogRegisterName.FLW_NOW);
            SetRegister<float>(NTFLogRegisterName.FLW_DRUG_CNG_AGO);
            SetRegister<float>(NTFLogRegisterName.TAU1);
            SetRegister<float>(NTFLogRegisterName.TAU2);
            SetRegister<float>(NTFLogRegisterName.A1);
            SetRegister<float>(NTFLogRegisterName.A2);
            SetRegister<float>(NTFLogRegisterName.B1);
            SetRegister<float>(NTFLogRegisterName.B2);
            SetRegister<float>(NTFLogRegisterName.C1);
            SetRegister<float>(NTFLogRegisterName.C2);
            SetRegister<float>(NTFLogRegisterName.AMP1);
            SetRegister<float>(NTFLogRegisterName.AMP2);
            SetRegister<float>(NTFLogRegisterName.Q1);
            SetRegister<float>(NTFLogRegisterName.Q2);
            SetRegister<float>(NTFLogRegisterName.Q_AVE);
            SetRegister<ushort>(NTFLogRegisterName.DUMMY_1);

            AssignAddress();
        }

        /// <summary>
        /// With length 0 the arrangement keeps the default arrayLength of 1; the 0 address is
        /// replaced in AssignAddress.
        /// </summary>
        private static void SetRegister<T>(NTFLogRegisterName name, ushort length = 0)
        {
            RegisterArrangement arrangement;
            if (length == 0)
            {
                arrangement = new RegisterArrangement(typeof(T), 0);
            }
            else
            {
                arrangement = new RegisterArrangement(typeof(T), 0, length );
            }

            baseInfoMap[(int)name] = arrangement;
        }

        private static void AssignAddress()
        {
            int count = baseInfoMap.Count();
            ushort address = 0;
            // Each entry starts where the previous one ends, in index order, not call order: a
            // 2-byte entry at 0 puts the next at 2. The ushort sum wraps past 65535 unless
            // checked.
            for (int i = 0; i < count; i++)
            {
                baseInfoMap[i].address = address;
                address += baseInfoMap[i].byteLength;
            }
            ByteLength = address;
        }

        public static IReadOnlyList<RegisterArrangement> GetBaseInfoMap()
        {
            // A new array, but the RegisterArrangement objects inside are the same ones the layout
            // holds.
            return baseInfoMap.ToArray();
        }

        public static Register GenerateRegister(NTFLogRegisterName name)
        {
            var temp = baseInfoMap[(int)name];
            return new Register(temp.type, temp.address, temp.arrayLength);
        }

        public static Register GenerateRegisterByIndex(int registerIndex)
        {

            var temp = baseInfoMap[registerIndex];
            return new Register(temp.type, temp.address, temp.arrayLength);
        }

        public static Register[] GenerateRegisters(NTFLogRegisterName startRegisterName, int count)
        {
            Register[] result = new Register[count];

            for (int i = 0; i < count; i++)
            {
                // Reads count consecutive entries from the start member's value; running past the
                // last member throws IndexOutOfRangeException.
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
            return new Register(baseInfoMap.First(x => x.address == address));
        }


        public NTFLogRegisters() : base(Enum.GetNames(typeof(NTFLogRegisterName)).Length)
        {
            // Capacity equals the enum name count given to base here, so the whole layout is
            // copied in, one register per member.
            AddRange(GenerateRegistersByIndex(0, Capacity));
        }

        public int GetRegisterLength()
        {
            return this.Count();
        }

        public Register GetRegisterByAddress(ushort address)
        {
            // Throws InvalidOperationException when no register starts exactly at the address.
            return this.First(x => x.address == address);
        }

        public ushort GetIndex(Register register)
        {
            // A missing register yields -1, which becomes 65535 after the cast.
            return (ushort)this.IndexOf(register);
        }


        public new Register this[NTFLogRegisterName name]
        {
            get => base[(int)name];
            // The list entry is not replaced; the existing register receives value's byte values.
            set => base[(int)name].SetByteValues(value.byteValues, 0);
        }
    }
}
