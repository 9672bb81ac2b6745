/*
 * Builds each request with RequestGenerator and compares it with the exact frame the unit expects.
 * Each test then feeds a reply built by the helpers below to the matching ResponseParser method
 * and checks register addresses and typed values. ErrorTests uses the internal helpers to build
 * its bad frames. The out length each generator returns is checked as the full reply size, header
 * and CRC included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NTFMaster.Common;
using NTFMaster.Frame;
using NTFMaster.Registers;
using Xunit;

namespace NTFMaster.Tests
{
    /// <summary>
    /// Each test goes request -> reply built as the unit sends it (header, data, CRC low byte
    /// first) -> parser.
    /// </summary>
    public class FrameTests
    {
        /// <summary>
        /// The CRC covers the whole body and is appended low byte first, the order the CRC class
        /// gives. For example, CommandReply's 7 bytes become a 9-byte frame.
        /// </summary>
        internal static byte[] WithCrc(params byte[] body)
        {
            ModbusMaster.CRC c = ModbusMaster.CRC.Generate(body, 0, body.Length);
            return body.Concat(new[] { c.Lo, c.Hi }).ToArray();
        }

        // Read reply: sender, function, start address, byte count, data, CRC.
        internal static byte[] ReadReply(byte fc, ushort start, params byte[][] data)
        {
            // Flattening lets a test pass one array per register, in address order.
            byte[] bytes = data.SelectMany(d => d).ToArray();
            // The start address goes low byte first. The byte count uses only the low byte, and
            // its high byte is 0.
            byte[] head = { 0x55, fc, NTFUtil.GetLo(start), NTFUtil.GetHi(start), (byte)bytes.Length, 0 };
            return WithCrc(head.Concat(bytes).ToArray());
        }

        // Command reply: the request's first six bytes echoed, then the status or value.
        internal static byte[] CommandReply(byte[] req, byte value)
        {
            // The first six request bytes are slave, function, two address bytes and two count
            // bytes. The echo plus one status or value byte plus CRC gives the 9-byte length that
            // command generators report.
            return WithCrc(req.Take(6).Concat(new[] { value }).ToArray());
        }

        /// <summary>
        /// BitConverter uses host byte order, which matches the frame's low-first order on
        /// little-endian machines.
        /// </summary>
        private static byte[] F(float v) => BitConverter.GetBytes(v);

        [Fact]
        public void ReadFRomByNameAndAddress()
        {
            byte[] req = RequestGenerator.GenerateReadFRom(NTFConstants.NTF_SLAVE_ADRESS, FRomRegisterName.FLW_OUT_MOV_AVE, 3, out ushort len);
            // 0x23 is address 35, and the 9 bytes hold one byte and two floats. The length is 6 +
            // 9 + 2 = 17.
            Assert.Equal("55-42-23-00-02-00-09-00-E7-B7", BitConverter.ToString(req));
            Assert.Equal(17, len);

            Register[] regs = ResponseParser.ParseReadFROMsInRAM(req, ReadReply(0x42, 0x23, new byte[] { 7 }, F(1.5f), F(-2.25f)), 0x55);
            // The addresses step 35, 36, 40: one byte, then two 4-byte floats.
            Assert.Equal(new ushort[] { 35, 36, 40 }, regs.Select(r => r.address));
            Assert.Equal(7, regs[0].GetValue<byte>());
            Assert.Equal(1.5f, regs[1].GetValue<float>());
            Assert.Equal(-2.25f, regs[2].GetValue<float>());

            // By raw address the count is in bytes: 12 bytes at 12 gives 6 + 12 + 2 = 20. By name,
            // the count above was in registers.
            req = RequestGenerator.GenerateReadFRom(0x55, 12, 12, out len);
            Assert.Equal(new byte[] { 0x55, 0x42, 12, 0, 2, 0, 12, 0 }, req.Take(8));
            Assert.Equal(20, len);
            regs = ResponseParser.ParseReadFROMsInRAM(req, ReadReply(0x42, 12, System.Text.Encoding.ASCII.GetBytes("CUSTOMER0001")), 0x55);
            // The 12 bytes at address 12 form one char[] register, so ToString returns the whole
            // text.
            Assert.Equal("CUSTOMER0001", Assert.Single(regs).ToString());
        }

        [Fact]
        public void ReadFRomInFlash()
        {
            byte[] req = RequestGenerator.GenerateReadFRomInFlash(0x55, FRomRegisterName.Z_MO_DELAY_1, 2, out ushort len);
            ushort address = NTFConstants.FRomMap[(int)FRomRegisterName.Z_MO_DELAY_1].address;
            // Two Z_MO_DELAY_1 registers take 8 bytes, so each is 4 bytes wide. Function 0x43
            // reads from flash.
            Assert.Equal(WithCrc(0x55, 0x43, NTFUtil.GetLo(address), NTFUtil.GetHi(address), 2, 0, 8, 0), req);
            Assert.Equal(16, len);

            Register[] regs = ResponseParser.ParseReadFROMsInROM(req, ReadReply(0x43, address, BitConverter.GetBytes(-5), BitConverter.GetBytes(100000)), 0x55);
            Assert.Equal(new[] { -5, 100000 }, regs.Select(r => r.GetValue<int>()));
        }

        [Fact]
        public void ReadFRomInDefault()
        {
            byte[] req = RequestGenerator.GenerateReadFRomInDefault(0x55, (ushort)0, 35, out ushort len);
            Assert.Equal(0x44, req[1]);
            // Function 0x44 reads the factory defaults. A 35-byte read gives a reply of 6 + 35 + 2
            // = 43 bytes.
            Assert.Equal(43, len);

            byte[] text = System.Text.Encoding.ASCII.GetBytes("SERIAL000001CUSTOMER0001PRODUCT0001");
            Register[] regs = ResponseParser.ParseReadFROMsInFactorySettings(req, ReadReply(0x44, 0, text), 0x55);
            // The 35 bytes split into three text registers of 12, 12 and 11 bytes.
            Assert.Equal(new[] { "SERIAL000001", "CUSTOMER0001", "PRODUCT0001" }, regs.Select(r => r.ToString()));
        }

        [Fact]
        public void WriteFRomFromBytesOrRegisters()
        {
            var regs = new FRomRegisters();
            regs[FRomRegisterName.FLW_OUT_MOV_AVE].SetValue<byte>(9);
            regs[FRomRegisterName.FLW_OUT_4_20MA_SPAN].SetValue(2.5f);
            byte[] values = new byte[] { 9 }.Concat(F(2.5f)).ToArray();

            // Indices 3 and 4 are the byte at 35 and the float at 36, so the frame writes 5 bytes
            // at address 35.
            byte[] req = RequestGenerator.GenerateWriteFRom(0x55, regs.GetRange(3, 2), out ushort len);
            Assert.Equal(WithCrc(new byte[] { 0x55, 0x41, 35, 0, 5, 0 }.Concat(values).ToArray()), req);
            // The byte-array overload must produce the same frame as the register overload.
            Assert.Equal(req, RequestGenerator.GenerateWriteFRom(0x55, 35, values, out len));
            Assert.Equal(9, len);

            // For writes, status 1 parses as success and 0 as failure.
            Assert.True(ResponseParser.ParseWriteFROMsInRAM(req, CommandReply(req, 1), 0x55));
            Assert.False(ResponseParser.ParseWriteFROMsInRAM(req, CommandReply(req, 0), 0x55));
        }

        [Fact]
        public void ReadSRam()
        {
            byte[] req = RequestGenerator.GenerateReadSRam(0x55, SRamRegisterName.MO_APERTURE, 3, out ushort len);
            // MO_APERTURE is at 12. Three registers take 12 bytes: a float and two ints.
            Assert.Equal(WithCrc(0x55, 0x52, 12, 0, 2, 0, 12, 0), req);
            Assert.Equal(20, len);

            Register[] regs = ResponseParser.ParseReadSRAM(req, ReadReply(0x52, 12, F(33.5f), BitConverter.GetBytes(1200), BitConverter.GetBytes(-40)), 0x55);
            // GetValues returns doubles whatever the register type, so floats and ints compare in
            // one sequence.
            Assert.Equal(new[] { 33.5, 1200, -40 }, regs.Select(r => r.GetValues().Single()));
        }

        [Fact]
        public void WriteSRam()
        {
            var regs = new SRamRegisters();
            regs[SRamRegisterName.OP_MODE].SetValue<byte>(2);
            regs[SRamRegisterName.FLW_CNTR_MODE].SetValue<byte>(1);

            byte[] req = RequestGenerator.GenerateWriteSRam(0x55, regs.GetRange(1, 2), out ushort len);
            // Indices 1 and 2 are the one-byte registers at 4 and 5. Function 0x51 writes SRAM.
            Assert.Equal(WithCrc(0x55, 0x51, 4, 0, 2, 0, 2, 1), req);
            Assert.Equal(req, RequestGenerator.GenerateWriteSRam(0x55, 4, new byte[] { 2, 1 }, out len));
            Assert.True(ResponseParser.ParseWriteSRAMs(req, CommandReply(req, 1), 0x55));
        }

        [Fact]
        public void CopySettingsCommands()
        {
            // Copy commands share function 0x61 and differ only in the sub code in byte 2. Each
            // has count 1 and value 1.
            Assert.Equal(WithCrc(0x55, 0x61, 0x55, 0, 1, 0, 1), RequestGenerator.GenerateCopyFRomToFlash(0x55));
            Assert.Equal(WithCrc(0x55, 0x61, 0x54, 0, 1, 0, 1), RequestGenerator.GenerateCopyFRomToDefault(0x55));
            Assert.Equal(WithCrc(0x55, 0x61, 0x53, 0, 1, 0, 1), RequestGenerator.GenerateCopyFRomFromDefault(0x55, out ushort len));
            Assert.Equal(9, len);
        }

        [Fact]
        public void ReadDispo()
        {
            byte[] req = RequestGenerator.GenerateReadDispo(0x55, DispoRegisterName.FLW_OUT_MOV_AVE, 5, out ushort len);
            // Five Dispo registers from 72 take 8 bytes: four single bytes, then a 4-byte int at
            // 76.
            Assert.Equal(WithCrc(0x55, 0x82, 72, 0, 2, 0, 8, 0), req);
            Assert.Equal(16, len);

            Register[] regs = ResponseParser.ParseReadDispo(req, ReadReply(0x82, 72, new byte[] { 4, 5, 6, 0 }, BitConverter.GetBytes(3001)), 0x55);
            Assert.Equal(new[] { 4.0, 5, 6, 0, 3001 }, regs.Select(r => r.GetValues().Single()));
            Assert.Equal(76, regs[4].address);
        }

        [Fact]
        public void WriteDispo()
        {
            var regs = new DispoRegisters();
            regs[DispoRegisterName.SERIAL_SENS].Parse("SENS-1");

            // SERIAL_SENS at 104 is the last Dispo register (104 + 12 = 116), so Skip leaves just
            // it. "SENS-1" is padded with six zeros to 12 bytes.
            byte[] req = RequestGenerator.GenerateWriteDispo(0x55, regs.Skip((int)DispoRegisterName.SERIAL_SENS).ToList(), out ushort len);
            Assert.Equal(WithCrc(new byte[] { 0x55, 0x81, 104, 0, 12, 0, 0x53, 0x45, 0x4E, 0x53, 0x2D, 0x31, 0, 0, 0, 0, 0, 0 }), req);
            ResponseParser.ParseWriteDispo(req, CommandReply(req, 1), 0x55);
        }

        [Fact]
        public void CopyDispoToAndFromEEPROM()
        {
            byte[] to = RequestGenerator.GenerateCopyDispoToEEPROM(0x55, out ushort len);
            Assert.Equal(WithCrc(0x55, 0x61, 0x56, 0, 1, 0, 1), to);
            // These two commands accept status 0. ErrorTests shows 1 is refused.
            ResponseParser.ParseCopyDispoToEEPROM(to, CommandReply(to, 0), 0x55);

            byte[] from = RequestGenerator.GenerateCopyDispoFromEEPROM(0x55, out len);
            Assert.Equal(WithCrc(0x55, 0x62, 0x56, 0, 1, 0, 1), from);
            ResponseParser.ParseCopyDispoFromEEPROM(from, CommandReply(from, 0), 0x55);
        }

        [Fact]
        public void ReadDigiPots()
        {
            var reads = new List<byte[]>
            {
                RequestGenerator.GenerateReadDigiPot1Offset(0x55, out ushort len),
                RequestGenerator.GenerateReadDigiPot1Span(0x55, out len),
                RequestGenerator.GenerateReadDigiPot2Offset(0x55, out len),
                RequestGenerator.GenerateReadDigiPot2Span(0x55, out len),
            };
            // Sub codes 1 to 4 select the pot. The value byte sub * 50 (50 to 200) differs for
            // each, so a mix-up would show.
            for (byte sub = 1; sub <= 4; sub++)
            {
                byte[] req = reads[sub - 1];
                Assert.Equal(WithCrc(0x55, 0x62, sub, 0, 1, 0, 1), req);
                Assert.Equal(sub * 50, ResponseParser.ParseReadDigiPot(req, CommandReply(req, (byte)(sub * 50)), 0x55).GetValue<byte>());
            }
        }

        [Fact]
        public void WriteDigiPotsToRamOrRom()
        {
            var reg = new Register(typeof(byte), 0);
            reg.SetValue<byte>(200);
            var writes = new List<byte[]>
            {
                RequestGenerator.GenerateWriteDigiPot1OffsetRAM(0x55, reg, out ushort len),
                RequestGenerator.GenerateWriteDigiPot1SpanRAM(0x55, reg, out len),
                RequestGenerator.GenerateWriteDigiPot2OffsetRAM(0x55, reg, out len),
                RequestGenerator.GenerateWriteDigiPot2SpanRAM(0x55, reg, out len),
                RequestGenerator.GenerateWriteDigiPot1OffsetROM(0x55, reg, out len),
                RequestGenerator.GenerateWriteDigiPot1SpanROM(0x55, reg, out len),
                RequestGenerator.GenerateWriteDigiPot2OffsetROM(0x55, reg, out len),
                RequestGenerator.GenerateWriteDigiPot2SpanROM(0x55, reg, out len),
            };
            // Sub codes 1 to 4 write the pots in RAM and 5 to 8 in ROM. Byte 6 carries the
            // register value 200.
            for (byte sub = 1; sub <= 8; sub++)
            {
                byte[] req = writes[sub - 1];
                Assert.Equal(WithCrc(0x55, 0x61, sub, 0, 1, 0, 200), req);
                ResponseParser.ParseWriteDigiPot(req, CommandReply(req, 1), 0x55);
            }
        }

        [Fact]
        public void SetNTFTimerSendsNonZeroAsOne()
        {
            var reg = new Register(typeof(byte), 0);
            reg.SetValue<byte>(5);
            // The register holds 5, but byte 6 is sent as 1. Zero is sent as 0.
            byte[] req = RequestGenerator.GenerateSetNTFTimer(0x55, reg, out ushort len);
            Assert.Equal(WithCrc(0x55, 0x61, 0x70, 0, 1, 0, 1), req);
            ResponseParser.ParseSetNTFTimer(req, CommandReply(req, 1), 0x55);

            reg.SetValue<byte>(0);
            Assert.Equal(0, RequestGenerator.GenerateSetNTFTimer(0x55, reg, out len)[6]);
        }

        [Fact]
        public void SystemReset()
        {
            Assert.Equal(WithCrc(0x55, 0x61, 0x59, 0, 1, 0, 1), RequestGenerator.GenerateSystemReset(0x55));
        }

        [Fact]
        public void ReceiveNtfLog()
        {
            RequestGenerator.GetNtfLogResponseLength(out ushort len);
            // 76 = 6 header + 68 data + 2 CRC. The data is 2 bytes, an int, 15 floats and 2 bytes.
            Assert.Equal(76, len);

            float[] values = Enumerable.Range(1, 15).Select(i => i * 0.5f).ToArray();
            byte[] res = ReadReply(0x00, 0, new byte[2], BitConverter.GetBytes(321), values.SelectMany(F).ToArray(), new byte[2]);
            Assert.Equal(len, res.Length);

            // The log parser takes no request or slave address, so the header bytes here only fill
            // their places.
            Register[] regs = ResponseParser.ParseNtfLog(res);
            Assert.Equal(18, regs.Length);
            Assert.Equal(321, regs[(int)NTFLogRegisterName.CULC_SAMPLE_NO].GetValue<int>());
            Assert.Equal(values, regs.Skip(2).Take(15).Select(r => r.GetValue<float>()));
            // DUMMY_1 starts at 66 = 2 + 4 + 15 × 4, after the floats.
            Assert.Equal(66, regs[(int)NTFLogRegisterName.DUMMY_1].address);
        }
    }
}
