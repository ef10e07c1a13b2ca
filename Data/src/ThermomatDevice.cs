/*
 * Holds one device's configuration as a property bag exposed through both IThermomatDevice and
 * IDevice. It covers identity fields, sensor presence flags, temperature limits, segment control
 * flags, alarm thresholds and linked settings. Every property only stores and returns its field.
 * Nothing here checks that minimums stay at or below maximums, or that the flags match the
 * attached settings, so callers must keep those consistent.
 */
using Data.Enums;
using Data.View;
using SettingsLib;

namespace Data
{
    public class ThermomatDevice: IThermomatDevice, IDevice
    {
        private string _deviceName;
        private string _deviceDescription;
        /// <summary>
        /// Sensor presence flags default to false until set.
        /// </summary>
        private bool _isHumiditySensor;
        private bool _isOpenDoorSensor;
        /// <summary>
        /// Temperature limits are shorts; nothing here keeps TemperatureMin at or below
        /// TemperatureMax.
        /// </summary>
        private short _temperatureMin;
        private short _temperatureMax;
        private bool _isMemory;
        /// <summary>
        /// Stored as given; changing the scale does not convert any of the stored temperature
        /// limits or thresholds.
        /// </summary>
        private TemperatureScale _temperatureScale;
        private bool _isAmbientTemperatureSensor;
        private bool _isModbusCrc;
        /// <summary>
        /// Stored as any int, with no range check applied here.
        /// </summary>
        private int _address;
        private bool _isTemperatureSensor;
        private bool _isAdditionalTemperatureSensor;
        private ThermomatSettings _thermomatSettings;
        /// <summary>
        /// Stored as given; changing the device type does not reset any of the sensor or segment
        /// control flags.
        /// </summary>
        private DeviceType _deviceType;
        /// <summary>
        /// Four independent flags for the segment values the device controls; setting one does not
        /// change the others.
        /// </summary>
        private bool _isSegmentAirFlapControl;
        private bool _isSegmentFanControl;
        private bool _isSegmentHumidityControl;
        private bool _isSegmentLightControl;
        private HumiditySensor _humiditySensor;
        private string _serialNumber;
        /// <summary>
        /// The protection limits are kept apart from TemperatureMin and TemperatureMax. Nothing
        /// here ties the two ranges together or keeps the protection minimum at or below its
        /// maximum.
        /// </summary>
        private short _protectionTempMin;
        private short _protectionTempMax;
        /// <summary>
        /// Nullable, so an alarm threshold that was never set stays null, while a stored 0 is a
        /// real threshold.
        /// </summary>
        private float? _temperatureAlarm;
        private float? _humidityAlarm;

        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        public string DeviceDescription
        {
            get { return _deviceDescription; }
            set { _deviceDescription = value; }
        }

        public bool IsHumiditySensor
        {
            get { return _isHumiditySensor; }
            set { _isHumiditySensor = value; }
        }

        public bool IsOpenDoorSensor
        {
            get { return _isOpenDoorSensor; }
            set { _isOpenDoorSensor = value; }
        }

        public short TemperatureMin
        {
            get { return _temperatureMin; }
            set { _temperatureMin = value; }
        }

        public short TemperatureMax
        {
            get { return _temperatureMax; }
            set { _temperatureMax = value; }
        }

        public bool IsMemory
        {
            get { return _isMemory; }
            set { _isMemory = value; }
        }

        public TemperatureScale TemperatureScale
        {
            get { return _temperatureScale; }
            set { _temperatureScale = value; }
        }

        public bool IsAmbientTemperatureSensor
        {
            get { return _isAmbientTemperatureSensor; }
            set { _isAmbientTemperatureSensor = value; }
        }

        public bool IsModbusCrc
        {
            get { return _isModbusCrc; }
            set { _isModbusCrc = value; }
        }

        public int Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public bool IsTemperatureSensor
        {
            get { return _isTemperatureSensor; }
            set { _isTemperatureSensor = value; }
        }

        public bool IsAdditionalTemperatureSensor
        {
            get { return _isAdditionalTemperatureSensor; }
            set { _isAdditionalTemperatureSensor = value; }
        }

        public ThermomatSettings ThermomatSettings
        {
            get { return _thermomatSettings; }
            set { _thermomatSettings = value; }
        }

        public DeviceType DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        public bool IsSegmentAirFlapControl
        {
            get { return _isSegmentAirFlapControl; }
            set { _isSegmentAirFlapControl = value; }
        }

        public bool IsSegmentFanControl
        {
            get { return _isSegmentFanControl; }
            set { _isSegmentFanControl = value; }
        }

        public bool IsSegmentHumidityControl
        {
            get { return _isSegmentHumidityControl; }
            set { _isSegmentHumidityControl = value; }
        }

        public bool IsSegmentLightControl
        {
            get { return _isSegmentLightControl; }
            set { _isSegmentLightControl = value; }
        }

        public short ProtectionTempMin
        {
            get { return _protectionTempMin; }
            set { _protectionTempMin = value; }
        }

        public short ProtectionTempMax
        {
            get { return _protectionTempMax; }
            set { _protectionTempMax = value; }
        }

        public float? TemperatureAlarm
        {
            get { return _temperatureAlarm; }
            set { _temperatureAlarm = value; }
        }

        public float? HumidityAlarm
        {
            get { return _humidityAlarm; }
            set { _humidityAlarm = value; }
        }

        public HumiditySensor HumiditySensor
        {
            get { return _humiditySensor; }
            set { _humiditySensor = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
    }
}
