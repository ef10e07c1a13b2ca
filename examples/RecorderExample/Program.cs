/*
 * Builds a device with three readings, writes them through ThermostaticBinaryFile.SaveAs into
 * recorder.tlg, loads that file back with LoadData and hands the loaded device and readings to
 * TextFile.SaveAs for recorder.txt. It then prints how many readings came back and echoes the text
 * file, read as UTF-16 (Encoding.Unicode). The text export is built from the data read back, not
 * from the objects created here, so it shows what survived the round trip through the binary file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Common.SavingData;
using Data;
using Data.Enums;
using Data.View;

namespace RecorderExample
{
    /// <summary>
    /// Writes a recorder file of three readings, reads it back and exports it as text
    /// (into the folder given as the first argument, else the current one).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string dir = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            SettingsLib.ConfigurationSettings.CurrentCulture = new CultureInfo("en");
            var device = new Device
            {
                DeviceName = "SLW 53", DeviceDescription = "Laboratory dryer", SerialNumber = "SN-0042", DeviceType = DeviceType.SLW,
                IsTemperatureSensor = true, IsHumiditySensor = true, IsOpenDoorSensor = true
            };
            var readings = new List<RecorderPointValue>();
            for (int i = 0; i < 3; i++)
            {
                // Readings are one minute apart, with the second argument 21.5, 22.5 and 23.5 and
                // the third 45, 46 and 47; only the middle reading (i == 1) has the door open.
                readings.Add(new RecorderPointValue(new DateTime(2024, 5, 6, 7, 8 + i, 0), 21.5 + i, 45 + i) { IsDoorOpen = i == 1 });
            }

            string recorderFile = Path.Combine(dir, "recorder.tlg"), textFile = Path.Combine(dir, "recorder.txt");
            ThermostaticBinaryFile.SaveAs(device, readings, File.Create(recorderFile));
            // The loaded values, not device and readings, feed the text export and the console
            // line below.
            ThermostaticBinaryFile.LoadData(out IDevice loaded, out IList<RecorderPointValue> loadedReadings, File.OpenRead(recorderFile));
            TextFile.SaveAs(loaded, loadedReadings, File.Create(textFile));

            Console.WriteLine(loadedReadings.Count + " readings of " + loaded.DeviceName + " read back from " + recorderFile);
            Console.Write(File.ReadAllText(textFile, Encoding.Unicode));
        }
    }
}
