/*
 * Gathers the numbers used when talking to the device: slave addresses, function and sub-function
 * codes, two length values, and a static copy of each register area's layout.
 */
using NTFMaster.Registers;

namespace NTFMaster.Common
{
    public class NTFConstants
    {
        public const byte NTF_SLAVE_ADRESS = 0x55;  // 85;
        public const byte WSENSOR_A_SLAVE_ADDRESS = 0x56;  // 86;
        public const byte WSENSOR_B_SLAVE_ADDRESS = 0x57;  // 87;

        //---------- Function Code ---------------
        public const byte FC_WRITE_FROMS = 65;
        public const byte FC_READ_FROMS = 66;
        public const byte FC_READ_FROMS_IN_FLASH = 67;
        public const byte FC_READ_FROMS_IN_DEFAULT = 68;
        public const byte FC_WRITE_SRAMS = 81;
        public const byte FC_READ_SRAMS = 82;
        public const byte FC_WRITE_COMMAND = 97;
        public const byte FC_READ_COMMAND = 98;
        public const byte FC_WRITE_DISPO = 129;
        public const byte FC_READ_DISPO = 130;

        //---------- Sub Function Code ---------------
        public const byte SUB_FC_FROMS_COPY_FROM_DEFAULT = 83;
        public const byte SUB_FC_FROMS_COPY_TO_DEFAULT = 84;
        public const byte SUB_FC_FROMS_COPY_TO_FLASH = 85;

        public const byte SUB_FC_DISPO_TO_EEPROM = 86;
        public const byte SUB_FC_DISPO_FROM_EEPROM = 86;

        public const byte SUB_FC_DIGI_POT_1_OFFSET = 1;
        public const byte SUB_FC_DIGI_POT_1_SPAN = 2;
        public const byte SUB_FC_DIGI_POT_2_OFFSET = 3;
        public const byte SUB_FC_DIGI_POT_2_SPAN = 4;

        public const byte SUB_FC_DIGI_POT_1_OFFSET_RAM = 1;
        public const byte SUB_FC_DIGI_POT_1_SPAN_RAM = 2;
        public const byte SUB_FC_DIGI_POT_2_OFFSET_RAM = 3;
        public const byte SUB_FC_DIGI_POT_2_SPAN_RAM = 4;
        public const byte SUB_FC_DIGI_POT_1_OFFSET_ROM = 5;
        public const byte SUB_FC_DIGI_POT_1_SPAN_ROM = 6;
        public const byte SUB_FC_DIGI_POT_2_OFFSET_ROM = 7;
        public const byte SUB_FC_DIGI_POT_2_SPAN_ROM = 8;

        public const byte SUB_FC_SYSTEM_RESET = 89;
        public const byte SUB_FC_SET_NTF_TIM = 112;

        public const byte RESPONSE_LENGTH_BASE = 8;
        public const byte RESPONSE_LENGTH_COMMON = 9;

        //---------- Common ---------------
        public static RegisterArrangement[] FRomMap = (RegisterArrangement[])FRomRegisters.GetBaseInfoMap();

        /// <summary>
        /// Indexed by enum value, in the same way each register class's GenerateRegister reads its
        /// own table. The same holds for the two maps below.
        /// </summary>
        public static RegisterArrangement[] SRamMap = (RegisterArrangement[])SRamRegisters.GetBaseInfoMap();

        public static RegisterArrangement[] NtfLogMap = (RegisterArrangement[])NTFLogRegisters.GetBaseInfoMap();

        public static RegisterArrangement[] DispoMap = (RegisterArrangement[])DispoRegisters.GetBaseInfoMap();


    }
}
