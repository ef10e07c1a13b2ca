/*
 * Exports temperature recorder points to a delimited text file that a spreadsheet can open,
 * writing one header line and then one line per point. SaveAs wraps the caller's stream in a
 * UTF-16 StreamWriter, calls SaveHeader, and then calls SaveRow for each point;
 * AddDeviceInfoHeader writes only the header line. Every field, including the last one on a line,
 * is followed by ConfigurationSettings.SeparatorList. Sensor columns are controlled by
 * device.ThermomatSettings. Both public methods dispose their writer, which also closes the
 * FileStream passed in, so each call needs a freshly opened stream and the two cannot be chained
 * on one stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

using SettingsLib;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Keyboard;
using DevComponents.DotNetBar.Layout;
using TranslateManager;
using Common;
using Data;
using Data.Enums;
using Data.View;

namespace Common.SavingData
{
    /// <summary>
    /// Klasa odpowiada za zapis plików CSV (tekstowych) które są w formacie zrozumiałym dla arkusza kalkulacynego (MS Excel)
    /// </summary>
    public class ThermomatTextFile
    {
        public ThermomatTextFile()
        { }

        /// <summary>
        /// Zapisuje się w formacie CSV
        /// </summary>
        /// <param name="device">urządzenie, z którego pochodzą dane</param>
        /// <param name="recorder">Dane pomiarowe</param>
        /// <param name="stream">Strumień pliku</param>
        public static void SaveAs(IThermomatDevice device, IList<ThermomatRecorderPointValue> recorder, FileStream stream)
        {
            // Encoding.Unicode is UTF-16 little-endian, so each character takes at least two bytes
            // in the file; appending with another encoding would mix formats in one file.
            StreamWriter streamWriter = new StreamWriter(stream, Encoding.Unicode);

            try
            {
                // The header goes first so its column titles sit above the fields that each
                // SaveRow call writes below it.
                SaveHeader(device, streamWriter);
                // An empty recorder list still produces a file holding just the header line.
                foreach (var recorderPointValue in recorder)
                {
                    SaveRow(device, recorderPointValue, streamWriter);
                }
            }
            finally
            {
                // Disposing flushes the buffered text and closes the caller's FileStream as well;
                // because it runs in finally, the stream is released even if a write throws
                // partway, which can leave a partly written file behind.
                streamWriter.Dispose();
            }
        }

        /// <summary>
        /// Zapis rekordu.
        /// </summary>
        /// <param name="device">Urządzenie dla którego są przeznaczone dane</param>
        /// <param name="recorderPointValue">Rekord pamięci danych urządzenia</param>
        /// <param name="streamWriter">strumień danych</param>
        private static void SaveRow(IThermomatDevice device, ThermomatRecorderPointValue recorderPointValue, StreamWriter streamWriter)
        {
            // zapisujemy datę
            streamWriter.Write(recorderPointValue.Date.ToString() + ConfigurationSettings.SeparatorList);

            // zapisujemy sensory

            // S1
            if (recorderPointValue.Sensor1Value != null && device.ThermomatSettings.GetSensor(0) == true)
            {
                // A value is written only when the point holds one and GetSensor returns true for
                // its zero-based index; S1 uses index 0 and S16 uses index 15.
                streamWriter.Write(recorderPointValue.Sensor1Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                // An empty field still gets its separator so that later columns keep their
                // position; for example, with separator ';' and only sensor 2 disabled, a row
                // starts date;v1;;v3;.
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S2
            if (recorderPointValue.Sensor2Value != null && device.ThermomatSettings.GetSensor(1) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor2Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S3
            if (recorderPointValue.Sensor3Value != null && device.ThermomatSettings.GetSensor(2) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor3Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S4
            if (recorderPointValue.Sensor4Value != null && device.ThermomatSettings.GetSensor(3) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor4Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S5
            if (recorderPointValue.Sensor5Value != null && device.ThermomatSettings.GetSensor(4) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor5Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S6
            if (recorderPointValue.Sensor6Value != null && device.ThermomatSettings.GetSensor(5) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor6Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S7
            if (recorderPointValue.Sensor7Value != null && device.ThermomatSettings.GetSensor(6) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor7Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S8
            if (recorderPointValue.Sensor8Value != null && device.ThermomatSettings.GetSensor(7) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor8Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S9
            if (recorderPointValue.Sensor9Value != null && device.ThermomatSettings.GetSensor(8) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor9Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S10
            if (recorderPointValue.Sensor10Value != null && device.ThermomatSettings.GetSensor(9) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor10Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S11
            if (recorderPointValue.Sensor11Value != null && device.ThermomatSettings.GetSensor(10) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor11Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S12
            if (recorderPointValue.Sensor12Value != null && device.ThermomatSettings.GetSensor(11) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor12Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S13
            if (recorderPointValue.Sensor13Value != null && device.ThermomatSettings.GetSensor(12) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor13Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S14
            if (recorderPointValue.Sensor14Value != null && device.ThermomatSettings.GetSensor(13) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor14Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S15
            if (recorderPointValue.Sensor15Value != null && device.ThermomatSettings.GetSensor(14) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor15Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // S16
            if (recorderPointValue.Sensor16Value != null && device.ThermomatSettings.GetSensor(15) == true)
            {
                streamWriter.Write(recorderPointValue.Sensor16Value.Value + ConfigurationSettings.SeparatorList);
            }
            else
            {
                streamWriter.Write(ConfigurationSettings.SeparatorList);
            }

            // Each row always carries 16 sensor fields after the date, 17 separators in all,
            // whatever SensorsCount reports; the line then ends with the platform newline.
            streamWriter.Write(Environment.NewLine);
        }

        /// <summary>
        /// Dodaje nagłówek CSV
        /// </summary>
        /// <param name="device">urządzenie, z którego pochodzą dane</param>
        /// <param name="stream">Strumień pliku</param>
        public static void AddDeviceInfoHeader(IThermomatDevice device, FileStream stream)
        {
            // Used when only the header line is wanted; as in SaveAs, the UTF-16 writer sets the
            // file's encoding and its disposal closes the stream.
            StreamWriter streamWriter = new StreamWriter(stream, Encoding.Unicode);

            try
            {
                SaveHeader(device, streamWriter);
            }
            finally
            {
                streamWriter.Dispose();
            }
        }

        /// <summary>
        /// Zapis nagłówka CSV
        /// </summary>
        /// <param name="device">Urządzenie dla którego są przeznaczone dane</param>
        /// <param name="streamWriter">strumień danych</param>
        private static void SaveHeader(IThermomatDevice device, TextWriter streamWriter)
        {
            // Column titles come from the translation resources for
            // ConfigurationSettings.CurrentCulture, so the header language follows that setting.
            streamWriter.Write(ResourceTranslateManager.Instance.GetString("TitleColumn1", ConfigurationSettings.CurrentCulture) + ConfigurationSettings.SeparatorList);

            for (int i = 0; i < device.ThermomatSettings.SensorsCount(); i++)
            {
                // Each sensor title has the loop index appended, and the index starts at 0; with
                // SensorsCount() returning 3 and a label resource of "S", the titles are S0, S1
                // and S2.
                streamWriter.Write(ResourceTranslateManager.Instance.GetString("TitleColumnSensor", ConfigurationSettings.CurrentCulture) + i + ConfigurationSettings.SeparatorList);
            }

            // Ends the header line; unlike SaveRow, the header does not check GetSensor, so a
            // title is written for every counted sensor, including disabled ones.
            streamWriter.Write(Environment.NewLine);
        }
    }
}
