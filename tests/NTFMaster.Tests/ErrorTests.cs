/*
 * Checks that the parsers and request generators refuse bad frames: each case expects an
 * NTFApplicationException or an NTFDataLinkException. Replies are built with the FrameTests
 * helpers, which are imported through the static using. Each reply test parses against ReadReq, a
 * one-register read from slave 0x55.
 */
using System;
using System.Linq;
using NTFMaster.Common;
using NTFMaster.Frame;
using NTFMaster.Registers;
using Xunit;
using static NTFMaster.Tests.FrameTests;

namespace NTFMaster.Tests
{
    public class ErrorTests
    {
        /// <summary>
        /// FrameTests shows FLW_OUT_MOV_AVE is a one-byte register at address 35, so a valid reply
        /// to this request carries a single data byte.
        /// </summary>
        private static readonly byte[] ReadReq = RequestGenerator.GenerateReadFRom(0x55, FRomRegisterName.FLW_OUT_MOV_AVE, 1, out _);

        [Fact]
        public void WrongSenderFunctionOrSubCodeCarriesBothFrames()
        {
            // The sender byte is changed to 0x56 after the CRC was computed. Take(7) keeps the
            // 6-byte header plus the data byte and drops the stale CRC, so WithCrc can recompute
            // it. This way the address check fails, not the CRC check.
            byte[] fromOther = ReadReply(0x42, 35, new byte[] { 1 });
            fromOther[0] = 0x56;
            var ex = Assert.Throws<NTFApplicationException>(() => ResponseParser.ParseReadFROMsInRAM(ReadReq, WithCrc(fromOther.Take(7).ToArray()), 0x55));
            Assert.Equal(0x42, ex.FunctionCode);
            Assert.Contains("slave address", ex.Message);

            // The reply uses function 0x43 where the read-RAM request sent 0x42, so the function
            // check fails while the address and CRC are valid.
            ex = Assert.Throws<NTFApplicationException>(() => ResponseParser.ParseReadFROMsInRAM(ReadReq, ReadReply(0x43, 35, new byte[] { 1 }), 0x55));
            Assert.Contains("Function code", ex.Message);

            byte[] pot1 = RequestGenerator.GenerateReadDigiPot1Offset(0x55, out _);
            // The request asks for sub code 1, but the reply carries sub code 2. The test expects
            // ExceptionCode to equal that 2.
            ex = Assert.Throws<NTFApplicationException>(() => ResponseParser.ParseReadDigiPot(pot1, WithCrc(0x55, 0x62, 2, 0, 1, 0, 9), 0x55));
            Assert.Contains("Sub Function code", ex.Message);
            Assert.Equal(2, ex.ExceptionCode);
        }

        [Fact]
        public void BadByteCountOrRegisterOverrunIsRefused()
        {
            // Setting byte 4 to 1 declares one data byte while two follow. Take(8) cuts the old
            // CRC off the 6 header and 2 data bytes before WithCrc recomputes it.
            byte[] res = ReadReply(0x42, 35, new byte[] { 1, 2 });
            res[4] = 1;
            var ex = Assert.Throws<NTFApplicationException>(() => ResponseParser.ParseReadFROMsInRAM(ReadReq, WithCrc(res.Take(8).ToArray()), 0x55));
            Assert.Equal("illegal byte count", ex.Message);

            // A float register at 36 with only two of its four bytes in the reply.
            ex = Assert.Throws<NTFApplicationException>(() => ResponseParser.ParseReadFROMsInRAM(ReadReq, ReadReply(0x42, 35, new byte[] { 1, 2, 3 }), 0x55));
            Assert.Equal("illegal data value", ex.Message);
        }

        [Fact]
        public void CrcErrorIsDataLinkReasonThree()
        {
            // Byte 6 is the first data byte. Flipping it without recomputing the CRC makes only
            // the CRC check fail.
            byte[] res = ReadReply(0x42, 35, new byte[] { 1 });
            res[6] ^= 0xFF;
            var ex = Assert.Throws<NTFDataLinkException>(() => ResponseParser.ParseReadFROMsInRAM(ReadReq, res, 0x55));
            Assert.Equal(NTFDataLinkException.CRCError, ex.Reason);
        }

        [Fact]
        public void FailedStatusThrows()
        {
            // Status 1 is refused for this copy command, while FrameTests accepts 0. Write
            // commands treat 1 as success instead.
            byte[] req = RequestGenerator.GenerateCopyDispoToEEPROM(0x55, out _);
            Assert.Throws<NTFApplicationException>(() => ResponseParser.ParseCopyDispoToEEPROM(req, CommandReply(req, 1), 0x55));
        }

        [Fact]
        public void OverLimitReadOrWriteIsRefused()
        {
            // A 243-byte read gives an expected reply of 251 bytes: 6 header, 243 data and 2 CRC.
            // One byte more is refused, and the write below has the same bound.
            RequestGenerator.GenerateReadFRom(0x55, (ushort)0, 243, out ushort len);
            Assert.Equal(251, len);
            Assert.Throws<NTFApplicationException>(() => RequestGenerator.GenerateReadFRom(0x55, (ushort)0, 244, out len));
            Assert.Throws<NTFApplicationException>(() => RequestGenerator.GenerateReadFRom(0x55, FRomRegisterName.SERIAL_NO, 60, out len));

            Assert.Equal(251, RequestGenerator.GenerateWriteFRom(0x55, 0, new byte[243], out len).Length);
            Assert.Throws<NTFApplicationException>(() => RequestGenerator.GenerateWriteFRom(0x55, 0, new byte[244], out len));
        }

        [Fact]
        public void ReadLengthPastUshortWrapIsRefused()
        {
            // Adding the 8 header and CRC bytes to 65530 gives 65538. In a ushort that wraps to 2,
            // so the generator must refuse the read instead of reporting a short reply length.
            Assert.Throws<NTFApplicationException>(() => RequestGenerator.GenerateReadFRom(0x55, (ushort)0, 65530, out _));
        }
    }
}
