/*
 * Checks how a Register converts between typed values, doubles, its byte image and text. Text is
 * zero-padded or cut to the register width. Also checks the register sets' lookups by name and
 * address and the NTFUtil byte and bit helpers.
 */
using System;
using System.Linq;
using NTFMaster.Common;
using NTFMaster.Frame;
using NTFMaster.Registers;
using Xunit;

namespace NTFMaster.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void TypedValuesNumbersArraysAndText()
        {
            var floats = new Register(typeof(float[]), 0, 3);
            floats.SetValue(new[] { 1.5f, -2f, 0.25f });
            Assert.Equal(-2f, floats.GetValue<float[]>()[1]);
            // A scalar read of an array register returns its first element. ToString and Parse
            // share the ", " list form.
            Assert.Equal(1.5f, floats.GetValue<float>());
            Assert.Equal("1.5, -2, 0.25", floats.ToString());
            floats.Parse("3, 4.5, -1");
            Assert.Equal(new[] { 3.0, 4.5, -1 }, floats.GetValues());

            var shorts = new Register(typeof(short), 0);
            // -300.7 is stored as short -300, cut toward zero. Its bytes D4 FE are 0xFED4, or
            // -300, low byte first.
            shorts.SetValue(new double[] { -300.7 });
            Assert.Equal(-300, shorts.GetValue<short>());
            Assert.Equal(new byte[] { 0xD4, 0xFE }, shorts.byteValues);

            var text = new Register(typeof(char[]), 0, 12);
            text.Parse("SERIAL000001");
            Assert.Equal("SERIAL000001", text.ToString());
            // Text registers give each character's code as a double.
            Assert.Equal((double)'S', text.GetValues()[0]);

            var cust = FRomRegisters.GenerateRegister(FRomRegisterName.CUST_ID);
            cust.SetValue("CUST-7".ToCharArray());
            // CUST_ID is 12 bytes wide, so "CUST-7" is followed by six zero bytes.
            Assert.Equal("43-55-53-54-2D-37-00-00-00-00-00-00", BitConverter.ToString(cust.byteValues));
            var c = new Register(typeof(char), 0);
            c.SetValue('Q');
            Assert.Equal('Q', c.GetValue<char>());
        }

        [Fact]
        public void UintRegisterHoldsFourBytes()
        {
            var r = new Register(typeof(uint), 0);
            r.SetValue<uint>(70000);
            Assert.Equal(70000u, r.GetValue<uint>());
            Assert.Equal(new[] { 70000.0 }, r.GetValues());
            // 70000 needs more than two bytes, so this would fail if uint were held in fewer than
            // four.
            Assert.Equal("70000", r.ToString());

            r.Parse("70001");
            Assert.Equal(70001u, r.GetValue<uint>());
        }

        [Fact]
        public void TextParseFillsRegisterWidth()
        {
            var regs = new FRomRegisters();
            regs[FRomRegisterName.SERIAL_NO].Parse("SERIAL000001");
            // The shorter second text must overwrite the whole width with zeros, not leave
            // "000001" behind. Overlong text is cut to 12 bytes.
            regs[FRomRegisterName.SERIAL_NO].Parse("ABC");
            regs[FRomRegisterName.CUST_ID].Parse("CUSTOMER0001-TOO-LONG");
            byte[] req = RequestGenerator.GenerateWriteFRom(0x55, regs.Take(2).ToList(), out ushort len);

            // Count 24 covers the two 12-byte registers at addresses 0 and 12.
            Assert.Equal(24, req[4]);
            Assert.Equal("ABC" + new string('\0', 9) + "CUSTOMER0001", System.Text.Encoding.ASCII.GetString(req, 6, 24));
        }

        [Fact]
        public void RegisterSetsByNameOrAddress()
        {
            var fRom = new FRomRegisters();
            Register held = fRom[FRomRegisterName.FLW_RATING];
            Register value = FRomRegisters.GenerateRegister(FRomRegisterName.FLW_RATING);
            value.SetValue(12.5f);
            // The setter copies the value into the register already held, so the earlier reference
            // sees 12.5.
            fRom[FRomRegisterName.FLW_RATING] = value;
            Assert.Equal(12.5f, held.GetValue<float>());
            Assert.Same(held, fRom.GetRegisterByAddress(held.address));
            Assert.Equal(Enum.GetNames(typeof(FRomRegisterName)).Length, fRom.GetRegisterLength());
            // The map is contiguous: the last register's end equals the set's total byte length.
            Assert.Equal(FRomRegisters.ByteLength, NTFConstants.FRomMap.Last().address + NTFConstants.FRomMap.Last().byteLength);

            var sRam = new SRamRegisters();
            Assert.Equal(typeof(char[]), sRam[SRamRegisterName.SERIAL_NO2].type);
            Assert.Equal(12, SRamRegisters.GenerateRegisterByAddress(12).address);
            Assert.Equal(12, SRamRegisters.GenerateRegister(SRamRegisterName.ADC1_SAMPLE).byteLength);
            // 13 is not the start of any SRAM register, so no register can be made there.
            Assert.Throws<InvalidOperationException>(() => SRamRegisters.GenerateRegisterByAddress(13));

            var dispo = new DispoRegisters();
            Assert.Equal(116, DispoRegisters.ByteLength);
            // Consecutive registers from NTF_Q1_CIRCA start 20 bytes apart.
            Assert.Equal(new ushort[] { 16, 36 }, DispoRegisters.GenerateRegisters(DispoRegisterName.NTF_Q1_CIRCA, 2).Select(r => r.address));
            Assert.Equal(104, dispo.GetRegisterByAddress(104).address);
        }

        [Fact]
        public void FrameHelpers()
        {
            Assert.Equal(0x12, NTFUtil.GetHi(0x1234));
            Assert.Equal(0x34, NTFUtil.GetLo(0x1234));
            Assert.Equal(0xFF, NTFUtil.GetHi(true));
            Assert.Equal(0x1234, NTFUtil.ToUshort(0x34, 0x12));

            byte[] res = { 0x55, 0x01, 0b1000_0101, 0b10, 0, 0 };
            // Bits are read low bit first within each byte: 0b1000_0101 gives 1,0,1,0,0,0,0,1,
            // then 0b10 gives 0,1.
            Assert.Equal(new[] { true, false, true, false, false, false, false, true, false, true }, NTFUtil.DecodeBits(res, 2, 10));
            // Unlike ToUshort, DecodeUshorts reads the high byte first: 0x85, 0x02 gives 0x8502.
            Assert.Equal(new ushort[] { 0x8502 }, NTFUtil.DecodeUshorts(res, 2, 1));
            Assert.Throws<ArgumentException>(() => NTFUtil.DecodeBits(res, 2, 17));
            Assert.Throws<ArgumentException>(() => NTFUtil.DecodeUshorts(res, 2, 2));
        }
    }
}
