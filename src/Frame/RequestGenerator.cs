/*
 * Builds request frames for a slave device as byte arrays, each closed by a two-byte
 * ModbusMaster.CRC stored Lo then Hi. Read requests go through GenerateReadBytes as fixed 10-byte
 * frames. Write requests go through GenerateWriteBytes, which prefixes the data with a 6-byte
 * header. Commands go through GenerateCommandFrame as 9-byte frames carrying a sub-function code
 * and one value byte. Overloads that take register names or Register lists turn them into a start
 * address and byte length through the NTFConstants maps. Most builders also return, through
 * responseLength, the reply size the caller should expect.
 */
using NTFMaster.Common;
using NTFMaster.Registers;
using System.Collections.Generic;
using System;

namespace NTFMaster.Frame
{
    /// <summary>
    /// Holds no fields, and every builder allocates a new array, so calls need no particular order.
    /// </summary>
    public static class RequestGenerator
    {
        /// <summary>
        /// Lays out slave address, function code, the startAdress bytes from GetLo then GetHi, the
        /// fixed pair 0x2, 0x0, the byteLength bytes in the same order, and then the CRC. The frame
        /// is 10 bytes for any byteLength; only the reply grows with it.
        /// </summary>
        public static byte[] GenerateReadBytes(byte slaveAddress, byte funcCode, ushort startAdress, ushort byteLength)
        {
            byte[] ret = new byte[10] { slaveAddress, funcCode, NTFUtil.GetLo(startAdress), NTFUtil.GetHi(startAdress), 0x2, 0x0, NTFUtil.GetLo(byteLength), NTFUtil.GetHi(byteLength), 0, 0 };

            // The CRC covers bytes 0 to 7, and its Lo part goes to index 8 before Hi at index 9.
            ModbusMaster.CRC c = ModbusMaster.CRC.Generate(ret, 0, 8);
            ret[8] = c.Lo;
            ret[9] = c.Hi;
            return ret;
        }

        //---------------------------------

        public static byte[] GenerateReadFRom(byte slaveAddress, ushort startAddress, ushort byteLength, out ushort responseLength)
        {
            // A read reply carries 6 header bytes and 2 CRC bytes around the data, so 16 data
            // bytes mean a 24-byte reply. The check below adds before any cast, so no byteLength
            // wraps past it.
            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            // The call is refused before any frame is built. Because out arguments are passed by
            // reference, the caller's variable already holds responseLength when this throws.
            if (byteLength + NTFConstants.RESPONSE_LENGTH_BASE > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{byteLength + NTFConstants.RESPONSE_LENGTH_BASE}byteのレスポンスを受けようとしました");

            // The address overloads differ only in function code.
            // ResponseParser.ParseReadFROMsInRAM is the parser that accepts FC_READ_FROMS.
            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_FROMS, startAddress, byteLength);
        }

        /// <summary>
        /// Reads registerCount consecutive FRomMap entries, beginning at the entry whose index is
        /// the numeric value of startRegisterName.
        /// </summary>
        public static byte[] GenerateReadFRom(byte slaveAddress, FRomRegisterName startRegisterName, ushort registerCount, out ushort responseLength)
        {
            // The first entry's address becomes the request's start address, so the read covers
            // one unbroken byte range from there.
            ushort address = NTFConstants.FRomMap[(int)startRegisterName].address;
            ushort byteLength = 0;
            // Only the entries' byte lengths are summed, and the later entries' addresses are not
            // used. Example: entries of 2, 4 and 2 bytes give byteLength 8. A registerCount of 0
            // leaves byteLength at 0.
            for (int index = 0; index < registerCount; index++) byteLength += NTFConstants.FRomMap[(int)startRegisterName + index].byteLength;

            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            // This is the same 251-byte reply limit as the address overload, tested here on
            // responseLength itself.
            if (responseLength > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{responseLength}byteのレスポンスを受けようとしました");

            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_FROMS, address, byteLength);
        }

        //---------------------------------

        public static byte[] GenerateReadFRomInFlash(byte slaveAddress, ushort startAddress, ushort byteLength, out ushort responseLength)
        {
            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (byteLength + NTFConstants.RESPONSE_LENGTH_BASE > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{byteLength + NTFConstants.RESPONSE_LENGTH_BASE}byteのレスポンスを受けようとしました");

            // FC_READ_FROMS_IN_FLASH is the code ResponseParser.ParseReadFROMsInROM checks for, so
            // a reply to this request must be parsed there.
            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_FROMS_IN_FLASH, startAddress, byteLength);
        }

        public static byte[] GenerateReadFRomInFlash(byte slaveAddress, FRomRegisterName startRegisterName, ushort registerCount, out ushort responseLength)
        {
            ushort address = NTFConstants.FRomMap[(int)startRegisterName].address;
            ushort byteLength = 0;
            // The byte length is summed from FRomMap in the same way as in the FC_READ_FROMS
            // overload.
            for (int index = 0; index < registerCount; index++) byteLength += NTFConstants.FRomMap[(int)startRegisterName + index].byteLength;

            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (responseLength > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{responseLength}byteのレスポンスを受けようとしました");

            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_FROMS_IN_FLASH, address, byteLength);
        }

        //---------------------------------

        public static byte[] GenerateReadFRomInDefault(byte slaveAddress, ushort startAddress, ushort byteLength, out ushort responseLength)
        {
            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (byteLength + NTFConstants.RESPONSE_LENGTH_BASE > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{byteLength + NTFConstants.RESPONSE_LENGTH_BASE}byteのレスポンスを受けようとしました");

            // ResponseParser.ParseReadFROMsInFactorySettings is the parser that accepts
            // FC_READ_FROMS_IN_DEFAULT.
            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_FROMS_IN_DEFAULT, startAddress, byteLength);
        }

        public static byte[] GenerateReadFRomInDefault(byte slaveAddress, FRomRegisterName startRegisterName, ushort registerCount, out ushort responseLength)
        {
            ushort address = NTFConstants.FRomMap[(int)startRegisterName].address;
            ushort byteLength = 0;
            for (int index = 0; index < registerCount; index++) byteLength += NTFConstants.FRomMap[(int)startRegisterName + index].byteLength;

            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (responseLength > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{responseLength}byteのレスポンスを受けようとしました");

            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_FROMS_IN_DEFAULT, address, byteLength);
        }

        //---------------------------------

        public static byte[] GenerateReadSRam(byte slaveAddress, ushort startAddress, ushort byteLength, out ushort responseLength)
        {
            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (byteLength + NTFConstants.RESPONSE_LENGTH_BASE > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{byteLength + NTFConstants.RESPONSE_LENGTH_BASE}byteのレスポンスを受けようとしました");

            // ResponseParser.ParseReadSRAM is the parser that accepts FC_READ_SRAMS, and it
            // decodes the data through SRamRegisters.
            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_SRAMS, startAddress, byteLength);
        }

        public static byte[] GenerateReadSRam(byte slaveAddress, SRamRegisterName startRegisterName, ushort registerCount, out ushort responseLength)
        {
            // This follows the FRomMap pattern above, but looks up start address and lengths in
            // SRamMap.
            ushort address = NTFConstants.SRamMap[(int)startRegisterName].address;
            ushort byteLength = 0;
            for (int index = 0; index < registerCount; index++) byteLength += NTFConstants.SRamMap[(int)startRegisterName + index].byteLength;

            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (responseLength > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{responseLength}byteのレスポンスを受けようとしました");

            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_SRAMS, address, byteLength);
        }

        //-------------------------

        public static byte[] GenerateWriteBytes(byte slaveAddress, byte funcCode, ushort startAddress, byte[] values)
        {
            // values must not be null, since its Length is read first.
            ushort byteLength = (ushort)values.Length;
            // The frame holds a 6-byte header, then the data, then 2 CRC bytes. Example: 4 data
            // bytes give a 12-byte frame. Under the 251-byte limit below, at most 243 data bytes
            // fit.
            byte[] ret = new byte[6 + byteLength + 2];

            // Unlike the read builders, this limit applies to the request itself. It is checked
            // before the array is filled.
            if (ret.Length > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{ret.Length}byteのリクエストをしようとしました");

            ret[0] = slaveAddress;
            ret[1] = funcCode;
            ret[2] = NTFUtil.GetLo(startAddress);
            ret[3] = NTFUtil.GetHi(startAddress);
            // The byte count uses the same GetLo-then-GetHi order as the address.
            ret[4] = NTFUtil.GetLo(byteLength);
            ret[5] = NTFUtil.GetHi(byteLength);

            // Data starts at index 6, right after the header, in the order the caller gave.
            for (int index = 0; index < byteLength; index++) ret[index + 6] = values[index];

            // The CRC covers every byte except its own two slots at the end.
            ModbusMaster.CRC c = ModbusMaster.CRC.Generate(ret, 0, ret.Length - 2);
            ret[ret.Length - 2] = c.Lo;
            ret[ret.Length - 1] = c.Hi;
            return ret;
        }

        //---------------------------

        public static byte[] GenerateWriteFRom(byte slaveAddress, ushort startAddress, byte[] values, out ushort responseLength)
        {
            // The expected reply size is the same fixed value whatever values.Length is.
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateWriteBytes(slaveAddress, NTFConstants.FC_WRITE_FROMS, startAddress, values);
        }

        //--

        public static byte[] GenerateWriteSRam(byte slaveAddress, ushort startAddress, byte[] values, out ushort responseLength)
        {
            // ResponseParser.ParseWriteSRAMs is the parser that accepts FC_WRITE_SRAMS replies,
            // and it reports byte 6 as a bool.
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateWriteBytes(slaveAddress, NTFConstants.FC_WRITE_SRAMS, startAddress, values);
        }

        //-------------------------

        public static byte[] GenerateWriteFRom(byte slaveAddress, IReadOnlyList<Register> fromRegistersList, out ushort responseLength)
        {
            // The list must hold at least one register, since the start address is read from
            // element 0. Only that address is sent, so the other registers' bytes land at the
            // addresses that follow, in list order. Example: a 2-byte register at 0x10 followed by
            // a 4-byte one writes 6 bytes from 0x10, with the second register at 0x12.
            ushort startAddress = fromRegistersList[0].address;

            List<byte> bytesList = new List<byte>();
            int count = fromRegistersList.Count;
            // Each register's byteValues are appended as they stand. GenerateWriteBytes then holds
            // the total to its 251-byte frame limit.
            for (int i = 0; i < count; i++) bytesList.AddRange(fromRegistersList[i].byteValues);

            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateWriteBytes(slaveAddress, NTFConstants.FC_WRITE_FROMS, startAddress, bytesList.ToArray());
        }

        //--

        public static byte[] GenerateWriteSRam(byte slaveAddress, IReadOnlyList<Register> sramRegistersList, out ushort responseLength)
        {
            // This has the same rule as the FRom list overload: element 0 supplies the only
            // address sent, and the bytes of all registers follow it contiguously.
            ushort startAddress = sramRegistersList[0].address;

            List<byte> bytesList = new List<byte>();
            int count = sramRegistersList.Count;
            for (int i = 0; i < count; i++) bytesList.AddRange(sramRegistersList[i].byteValues);

            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateWriteBytes(slaveAddress, NTFConstants.FC_WRITE_SRAMS, startAddress, bytesList.ToArray());
        }

        //-------------------------

        private static byte[] GenerateCommandFrame(byte slaveAddress, byte fc, byte sub, byte value)
        {
            // The frame is slave, function code, sub-function code, the fixed bytes 0, 1, 0, and
            // then the single value byte at index 6. The CRC over the first 7 bytes fills indexes
            // 7 and 8. ResponseParser.ParseCommon compares the reply's byte 2 with this sub code
            // and reads the status from the reply's byte 6.
            byte[] ret = new byte[9] { slaveAddress, fc, sub, 0, 1, 0, value, 0, 0 };
            ModbusMaster.CRC c = ModbusMaster.CRC.Generate(ret, 0, 7);
            ret[7] = c.Lo;
            ret[8] = c.Hi;

            return ret;
        }

        //-------------------------

        public static byte[] GenerateCopyFRomToFlash(byte slaveAddress)
        {
            // Sends value 1 and gives no reply length. GenerateCopyFRomToDefault and
            // GenerateSystemReset are built the same way.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_FROMS_COPY_TO_FLASH, 1);
        }

        //-------------------------

        public static byte[] GenerateCopyFRomToDefault(byte slaveAddress)
        {
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_FROMS_COPY_TO_DEFAULT, 1);
        }

        //-------------------------

        public static byte[] GenerateCopyFRomFromDefault(byte slaveAddress, out ushort responseLength)
        {
            // Only this FRom copy command also returns the fixed common reply length.
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_FROMS_COPY_FROM_DEFAULT, 1);
        }

        //-------------------------

        public static void GetNtfLogResponseLength(out ushort responseLength)
        {
            ushort byteLength = 0;
            // Sums the byte lengths of the first N NtfLogMap entries, where N is the number of
            // names in NTFLogRegisterName. Counting therefore starts at entry 0, as ParseNtfLog
            // starts decoding at address 0. No frame is built here.
            for (int index = 0; index < Enum.GetNames(typeof(NTFLogRegisterName)).Length; index++) byteLength += NTFConstants.NtfLogMap[index].byteLength;

            // The total is cast to ushort without the 251-byte check the read builders apply.
            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);
        }

        //-------------------------

        public static byte[] GenerateReadDispo(byte slaveAddress, DispoRegisterName startRegisterName, ushort registerCount, out ushort responseLength)
        {
            // Uses the same consecutive-entry walk as the FRom overloads, but over DispoMap.
            // ResponseParser.ParseReadDispo is the parser that accepts FC_READ_DISPO.
            ushort address = NTFConstants.DispoMap[(int)startRegisterName].address;
            ushort byteLength = 0;
            for (int index = 0; index < registerCount; index++) byteLength += NTFConstants.DispoMap[(int)startRegisterName + index].byteLength;

            responseLength = (ushort)(byteLength + NTFConstants.RESPONSE_LENGTH_BASE);

            if (responseLength > 251) throw new NTFApplicationException($"通信可能な長さは251byte以下ですが{responseLength}byteのレスポンスを受けようとしました");

            return GenerateReadBytes(slaveAddress, NTFConstants.FC_READ_DISPO, address, byteLength);
        }

        //-----------------------

        public static byte[] GenerateWriteDispo(byte slaveAddress, IReadOnlyList<Register> regs, out ushort responseLength)
        {
            // The list must not be empty. The bytes are written contiguously from element 0's
            // address. The reply is checked by ParseWriteDispo, which requires the reply's byte 2
            // to equal this frame's byte 2, the start address's GetLo byte.
            ushort startAddress = regs[0].address;

            List<byte> bytesList = new List<byte>();
            int count = regs.Count;
            for (int i = 0; i < count; i++) bytesList.AddRange(regs[i].byteValues);

            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateWriteBytes(slaveAddress, NTFConstants.FC_WRITE_DISPO, startAddress, bytesList.ToArray());
        }

        //-------------------------

        public static byte[] GenerateCopyDispoToEEPROM(byte slaveAddress, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            // Sent under FC_WRITE_COMMAND. ParseCopyDispoToEEPROM expects that code back, with a
            // returned value of 0.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DISPO_TO_EEPROM, 1);
        }

        public static byte[] GenerateCopyDispoFromEEPROM(byte slaveAddress, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            // This uses FC_READ_COMMAND rather than the write code, and ParseCopyDispoFromEEPROM
            // checks for that same code.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_READ_COMMAND, NTFConstants.SUB_FC_DISPO_FROM_EEPROM, 1);
        }

        //-------------------------

        public static byte[] GenerateReadDigiPot1Offset(byte slaveAddress, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            // The four DigiPot reads differ only in sub-function code and all send value 1.
            // ParseReadDigiPot returns the reply's byte 6 as a one-byte register.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_READ_COMMAND, NTFConstants.SUB_FC_DIGI_POT_1_OFFSET, 1);
        }

        public static byte[] GenerateReadDigiPot1Span(byte slaveAddress, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_READ_COMMAND, NTFConstants.SUB_FC_DIGI_POT_1_SPAN, 1);
        }

        public static byte[] GenerateReadDigiPot2Offset(byte slaveAddress, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_READ_COMMAND, NTFConstants.SUB_FC_DIGI_POT_2_OFFSET, 1);
        }

        public static byte[] GenerateReadDigiPot2Span(byte slaveAddress, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_READ_COMMAND, NTFConstants.SUB_FC_DIGI_POT_2_SPAN, 1);
        }

        //--

        public static byte[] GenerateWriteDigiPot1OffsetRAM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            // Only one byte fits the command frame, so the register's value is read through
            // GetValue<byte>. ParseWriteDigiPot expects a returned value of 1.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_1_OFFSET_RAM, reg.GetValue<byte>());
        }
        public static byte[] GenerateWriteDigiPot1SpanRAM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_1_SPAN_RAM, reg.GetValue<byte>());
        }

        //--

        public static byte[] GenerateWriteDigiPot2OffsetRAM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_2_OFFSET_RAM, reg.GetValue<byte>());
        }
        public static byte[] GenerateWriteDigiPot2SpanRAM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_2_SPAN_RAM, reg.GetValue<byte>());
        }

        //--

        public static byte[] GenerateWriteDigiPot1OffsetROM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            // The ROM variants mirror the RAM ones and change only the sub-function code.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_1_OFFSET_ROM, reg.GetValue<byte>());
        }
        public static byte[] GenerateWriteDigiPot1SpanROM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_1_SPAN_ROM, reg.GetValue<byte>());
        }

        //--

        public static byte[] GenerateWriteDigiPot2OffsetROM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_2_OFFSET_ROM, reg.GetValue<byte>());
        }
        public static byte[] GenerateWriteDigiPot2SpanROM(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_DIGI_POT_2_SPAN_ROM, reg.GetValue<byte>());
        }

        //---

        public static byte[] GenerateSystemReset(byte slaveAddress)
        {
            // Sends value 1 and gives no reply length.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_SYSTEM_RESET, 1);
        }

        //--

        public static byte[] GenerateSetNTFTimer(byte slaveAddress, Register reg, out ushort responseLength)
        {
            responseLength = NTFConstants.RESPONSE_LENGTH_COMMON; // slaveAddress 1byte + funcCode 1byte + subFuncCode 1byte + returnValue 1byte + crc 2bytes + 余裕3

            byte value = reg.GetValue<byte>();
            // Any non-zero value is sent as 1, so the value byte is only ever 0 or 1. Example: a
            // register holding 5 sends 1, and one holding 0 sends 0.
            if (value != 0) value = 1;

            // ParseSetNTFTimer expects a returned value of 1 whichever value was sent.
            return GenerateCommandFrame(slaveAddress, NTFConstants.FC_WRITE_COMMAND, NTFConstants.SUB_FC_SET_NTF_TIM, value);
        }
    }
}
