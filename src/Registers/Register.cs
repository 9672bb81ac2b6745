/*
 * Holds one register's raw bytes along with its layout, and converts between those bytes and typed
 * values. Writes go through SetValue or Parse, which encode each element with BitConverter and
 * place it at its element offset via SetByteValues. Reads go through GetValue, GetValues and
 * ToString, which slice the buffer back into elements. The buffer length is fixed from the
 * layout's byteLength, and every write is cut to fit it.
 */
using System;
using System.Linq;

namespace NTFMaster.Registers
{
    /// <summary>
    /// NTFのレジスタを表すクラス。
    /// </summary>
    public class Register
    {
        private RegisterArrangement registerBaseInfo;
        #region 基本プロパティ
        public Type type { get { return registerBaseInfo.type; } }
		public ushort address { get { return registerBaseInfo.address; } }
		public ushort byteLength { get { return registerBaseInfo.byteLength; } }
		public ushort arrayLength { get { return registerBaseInfo.arrayLength; } }
		/// <summary>
		/// The length stays byteLength: only Parse replaces the array, and it allocates the same
		/// size.
		/// </summary>
		public byte[] byteValues { get; private set; }
		#endregion

		#region コンストラクタ
		public Register(Type type, ushort address, ushort arrayLength = 1)
		{
            registerBaseInfo = new RegisterArrangement(type, address, arrayLength);
			// The buffer size is fixed by the arrangement.
			byteValues = new byte[byteLength];
		}

        /// <summary>
        /// Uses the given arrangement as is and sizes the buffer from it.
        /// </summary>
        public Register(RegisterArrangement registerArrangement)
        {
            registerBaseInfo = registerArrangement;
            byteValues = new byte[byteLength];
        }
        #endregion

        #region 公開メソッド：主に操作系
        public void SetByteValues(byte[] values, int dstOffset = 0)
		{
			// Copies no more than fits after dstOffset. With byteLength 4, six source bytes at
			// offset 0 copy four, and four bytes at offset 2 copy two, into positions 2 and 3.
			// Surplus bytes are dropped without error, and a dstOffset at or past the end copies
			// nothing.
			int copyLength = Math.Min(values.Length, byteLength - dstOffset);//dstOffset指定の場合、値が変わる

			try
			{
                for (int i = 0; i < copyLength; i++)
				{
					byteValues[i + dstOffset] = values[i];
				}
			}
			catch (ArgumentOutOfRangeException ex)
			{
				throw new ArgumentOutOfRangeException(message: "values size is too large ", innerException: ex);
			}
		}

        /// <summary>
        /// Encodes a value, or each element of an array value, with BitConverter in the machine's
        /// byte order, and writes element i at LengthMap[typeof(T)] * i. The size is looked up by T
        /// itself, so LengthMap needs array types as keys too. T is not checked against the
        /// register's type, and elements past the buffer are dropped.
        /// </summary>
        public void SetValue<T>(T value)
        {
            Array tmpDataArray;

			if (IsArray<T>())
			{
                tmpDataArray = value as Array;
			}
            else{
                // A scalar is wrapped in a one-element array so both cases share the loop below.
                tmpDataArray = new T[1];
                tmpDataArray.SetValue(value, 0);
            }

			
			for (int i = 0; i < tmpDataArray.Length; i++)
			{
                object tmpData = tmpDataArray.GetValue(i);
				// Pre-sized to the element width. The byte and char branch fills only index 0 and
				// leaves the rest zero.
				byte[] tmpByteValues = new byte[RegisterArrangement.LengthMap[typeof(T)]];

				if (typeof(T) == typeof(float) || typeof(T) == typeof(float[]))
				{
					tmpByteValues = BitConverter.GetBytes((float)tmpData);
				}
                else if (typeof(T) == typeof(int) || typeof(T) == typeof(int[]))
				{
					tmpByteValues = BitConverter.GetBytes((int)tmpData);
				}
                else if (typeof(T) == typeof(uint) || typeof(T) == typeof(uint[]))
				{
					tmpByteValues = BitConverter.GetBytes((uint)tmpData);
				}
                else if (typeof(T) == typeof(short) || typeof(T) == typeof(short[]))
				{
					tmpByteValues = BitConverter.GetBytes((short)tmpData);
				}
                else if (typeof(T) == typeof(ushort) || typeof(T) == typeof(ushort[]))
				{
					tmpByteValues = BitConverter.GetBytes((ushort)tmpData);
				}
                else if (typeof(T) == typeof(byte) || typeof(T) == typeof(byte[]) || typeof(T) == typeof(char) || typeof(T) == typeof(char[]))
				{
					// Convert.ToByte throws OverflowException for a char above 255.
					tmpByteValues[0] = Convert.ToByte(tmpData);
				}
				SetByteValues(tmpByteValues, dstOffset: RegisterArrangement.LengthMap[typeof(T)] * i);
			}
		
        }

        /// <summary>
        /// Chooses the element type from the register's own type. Casts to integer types drop the
        /// fraction, so 2.7 becomes 2 for an int register. A type that matches no branch writes
        /// nothing.
        /// </summary>
        public void SetValue(double[] values)
        {
            if (type == typeof(float) || type == typeof(float[]))
            {
                SetValue(values.Select(x => (float)x).ToArray());
            }
            else if (type == typeof(int) || type == typeof(int[]))
            {
                SetValue(values.Select(x => (int)x).ToArray());
            }
            else if (type == typeof(uint) || type == typeof(uint[]))
            {
                SetValue(values.Select(x => (uint)x).ToArray());
            }
            else if (type == typeof(short) || type == typeof(short[]))
            {
                SetValue(values.Select(x => (short)x).ToArray());
            }
            else if (type == typeof(ushort) || type == typeof(ushort[]))
            {
                SetValue(values.Select(x => (ushort)x).ToArray());
            }
            else if (type == typeof(byte) || type == typeof(byte[]) || type == typeof(char) || type == typeof(char[]))
            {
                // Char registers also take bytes, so a char[] register receives one byte per
                // character code.
                SetValue(values.Select(x => (byte)x).ToArray());
            }
        }

        /// <summary>
        /// Reads byteLength / size elements, where size is LengthMap[typeof(T)], and a scalar T
        /// returns only the first of them. Any failure is rethrown as a plain Exception wrapping
        /// the cause. That includes a buffer shorter than one element when T is a scalar.
        /// </summary>
        public T GetValue<T>()
        {
            int typeLength = RegisterArrangement.LengthMap[typeof(T)];
            // Integer division drops a partial trailing element, so 10 bytes read as 4-byte
            // elements give 2.
            int loopLength = byteLength / typeLength;
            Array retSubset;

            if (IsArray<T>())
            {
                retSubset = (Array)Activator.CreateInstance(typeof(T), loopLength);
            }
            else
            {
                retSubset = new T[loopLength];
            }


            try
            {
                for (int i = 0; i < loopLength; i++)
                {
                    byte[] subset = new byte[typeLength];
                    Buffer.BlockCopy(byteValues, i * typeLength, subset, 0, typeLength);//8bit単位でコピー

                    object dValue = new object();

                    if (typeof(T) == typeof(float) || typeof(T) == typeof(float[]))
                    {
                        dValue = BitConverter.ToSingle(subset, 0);
                    }
                    else if (typeof(T) == typeof(int) || typeof(T) == typeof(int[]))
                    {
                        dValue = BitConverter.ToInt32(subset, 0);
                    }
                    else if (typeof(T) == typeof(uint) || typeof(T) == typeof(uint[]))
                    {
                        dValue = BitConverter.ToUInt32(subset, 0);
                    }
                    else if (typeof(T) == typeof(short) || typeof(T) == typeof(short[]))
                    {
                        dValue = BitConverter.ToInt16(subset, 0);
                    }
                    else if (typeof(T) == typeof(ushort) || typeof(T) == typeof(ushort[]))
                    {
                        dValue = BitConverter.ToUInt16(subset, 0);
                    }
                    else if (typeof(T) == typeof(byte) || typeof(T) == typeof(byte[]) || typeof(T) == typeof(char) || typeof(T) == typeof(char[]))
                    {
                        dValue = subset.GetValue(0);
                    }
                    retSubset.SetValue(dValue, i);
                }

                if (IsArray<T>())
                {
                    return (T)(object)retSubset;
                }
                else
                {
                    return(T)retSubset.GetValue(0);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unexpected Type :" + byteValues + " -> " + typeof(T), ex);
            }
        }

        /// <summary>
        /// Returns every element as a double, reading with the array form of the register's own
        /// type. A type that matches no branch yields an empty array.
        /// </summary>
        public double[] GetValues()
        {
            if (type == typeof(float) || type == typeof(float[]))
            {
                return this.GetValue<float[]>().Select(x => (double)x).ToArray();
            }
            else if (type == typeof(int) || type == typeof(int[]))
            {
                return this.GetValue<int[]>().Select(x => (double)x).ToArray();
            }
            else if (type == typeof(uint) || type == typeof(uint[]))
            {
                return this.GetValue<uint[]>().Select(x => (double)x).ToArray();
            }
            else if (type == typeof(short) || type == typeof(short[]))
            {
                return this.GetValue<short[]>().Select(x => (double)x).ToArray();
            }
            else if (type == typeof(ushort) || type == typeof(ushort[]))
            {
                return this.GetValue<ushort[]>().Select(x => (double)x).ToArray();
            }
            else if (type == typeof(byte) || type == typeof(byte[]) || type == typeof(char) || type == typeof(char[]))
            {
                // Char registers are read as bytes, so the values are character codes.
                return this.GetValue<byte[]>().Select(x => (double)x).ToArray();
            }
            else
            {
                return new double[] {};
            }
        }

        /// <summary>
        /// True exactly for array types, because GetObject makes a zero-length array for those. For
        /// a non-array reference type without a public parameterless constructor, Activator throws
        /// instead.
        /// </summary>
        public static bool IsArray<T>()
        {
            return (GetObject(typeof(T)) as Array) != null;
        }
        #endregion

        #region 内部メソッド
        private object GetObject()
        {
            return GetObject(type);
        }

        private static object GetObject(Type type)
        {
            if (type.IsArray)
            {
                return Activator.CreateInstance(type, 0);
            }

            return Activator.CreateInstance(type);
        }
        #endregion

        #region オーバーライドメソッド
        override public string ToString()
		{
			string ret = null;
			// Char registers become text. Trailing zero bytes stay in the string as '\0'
			// characters, and bytes above 0x7F come out as '?'.
			if (type == typeof(char[]))
			{
				ret = System.Text.Encoding.ASCII.GetString(byteValues);
			}
			else
			{ 
				// Other types print every element with invariant formatting, joined by ", ". For
				// example, a float register holding 1.5 and 2 gives "1.5, 2".
				ret = string.Join(", ", GetValues().Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			}

			return ret;
		}

		/// <summary>
		/// Reverses ToString. Numbers are written and parsed with the invariant culture, so a decimal
		/// point never conflicts with the ',' separator.
		/// </summary>
		public void Parse(string str)
		{
            // Characters outside ASCII are stored as '?' by Encoding.ASCII.
            if (type == typeof(char[]))
            {
                // The text fills the register's own width: its bytes first, zeros after them, cut
                // at the width when it is longer.
                byteValues = new byte[byteLength];
                SetByteValues(System.Text.Encoding.ASCII.GetBytes(str));
                return;
            }
            
            // Spaces are removed before splitting, so "1.5, 2" parses as 1.5 and 2. An empty
            // string or a stray comma makes double.Parse throw FormatException.
            double[] convArray = str.Replace(" ", "").Split(',').Select(s => double.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            
            // SetValue(double[]) narrows the values to the register's type, and values beyond the
            // width are dropped.
            SetValue(convArray);
		}

		#endregion
	}
}
