/*
 * Exports logger recordings and event lists as tab-separated UTF-16 text, with headings and
 * placeholders translated into the configured culture. Each public method wraps the caller's
 * FileStream in a StreamWriter, writes a header through a private helper, then writes one line per
 * item. Disposing the writer also closes the caller's stream, so each call needs a fresh stream.
 * The recording rows and the recording header build their optional columns from the same device
 * flags in the same order, so a sensor column added to one has to be added at the same place in
 * the other.
 */
namespace Common.SavingData
{
    using Data.Enums;
    using Data.Events;
    using Data.View;
    using System.Collections.Generic;
    using System.IO;
    using TranslateManager;

    /// <summary>
    /// Writes logger data and events in text format.
    /// </summary>
    public class TextFile
    {
        /// <summary>
        /// Saves the specified recorder.
        /// </summary>
        public static void SaveAs(IDevice device, IList<Data.RecorderPointValue> recorder, FileStream stream)
        {
            // Encoding.Unicode is UTF-16 little-endian, and the writer emits its byte order mark
            // when the stream starts at position zero, so readers of the file must expect two
            // bytes per character.
            StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.Unicode);
            // Disposing the writer flushes the text and closes the caller's stream with it.
            using (writer)
            {
                AddDeviceInfoHeader(device, writer);

                // An empty recorder leaves a file that holds only the device header and the
                // heading line.
                string strRecorderPoint = string.Empty;
                foreach (var pointValue in recorder)
                {
                    // Each row starts over from the date, formatted by its ToString in the current
                    // thread culture, and the program name. The optional columns are then appended
                    // in the order of the heading line: temperature, humidity, additional sensor,
                    // door, ambient.
                    strRecorderPoint = pointValue.Date.ToString() + "\t" + pointValue.ProgramName;
                    if (device.IsTemperatureSensor)
                    {
                        // A missing reading becomes the translated NotAvailable text rather than
                        // an empty field, so every row keeps one field per heading column.
                        if (pointValue.Temperature.HasValue)
                        {
                            strRecorderPoint += "\t" + pointValue.Temperature;
                        }
                        else
                        {
                            strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                        }
                    }

                    if (device.IsHumiditySensor)
                    {
                        // With three internal humidity sensors the row gets three fields from the
                        // additional humidity values, and the plain Humidity value is not written.
                        // The header writes three matching humidity headings for this case.
                        if (device.HumiditySensor.Has(Data.Enums.HumiditySensor.ThreeInternalSensors))
                        {
                            if (pointValue.HumidityAdditional1.HasValue)
                            {
                                strRecorderPoint += "\t" + pointValue.HumidityAdditional1.Value;
                            }
                            else
                            {
                                strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                            }

                            if (pointValue.HumidityAdditional2.HasValue)
                            {
                                strRecorderPoint += "\t" + pointValue.HumidityAdditional2.Value;
                            }
                            else
                            {
                                strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                            }

                            if (pointValue.HumidityAdditional3.HasValue)
                            {
                                strRecorderPoint += "\t" + pointValue.HumidityAdditional3.Value;
                            }
                            else
                            {
                                strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                            }
                        }
                        else
                        {
                            if (pointValue.Humidity.HasValue)
                            {
                                strRecorderPoint += "\t" + pointValue.Humidity.Value;
                            }
                            else
                            {
                                strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                            }
                        }
                    }

                    // This goes after the humidity fields and before the door field, matching the
                    // SensorIII heading.
                    if (device.IsAdditionalTemperatureSensor)
                    {
                        if (pointValue.Additional.HasValue)
                        {
                            strRecorderPoint += "\t" + pointValue.Additional;
                        }
                        else
                        {
                            strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                        }
                    }

                    if (device.IsOpenDoorSensor)
                    {
                        // The boolean only decides whether a value exists. The field itself shows
                        // the door state's description text, not true or false.
                        if (pointValue.IsDoorOpen.HasValue)
                        {
                            strRecorderPoint += "\t" + pointValue.IsDoorOpenDescription;
                        }
                        else
                        {
                            strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                        }
                    }

                    // Ambient temperature is the last field, matching the last heading.
                    if (device.IsAmbientTemperatureSensor)
                    {
                        if (pointValue.AmbientTemperature.HasValue)
                        {
                            strRecorderPoint += "\t" + pointValue.AmbientTemperature;
                        }
                        else
                        {
                            strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("NotAvailable", SettingsLib.ConfigurationSettings.CurrentCulture);
                        }
                    }

                    writer.WriteLine(strRecorderPoint);
                }
            }
        }

        /// <summary>
        /// Writes an event list as tab-separated rows of date, event name and description under the
        /// three translated event headings. An empty list leaves only the heading line.
        /// </summary>
        public static void EventsSaveAs(IDevice device, IList<Data.TopEventData> events, FileStream stream)
        {
            StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.Unicode);
            using (writer)
            {
                AddEventsHeader(device, writer);

                string strRecorderPoint = string.Empty;
                foreach (var tEvent in events)
                {
                    strRecorderPoint = tEvent.Date.ToString();
                    strRecorderPoint += "\t" + tEvent.EventName;
                    strRecorderPoint += "\t" + tEvent.Description;
                    writer.WriteLine(strRecorderPoint);
                }
            }
        }

        /// <summary>
        /// Writes device events as rows of date, code and the code's translated text, looked up
        /// with the code's text as the resource key. Value fields follow, chosen by the runtime
        /// type of the value.
        /// </summary>
        public static void EventsSTDSaveAs(IDevice device, IList<DeviceEventModel> events, FileStream stream)
        {
            StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.Unicode);
            using (writer)
            {
                // The converter supplies the unit symbol printed after temperature values.
                var tempConverter = new Common.TemperatureConverter
                {
                    DeviceConfiguration = device
                };
                AddEventsHeader(device, writer);

                string strRecorderPoint = string.Empty;
                foreach (var tEvent in events)
                {
                    strRecorderPoint = tEvent.Date.ToString();
                    strRecorderPoint += "\t" + tEvent.Code;
                    strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString(tEvent.Code.ToString(), SettingsLib.ConfigurationSettings.CurrentCulture);
                    if (tEvent.Value != null)
                    {
                        // Only a value whose exact runtime type is double counts as a temperature.
                        // Any other type, such as a string or a boxed int, is written after the
                        // translated ProgramName label. For example, a value of 21.5 ends the row
                        // with 21.5 and the unit symbol, each in its own field.
                        if (tEvent.Value.GetType() != typeof(double))
                        {
                            strRecorderPoint += "\t" + ResourceTranslateManager.Instance.GetString("ProgramName", SettingsLib.ConfigurationSettings.CurrentCulture) + "\t" + tEvent.Value;
                        }
                        else if (tempConverter!=null)
                        {
                            strRecorderPoint += "\t" + tEvent.Value + "\t" + tempConverter.GetDegreeWithScaleSymbol();
                        }
                        else
                        {
                            strRecorderPoint += "\t" + tEvent.Value;
                        }
                    }
                    else
                    {
                        // A null value ends the row with one empty field, so such rows have one
                        // field fewer than rows that carry a value.
                        strRecorderPoint += "\t";
                    }
                    writer.WriteLine(strRecorderPoint);
                }
            }
        }

        /// <summary>
        /// Writes only the device header and heading line, then closes the caller's stream when the
        /// writer is disposed.
        /// </summary>
        public static void AddDeviceInfoHeader(IDevice device, FileStream stream)
        {
            StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.Unicode);
            using (writer)
            {
                AddDeviceInfoHeader(device, writer);
            }
        }

        /// <summary>
        /// Writes two lines of the form "name = value" for the device description and serial
        /// number, then an empty line, then the tab-separated headings. The optional headings
        /// follow the same flags and order as the rows written by SaveAs.
        /// </summary>
        private static void AddDeviceInfoHeader(IDevice device, TextWriter writer)
        {
            // The temperature heading and the SensorIII heading both take their unit symbol from
            // this converter, so they show the same scale.
            var tempConverter = new Common.TemperatureConverter
            {
                DeviceConfiguration = device
            };

            string strHeader = ResourceTranslateManager.Instance.GetString("Device", SettingsLib.ConfigurationSettings.CurrentCulture) + " = " + device.DeviceDescription;
            writer.WriteLine(strHeader);
            strHeader = ResourceTranslateManager.Instance.GetString("SerialNumber", SettingsLib.ConfigurationSettings.CurrentCulture) + " = " + device.SerialNumber;
            writer.WriteLine(strHeader);
            writer.WriteLine();

            string strColumnNames = ResourceTranslateManager.Instance.GetString("Date", SettingsLib.ConfigurationSettings.CurrentCulture);
            strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("ProgramName", SettingsLib.ConfigurationSettings.CurrentCulture);
            // The temperature column is there when the rows have it, and its unit symbol comes
            // from the device configuration.
            string temperatureTextColumn = strColumnNames + "\t" + ResourceTranslateManager.Instance.GetString("Temperature", SettingsLib.ConfigurationSettings.CurrentCulture) + "[" + tempConverter.GetDegreeWithScaleSymbol() + "]";
            // Without a temperature sensor the prepared text is dropped, and the headings so far
            // are only date and program name.
            if (device.IsTemperatureSensor)
            {
                strColumnNames = temperatureTextColumn;
            }

            if (device.IsHumiditySensor)
            {
                // The three humidity headings are identical and use a bare percent sign, while the
                // single-sensor heading puts the sign in brackets.
                if (device.HumiditySensor.Has(Data.Enums.HumiditySensor.ThreeInternalSensors))
                {
                    strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("HumidityCapital", SettingsLib.ConfigurationSettings.CurrentCulture) + "%";
                    strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("HumidityCapital", SettingsLib.ConfigurationSettings.CurrentCulture) + "%";
                    strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("HumidityCapital", SettingsLib.ConfigurationSettings.CurrentCulture) + "%";
                }
                else
                {
                    strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("HumidityCapital", SettingsLib.ConfigurationSettings.CurrentCulture) + "[%]";
                }
            }

            if (device.IsAdditionalTemperatureSensor)
            {
                strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("SensorIII", SettingsLib.ConfigurationSettings.CurrentCulture) + "[" + tempConverter.GetDegreeWithScaleSymbol() + "]";
            }
            if (device.IsOpenDoorSensor)
            {
                strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("OpenDoor", SettingsLib.ConfigurationSettings.CurrentCulture);
            }

            // The ambient temperature heading carries no unit symbol.
            if (device.IsAmbientTemperatureSensor)
            {
                strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("AmbientTemperature", SettingsLib.ConfigurationSettings.CurrentCulture);
            }

            writer.WriteLine(strColumnNames);
        }

        /// <summary>
        /// Writes the three translated event headings shared by both event exports.
        /// </summary>
        private static void AddEventsHeader(IDevice device, TextWriter writer)
        {
            string strColumnNames = ResourceTranslateManager.Instance.GetString("Date", SettingsLib.ConfigurationSettings.CurrentCulture);
            strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("EventName", SettingsLib.ConfigurationSettings.CurrentCulture);
            strColumnNames += "\t" + ResourceTranslateManager.Instance.GetString("Description", SettingsLib.ConfigurationSettings.CurrentCulture);
            writer.WriteLine(strColumnNames);
        }
    }
}
