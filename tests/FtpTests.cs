/*
 * Runs FtpConnection and FtpHelper against a real FTP server process, then checks the files that
 * land under the server's temporary root. FtpServerFixture is built once for the class. It starts
 * the Python script, takes the port from the script's first output line, and on Dispose stops the
 * process before deleting the root. xUnit builds FtpTests anew for each test, so every test has
 * its own empty local folder, while files on the server persist from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Communication.Ftp;
using SettingsLib;
using TranslateManager;
using Xunit;

namespace Tests
{
    /// <summary>Runs stubs/ftp/server.py (Debian's pyftpdlib) on a free port of 127.0.0.1 over a temporary root holding ISIS/.</summary>
    public sealed class FtpServerFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
        public readonly string Host;
        private readonly Process server;

        public FtpServerFixture()
        {
            Directory.CreateDirectory(Path.Combine(Root, "ISIS"));
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "ftp", "server.py")))
            {
                // BaseDirectory ends with a separator; without TrimEnd, GetDirectoryName would
                // return the same folder and the loop would not climb.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            var info = new ProcessStartInfo("/usr/bin/python3", "\"" + Path.Combine(dir, "stubs", "ftp", "server.py") + "\" \"" + Root + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            server = Process.Start(info);
            // ReadLine blocks until the script writes its first line, which is used as the port as
            // it stands.
            Host = "127.0.0.1:" + server.StandardOutput.ReadLine();
        }

        public byte[] Remote(string path)
        {
            return File.ReadAllBytes(Path.Combine(Root, path));
        }

        public void Dispose()
        {
            // Waiting for the exit first means the server process is gone before its root is
            // deleted.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    public class FtpTests : IClassFixture<FtpServerFixture>, IDisposable
    {
        /// <summary>
        /// These are Intel HEX records: Data1 carries the bytes 01 02 03 04 and Data2 the bytes AA
        /// BB, which together make the six bytes the BIN checks expect; Segment is an extended
        /// segment address record and End is the end-of-file record.
        /// </summary>
        private const string Data1 = ":0400000001020304F2", Data2 = ":02000400AABB95", Segment = ":020000021000EC", End = ":00000001FF";
        private readonly FtpServerFixture ftp;
        private readonly string local = Path.Combine(Path.GetTempPath(), "ftp-local-" + Guid.NewGuid().ToString("N"));

        public FtpTests(FtpServerFixture ftp)
        {
            this.ftp = ftp;
            Directory.CreateDirectory(local);
        }

        public void Dispose()
        {
            Directory.Delete(local, true);
        }

        [Fact]
        public void SendFilesUploadsTheFolderAndTheConvertedFirmwareTwice()
        {
            Directory.CreateDirectory(Path.Combine(local, "Css"));
            File.WriteAllText(Path.Combine(local, "Css", "style.css"), "body{}");
            File.WriteAllBytes(Path.Combine(local, "index.htm"), new byte[] { 0, 1, 255 });
            File.WriteAllText(Path.Combine(local, "FLASHUPG.HEX"), string.Join("\r\n", Data1, Data2, End) + "\r\n");

            // The second round uploads over what the first round left on the server, and it must
            // end in the same state.
            for (int round = 0; round < 2; round++)
            {
                var progress = new List<string>();
                var connection = new FtpConnection(ftp.Host);
                connection.OnReportProgress += (step, name) => progress.Add(step + " " + name);

                Assert.Equal(60000, connection.SendFiles(local));

                Assert.Equal("body{}", Encoding.ASCII.GetString(ftp.Remote("ISIS/Css/style.css")));
                Assert.Equal(new byte[] { 0, 1, 255 }, ftp.Remote("ISIS/index.htm"));
                // Only the converted image reaches the server, Data1 then Data2; the HEX file and
                // any bin folder stay off it, and no BIN is left in the local folder.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 0xAA, 0xBB }, ftp.Remote("ISIS/FLASHUPG.BIN"));
                Assert.False(File.Exists(Path.Combine(ftp.Root, "ISIS", "FLASHUPG.HEX")));
                Assert.False(Directory.Exists(Path.Combine(ftp.Root, "ISIS", "bin")));
                Assert.False(File.Exists(Path.Combine(local, "FLASHUPG.BIN")));
                Assert.Equal("1 style.css", progress[0]);
                Assert.Equal(3, progress.Count);
            }
        }

        /// <summary>
        /// A segment address record between the data records, or records of types 04 and 05 around
        /// them, leave the six bytes unchanged; an end record, a line without a leading colon, or a
        /// record cut to ':00' keeps Data2 out of the output.
        /// </summary>
        [Theory]
        [InlineData(new[] { Data1, Segment, Data2, End }, new byte[] { 1, 2, 3, 4, 0xAA, 0xBB })]
        [InlineData(new[] { ":020000040000FA", Data1, Data2, ":04000005000000CD2A", End }, new byte[] { 1, 2, 3, 4, 0xAA, 0xBB })]
        [InlineData(new[] { Data1, End, Data2 }, new byte[] { 1, 2, 3, 4 })]
        [InlineData(new[] { Data1, "; not a record", Data2 }, new byte[] { 1, 2, 3, 4 })]
        [InlineData(new[] { Data1, ":00", Data2 }, new byte[] { 1, 2, 3, 4 })]
        public void FirmwareConversionHandlesRecords(string[] lines, byte[] expected)
        {
            File.WriteAllLines(Path.Combine(local, "FLASHUPG.HEX"), lines);

            Assert.Equal(60000, new FtpConnection(ftp.Host).SendFiles(local));

            Assert.Equal(expected, ftp.Remote("ISIS/FLASHUPG.BIN"));
        }

        [Fact]
        public void StatusFileDownloadsIntoAZipAndUploadsBack()
        {
            const string status = "Chamber OK\r\nT=21.5 RH=40\r\n";
            File.WriteAllText(Path.Combine(ftp.Root, "ISIS", "status.txt"), status);
            string zip = Path.Combine(local, "status.zip");
            var helper = new FtpHelper { HostAddress = ftp.Host };

            Assert.StartsWith("The package was downloaded successfully. Server response: 226", WithCulture("en", () => helper.DownloadAndCompressFile("ISIS/status.txt", zip)));
            // unzip -p prints the entry StatusFile.txt using the -P password, so this passes only
            // if the zip holds the download under that name; reading all output before WaitForExit
            // keeps unzip from blocking on a full pipe.
            var unzip = Process.Start(new ProcessStartInfo("unzip", "-P ZIP_PASSWORD -p \"" + zip + "\" StatusFile.txt") { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 });
            Assert.Equal(status, unzip.StandardOutput.ReadToEnd());
            unzip.WaitForExit();
            Assert.Equal(0, unzip.ExitCode);

            Assert.StartsWith("The package was uploaded successfully. Server response: 226", WithCulture("en", () => helper.DecompressFileAndUpload("ISIS/status-back.txt", zip)));
            Assert.Equal(status, File.ReadAllText(Path.Combine(ftp.Root, "ISIS", "status-back.txt")));
        }

        [Theory]
        [InlineData(true, "StatusDownloadUnsuccessfull")]
        [InlineData(false, "StatusUploadUnsuccessfull")]
        public void MissingRemotePathGivesTheTranslatedFailure(bool download, string key)
        {
            var helper = new FtpHelper { HostAddress = ftp.Host };
            string zip = Path.Combine(local, "status.zip");

            string text = WithCulture("pl", () => download ? helper.DownloadAndCompressFile("ISIS/missing.txt", zip) : helper.DecompressFileAndUpload("ISIS/missing/status.txt", zip));

            string expected = ResourceTranslateManager.Instance.GetString(key, new CultureInfo("pl"));
            // Only the text before {0} is compared, since what follows depends on the server
            // reply; a resource text without {0} would make this Substring(0, -1) and throw.
            Assert.StartsWith(expected.Substring(0, expected.IndexOf("{0}")), text);
            Assert.Contains("550", text);
            Assert.False(File.Exists(zip));
        }

        private static string WithCulture(string culture, Func<string> action)
        {
            // The culture is static and shared, and the finally restores it even when the action
            // throws.
            CultureInfo before = ConfigurationSettings.CurrentCulture;
            ConfigurationSettings.CurrentCulture = new CultureInfo(culture);
            try
            {
                return action();
            }
            finally
            {
                ConfigurationSettings.CurrentCulture = before;
            }
        }
    }
}
