/*
 * Shows a serial device's description, serial number, temperature range and port settings as label
 * pairs, with the captions on the left and the values on the right. The constructor reads the
 * values once from the given SerialCommunication, and they are not refreshed afterwards.
 * LanguageUpdate resets only the translated captions; the S/N caption keeps its fixed text.
 */
using System;
using System.Windows.Forms;
using Communication.Serial;
using TranslateManager;
using SettingsLib;

namespace UI.Controls
{
    public partial class DeviceInfoControl : UserControl
    {
        public DeviceInfoControl(Main hMain, SerialCommunication serial)
        {
            InitializeComponent();

            lbDeviceDescription.Text = serial.Device.DeviceDescription;
            lbSN.Text = serial.Device.SerialNumber;
            // Joins the device limits with the converter's scale symbol, so limits of -20 and 80
            // become "-20 - 80 " followed by that symbol.
            lbDeviceTemperatureRange.Text = serial.Device.TemperatureMin + " - " + serial.Device.TemperatureMax + " " + serial.TemperatureConverter.GetDegreeWithScaleSymbol();
            lbPortName.Text = serial.Serial.PortName;
            lbBaudRate.Text = serial.Serial.BaudRate.ToString();
            lbDataBits.Text = serial.Serial.DataBits.ToString();
            // The enum name is the resource key, e.g. StopBits.One looks up "One". LanguageUpdate
            // does not redo this, so stop bits and parity keep the culture in effect at
            // construction.
            lbStopBits.Text = ResourceTranslateManager.Instance.GetString(serial.Serial.StopBits.ToString(), ConfigurationSettings.CurrentCulture);
            lbParity.Text = ResourceTranslateManager.Instance.GetString(serial.Serial.Parity.ToString(), ConfigurationSettings.CurrentCulture);

            // Replaces the designer's placeholder caption texts with the current culture's
            // strings.
            LanguageUpdate();
        }

        /// <summary>
        /// Metoda pobiera text z pliku zasobow i ustawia napisy dla danych obslugiwanych wartstw okna
        /// </summary>
        public void LanguageUpdate()
        {
            lbType.Text = ResourceTranslateManager.Instance.GetString("Type", ConfigurationSettings.CurrentCulture);
            lbTemperatureRangeCaption.Text = ResourceTranslateManager.Instance.GetString("TemperatureRange", ConfigurationSettings.CurrentCulture);

            lbPortCaption.Text = ResourceTranslateManager.Instance.GetString("PortName", ConfigurationSettings.CurrentCulture);
            lbBaudrateCaption.Text = ResourceTranslateManager.Instance.GetString("Baudrate", ConfigurationSettings.CurrentCulture);
            lbDataBitsCaption.Text = ResourceTranslateManager.Instance.GetString("DataBits", ConfigurationSettings.CurrentCulture);
            lbStopBitsCaption.Text = ResourceTranslateManager.Instance.GetString("StopBits", ConfigurationSettings.CurrentCulture);
            lbParityCaption.Text = ResourceTranslateManager.Instance.GetString("Parity", ConfigurationSettings.CurrentCulture);
        }
    }
}
