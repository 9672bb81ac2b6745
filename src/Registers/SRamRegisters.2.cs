/*
 * Defines the layout of the register area named by SRamRegisterName as a fixed table of short,
 * byte and float entries, and turns it into Register objects. The static constructor fills the
 * table and gives each entry the running sum of the earlier byteLengths as its address. The static
 * Generate methods build new Registers from table entries. An instance is a List with one Register
 * per name, where enum value, table index and list position coincide.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace NTFMaster.Registers
{
    /// <summary>
    /// The list order must stay as built, because the enum indexer reads by position.
    /// </summary>
    public class SRamRegisters : List<Register>
    {
        /// <summary>
        /// Indexed by SRamRegisterName value and filled once during static construction.
        /// </summary>
        static private readonly RegisterArrangement[] baseInfoMap;
        /// <summary>
        /// The area's size in bytes after SetAddress.
        /// </summary>
        static public ushort ByteLength { get; private set; }

        #region コンストラクタ
        static SRamRegisters()
        {
            // SetAddress replaces the second argument of each entry. If a short spans 2 bytes, the
            // leading shorts take 0x0000, 0x0002 and so on. Every later address is whatever the
            // running total gives, so inserting or removing an entry moves all the entries after
            // it.
            baseInfoMap = new[] 
			{
                new RegisterArrangement(    typeof(short),   0x0000 ),
                new RegisterArrangement(  typeof(short),   0x0002 ),
                new RegisterArrangement(  typeof(short),   0x0004 ),
                new RegisterArrangement(   typeof(short),   0x0006 ),
                new RegisterArrangement(    typeof(short),   0x0008 ),
                new RegisterArrangement(  typeof(short),   0x000A ),
                new RegisterArrangement(     typeof(short),   0x000C ),
                new RegisterArrangement(  typeof(short),   0x000E ),
                new RegisterArrangement(    typeof(short),   0x0010 ),
                new RegisterArrangement(    typeof(short),   0x0012 ),
                new RegisterArrangement(      typeof(short),   0x0014 ),
                new RegisterArrangement( typeof(short),   0x0016 ),
                new RegisterArrangement(   typeof(short),   0x0018 ),
                new RegisterArrangement(     typeof(short),   0x001A ),
                new RegisterArrangement(       typeof(short),   0x001C ),
                new RegisterArrangement(        typeof(short),   0x001E ),
                new RegisterArrangement(     typeof(short),   0x0020 ),
                new RegisterArrangement(   typeof(short),   0x0022 ),
                new RegisterArrangement( typeof(short),   0x0024 ),
                new RegisterArrangement( typeof(short),   0x0026 ),
                new RegisterArrangement(      typeof(short),   0x0028 ),
                new RegisterArrangement(  typeof(short),   0x002A ),
                new RegisterArrangement(        typeof(short),   0x002C ),
                new RegisterArrangement(   typeof(short),   0x002E ),
                new RegisterArrangement(   typeof(short),   0x0030 ),
                new RegisterArrangement(    typeof(short),   0x0032 ),
                new RegisterArrangement(  typeof(short),   0x0034 ),
                new RegisterArrangement(  typeof(short),   0x0036 ),
                new RegisterArrangement(  typeof(short),   0x0038 ),
                new RegisterArrangement(  typeof(short),   0x003A ),
                new RegisterArrangement(   typeof(byte),   0x003C ),
                new RegisterArrangement(  typeof(short),   0x003E ),
                new RegisterArrangement(  typeof(short),   0x0040 ),
                new RegisterArrangement(  typeof(short),   0x0042 ),
                new RegisterArrangement(  typeof(short),   0x0044 ),
                new RegisterArrangement(  typeof(short),   0x0046 ),
                new RegisterArrangement(  typeof(short),   0x0048 ),
                new RegisterArrangement(  typeof(short),   0x004A ),
                new RegisterArrangement(  typeof(short),   0x004C ),
                new RegisterArrangement(  typeof(short),   0x004E ),
                new RegisterArrangement( typeof(float), 0x0050 ),
                new RegisterArrangement( typeof(float), 0x0052 ),
                new RegisterArrangement( typeof(float), 0x0054 ),
                new RegisterArrangement( typeof(float), 0x0056 ),
                new RegisterArrangement( typeof(float), 0x0058 ),
                new RegisterArrangement( typeof(float), 0x005A ),
                new RegisterArrangement( typeof(float), 0x005C ),
                new RegisterArrangement( typeof(float), 0x005E ),
                new RegisterArrangement( typeof(float), 0x0060 ),
                new RegisterArrangement( typeof(float), 0x0062 ),
                new RegisterArrangement( typeof(float), 0x0064 ),
                new RegisterArrangement( typeof(float), 0x0066 ),
                new RegisterArrangement( typeof(float), 0x0068 ),
                new RegisterArrangement( typeof(float), 0x006A ),
                new RegisterArrangement( typeof(float), 0x006C ),
                new RegisterArrangement( typeof(float), 0x006E ),
                new RegisterArrangement( typeof(float), 0x0070 ),
                new RegisterArrangement( typeof(float), 0x0072 ),
                new RegisterArrangement( typeof(float), 0x0074 ),
                new RegisterArrangement( typeof(float), 0x0076 ),
                new RegisterArrangement( typeof(float), 0x0078 ),
                new RegisterArrangement( typeof(float), 0x007A ),
                new RegisterArrangement( typeof(float), 0x007C ),
                new RegisterArrangement( typeof(float), 0x007E ),
                new RegisterArrangement( typeof(float), 0x0080 ),
                new RegisterArrangement( typeof(float), 0x0082 ),
                new RegisterArrangement( typeof(float), 0x0084 ),
                new RegisterArrangement( typeof(float), 0x0086 ),
                new RegisterArrangement(  typeof(byte),   0x0088 ),
                new RegisterArrangement(  typeof(byte),   0x0089 ),
                new RegisterArrangement(  typeof(byte),   0x008A ),
                new RegisterArrangement(  typeof(byte),   0x008B ),
                new RegisterArrangement(  typeof(short),   0x008C ),
            };

            // Runs once the table exists. Static construction completes before any other member is
            // reached.
            SetAddress();
        }

        /// <summary>
        /// 先頭から順にアドレスを設定する
        /// </summary>
        static private void SetAddress()
        {
            int count = baseInfoMap.Count();
            ushort tmpAddress = 0x0000;

            // Each address is the sum of the byteLengths of the earlier entries. byteLengths 2, 2
            // and 1 put the fourth entry at 5.
            for (int i = 0; i < count; i++)
            {
                //アドレスを設定する
                baseInfoMap[i].address = tmpAddress;
                // The ushort total wraps modulo 65536 without error.
                tmpAddress += baseInfoMap[i].byteLength;
            }

            ByteLength = tmpAddress;
        }

        #endregion

        #region 静的メソッド
        static public IReadOnlyList<RegisterArrangement> GetBaseInfoMap()
        {
            // A fresh array on each call, which NTFConstants casts back to RegisterArrangement[].
            return baseInfoMap.ToArray();
        }

        static public Register GenerateRegister(SRamRegisterName name)
        {
            // Uses the enum value as the table index. A value out of range throws
            // IndexOutOfRangeException.
            RegisterArrangement tmpBaseInfo = baseInfoMap[(int)name];
            // Makes a new arrangement and a zero-filled buffer, independent of the table and of
            // the list.
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }

        /// <summary>
        /// The same as GenerateRegister, but for a raw index.
        /// </summary>
        static public Register GenerateRegisterByIndex(int registerIndex)
        {
            RegisterArrangement tmpBaseInfo = baseInfoMap[registerIndex];
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }

        /// <summary>
        /// Builds count consecutive entries from the named one. Start 40 with count 3 gives entries
        /// 40 to 42, count 0 gives an empty array, and running past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        static public Register[] GenerateRegisters(SRamRegisterName startRegisterName, int count)
        {
            Register[] result = new Register[count];
            for (int i = 0; i < count; i++)
            {
                RegisterArrangement tmpBaseInfo = baseInfoMap[(int)startRegisterName + i];
                // Each element is its own Register, so no buffers are shared.
                result[i] = new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
            }

            return result;
        }

        /// <summary>
        /// The index form, used by the constructor from 0 over the full capacity.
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
        #endregion

        #region 公開メソッド
        /// <summary>
        /// コンストラクタ。全レジスタ分を生成する
        /// </summary>
        public SRamRegisters() : base(capacity: Enum.GetNames(typeof(SRamRegisterName)).Length)
		{
            // Capacity equals the SRamRegisterName name count passed to base, so the list gets one
            // new Register per name, in table order.
            int length = Capacity;
            AddRange(GenerateRegistersByIndex(0, length));
        }

        /// <summary>
        /// レジスタの長さを取得。(Fromの数)
        /// </summary>
        public int GetRegisterLength()
        {
            // Same as Count.
            return this.Count();
        }

        /// <summary>
        /// 指定したアドレスのレジスタを取得
        /// </summary>
        public Register GetRegisterByAddress(ushort address)
        {
            // Returns the live list member that starts at that address. An address inside a
            // register, or one with no match, throws InvalidOperationException.
            return this.First(x => x.address == address);
        }

        /// <summary>
        /// NTFRomValueを値渡しバージョン
        /// </summary>
        public Register this[SRamRegisterName name]
        {
            get
            {
                // Returns the stored instance, so edits made through it persist.
                return this[(int)name];
            }

            set
            {
                // Copies bytes into the stored register rather than replacing it. Extra bytes are
                // dropped, a shorter source leaves the old tail, and the source's type and address
                // are ignored.
                this[(int)name].SetByteValues(value.byteValues);
            }
        }
        #endregion

    }
}
