/*
 * Holds process-wide application settings in static fields: the culture, the configuration and
 * recent-hosts file locations under the machine-wide application data folder, the list separator,
 * chart settings, the company, and a product name that depends on the company. It also defines
 * plain holders for serial-port options and the chart axis format, plus several enums. Assigning
 * Company can change AppName, so the name a caller reads depends on whether the company was set
 * first. Nothing here loads or saves these values; callers read and write the properties directly.
 */
using SettingsLib.Enum;
using System;
using System.Globalization;
using System.Reflection;

namespace SettingsLib
{
    public static class ConfigurationSettings
    {
        /// <summary>
        /// Stays null until a caller assigns CurrentCulture, because no default culture is set
        /// here.
        /// </summary>
        private static CultureInfo currentCulture;
        public static CultureInfo CurrentCulture
        {
            get { return currentCulture; }
            set { currentCulture = value; }
        }

        /// <summary>
        /// Built once when the type initialises, by appending a relative folder and file name to
        /// the common application data folder; assigning ConfigPath replaces it.
        /// </summary>
        private static string configPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\EasyLab Basic\\AppConfiguration.xml";
        public static string ConfigPath
        {
            get { return configPath; }
            set { configPath = value; }
        }

        /// <summary>
        /// The recent-hosts XML document, beside the configuration file.
        /// </summary>
        private static string hostsDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\EasyLab Basic\\RecentHosts.xml";
        public static string HostsDocumentPath
        {
            get { return hostsDocumentPath; }
            set { hostsDocumentPath = value; }
        }

        /// <summary>
        /// Field separator of the exported text lists.
        /// </summary>
        private static string separatorList = ";";
        public static string SeparatorList
        {
            get { return separatorList; }
            set { separatorList = value; }
        }

        public static string AppVersion
        {
            get 
            { 
              return Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
            }
        }

        /// <summary>
        /// Is Demo version enabled.
        /// </summary>
        public static bool IsDemoVersion { get; set; }

        /// <summary>
        /// Created when the type initialises, so ChartSettings is non-null unless a caller assigns
        /// null.
        /// </summary>
        private static SettingsLib.ChartSettings chartSettings = new SettingsLib.ChartSettings();
        public static SettingsLib.ChartSettings ChartSettings
        {
            get { return chartSettings; }
            set { chartSettings = value; }
        }

        /// <summary>
        /// Default company until Company is assigned.
        /// </summary>
        private static Company company = Enum.Company.CALVIRO;

        public static Company Company
        {
            get { return company; }
            // Only BELLELIN changes the product name; other values leave appName as it is.
            set
            {
                company = value;
                if(value == Enum.Company.BELLELIN)
                {
                    // appName has no setter, so this branch is the only place the product name can
                    // change after initialisation.
                    appName = "Basic Control";
                }
            }
        }

        private static string appName = "EasyLab Basic";

        public static string AppName
        {
            get { return appName; }

        }
    }

    /// <summary>
    /// Plain data holder; nothing ties BaudRate to BaudRateIndex, and each value is stored exactly
    /// as given.
    /// </summary>
    public class Uart
    {
        private UartProtocol protocol;
        public UartProtocol Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        private int baudRate;
        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        private byte baudRateIndex;
        public byte BaudRateIndex
        {
            get { return baudRateIndex; }
            set { baudRateIndex = value; }
        }

        private TimeSpan interval;
        public TimeSpan Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        /// <summary>
        /// Stored as a byte, so it ranges from 0 to 255; nothing here narrows that range.
        /// </summary>
        private byte modbusAddress;
        public byte ModbusAddress
        {
            get { return modbusAddress; }
            set { modbusAddress = value; }
        }
    }

    public class ChartSettings
    {
        /// <summary>
        /// Custom DateTime format: the date, then a newline between spaces, then 24-hour time, so
        /// each axis label prints on two lines.
        /// </summary>
        private string xAxisScaleFormat = "yyyy-MM-dd \n HH:mm:ss";
        public string XAxisScaleFormat
        {
            get { return xAxisScaleFormat; }
            set { xAxisScaleFormat = value; }
        }
    }

    #region Enums
    /// <summary>
    /// Underlying values follow declaration order from 0, so reordering members changes the number
    /// each name maps to.
    /// </summary>
    public enum UartProtocol
    {
        None,
        ModbusRTU,
        ModbusASCII,
        EasyLab,
        Text,
        Service,
        Printer
    };

    /// <summary>
    /// Temperature scale.
    /// </summary>
    public enum TemperatureScale
    {
        Celsius,
        Fahrenheit
    };

    public enum SecurityClass
    {
        KLASA_1,
        KLASA_2,
        KLASA_31,
        KLASA_32,
        KLASA_33,
    }
    #endregion enums
}
