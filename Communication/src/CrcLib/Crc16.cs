namespace CrcLib
{
    /// <summary>
    /// CRC-16/MODBUS: reflected polynomial 0xA001, initial value 0xFFFF, no final XOR. Appended low
    /// byte first, a frame followed by its CRC checks to 0.
    /// </summary>
    public class Crc16
    {
        private const ushort Polynomial = 0xA001;

        private readonly ushort[] table = new ushort[256];

        public Crc16()
        {
            for (ushort i = 0; i < table.Length; i++)
            {
                ushort value = i;
                for (byte bit = 0; bit < 8; bit++)
                {
                    value = (value & 1) != 0 ? (ushort)((value >> 1) ^ Polynomial) : (ushort)(value >> 1);
                }
                table[i] = value;
            }
        }

        public ushort ComputeChecksum(byte[] data, ushort length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc = (ushort)((crc >> 8) ^ table[(byte)(crc ^ data[i])]);
            }
            return crc;
        }

        public byte[] ComputeChecksumBytes(byte[] data, ushort length)
        {
            ushort crc = ComputeChecksum(data, length);
            return new byte[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }
    }
}
