using System;
using System.Globalization;
using System.Text;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Theory]
        [InlineData("pl")]
        [InlineData("en")]
        [InlineData("cs")]
        public void TranslationsExistInEachLanguage(string culture)
        {
            string text = TranslateManager.ResourceTranslateManager.Instance.GetString("door_open", new CultureInfo(culture));
            Assert.NotEqual(string.Empty, text);
            if (culture != "en")
            {
                Assert.NotEqual(TranslateManager.ResourceTranslateManager.Instance.GetString("door_open", new CultureInfo("en")), text);
            }
        }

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

        [Fact]
        public void AppVersionHasTheFormTheFileReaderGates()
        {
            Version version = new Version(SettingsLib.ConfigurationSettings.AppVersion);
            Assert.InRange(version.Minor, 96, 99);
        }
    }
}
