/*
 * Tests the helpers under the data jobs: polynomial approximation, the recent-hosts list kept in
 * an XML file, translated choice lists, serial port listing, temperature conversion, and the
 * string, enum-flag and program-segment helpers. Several tests set static ConfigurationSettings
 * members (culture, hosts path, company) that later code reads. The company test puts CALVIRO back
 * in a finally block. The serial port test needs the socat tool to create a pseudo-terminal, and
 * the temporary directory is deleted in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Common;
using Common.Approximation;
using Data;
using Data.Dictionary;
using Data.Enums;
using SettingsLib;
using SettingsLib.Enum;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Approximation, recent hosts, choice lists and the helpers the data jobs rest on.
    /// </summary>
    public class DataHelperTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "datahelpers-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(dir, true);

        [Theory]
        [InlineData(0, 5.0, 0.0, 0.0)]
        [InlineData(1, 1.0, 2.0, 0.0)]
        [InlineData(2, 2.0, -3.0, 0.5)]
        public void ApproximationFitsPointsOfAKnownPolynomial(int degree, double a0, double a1, double a2)
        {
            Func<double, double> polynomial = x => a0 + a1 * x + a2 * x * x;
            // Twelve points at x = 0..11 lying exactly on the polynomial.
            var points = new ArrayList(Enumerable.Range(0, 12).Select(i => new ApproximationPoint(i, polynomial(i), i)).ToArray());

            // A fit of the polynomial's own degree must give back every point's y to six decimal
            // places. For example, degree 0 with a0 = 5 must give 5 everywhere.
            ArrayList fit = new ApproximationTrend(points).Approximate(degree);
            Assert.Equal(12, fit.Count);
            foreach (ApproximationPoint p in fit)
            {
                Assert.Equal(polynomial(p.X), p.Y, 6);
            }
        }

        [Fact]
        public void HostsAddedReloadedRemovedAndClearedAgreeWithTheXmlFile()
        {
            // Points the shared HostsCollection singleton at a new file in the temporary
            // directory. That file does not exist yet, so LoadHosts finds no hosts.
            ConfigurationSettings.HostsDocumentPath = Path.Combine(dir, "RecentHosts.xml");
            // Reads the XML straight from disk, so the asserts check what was saved, not the
            // in-memory list. Each entry reads as type, id, ':' and name, for example
            // "Network7:Panel".
            Func<IEnumerable<string>> inFile = () => XDocument.Load(ConfigurationSettings.HostsDocumentPath).Root.Elements("host_item")
                .Select(e => e.Attribute("host_type").Value + e.Attribute("host_id").Value + ":" + e.Element("host_name").Value);
            HostsCollection hosts = HostsCollection.Instance;
            hosts.LoadHosts();
            Assert.Equal(0, hosts.Count);

            var panel = new HostValue { Id = 7, Name = "Panel", Hostname = "127.0.0.1", Port = 5020 };
            var chamber = new HostValue { Id = 9, Name = "Chamber", Address = 3, SerialPortName = "/dev/ttyS0" };
            hosts.AddNetworkItem(panel);
            hosts.AddSerialItem(chamber);
            Assert.Equal(new[] { "Network7:Panel", "Serial9:Chamber" }, inFile());

            // Emptying the in-memory list before LoadHosts proves that the two hosts found next
            // came from the file.
            hosts.HostsList.Clear();
            hosts.LoadHosts();
            Assert.True(hosts.Contains(panel) && hosts.Contains(chamber));
            Assert.True(hosts.Remove(panel));
            Assert.Equal(new[] { "Serial9:Chamber" }, inFile());
            Assert.False(hosts.Contains(panel));

            // Clear must empty the file as well. The last reload then must find the one host added
            // afterwards.
            hosts.Clear();
            Assert.Empty(inFile());
            hosts.AddNetworkItem(panel);
            hosts.HostsList.Clear();
            hosts.LoadHosts();
            Assert.Equal(new[] { panel }, hosts.HostsList);
        }

        [Fact]
        public void ChoiceListsCarryTheirTranslatedNames()
        {
            ConfigurationSettings.CurrentCulture = new CultureInfo("pl");
            Func<string, string> pl = key => TranslateManager.ResourceTranslateManager.Instance.GetString(key, ConfigurationSettings.CurrentCulture);

            // The user roles are checked by name. The other lists are checked by requiring each
            // Name to equal the Polish translation of its Description key.
            Assert.Equal(new[] { "Administrator", "Użytkownik" }, Dictionaries.GetUserRoles().Select(d => d.Name));
            foreach (var list in new[] { Dictionaries.GetLanguages(), Dictionaries.GetProgramStartType(), Dictionaries.GetUserRoles() })
            {
                Assert.All(list, d => Assert.Equal(pl(d.Description), d.Name));
            }
            Assert.Equal("Program dla ciepłomierzy sieci ciepłowniczej", Dictionaries.GetProgramType()[1].Name);
            Assert.Equal(new[] { "Grupa A", "Grupa B", "Grupa C", "Grupa D", "Grupa F" }, Dictionaries.GetProtectionClass().Select(d => d.Name));
            Assert.Equal(new[] { "stała", "włączona", "automatyczna" }, Dictionaries.GetCompensationMode().Select(d => d.Name));
            Assert.Equal(Enumerable.Range(0, 8), Dictionaries.GetIntervalValues().Select(d => d.Id));
            Assert.Equal((5, 9), (Dictionaries.GetCompensationSpeed().Count, Dictionaries.GetUartBaudrate().Count));
        }

        [Theory]
        [InlineData(Company.CALVIRO, 4, 9, 9)]
        [InlineData(Company.GALTEREN, 2, 2, 6)]
        public void OneCompanyGetsShorterChoiceLists(Company company, int programTypes, int languages, int protocols)
        {
            // Company is static, so the finally block resets it to CALVIRO whichever row ran.
            ConfigurationSettings.Company = company;
            try
            {
                Assert.Equal((programTypes, languages, protocols),
                             (Dictionaries.GetProgramType().Count, Dictionaries.GetLanguages().Count, Dictionaries.GetUartProtocol().Count));
            }
            finally
            {
                ConfigurationSettings.Company = Company.CALVIRO;
            }
        }

        [Fact]
        public void SerialPortListHoldsOnlyThePortsThatOpen()
        {
            // The process id keeps the link name unique. The dead path is a plain file with a
            // port-like name, which the list must leave out because it is not a port that opens.
            string live = "/dev/ttyUSBdata" + Process.GetCurrentProcess().Id, dead = live + "x";
            // socat creates a pseudo-terminal and links it at the live path.
            var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + live + " pty,raw,echo=0") { UseShellExecute = false });
            try
            {
                // Waits up to 100 × 50 ms = 5 s for socat to create the link.
                for (int i = 0; i < 100 && !File.Exists(live); i++) Thread.Sleep(50);
                File.WriteAllText(dead, string.Empty);

                List<string> ports = SerialPortDictionary.GetPorts().Select(p => p.Name).ToList();
                Assert.Contains(live, ports);
                Assert.DoesNotContain(dead, ports);
            }
            finally
            {
                // Kills socat and deletes both paths even if an assert failed.
                socat.Kill();
                socat.WaitForExit();
                File.Delete(live);
                File.Delete(dead);
            }
        }

        [Theory]
        [InlineData(TemperatureScale.Celsius, 25.0, 25.0, "°C")]
        [InlineData(TemperatureScale.Fahrenheit, 25.0, 77.0, "°F")]
        public void TemperaturesFollowTheDeviceScale(TemperatureScale scale, double celsius, double shown, string symbol)
        {
            var converter = new TemperatureConverter { DeviceConfiguration = new Device { TemperatureScale = scale } };

            Assert.Equal(shown, converter.GetTemperature(celsius), 9);
            Assert.Equal(celsius, converter.GetCelsiusValue(shown), 9);
            Assert.Equal(symbol, converter.GetDegreeWithScaleSymbol());
            // The value with two decimals ("F2"), a space and the scale symbol.
            Assert.Equal(shown.ToString("F2") + " " + symbol, converter.ShowTemperatureWithSymbol(celsius));
        }

        [Theory]
        [InlineData("hELLO wORLD", "HELLO wORLD", "Hello World")]
        [InlineData(null, "", "")]
        public void TextGetsCapitalLetters(string text, string first, string words)
        {
            // ToUpperFirstLetter capitalises only the first character and leaves the rest alone.
            // ToUpperWordsFirstLetter also lowercases the other letters of each word. Null gives
            // an empty string for both.
            Assert.Equal((first, words), (StringExtension.ToUpperFirstLetter(text), StringExtension.ToUpperWordsFirstLetter(text)));
        }

        [Fact]
        public void IpAddressIsPaddedForShowAndTrimmedBack()
        {
            // Each octet is padded to three digits for display, and GetIp strips the leading zeros
            // again.
            Assert.Equal("127.010.020.001", StringExtension.ShowIp("127.10.20.1"));
            Assert.Equal("127.10.20.1", StringExtension.GetIp("127.010.020.001"));
        }

        /// <summary>
        /// Has a byte underlying type, to check how the flag helpers treat enums that are not int.
        /// </summary>
        enum Small : byte { A = 1 }

        [Fact]
        public void EnumFlagHelpersWorkOnIntEnumsOnly()
        {
            HumiditySensor kind = HumiditySensor.TwoHumidity | HumiditySensor.ThreeHumidity;
            Assert.True(kind.Has(HumiditySensor.TwoHumidity) && kind.Is(kind) && !kind.Has(HumiditySensor.FourHumidity));
            Assert.Equal(kind | HumiditySensor.FourHumidity, kind.Add(HumiditySensor.FourHumidity));
            Assert.Equal(HumiditySensor.ThreeHumidity, kind.Remove(HumiditySensor.TwoHumidity));
            // For a byte enum, Has reports false even for the flag itself, and Add throws
            // ArgumentException.
            Assert.False(Small.A.Has(Small.A));
            Assert.Throws<ArgumentException>(() => Small.A.Add(Small.A));
        }

        [Fact]
        public void ProgramKeepsItsSegmentsWhenResized()
        {
            var program = new Data.Program.Program { Segments = 3 };
            for (int i = 0; i < 3; i++) program[i] = new Data.Program.Segment { Number = (short)(i + 1), SegmentTemperature = 40 + i };

            // Growing from 3 to 5 keeps the three segments, records 3 as SegmentsBeforeEdit and
            // leaves the new slots null.
            program.Segments = 5;
            Assert.Equal((3, 41.0), (program.SegmentsBeforeEdit, program[1].SegmentTemperature));
            Assert.Null(program[4]);
            // Shrinking to 2 records 5 as SegmentsBeforeEdit. Index 2 then throws
            // IndexOutOfRangeException, so the segments are held in an array of exactly the new
            // count.
            program.Segments = 2;
            Assert.Equal((5, 2), (program.SegmentsBeforeEdit, program[1].Number));
            Assert.Throws<IndexOutOfRangeException>(() => program[2]);
        }
    }
}
