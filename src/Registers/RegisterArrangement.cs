/*
 * Describes one register's layout: its value type, start address, element count and byte size. The
 * constructor derives the byte size from LengthMap and the element count. Address stays settable
 * inside the assembly so the register tables can assign it after construction.
 */
using System;
using System.Collections.Generic;

namespace NTFMaster.Registers
{
    public class RegisterArrangement
    {
        public readonly Type type;
        public ushort address { get; internal set; }
        public readonly ushort byteLength;
        public readonly ushort arrayLength;


        public RegisterArrangement(Type type, ushort address = 0, ushort arrayLength = 1)
        {
            this.type = type;
            this.address = address;
            this.arrayLength = arrayLength;

            if (!LengthMap.TryGetValue(type, out ushort length))
            {
                throw new ArgumentException("Not registed type :" + type);
            }
            try
            {
                // A ushort times a ushort is computed as int, so the checked cast throws above
                // 65535; for example, a float[] of 16384 elements gives 65536.
                byteLength = checked((ushort)(length * arrayLength));
            }
            catch (OverflowException e)
            {
                throw new OverflowException("array length of register is overflow : " + length + " * " + arrayLength, e);
            }
        }

        /// <summary>
        /// Bytes per element, with array types keyed to their element size; char counts as 1 byte,
        /// and any type not listed is rejected.
        /// </summary>
        internal static readonly Dictionary<Type, ushort> LengthMap = new Dictionary<Type, ushort>()
        {
            {typeof(float[]), sizeof(float)},
            {typeof(int[]),sizeof(int)},
            {typeof(uint[]),sizeof(uint)},
            {typeof(ushort[]),sizeof(ushort)},
            {typeof(short[]),sizeof(short)},
            {typeof(byte[]),sizeof(byte)},
            {typeof(char[]),1},

            {typeof(float),sizeof(float)},
            {typeof(int),sizeof(int)},
            {typeof(uint),sizeof(uint)},
            {typeof(ushort),sizeof(ushort)},
            {typeof(short),sizeof(short)},
            {typeof(byte),sizeof(byte)},
            {typeof(char),1},
        };

    }
}
