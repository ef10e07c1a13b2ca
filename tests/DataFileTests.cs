/*
 * Round-trips the recorder and Thermomat binary files and checks the text and CSV exports, each
 * test writing into its own temporary directory with a GUID name that Dispose deletes with
 * everything in it. Recorder and Readings build the device and points shared by the recorder
 * tests, while Thermomat and Samples do the same for the Thermomat tests. The binary tests save,
 * read back through Load or LoadThermomatData and compare field by field, with AssertStored
 * deciding which recorder values should survive. The export tests set the static
 * ConfigurationSettings.CurrentCulture first, because the expected headers are in Polish or
 * English, and they read the files back as UTF-16.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Common;
using Common.SavingData;
using Data;
using Data.Enums;
using Data.View;
using SettingsLib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The recorder and Thermomat data files, the text exports and the Intel HEX conversion.
    /// </summary>
    public class DataFileTests : IDisposable
    {
        /// <summary>
        /// A fixed local time, so the dates read back can be compared exactly, including those
        /// written by hand with ToFileTime and ToBinary.
        /// </summary>
        internal static readonly DateTime Start = new DateTime(2024, 5, 6, 7, 8, 0, DateTimeKind.Local);
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh, empty directory.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "datafiles-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(dir, true);

        string PathOf(string name) => Path.Combine(dir, name);

        /// <summary>
        /// The defaults enable temperature, humidity and door and leave the additional sensor off.
        /// The description and serial number are the ones the header tests expect in the export.
        /// </summary>
        internal static Device Recorder(bool temperature = true, bool humidity = true, bool additional = false, bool door = true, HumiditySensor kind = HumiditySensor.Sht) =>
            new Device
            {
                DeviceName = "SLW 53", Address = 3, DeviceType = DeviceType.SLW, DeviceDescription = "Laboratory dryer", SerialNumber = "SN-0042",
                TemperatureMin = -20, TemperatureMax = 250, TemperatureScale = TemperatureScale.Celsius, HumiditySensor = kind,
                IsTemperatureSensor = temperature, IsHumiditySensor = humidity, IsAdditionalTemperatureSensor = additional, IsOpenDoorSensor = door
            };

        /// <summary>
        /// Point i is taken Start plus i minutes and carries the values 20.25 + i and 40.5 + i. The
        /// door is open on even i and the segment is i.
        /// </summary>
        internal static List<RecorderPointValue> Readings(int count) => Enumerable.Range(0, count).Select(i =>
            new RecorderPointValue(Start.AddMinutes(i), 20.25 + i, 40.5 + i)
            {
                IsDoorOpen = i % 2 == 0, ProgramName = "P1", ProgramSegment = (byte)i, ProfilePhase = ProfilePhase.SetValueAchieved,
                HumidityAdditional1 = 41.5, HumidityAdditional2 = 42.5, HumidityAdditional3 = 43.5, Additional = 30.75 + i
            }).ToList();

        /// <summary>
        /// Joins every header field with "|", so one Assert.Equal compares the whole device header
        /// and a failure shows which field differs.
        /// </summary>
        static string Head(IDevice d) => string.Join("|", d.DeviceName, d.Address, d.DeviceType, d.DeviceDescription, d.TemperatureMin, d.TemperatureMax,
            d.IsTemperatureSensor, d.IsOpenDoorSensor, d.IsAdditionalTemperatureSensor, d.IsHumiditySensor, d.TemperatureScale, d.HumiditySensor, d.SerialNumber);

        IList<RecorderPointValue> Load(string path, out IDevice device)
        {
            ThermostaticBinaryFile.LoadData(out device, out IList<RecorderPointValue> recorder, File.OpenRead(path));
            return recorder;
        }

        /// <summary>Each value comes back only where the device's flags (and the nested humidity kinds) store it.</summary>
        static void AssertStored(IDevice d, IList<RecorderPointValue> saved, IList<RecorderPointValue> loaded)
        {
            bool h1 = d.IsHumiditySensor, h2 = h1 && (d.HumiditySensor & HumiditySensor.TwoHumidity) != 0,
                 h3 = h2 && (d.HumiditySensor & HumiditySensor.ThreeHumidity) != 0, h4 = h3 && (d.HumiditySensor & HumiditySensor.FourHumidity) != 0;
            Assert.Equal(saved.Count, loaded.Count);
            for (int i = 0; i < saved.Count; i++)
            {
                RecorderPointValue s = saved[i], l = loaded[i];
                Assert.Equal((s.Date, s.ProgramSegment, s.ProfilePhase, d.IsTemperatureSensor ? s.Temperature : null, d.IsAdditionalTemperatureSensor ? s.Additional : null, d.IsOpenDoorSensor ? s.IsDoorOpen : null),
                             (l.Date, l.ProgramSegment, l.ProfilePhase, l.Temperature, l.Additional, l.IsDoorOpen));
                Assert.Equal((h1 ? s.Humidity : null, h2 ? s.HumidityAdditional1 : null, h3 ? s.HumidityAdditional2 : null, h4 ? s.HumidityAdditional3 : null),
                             (l.Humidity, l.HumidityAdditional1, l.HumidityAdditional2, l.HumidityAdditional3));
            }
        }

        /// <summary>
        /// The rows turn each sensor flag off at least once. The last row has the higher humidity
        /// kinds without TwoHumidity, which checks the nesting in AssertStored.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, false, HumiditySensor.None)]
        [InlineData(false, true, true, true, HumiditySensor.TwoHumidity)]
        [InlineData(true, true, false, true, HumiditySensor.TwoHumidity | HumiditySensor.ThreeHumidity)]
        [InlineData(true, true, true, false, HumiditySensor.TwoHumidity | HumiditySensor.ThreeHumidity | HumiditySensor.FourHumidity)]
        [InlineData(true, true, true, true, HumiditySensor.ThreeHumidity | HumiditySensor.FourHumidity)]
        public void SavedAndAppendedPointsLoadBackPerSensorFlag(bool temperature, bool humidity, bool additional, bool door, HumiditySensor kind)
        {
            Device device = Recorder(temperature, humidity, additional, door, kind);
            List<RecorderPointValue> points = Readings(3);
            // Point 1 holds nulls on sensors that may be enabled, so a missing value must also
            // come back as null rather than as a number.
            points[1].Temperature = points[1].Humidity = points[1].HumidityAdditional2 = points[1].Additional = null;
            points[1].IsDoorOpen = null;

            // The same points are written two ways: whole with SaveAs, and as a header followed by
            // one ContinuousSaving call per point, each opening the file in Append mode. Both
            // files must load the same points.
            ThermostaticBinaryFile.SaveAs(device, points, File.Create(PathOf("whole.tlg")));
            ThermostaticBinaryFile.AddDeviceInfoHeader(device, File.Create(PathOf("appended.tlg")));
            points.ForEach(p => ThermostaticBinaryFile.ContinuousSaving(device, p, File.Open(PathOf("appended.tlg"), FileMode.Append)));

            AssertStored(device, points, Load(PathOf("whole.tlg"), out IDevice read));
            Assert.Equal(Head(device), Head(read));
            AssertStored(device, points, Load(PathOf("appended.tlg"), out _));
        }

        /// <summary>
        /// The version string decides which optional header fields the loader reads: 1.94 reads
        /// neither, 1.95 reads the humidity kind, and 1.96 and later read the serial number too.
        /// The row "1.100.2" expects the serial to be read, so versions must compare part by part
        /// as numbers. Compared as text, "1.1" sorts before "1.94".
        /// </summary>
        [Theory]
        [InlineData("1.94", HumiditySensor.None, null)]
        [InlineData("1.95", HumiditySensor.Sht, null)]
        [InlineData("1.96", HumiditySensor.Sht, "SN-7")]
        [InlineData("2.0", HumiditySensor.Sht, "SN-7")]
        [InlineData("1.100.2", HumiditySensor.Sht, "SN-7")]
        public void RecorderFileVersionDecidesWhetherTheHumidityKindAndSerialNumberAreRead(string version, HumiditySensor kind, string serial)
        {
            using (var w = new BinaryWriter(File.Create(PathOf("old.tlg"))))
            {
                // BinaryWriter writes strings with a length prefix. The header is the version, the
                // file time, the name, the address, the type, the description, the temperature
                // range, four flags and the scale.
                w.Write("Ver " + version); w.Write(Start.ToFileTime()); w.Write("KK-1"); w.Write(7); w.Write((byte)DeviceType.KK); w.Write("Sterilizer");
                w.Write((short)0); w.Write((short)180); w.Write(true); w.Write(false); w.Write(false); w.Write(false); w.Write((byte)TemperatureScale.Celsius);
                if (kind != HumiditySensor.None) w.Write((byte)kind);
                if (serial != null) w.Write(serial);
                // One point follows: the date from ToBinary, the segment, the phase, a flag and
                // 55.5, which the test expects back as the temperature.
                w.Write(Start.ToBinary()); w.Write((byte)1); w.Write((byte)ProfilePhase.Delay); w.Write(true); w.Write(55.5);
            }

            RecorderPointValue point = Assert.Single(Load(PathOf("old.tlg"), out IDevice device));
            Assert.Equal((kind, serial), (device.HumiditySensor, device.SerialNumber));
            Assert.Equal((Start, 55.5), (point.Date, point.Temperature.Value));
        }

        /// <summary>
        /// Index i in SetSensor matches SensorNValue with N = i + 1. Thermomat(0, 3) keeps
        /// Sensor1Value and Sensor4Value, as the continuous-saving test expects.
        /// </summary>
        static ThermomatDevice Thermomat(params int[] enabled)
        {
            var settings = new ThermomatSettings();
            foreach (int i in enabled) settings.SetSensor(i, true);
            return new ThermomatDevice { DeviceName = "TH-16", Address = 5, DeviceType = DeviceType.Thermomat, DeviceDescription = "Thermomat", ThermomatSettings = settings };
        }

        /// <summary>
        /// Only sensors 1, 2, 4 and 16 get values, so the others stay null.
        /// </summary>
        static List<ThermomatRecorderPointValue> Samples(int count) => Enumerable.Range(0, count).Select(i => new ThermomatRecorderPointValue
        {
            Date = Start.AddMinutes(i), Sensor1Value = 10.5 + i, Sensor2Value = 20 + i, Sensor4Value = 40 + i, Sensor16Value = 160 + i
        }).ToList();

        /// <summary>
        /// Includes sensors that are never set (3, 5, 15), so an unexpected value on them also
        /// fails the comparison.
        /// </summary>
        static string Values(ThermomatRecorderPointValue p) => string.Join("|", p.Date, p.Sensor1Value, p.Sensor2Value, p.Sensor3Value, p.Sensor4Value, p.Sensor5Value, p.Sensor15Value, p.Sensor16Value);

        [Fact]
        public void ThermomatFileLoadsBackWhatWasSaved()
        {
            // Enables exactly the four sensors Samples fills, so every value must survive, and the
            // 16 enabled flags must load back unchanged too.
            ThermomatDevice device = Thermomat(0, 1, 3, 15);
            List<ThermomatRecorderPointValue> samples = Samples(3);
            ThermomatBinaryFile.SaveAs(device, samples, File.Create(PathOf("t.bin")));

            ThermomatBinaryFile.LoadThermomatData(out IThermomatDevice read, out IList<ThermomatRecorderPointValue> loaded, File.OpenRead(PathOf("t.bin")));
            Assert.Equal((device.DeviceName, device.Address, device.DeviceType, device.DeviceDescription), (read.DeviceName, read.Address, read.DeviceType, read.DeviceDescription));
            Assert.Equal(samples.Select(Values), loaded.Select(Values));
            Assert.Equal(Enumerable.Range(0, 16).Select(device.ThermomatSettings.GetSensor), Enumerable.Range(0, 16).Select(read.ThermomatSettings.GetSensor));
        }

        [Fact]
        public void ThermomatContinuousSavingCreatesTheFileAndDropsDisabledSensors()
        {
            ThermomatDevice device = Thermomat(0, 3);
            // Marked dirty so the test can check that ContinuousSaving clears the flag. The first
            // call has no file yet and must create it.
            device.ThermomatSettings.IsSensorsDirty = true;
            List<ThermomatRecorderPointValue> samples = Samples(3);
            samples.ForEach(s => ThermomatBinaryFile.ContinuousSaving(PathOf("new.bin"), device, s));
            Assert.False(device.ThermomatSettings.IsSensorsDirty);

            ThermomatBinaryFile.LoadThermomatData(out _, out IList<ThermomatRecorderPointValue> loaded, File.OpenRead(PathOf("new.bin")));
            // Sensors 2 and 16 are disabled here, so the expected rows have them null while
            // sensors 1 and 4 keep their values.
            samples.ForEach(s => s.Sensor2Value = s.Sensor16Value = null);
            Assert.Equal(samples.Select(Values), loaded.Select(Values));
        }

        [Fact]
        public void EventExportHoldsEveryEvent()
        {
            ConfigurationSettings.CurrentCulture = new CultureInfo("pl");
            var events = Enumerable.Range(0, 3).Select(i => new TopEventData { Date = Start.AddHours(i), EventName = "Alarm " + i, Description = "Drzwi " + i }).ToList();
            TextFile.EventsSaveAs(Recorder(), events, File.Create(PathOf("events.txt")));

            // A Polish header line, then one tab-separated line per event, in order.
            Assert.Equal(new[] { "Data\tZdarzenie\tOpis" }.Concat(events.Select(e => e.Date + "\t" + e.EventName + "\t" + e.Description)),
                         File.ReadAllLines(PathOf("events.txt"), Encoding.Unicode));
        }

        /// <summary>
        /// Each row expects the description, the serial number, a blank line and then one column
        /// per enabled sensor. The temperature labels take the scale symbol. ThreeInternalSensors
        /// gives three "Humidity%" columns, and doorAndAmbient switches both the door and the
        /// ambient columns.
        /// </summary>
        [Theory]
        [InlineData(false, HumiditySensor.None, false, false, TemperatureScale.Celsius, "Date\tProgram name\tTemperature[°C]")]
        [InlineData(true, HumiditySensor.Sht, true, true, TemperatureScale.Fahrenheit, "Date\tProgram name\tTemperature[°F]\tHumidity[%]\tSensor III[°F]\tDoor open\tAmbient temperature")]
        [InlineData(true, HumiditySensor.ThreeInternalSensors, false, false, TemperatureScale.Celsius, "Date\tProgram name\tTemperature[°C]\tHumidity%\tHumidity%\tHumidity%")]
        public void TextHeaderNamesTheDeviceAndAColumnPerSensor(bool humidity, HumiditySensor kind, bool additional, bool doorAndAmbient, TemperatureScale scale, string columns)
        {
            ConfigurationSettings.CurrentCulture = new CultureInfo("en");
            Device device = Recorder(true, humidity, additional, doorAndAmbient, kind);
            device.IsAmbientTemperatureSensor = doorAndAmbient;
            device.TemperatureScale = scale;
            TextFile.AddDeviceInfoHeader(device, File.Create(PathOf("head.txt")));

            Assert.Equal(new[] { "Device = Laboratory dryer", "Serial number = SN-0042", "", columns }, File.ReadAllLines(PathOf("head.txt"), Encoding.Unicode));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExportWithoutATemperatureSensorKeepsEachValueUnderItsColumn(bool csv)
        {
            ConfigurationSettings.CurrentCulture = new CultureInfo("en");
            Device device = Recorder(temperature: false);
            if (csv)
            {
                UI._AppCode.CsvHelper.SaveAs(device, Readings(2), File.Create(PathOf("export")));
            }
            else
            {
                TextFile.SaveAs(device, Readings(2), File.Create(PathOf("export")));
            }

            string[] lines = File.ReadAllLines(PathOf("export"), Encoding.Unicode);
            char separator = csv ? ';' : '\t';
            Assert.DoesNotContain("Temperature", lines[3]);
            Assert.Equal(lines[3].Split(separator).Length, lines[4].Split(separator).Length);
        }

        [Fact]
        public void ThermomatExportHoldsEveryRow()
        {
            ConfigurationSettings.CurrentCulture = new CultureInfo("en");
            ThermomatDevice device = Thermomat(0, 1);
            List<ThermomatRecorderPointValue> samples = Samples(3);
            ThermomatTextFile.AddDeviceInfoHeader(device, File.Create(PathOf("head.csv")));
            ThermomatTextFile.SaveAs(device, samples, File.Create(PathOf("t.csv")));

            // The header lists all 16 sensors whatever is enabled, each followed by ';'.
            string header = "Date and time;" + string.Concat(Enumerable.Range(0, 16).Select(i => "Sensor " + i + ";"));
            Assert.Equal(new[] { header }, File.ReadAllLines(PathOf("head.csv"), Encoding.Unicode));
            // Only sensors 0 and 1 are enabled, so Sensor4Value and Sensor16Value are dropped.
            // Each row is the date, two values and 14 empty fields: 17 separators, the same as the
            // header.
            Assert.Equal(new[] { header }.Concat(samples.Select(s => s.Date + ";" + s.Sensor1Value + ";" + s.Sensor2Value + ";" + new string(';', 14))),
                         File.ReadAllLines(PathOf("t.csv"), Encoding.Unicode));
        }
    }
}
