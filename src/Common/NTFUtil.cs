/*
 * Byte helpers for frames. They split a ushort into its high and low bytes, and unpack bit fields
 * or 16-bit fields that start at an offset in a received buffer.
 */
using System;

namespace NTFMaster.Common
{
    public static class NTFUtil
    {
        /// <summary>
        /// Example: 0x1234 gives 0x12 here and 0x34 from GetLo.
        /// </summary>
        public static byte GetHi(ushort b)
        {
            return (byte)(b >> 8);
        }

        public static byte GetLo(ushort b)
        {
            return (byte)(b & 0xff);
        }

        /// <summary>
        /// A bool encodes as 0xFF 0x00 when true and 0x00 0x00 when false, because GetLo always
        /// returns 0x00.
        /// </summary>
        public static byte GetHi(bool b)
        {
            return (byte)(b == true ? 0xff : 0x00);
        }

        public static byte GetLo(bool b)
        {
            return 0x00;
        }

        public static bool[] DecodeBits(byte[] res, ushort startIndex, ushort dataCount)
        {
            // end is one past the last data byte: startIndex plus dataCount/8, rounded up. For
            // example, startIndex 3 and dataCount 10 give end 5, so bytes 3 and 4 are read.
            int end = (startIndex + (dataCount / 8));
            if (dataCount % 8 != 0)
            {
                end++;
            }

            // Two bytes must remain after the data, so the example above needs res.Length of at
            // least 7. A dataCount of 0 returns an empty array.
            if (end + 2 > res.Length)
            {
                throw new ArgumentException("dataCount is too big. " +
                                                            "dataCount=" + dataCount +
                                                            ", res.Length=" + res.Length +
                                                            ". startIndex=" + startIndex);
            }

            bool[] data = new bool[dataCount];
            int dcnt = 0;
            for (int i = startIndex; i < end; i++)
            {
                int dat = res[i];
                // Bits are taken least significant first, so res[3] = 0x05 yields true, false,
                // true. The break ends only the inner loop, and it can fire only on the final
                // byte.
                for (int j = 0; j < 8; j++)
                {
                    if ((dat & 0x01) == 0)
                    {
                        data[dcnt] = false;
                    }
                    else
                    {
                        data[dcnt] = true;
                    }

                    dcnt++;
                    dat = dat >> 1;

                    if (dcnt >= dataCount)
                    {
                        break;
                    }
                }
            }
            return data;
        }

        public static ushort[] DecodeUshorts(byte[] res, ushort startIndex, ushort dataCount)
        {
            // Two bytes must follow the data. For example, startIndex 3 with dataCount 2 needs
            // res.Length of at least 9.
            if (startIndex + (dataCount * 2) + 2 > res.Length)
            {
                throw new ArgumentException("dataCount is too big. " +
                                                            "dataCount=" + dataCount +
                                                            ", res.Length=" + res.Length +
                                                            ". startIndex=" + startIndex);
            }

            ushort[] data = new ushort[dataCount];
            for (int i = 0; i < dataCount; i++)
            {
                // The high byte comes first: 0x01 then 0x02 gives 258.
                int tem = res[startIndex + (i * 2)];
                tem = tem << 8;
                tem += res[startIndex + (i * 2) + 1];
                data[i] = (ushort)tem;
            }

            return data;
        }

        /// <summary>
        /// ToUshort(0x34, 0x12) returns 0x1234. When highByte is omitted, the result equals
        /// lowByte.
        /// </summary>
        public static ushort ToUshort(byte lowByte, byte highByte = 0)
        {
            return (ushort)((highByte << 8) + lowByte);
        }

    }
}
