namespace ModbusMaster
{
    /// <summary>
    /// Modbus RTU CRC-16 of a frame: start 0xFFFF, reflected polynomial 0xA001. Frames carry Lo
    /// first, then Hi.
    /// </summary>
    public class CRC
    {
        public byte Lo { get; private set; }
        public byte Hi { get; private set; }

        public static CRC Generate(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (ushort)(((crc & 0x0001) != 0) ? ((crc >> 1) ^ 0xA001) : (crc >> 1));
                }
            }
            return new CRC { Lo = (byte)(crc & 0xFF), Hi = (byte)(crc >> 8) };
        }
    }
}
