/*
 * Checks and decodes reply frames for the requests RequestGenerator builds. Every parser except
 * ParseNtfLog first compares the reply's slave address and function code with the expected ones,
 * and only then recomputes the CRC, so a header mismatch is reported before a CRC error. Read
 * replies are then length-checked and split into Register objects by walking the data address by
 * address through the register tables. Command replies are judged by the status byte at index 6.
 * Failed checks throw, except in ParseWriteFROMsInRAM and ParseWriteSRAMs, which return false on a
 * bad status byte.
 */
using NTFMaster.Common;
using NTFMaster.Registers;
using System.Collections.Generic;
using System.Linq;


namespace NTFMaster.Frame
{
    /// <summary>
    /// Holds no state, and every member is static.
    /// </summary>
    public class ResponseParser
    {
        /// <summary>
        /// resCode[0] and resCode[1] are read directly, so a reply shorter than 2 bytes throws
        /// IndexOutOfRangeException instead. Both frames are carried in the exception.
        /// </summary>
        private static void CheckHeader(byte[] reqCode, byte[] resCode, byte slaveAdress, byte funcCode)
        {
            if (resCode[0] != slaveAdress) throw new NTFApplicationException("recieved illegal slave address!", reqCode, resCode);
            if (resCode[1] != funcCode) throw new NTFApplicationException("recieved illegal Function code!", reqCode, resCode);
        }

        /// <summary>
        /// Callers pass reqCode[2], so the reply must echo whatever the request held at byte 2.
        /// </summary>
        private static void CheckHeader(byte[] reqCode, byte[] resCode, byte slaveAdress, byte funcCode, byte subCode)
        {
            CheckHeader(reqCode, resCode, slaveAdress, funcCode);
            if (resCode[2] != subCode) throw new NTFApplicationException("recieved illegal Sub Function code!", reqCode, resCode);
        }

        private static void CheckCRC(byte[] reqCode, byte[] resCode)
        {
            // The CRC is recomputed over all but the last two bytes and compared Lo to the
            // second-last byte and Hi to the last, the order RequestGenerator writes them.
            ModbusMaster.CRC c = ModbusMaster.CRC.Generate(resCode, 0, resCode.Length - 2);
            // A mismatch raises NTFDataLinkException with the CRCError code, a different type from
            // the NTFApplicationException that header and status failures raise.
            if ((c.Lo != resCode[resCode.Length - 2]) || (c.Hi != resCode[resCode.Length - 1])) throw new NTFDataLinkException("CRC Error", NTFDataLinkException.CRCError);
        }

        private static void ParseCommon(byte[] reqCode, byte[] resCode, byte slaveAddress, byte func, byte ret)
        {
            // The sub-function is taken from the request's byte 2. For a GenerateCommandFrame
            // request that is the sub code. For a GenerateWriteBytes frame, as in ParseWriteDispo,
            // it is the start address's GetLo byte.
            CheckHeader(reqCode, resCode, slaveAddress, func, reqCode[2]);

            CheckCRC(reqCode, resCode);

            // Example: ParseWriteDigiPot passes ret 1, so a reply holding 0 at byte 6 throws with
            // func, sub, expect=1 and value=0 in the message.
            if (resCode[6] != ret)
            {
                throw new NTFApplicationException("Failed to execute NTF Command service. func=" + func + ",sub=" + reqCode[2] + ",expect=" + ret + ",value=" + resCode[6]);
            }
        }


        //--------------

        public static Register[] ParseReadFROMsInRAM(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_FROMS);

            CheckCRC(reqCode, resCode);

            // Start address and byte count come from the reply, not the request, so the decoded
            // registers follow what the device says it returned.
            ushort startAdress = NTFUtil.ToUshort(resCode[2], resCode[3]);
            ushort byteCount = NTFUtil.ToUshort(resCode[4], resCode[5]);

            // The frame length must equal the data length plus RESPONSE_LENGTH_BASE exactly. Any
            // extra or missing byte is refused before decoding.
            if (resCode.Length != byteCount + NTFConstants.RESPONSE_LENGTH_BASE) throw new NTFApplicationException("illegal byte count", reqCode, resCode);

            // The data begins at index 6, after the reply header.
            byte[] dataArray = resCode.Skip(6).Take(byteCount).ToArray();

            List<Register> ret = new List<Register>();

            ushort byteAdress = startAdress;
            int dataOfsset = 0;
            // The walk ends only when dataOfsset reaches byteCount exactly. Each step asks
            // FRomRegisters for the register at byteAdress and consumes its byteLength bytes.
            while (dataOfsset != byteCount)
            {
                Register reg = FRomRegisters.GenerateRegisterByAddress(byteAdress);
                ushort regByteLength = reg.byteLength;

                // Example: with byteCount 6 and two 4-byte registers, the offset is 4 after the
                // first one, and 4 + 4 > 6 throws instead of reading past the data.
                if (dataOfsset + regByteLength > byteCount) throw new NTFApplicationException("illegal data value", reqCode, resCode);

                byte[] targetValues = dataArray.Skip(dataOfsset).Take(regByteLength).ToArray();
                // SetByteValues receives a slice holding only this register's bytes, so the offset
                // passed is 0.
                reg.SetByteValues(targetValues, 0);
                ret.Add(reg);

                // Address and offset advance together, so the next lookup lands right after this
                // register.
                byteAdress += regByteLength;
                dataOfsset += regByteLength;
            }
            return ret.ToArray();
        }

        //--

        public static Register[] ParseReadFROMsInROM(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // The walk is the same as in ParseReadFROMsInRAM, but only FC_READ_FROMS_IN_FLASH
            // replies pass the header check.
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_FROMS_IN_FLASH);

            CheckCRC(reqCode, resCode);

            ushort startAdress = NTFUtil.ToUshort(resCode[2], resCode[3]);
            ushort byteCount = NTFUtil.ToUshort(resCode[4], resCode[5]);

            if (resCode.Length != byteCount + NTFConstants.RESPONSE_LENGTH_BASE) throw new NTFApplicationException("illegal byte count", reqCode, resCode);

            byte[] dataArray = resCode.Skip(6).Take(byteCount).ToArray();

            List<Register> ret = new List<Register>();

            ushort byteAdress = startAdress;
            int dataOfsset = 0;
            while (dataOfsset != byteCount)
            {
                Register reg = FRomRegisters.GenerateRegisterByAddress(byteAdress);
                ushort regByteLength = reg.byteLength;

                if (dataOfsset + regByteLength > byteCount) throw new NTFApplicationException("illegal data value", reqCode, resCode);

                byte[] targetValues = dataArray.Skip(dataOfsset).Take(regByteLength).ToArray();
                ret.Add(reg);
                reg.SetByteValues(targetValues, 0);

                dataOfsset += regByteLength;
                byteAdress += regByteLength;
            }
            return ret.ToArray();
        }

        //--

        public static Register[] ParseReadFROMsInFactorySettings(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // The walk is the same, but only FC_READ_FROMS_IN_DEFAULT replies pass the header
            // check.
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_FROMS_IN_DEFAULT);

            CheckCRC(reqCode, resCode);

            ushort startAdress = NTFUtil.ToUshort(resCode[2], resCode[3]);
            ushort byteCount = NTFUtil.ToUshort(resCode[4], resCode[5]);

            if (resCode.Length != byteCount + NTFConstants.RESPONSE_LENGTH_BASE) throw new NTFApplicationException("illegal byte count", reqCode, resCode);

            byte[] dataArray = resCode.Skip(6).Take(byteCount).ToArray();

            List<Register> ret = new List<Register>();

            ushort byteAdress = startAdress;
            int dataOfsset = 0;
            while (dataOfsset != byteCount)
            {
                Register reg = FRomRegisters.GenerateRegisterByAddress(byteAdress);
                ushort regByteLength = reg.byteLength;

                if (dataOfsset + regByteLength > byteCount) throw new NTFApplicationException("illegal data value", reqCode, resCode);

                byte[] targetValues = dataArray.Skip(dataOfsset).Take(regByteLength).ToArray();
                ret.Add(reg);
                reg.SetByteValues(targetValues, 0);

                dataOfsset += regByteLength;
                byteAdress += regByteLength;
            }
            return ret.ToArray();
        }

        //---

        public static Register[] ParseReadSRAM(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_SRAMS);

            CheckCRC(reqCode, resCode);

            ushort startAdress = NTFUtil.ToUshort(resCode[2], resCode[3]);
            ushort byteCount = NTFUtil.ToUshort(resCode[4], resCode[5]);

            if (resCode.Length != byteCount + NTFConstants.RESPONSE_LENGTH_BASE) throw new NTFApplicationException("illegal byte count", reqCode, resCode);

            byte[] dataArray = resCode.Skip(6).Take(byteCount).ToArray();

            List<Register> ret = new List<Register>();

            ushort byteAdress = startAdress;
            int dataOfsset = 0;
            while (dataOfsset != byteCount)
            {
                // SRamRegisters supplies the registers in place of FRomRegisters, and the rest of
                // the walk is unchanged.
                Register reg = SRamRegisters.GenerateRegisterByAddress(byteAdress);
                ushort regByteLength = reg.byteLength;

                if (dataOfsset + regByteLength > byteCount) throw new NTFApplicationException("illegal data value", reqCode, resCode);

                byte[] targetValues = dataArray.Skip(dataOfsset).Take(regByteLength).ToArray();
                reg.SetByteValues(targetValues, 0);
                ret.Add(reg);

                dataOfsset += regByteLength;
                byteAdress += regByteLength;
            }
            return ret.ToArray();
        }

        //---

        public static bool ParseWriteFROMsInRAM(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // There is no sub-function or length check here.
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_WRITE_FROMS);

            CheckCRC(reqCode, resCode);

            // After header and CRC, only byte 6 equal to 1 gives true. Any other value returns
            // false rather than throwing.
            return (resCode[6] == 1) ? true : false;
        }

        //----

        public static bool ParseWriteSRAMs(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_WRITE_SRAMS);

            CheckCRC(reqCode, resCode);

            return (resCode[6] == 1) ? true : false;
        }

        //-------

        public static Register[] ParseNtfLog(byte[] resCode)
        {
            // Only the reply is given, so null goes where the request would be. No slave address
            // or function code is checked.
            CheckCRC(null, resCode);

            // Decoding always starts at NTFLogRegisters address 0, and the reply's own address
            // bytes 2 and 3 are not read.
            ushort startAdress = 0;
            ushort byteCount = NTFUtil.ToUshort(resCode[4], resCode[5]);

            // The exception carries null in place of the request frame.
            if (resCode.Length != byteCount + NTFConstants.RESPONSE_LENGTH_BASE) throw new NTFApplicationException("illegal byte count", null, resCode);

            byte[] dataArray = resCode.Skip(6).Take(byteCount).ToArray();

            List<Register> ret = new List<Register>();

            ushort byteAdress = startAdress;
            int dataOfsset = 0;
            while (dataOfsset != byteCount)
            {
                // NTFLogRegisters supplies each register, and the 6-byte data offset and exact-end
                // rules are the same as in the other read parsers.
                Register reg = NTFLogRegisters.GenerateRegisterByAddress(byteAdress);
                ushort regByteLength = reg.byteLength;

                if (dataOfsset + regByteLength > byteCount) throw new NTFApplicationException("illegal data value", null, resCode);

                byte[] targetValues = dataArray.Skip(dataOfsset).Take(regByteLength).ToArray();
                reg.SetByteValues(targetValues, 0);
                ret.Add(reg);

                dataOfsset += regByteLength;
                byteAdress += regByteLength;
            }
            return ret.ToArray();
        }

        //------

        public static Register[] ParseReadDispo(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // Only FC_READ_DISPO replies pass, and DispoRegisters supplies the registers during
            // the walk.
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_DISPO);

            CheckCRC(reqCode, resCode);

            ushort startAdress = NTFUtil.ToUshort(resCode[2], resCode[3]);
            ushort byteCount = NTFUtil.ToUshort(resCode[4], resCode[5]);

            if (resCode.Length != byteCount + NTFConstants.RESPONSE_LENGTH_BASE) throw new NTFApplicationException("illegal byte count", reqCode, resCode);

            byte[] dataArray = resCode.Skip(6).Take(byteCount).ToArray();

            List<Register> ret = new List<Register>();

            ushort byteAdress = startAdress;
            int dataOfsset = 0;
            while (dataOfsset != byteCount)
            {
                Register reg = DispoRegisters.GenerateRegisterByAddress(byteAdress);
                ushort regByteLength = reg.byteLength;

                if (dataOfsset + regByteLength > byteCount) throw new NTFApplicationException("illegal data value", reqCode, resCode);

                byte[] targetValues = dataArray.Skip(dataOfsset).Take(regByteLength).ToArray();
                reg.SetByteValues(targetValues, 0);
                ret.Add(reg);

                byteAdress += regByteLength;
                dataOfsset += regByteLength;
            }
            return ret.ToArray();
        }

        public static void ParseWriteDispo(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // Expects status 1 at byte 6, while the two EEPROM copy parsers below expect 0.
            ParseCommon(reqCode, resCode, slaveAddress, NTFConstants.FC_WRITE_DISPO, 0x01);
        }

        public static void ParseCopyDispoToEEPROM(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // Pairs with the FC_WRITE_COMMAND that GenerateCopyDispoToEEPROM sends.
            ParseCommon(reqCode, resCode, slaveAddress, NTFConstants.FC_WRITE_COMMAND, 0x00);
        }

        public static void ParseCopyDispoFromEEPROM(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // Pairs with the FC_READ_COMMAND that GenerateCopyDispoFromEEPROM sends, and the
            // status must still be 0.
            ParseCommon(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_COMMAND, 0x00);
        }

        public static Register ParseReadDigiPot(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // The header check includes the sub-function echoed from the request, so a reply to a
            // different DigiPot read is refused.
            CheckHeader(reqCode, resCode, slaveAddress, NTFConstants.FC_READ_COMMAND, reqCode[2]);
            CheckCRC(reqCode, resCode);

            // Byte 6 is returned as the register's value with no status comparison, unlike
            // ParseCommon.
            Register ret = new Register(typeof(byte), 1, 1);
            ret.SetValue<byte>(resCode[6]);
            return ret;
        }

        public static void ParseWriteDigiPot(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // Serves all eight DigiPot RAM and ROM writes. The sub code comes from the request,
            // and every write needs status 1.
            ParseCommon(reqCode, resCode, slaveAddress, NTFConstants.FC_WRITE_COMMAND, 0x01);
        }

        public static void ParseSetNTFTimer(byte[] reqCode, byte[] resCode, byte slaveAddress)
        {
            // Status 1 is required whether the request sent 0 or 1.
            ParseCommon(reqCode, resCode, slaveAddress, NTFConstants.FC_WRITE_COMMAND, 0x01);
        }
    }
}
