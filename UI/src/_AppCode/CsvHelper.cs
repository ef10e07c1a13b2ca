/*
 * Writes device data as UTF-16 text to a FileStream supplied by the caller, in two layouts.
 * Recorder points become a device info header followed by one semicolon-separated row per point.
 * Device events become a tab-separated heading line followed by one row per event. Each public
 * method wraps the stream in its own writer and disposes it, so each call consumes the stream, and
 * header and rows must be written in a single call.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Data;
using Data.Events;
using Data.View;
using TranslateManager;
using SettingsLib;
using Common;

namespace UI._AppCode
{
    public static class CsvHelper
    {
        /// <summary>
        /// Save device recorder data as text file.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public static void SaveAs(IDevice device, IList<RecorderPointValue> recorder, FileStream stream)
        {
            // Disposing the writer flushes it and closes the passed stream, so the caller cannot
            // write to that stream afterwards.
            using (StreamWriter txtWriter = new StreamWriter(stream, Encoding.Unicode))
            {
                DeviceInfoHeader(device, txtWriter);

                string row = "";

                // A null list throws here, after the header lines have been written.
                foreach (RecorderPointValue pointValue in recorder)
                {
                    // Date uses the current culture's default ToString, unlike the grid's fixed
                    // pattern. The date and program fields are present in every row.
                    row = pointValue.Date.ToString() + ";" + pointValue.ProgramName;
                    // As in the header, this field is written only when the device reports a
                    // temperature sensor.
                    if (device.IsTemperatureSensor)
                    {
                        // Example: for a device with temperature and humidity sensors, a point
                        // holding 21.5 and no humidity gives date;program;21.5;SensorError text. A
                        // missing reading still fills its field, which keeps the columns aligned.
                        if (pointValue.Temperature != null)
                        {
                            row = row + ";" + pointValue.Temperature;
                        }
                        else
                        {
                            row = row + ";" + ResourceTranslateManager.Instance.GetString("SensorError", ConfigurationSettings.CurrentCulture);
                        }
                    }
                    if (device.IsHumiditySensor)
                    {
                        if (pointValue.Humidity != null)
                        {
                            row = row + ";" + pointValue.Humidity.Value;
                        }
                        else
                        {
                            row = row + ";" + ResourceTranslateManager.Instance.GetString("SensorError", ConfigurationSettings.CurrentCulture);
                        }
                    }
                    if (device.IsAdditionalTemperatureSensor)
                    {
                        if (pointValue.Additional != null)
                        {
                            row = row + ";" + pointValue.Additional;
                        }
                        else
                        {
                            row = row + ";" + ResourceTranslateManager.Instance.GetString("SensorError", ConfigurationSettings.CurrentCulture);
                        }
                    }
                    if (device.IsOpenDoorSensor)
                    {
                        // Presence is tested on IsDoorOpen, but the value written is its
                        // description text.
                        if (pointValue.IsDoorOpen != null)
                        {
                            row = row + ";" + pointValue.IsDoorOpenDescription;
                        }
                        else
                        {
                            row = row + ";" + ResourceTranslateManager.Instance.GetString("SensorError", ConfigurationSettings.CurrentCulture);
                        }

                    }
                    // Ambient temperature comes last, matching its position in the header.
                    if (device.IsAmbientTemperatureSensor)
                    {
                        if (pointValue.AmbientTemperature != null)
                        {
                            row = row + ";" + pointValue.AmbientTemperature;
                        }
                        else
                        {
                            row = row + ";" + ResourceTranslateManager.Instance.GetString("SensorError", ConfigurationSettings.CurrentCulture);
                        }
                    }
                    txtWriter.WriteLine(row);
                }
            }
        }
        /// <summary>
        /// Adds the device info header.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public static void AddDeviceInfoHeader(IDevice device, FileStream stream)
        {
            using (StreamWriter txtWriter = new StreamWriter(stream, Encoding.Unicode))
            {
                DeviceInfoHeader(device, txtWriter);
            }
        }
        /// <summary>
        /// Writes the device info header.
        /// </summary>
        /// <param name="txtWriter">The text writer.</param>
        private static void DeviceInfoHeader(IDevice device, TextWriter txtWriter)
        {
            TemperatureConverter scaleConverter = new TemperatureConverter();
            scaleConverter.DeviceConfiguration = device;

            string row = ResourceTranslateManager.Instance.GetString("Device", ConfigurationSettings.CurrentCulture) + ":\t" + device.DeviceDescription;
            txtWriter.WriteLine(row);

            row = ResourceTranslateManager.Instance.GetString("SerialKey", ConfigurationSettings.CurrentCulture) + ":\t" + device.SerialNumber;
            txtWriter.WriteLine(row);

            txtWriter.WriteLine();

            row = ResourceTranslateManager.Instance.GetString("DateTime", ConfigurationSettings.CurrentCulture);
            row = row + ";" + ResourceTranslateManager.Instance.GetString("Program", ConfigurationSettings.CurrentCulture);
            if (device.IsTemperatureSensor)
            {
                row = row + ";" + ResourceTranslateManager.Instance.GetString("Temperature", ConfigurationSettings.CurrentCulture) + "["
                    + scaleConverter.GetDegreeWithScaleSymbol() + "]";
            }
            if (device.IsHumiditySensor)
            {
                row = row + ";" + ResourceTranslateManager.Instance.GetString("Humidity", ConfigurationSettings.CurrentCulture) + "[%]";
            }
            if (device.IsAdditionalTemperatureSensor)
            {
                row = row + ";" + ResourceTranslateManager.Instance.GetString("Additional", ConfigurationSettings.CurrentCulture) + "["
                    + scaleConverter.GetDegreeWithScaleSymbol() + "]";
            }
            if (device.IsOpenDoorSensor)
            {
                row = row + ";" + ResourceTranslateManager.Instance.GetString("OpenDoor", ConfigurationSettings.CurrentCulture);
            }
            if (device.IsAmbientTemperatureSensor)
            {
                row = row + ";" + ResourceTranslateManager.Instance.GetString("AmbientTemperature", ConfigurationSettings.CurrentCulture);
            }
            txtWriter.WriteLine(row);
        }

        /// <summary>
        /// Event rows are tab-separated with four fields matching EventsInfoHeader: the date, the
        /// raw code, the translation looked up with the code's text as its key, and a value field.
        /// </summary>
        internal static void SaveAs(IDevice device, IList<DeviceEventModel> deviceEvents, FileStream stream)
        {
            using (StreamWriter txtWriter = new StreamWriter(stream, Encoding.Unicode))
            {
                TemperatureConverter scaleConverter = new TemperatureConverter();
                scaleConverter.DeviceConfiguration = device;
                EventsInfoHeader(device, txtWriter);

                string row = "";

                foreach (DeviceEventModel deviceEvent in deviceEvents)
                {
                    row = deviceEvent.Date.ToString();
                    row = row + "\t" + deviceEvent.Code;
                    row = row + "\t" + ResourceTranslateManager.Instance.GetString(deviceEvent.Code.ToString(), ConfigurationSettings.CurrentCulture);
                    if (deviceEvent.Value != null)
                    {
                        // Any value that is not a boxed double, such as an int or a string, is
                        // written after the translated Program label. A double instead gets the
                        // scale symbol, so 4.5 becomes 4.5, a space and the symbol.
                        if (deviceEvent.Value.GetType() != typeof(double))
                        {
                            row = row + "\t" + ResourceTranslateManager.Instance.GetString("Program", ConfigurationSettings.CurrentCulture)
                                + " " + deviceEvent.Value;
                        }
                        else
                        {
                            if (scaleConverter != null)
                            {
                                row = row + "\t" + deviceEvent.Value + " " + scaleConverter.GetDegreeWithScaleSymbol();
                            }
                            else
                            {
                                row = row + "\t" + deviceEvent.Value;
                            }
                        }
                    }
                    else
                    {
                        // A null value still appends the tab, so the row keeps its fourth, empty
                        // field.
                        row += "\t";
                    }
                    txtWriter.WriteLine(row);
                }
            }
        }

        /// <summary>
        /// Writes the four tab-separated headings in the order SaveAs writes the event fields.
        /// </summary>
        private static void EventsInfoHeader(IDevice device, TextWriter txtWriter)
        {
            string row = ResourceTranslateManager.Instance.GetString("DateTime", ConfigurationSettings.CurrentCulture);
            row = row + "\t" + ResourceTranslateManager.Instance.GetString("Name", ConfigurationSettings.CurrentCulture);
            row = row + "\t" + ResourceTranslateManager.Instance.GetString("Description", ConfigurationSettings.CurrentCulture);
            row = row + "\t" + ResourceTranslateManager.Instance.GetString("Value", ConfigurationSettings.CurrentCulture);

            txtWriter.WriteLine(row);
        }
    }
}
