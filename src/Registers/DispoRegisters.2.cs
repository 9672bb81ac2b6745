/*
 * Describes one register area as an ordered table of types, lays the entries end to end to give
 * each a byte address, and builds Register objects from that table. The static constructor fills
 * the table and assigns addresses once. The static Generate methods copy entries into new
 * Registers, and an instance is a List holding one Register per DispoRegisterName, reachable by
 * enum, index or start address. Enum values serve as table indexes, so the enum and the table must
 * list registers in the same order.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace NTFMaster.Registers
{
    /// <summary>
    /// List&lt;Register&gt; members such as Add and Remove stay available. Changing the list after
    /// construction breaks the match between list position and enum value that the indexer relies
    /// on.
    /// </summary>
    public class DispoRegisters : List<Register>
    {
        /// <summary>
        /// Holds one entry per register in address order, read by enum value. It is written only
        /// during static construction.
        /// </summary>
        static private readonly RegisterArrangement[] baseInfoMap;
        /// <summary>
        /// The total size of the area in bytes, taken from the running sum that SetAddress leaves
        /// behind.
        /// </summary>
        static public ushort ByteLength { get; private set; }

        #region コンストラクタ
        static DispoRegisters()
        {
            // Only each entry's type and its position in this list survive, because SetAddress
            // replaces the second argument. If a byte spans 1 byte and a short 2, the 14 byte
            // entries end at 0x000E, where the first short then starts as written here, and each
            // later short starts 2 bytes after the previous one.
            baseInfoMap = new[] 
			{
                new RegisterArrangement(typeof(byte)  , 0x0000   ),
                new RegisterArrangement(typeof(byte)  , 0x0001   ),
                new RegisterArrangement(typeof(byte)  , 0x0002   ),
                new RegisterArrangement(typeof(byte)  , 0x0003   ),
                new RegisterArrangement(typeof(byte)  , 0x0004   ),
                new RegisterArrangement(typeof(byte)  , 0x0005   ),
                new RegisterArrangement(typeof(byte)  , 0x0006   ),
                new RegisterArrangement(typeof(byte)  , 0x0007   ),
                new RegisterArrangement(typeof(byte)  , 0x0008   ),
                new RegisterArrangement(typeof(byte)  , 0x0009   ),
                new RegisterArrangement(typeof(byte)  , 0x000A   ),
                new RegisterArrangement(typeof(byte)  , 0x000B   ),
                new RegisterArrangement(typeof(byte)  , 0x000C   ),
                new RegisterArrangement(typeof(byte)  , 0x000D   ),
                new RegisterArrangement(typeof(short)  , 0x000E   ),
                new RegisterArrangement(typeof(short)  , 0x0010   ),
                new RegisterArrangement(typeof(short)  , 0x0012   ),
                new RegisterArrangement(typeof(short)  , 0x0014   ),
                new RegisterArrangement(typeof(short)  , 0x0016   ),
                new RegisterArrangement(typeof(short)  , 0x0018   ),
                new RegisterArrangement(typeof(short)  , 0x001A   ),
                new RegisterArrangement(typeof(short)  , 0x001C   ),
                new RegisterArrangement(typeof(short)  , 0x001E   ),
                new RegisterArrangement(typeof(short)  , 0x0020   ),
                new RegisterArrangement(typeof(short)  , 0x0022   ),
                new RegisterArrangement(typeof(short)  , 0x0024   ),
                new RegisterArrangement(typeof(short)  , 0x0026   ),
                new RegisterArrangement(typeof(short)  , 0x0028   ),
                new RegisterArrangement(typeof(short)  , 0x002A   ),
                new RegisterArrangement(typeof(short)  , 0x002C   ),
                new RegisterArrangement(typeof(short)  , 0x002E   ),
                new RegisterArrangement(typeof(short)  , 0x0030   ),
                new RegisterArrangement(typeof(short)  , 0x0032   ),
                new RegisterArrangement(typeof(short)  , 0x0034   ),
                new RegisterArrangement(typeof(short)  , 0x0036   ),
                new RegisterArrangement(typeof(short)  , 0x0038   ),
                new RegisterArrangement(typeof(short)  , 0x003A   ),
                new RegisterArrangement(typeof(short)  , 0x003C   ),
                new RegisterArrangement(typeof(short)  , 0x003E   ),
                new RegisterArrangement(typeof(short)  , 0x0040   ),
                new RegisterArrangement(typeof(short)  , 0x0042   ),
                new RegisterArrangement(typeof(short)  , 0x0044   ),
                new RegisterArrangement(typeof(short)  , 0x0046   ),
                new RegisterArrangement(typeof(short)  , 0x0048   ),
                new RegisterArrangement(typeof(short)  , 0x004A   ),
                new RegisterArrangement(typeof(short)  , 0x004C   ),
                new RegisterArrangement(typeof(short)  , 0x004E   ),
                new RegisterArrangement(typeof(short)  , 0x0050   ),
                new RegisterArrangement(typeof(short)  , 0x0052   ),
                new RegisterArrangement(typeof(short)  , 0x0054   ),
                new RegisterArrangement(typeof(short)  , 0x0056   ),
                new RegisterArrangement(typeof(short)  , 0x0058   ),
                new RegisterArrangement(typeof(short)  , 0x005A   ),
                new RegisterArrangement(typeof(short)  , 0x005C   ),
                new RegisterArrangement(typeof(short)  , 0x005E   ),
                new RegisterArrangement(typeof(short)  , 0x0060   ),
                new RegisterArrangement(typeof(short)  , 0x0062   ),
                new RegisterArrangement(typeof(short)  , 0x0064   ),
                new RegisterArrangement(typeof(short)  , 0x0066   ),
                new RegisterArrangement(typeof(short)  , 0x0068   ),
                new RegisterArrangement(typeof(short)  , 0x006A   ),
                new RegisterArrangement(typeof(short)  , 0x006C   ),
                new RegisterArrangement(typeof(short)  , 0x006E   ),
                new RegisterArrangement(typeof(short)  , 0x0070   ),
                new RegisterArrangement(typeof(short)  , 0x0072   ),
                new RegisterArrangement(typeof(short)  , 0x0074   ),
                new RegisterArrangement(typeof(short)  , 0x0076   ),
                new RegisterArrangement(typeof(short)  , 0x0078   ),
                new RegisterArrangement(typeof(short)  , 0x007A   ),
                new RegisterArrangement(typeof(short)  , 0x007C   ),
                new RegisterArrangement(typeof(short)  , 0x007E   ),
                new RegisterArrangement(typeof(short)  , 0x0080   ),
                new RegisterArrangement(typeof(short)  , 0x0082   ),
                new RegisterArrangement(typeof(short)  , 0x0084   ),
                new RegisterArrangement(typeof(short)  , 0x0086   ),
                new RegisterArrangement(typeof(short)  , 0x0088   ),
                new RegisterArrangement(typeof(short)  , 0x008A   ),
                new RegisterArrangement(typeof(short)  , 0x008C   ),
                new RegisterArrangement(typeof(short)  , 0x008E   ),
                new RegisterArrangement(typeof(short)  , 0x0090   ),
                new RegisterArrangement(typeof(short)  , 0x0092   ),
                new RegisterArrangement(typeof(short)  , 0x0094   ),
                new RegisterArrangement(typeof(short)  , 0x0096   ),
                new RegisterArrangement(typeof(short)  , 0x0098   ),
                new RegisterArrangement(typeof(short)  , 0x009A   ),
                new RegisterArrangement(typeof(short)  , 0x009C   ),
                new RegisterArrangement(typeof(short)  , 0x009E   ),
                new RegisterArrangement(typeof(short)  , 0x00A0   ),
                new RegisterArrangement(typeof(short)  , 0x00A2   ),
                new RegisterArrangement(typeof(short)  , 0x00A4   ),
                new RegisterArrangement(typeof(short)  , 0x00A6   ),
                new RegisterArrangement(typeof(short)  , 0x00A8   ),
                new RegisterArrangement(typeof(short)  , 0x00AA   ),
                new RegisterArrangement(typeof(short)  , 0x00AC   ),
                new RegisterArrangement(typeof(short)  , 0x00AE   ),
                new RegisterArrangement(typeof(short)  , 0x00B0   ),
                new RegisterArrangement(typeof(short)  , 0x00B2   ),
                new RegisterArrangement(typeof(short)  , 0x00B4   ),
                new RegisterArrangement(typeof(short)  , 0x00B6   ),
                new RegisterArrangement(typeof(short)  , 0x00B8   ),
                new RegisterArrangement(typeof(short)  , 0x00BA   ),
                new RegisterArrangement(typeof(short)  , 0x00BC   ),
                new RegisterArrangement(typeof(short)  , 0x00BE   ),
                new RegisterArrangement(typeof(short)  , 0x00C0   ),
                new RegisterArrangement(typeof(short)  , 0x00C2   ),
                new RegisterArrangement(typeof(short)  , 0x00C4   ),
                new RegisterArrangement(typeof(short)  , 0x00C6   ),
                new RegisterArrangement(typeof(short)  , 0x00C8   ),
                new RegisterArrangement(typeof(short)  , 0x00CA   ),
                new RegisterArrangement(typeof(short)  , 0x00CC   ),
                new RegisterArrangement(typeof(short)  , 0x00CE   ),
                new RegisterArrangement(typeof(short)  , 0x00D0   ),
                new RegisterArrangement(typeof(short)  , 0x00D2   ),
                new RegisterArrangement(typeof(short)  , 0x00D4   ),
                new RegisterArrangement(typeof(short)  , 0x00D6   ),
                new RegisterArrangement(typeof(short)  , 0x00D8   ),
                new RegisterArrangement(typeof(short)  , 0x00DA   ),
                new RegisterArrangement(typeof(short)  , 0x00DC   ),
                new RegisterArrangement(typeof(short)  , 0x00DE   ),
                new RegisterArrangement(typeof(short)  , 0x00E0   ),
                new RegisterArrangement(typeof(short)  , 0x00E2   ),
                new RegisterArrangement(typeof(short)  , 0x00E4   ),
                new RegisterArrangement(typeof(short)  , 0x00E6   ),
                new RegisterArrangement(typeof(short)  , 0x00E8   ),
                new RegisterArrangement(typeof(short)  , 0x00EA   ),
                new RegisterArrangement(typeof(short)  , 0x00EC   ),
                new RegisterArrangement(typeof(short)  , 0x00EE   ),
                new RegisterArrangement(typeof(short)  , 0x00F0   ),
                new RegisterArrangement(typeof(short)  , 0x00F2   ),
                new RegisterArrangement(typeof(short)  , 0x00F4   ),
                new RegisterArrangement(typeof(short)  , 0x00F6   ),
                new RegisterArrangement(typeof(short)  , 0x00F8   ),
                new RegisterArrangement(typeof(short)  , 0x00FA   ),
                new RegisterArrangement(typeof(short)  , 0x00FC   ),
                new RegisterArrangement(typeof(short)  , 0x00FE   ),
                new RegisterArrangement(typeof(short)  , 0x0100   ),
                new RegisterArrangement(typeof(short)  , 0x0102   ),
                new RegisterArrangement(typeof(short)  , 0x0104   ),
                new RegisterArrangement(typeof(short)  , 0x0106   ),
                new RegisterArrangement(typeof(short)  , 0x0108   ),
                new RegisterArrangement(typeof(short)  , 0x010A   ),
                new RegisterArrangement(typeof(short)  , 0x010C   ),
                new RegisterArrangement(typeof(short)  , 0x010E   ),
                new RegisterArrangement(typeof(short)  , 0x0110   ),
                new RegisterArrangement(typeof(short)  , 0x0112   ),
                new RegisterArrangement(typeof(short)  , 0x0114   ),
                new RegisterArrangement(typeof(short)  , 0x0116   ),
                new RegisterArrangement(typeof(short)  , 0x0118   ),
                new RegisterArrangement(typeof(short)  , 0x011A   ),
                new RegisterArrangement(typeof(short)  , 0x011C   ),
                new RegisterArrangement(typeof(short)  , 0x011E   ),
                new RegisterArrangement(typeof(short)  , 0x0120   ),
                new RegisterArrangement(typeof(short)  , 0x0122   ),
                new RegisterArrangement(typeof(short)  , 0x0124   ),
                new RegisterArrangement(typeof(short)  , 0x0126   ),
                new RegisterArrangement(typeof(short)  , 0x0128   ),
                new RegisterArrangement(typeof(short)  , 0x012A   ),
                new RegisterArrangement(typeof(short)  , 0x012C   ),
                new RegisterArrangement(typeof(short)  , 0x012E   ),
                new RegisterArrangement(typeof(short)  , 0x0130   ),
                new RegisterArrangement(typeof(short)  , 0x0132   ),
                new RegisterArrangement(typeof(short)  , 0x0134   ),
                new RegisterArrangement(typeof(short)  , 0x0136   ),
                new RegisterArrangement(typeof(short)  , 0x0138   ),
                new RegisterArrangement(typeof(short)  , 0x013A   ),
                new RegisterArrangement(typeof(short)  , 0x013C   ),
                new RegisterArrangement(typeof(short)  , 0x013E   ),
                new RegisterArrangement(typeof(short)  , 0x0140   ),
                new RegisterArrangement(typeof(short)  , 0x0142   ),
                new RegisterArrangement(typeof(short)  , 0x0144   ),
                new RegisterArrangement(typeof(short)  , 0x0146   ),
                new RegisterArrangement(typeof(short)  , 0x0148   ),
                new RegisterArrangement(typeof(short)  , 0x014A   ),
                new RegisterArrangement(typeof(short)  , 0x014C   ),
                new RegisterArrangement(typeof(short)  , 0x014E   ),
                new RegisterArrangement(typeof(short)  , 0x0150   ),
                new RegisterArrangement(typeof(short)  , 0x0152   ),
                new RegisterArrangement(typeof(short)  , 0x0154   ),
                new RegisterArrangement(typeof(short)  , 0x0156   ),
                new RegisterArrangement(typeof(short)  , 0x0158   ),
                new RegisterArrangement(typeof(short)  , 0x015A   ),
                new RegisterArrangement(typeof(short)  , 0x015C   ),
                new RegisterArrangement(typeof(short)  , 0x015E   ),
                new RegisterArrangement(typeof(short)  , 0x0160   ),
                new RegisterArrangement(typeof(short)  , 0x0162   ),
                new RegisterArrangement(typeof(short)  , 0x0164   ),
                new RegisterArrangement(typeof(short)  , 0x0166   ),
                new RegisterArrangement(typeof(short)  , 0x0168   ),
                new RegisterArrangement(typeof(short)  , 0x016A   ),
                new RegisterArrangement(typeof(short)  , 0x016C   ),
                new RegisterArrangement(typeof(short)  , 0x016E   ),
                new RegisterArrangement(typeof(short)  , 0x0170   ),
                new RegisterArrangement(typeof(short)  , 0x0172   ),
                new RegisterArrangement(typeof(short)  , 0x0174   ),
                new RegisterArrangement(typeof(short)  , 0x0176   ),
                new RegisterArrangement(typeof(short)  , 0x0178   ),
                new RegisterArrangement(typeof(short)  , 0x017A   ),
                new RegisterArrangement(typeof(short)  , 0x017C   ),
                new RegisterArrangement(typeof(short)  , 0x017E   ),
                new RegisterArrangement(typeof(short)  , 0x0180   ),
                new RegisterArrangement(typeof(short)  , 0x0182   ),
                new RegisterArrangement(typeof(short)  , 0x0184   ),
                new RegisterArrangement(typeof(short)  , 0x0186   ),
                new RegisterArrangement(typeof(short)  , 0x0188   ),
                new RegisterArrangement(typeof(short)  , 0x018A   ),
                new RegisterArrangement(typeof(short)  , 0x018C   ),
                new RegisterArrangement(typeof(short)  , 0x018E   ),
                new RegisterArrangement(typeof(short)  , 0x0190   ),
                new RegisterArrangement(typeof(short)  , 0x0192   ),
                new RegisterArrangement(typeof(short)  , 0x0194   ),
                new RegisterArrangement(typeof(short)  , 0x0196   ),
                new RegisterArrangement(typeof(short)  , 0x0198   ),
                new RegisterArrangement(typeof(short)  , 0x019A   ),
                new RegisterArrangement(typeof(short)  , 0x019C   ),
            };

			// Must follow the table assignment and precede any read of an address. Static
			// construction completes before any other member runs, so both conditions hold.
			SetAddress();
		}

        /// <summary>
        /// 先頭から順にアドレスを設定する
        /// </summary>
        static private void SetAddress()
        {
            int count = baseInfoMap.Count();
            // Starting at 0 puts the first register at address 0.
            ushort tmpAddress = 0x0000;

            // Each entry's address becomes the sum of the byteLengths of all entries before it.
            // With byteLengths 1, 1 and 2, the first four addresses are 0, 1, 2 and 4. Moving an
            // entry in the table therefore shifts every address after it.
            for (int i = 0; i < count; i++)
            {
                //アドレスを設定する
                baseInfoMap[i].address = tmpAddress;
                // The total is a ushort, so it wraps modulo 65536 without raising an error.
                tmpAddress += baseInfoMap[i].byteLength;
            }

            // Also the address one past the last register. Only this class can assign it.
            ByteLength = tmpAddress;
        }
        #endregion

        #region 静的メソッド
        static public IReadOnlyList<RegisterArrangement> GetBaseInfoMap()
        {
            // Hands out a new array on every call, so callers can reorder or replace its slots
            // without touching the table. NTFConstants casts the result back to an array.
            return baseInfoMap.ToArray();
        }

        /// <summary>
        /// Builds one Register for a named entry. It has its own zero-filled buffer, so registers
        /// made here share no byte storage with each other or with list members.
        /// </summary>
        static public Register GenerateRegister(DispoRegisterName name)
        {
            // The cast relies on DispoRegisterName values running 0, 1, 2 and so on in table
            // order. A value past the end of the table throws IndexOutOfRangeException.
            RegisterArrangement tmpBaseInfo = baseInfoMap[(int)name];
            // Passing type, address and arrayLength separately makes a new arrangement, so the
            // Register's layout is independent of the table entry.
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }

        /// <summary>
        /// Same as GenerateRegister, but takes a raw index. An index outside the table throws
        /// IndexOutOfRangeException.
        /// </summary>
        static public Register GenerateRegisterByIndex(int registerIndex)
        {
            RegisterArrangement tmpBaseInfo = baseInfoMap[registerIndex];
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }

        /// <summary>
        /// Builds count registers from consecutive entries, starting at the named one. A start
        /// value of 14 with count 3 gives the entries at indexes 14, 15 and 16. Count 0 gives an
        /// empty array, a negative count throws OverflowException at the allocation, and running
        /// past the end throws IndexOutOfRangeException.
        /// </summary>
        static public Register[] GenerateRegisters(DispoRegisterName startRegisterName, int count)
        {
            Register[] result = new Register[count];
            for (int i = 0; i < count; i++)
            {
                // The index is the start plus the offset, so the names in the range must be
                // contiguous enum values.
                RegisterArrangement tmpBaseInfo = baseInfoMap[(int)startRegisterName + i];
                result[i] = new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
            }

            return result;
        }

        /// <summary>
        /// The index form of GenerateRegisters. The constructor calls it with start 0 to fill the
        /// whole list.
        /// </summary>
        static public Register[] GenerateRegistersByIndex(int startRegisterIndex, int count)
        {
            Register[] result = new Register[count];
            for (int i = 0; i < count; i++)
            {
                // The table index is startRegisterIndex + i, for i from 0 to count - 1.
                RegisterArrangement tmpBaseInfo = baseInfoMap[startRegisterIndex + i];
                result[i] = new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
            }

            return result;
        }

        /// <summary>
        /// Matches only an entry's start address, not a byte inside a register. When nothing
        /// matches, First throws InvalidOperationException.
        /// </summary>
        static public Register GenerateRegisterByAddress(ushort address)
        {
            // Searches the static table, so the Register returned is new and zero-filled.
            // GetRegisterByAddress, by contrast, returns a live list member.
            RegisterArrangement tmpBaseInfo = baseInfoMap.First(x => x.address == address);
            return new Register(tmpBaseInfo.type, tmpBaseInfo.address, tmpBaseInfo.arrayLength);
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// コンストラクタ。全レジスタ分を生成する
        /// </summary>
		public DispoRegisters() : base(capacity: Enum.GetNames(typeof(DispoRegisterName)).Length)
        {
            // Capacity of a newly built List equals the capacity passed to base, which is the
            // number of DispoRegisterName names. More names than table entries would throw
            // IndexOutOfRangeException; fewer would leave the trailing table entries out of the
            // list.
            int length = Capacity;
            // AddRange keeps the generated order, so list position i, table index i and enum value
            // i all refer to the same register.
            AddRange(GenerateRegistersByIndex(0, length));
        }

        /// <summary>
        /// レジスタの長さを取得。(Fromの数)
        /// </summary>
        public int GetRegisterLength()
        {
            // Same value as Count.
            return this.Count();
        }

        /// <summary>
        /// 指定したアドレスのレジスタを取得
        /// </summary>
        public Register GetRegisterByAddress(ushort address)
        {
            // Searches the list members, not the table, so it returns the live instance holding
            // this list's values. An address that is not a register's start throws
            // InvalidOperationException.
            return this.First(x => x.address == address);
        }

        /// <summary>
        /// 指定したRegisterの属性名を取得
        /// </summary>
        public ushort GetIndex(Register register)
        {
            // Returns the list position. Register does not override Equals, so only the very same
            // instance is found. Any other register, even with equal address and bytes, makes
            // IndexOf return -1, which the cast turns into 65535.
            return (ushort)IndexOf(register);
        }

        /// <summary>
        /// NTFRomValueを値渡しバージョン
        /// </summary>
        public Register this[DispoRegisterName name]
        {
            get
            {
                // Returns the stored instance, so changes made through it stay in the list. An
                // enum value at or past Count throws ArgumentOutOfRangeException.
                return this[(int)name];
            }

            set
            {
                // Copies the given register's bytes into the stored one rather than replacing it.
                // The source's type and address are ignored, bytes beyond the stored width are
                // dropped, and a shorter source leaves the remaining bytes unchanged.
                this[(int)name].SetByteValues(value.byteValues);
            }
        }
        #endregion

    }
}
