/*
 * Checks CrcLib.Crc16 against the CRC-16/MODBUS check value 0x4B37 for ASCII 123456789, and that a
 * frame with its checksum bytes appended checks to zero, which needs the low byte first.
 */
using System;
using System.Text;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Crc16IsModbusAndChecksToZero()
        {
            var crc = new CrcLib.Crc16();
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(0x4B37, crc.ComputeChecksum(data, (ushort)data.Length));
            byte[] frame = new byte[data.Length + 2];
            Array.Copy(data, frame, data.Length);
            crc.ComputeChecksumBytes(data, (ushort)data.Length).CopyTo(frame, data.Length);
            Assert.Equal(0, crc.ComputeChecksum(frame, (ushort)frame.Length));
        }
    }
}
