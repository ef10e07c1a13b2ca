/*
 * Stores the connection details, the logged-in user, and the capability flags and limits of one
 * device as plain settable properties, and implements IDevice so the device can be handled through
 * that interface. Almost every property reads and writes its own backing field with no checks or
 * side effects, so values come back exactly as they were put in. Address, IsTemperatureSensor,
 * DeviceName, TemperatureAlarm and HumidityAlarm differ: their getters return fixed values and
 * their setters discard what is assigned. The only defaults other than type defaults are the
 * hostname and the port.
 */
using Data.View;
using Data.Enums;
using SettingsLib;
using SettingsLib.Enum;

namespace CalviRo.Data
{
    public class TopHelp : IDevice
    {
        private string username;

        /// <summary>
        /// Stays null until assigned, which keeps "no id" distinct from an id of 0.
        /// </summary>
        private int? userId;

        /// <summary>
        /// Also nullable: it stays null until a role is assigned, which keeps it distinct from the
        /// enum's zero value.
        /// </summary>
        private UserRole? userRole;
        /// <summary>
        /// Connection defaults: a new instance points at localhost on port 3000 until other values
        /// are assigned.
        /// </summary>
        private string hostname = "localhost";
        private int port = 3000;
        private string runningProgram;

        /// <summary>
        /// Capability flags; each one is false on a new instance.
        /// </summary>
        private bool isHumiditySensor;
        private bool isOpenDoorSensor;

        private bool isMobileAlarming;

        /// <summary>
        /// Holds the enum's zero value until assigned, because the constructor sets nothing.
        /// </summary>
        private TemperatureScale temperatureScale;

        /// <summary>
        /// One flag for each segment output option; each is false until set, and none affects
        /// another.
        /// </summary>
        private bool isSegmentAirFlapControl;
        private bool isSegmentFanControl;
        private bool isSegmentLightControl;
        private bool isSegmentUVAControl;
        private bool isSegmentUVBControl;
        private bool isSegmentHumidityControl;

        /// <summary>
        /// Min/max pairs are stored as given in 16-bit shorts (-32768 to 32767); nothing here
        /// checks that a minimum stays below its maximum.
        /// </summary>
        private short temperatureMin;
        private short temperatureMax;

        private SecurityClass protectionClass;
        private short protectionTempMin;
        private short protectionTempMax;

        private bool isMemory;

        private short lightTemperatureMin;
        private short lightTemperatureMax;

        private short humidityTemperatureMin;
        private short humidityTemperatureMax;
        private short programSegments;

        /// <summary>
        /// A byte, so the type itself limits the value to 0..255.
        /// </summary>
        private byte fanMinimumValue;

        private short humidityMin;
        private short humidityMax;

        private bool isDaliProtocolEnabled;
        /// <summary>
        /// A count of 0..255 that is stored independently of isDaliProtocolEnabled.
        /// </summary>
        private byte daliGroups;

        /// <summary>
        /// Holds a single HumiditySensor value; each of that enum's values occupies its own bit.
        /// </summary>
        private HumiditySensor humiditySensor;
        private string serialNumber;

        /// <summary>
        /// Starts at DeviceType.None, because None is the enum's zero value.
        /// </summary>
        private DeviceType deviceType;

        private bool isAmbientTemperatureSensor;
        private bool isLight;
        private string deviceDescription;
        private bool isFanRegulated;
        private bool isModbusCrc;

        private bool isSegmentLightOnOffStep;
        private bool isAdditionalTemperatureSensor;
        private AdditionalSensor additionalSensor;

        /// <summary>
        /// Leaves every field at its type default except hostname and port, which come from their
        /// initializers.
        /// </summary>
        public TopHelp()
        {
            
        }

        public string Username
        {
            get
            {
                return this.username;
            }
            set
            {
                username = value;
            }
        }

        /// <summary>
        /// Returns null until set, so callers that need an int must check HasValue first.
        /// </summary>
        public int? UserId
        {
            get
            {
                return this.userId;
            }
            set
            {
                userId = value;
            }
        }

        /// <summary>
        /// Same pattern as UserId: null until a role is assigned, or after null is written.
        /// </summary>
        public UserRole? UserRole
        {
            get
            {
                return this.userRole;
            }
            set
            {
                this.userRole = value;
            }
        }

        /// <summary>
        /// The getter returns whatever was last assigned, including null or an empty string; the
        /// host form is not validated.
        /// </summary>
        public string Hostname
        {
            get
            {
                return this.hostname;
            }
            set
            {
                hostname = value;
            }
        }

        /// <summary>
        /// Starts at 3000; any int is accepted, including values outside the 0..65535 TCP port
        /// range.
        /// </summary>
        public int Port
        {
            get
            {
                return this.port;
            }
            set
            {
                port = value;
            }
        }

        /// <summary>
        /// Text holder that is null until assigned.
        /// </summary>
        public string RunningProgram
        {
            get
            {
                return this.runningProgram;
            }
            set
            {
                this.runningProgram = value;
            }
        }

        public bool IsHumiditySensor
        {
            get
            {
                return this.isHumiditySensor;
            }
            set
            {
                this.isHumiditySensor = value;
            }
        }

        public bool IsOpenDoorSensor
        {
            get
            {
                return this.isOpenDoorSensor;
            }
            set
            {
                this.isOpenDoorSensor = value;
            }
        }

        public bool IsMobileAlarming
        {
            get {return this.isMobileAlarming; }
            set { this.isMobileAlarming = value; }
        }

        /// <summary>
        /// Stored as-is; this class converts no values between scales.
        /// </summary>
        public TemperatureScale TemperatureScale
        {
            get { return this.temperatureScale; }
            set { this.temperatureScale = value; }
        }

        public bool IsSegmentAirFlapControl
        {
            get
            {
                return this.isSegmentAirFlapControl;
            }
            set
            {
                this.isSegmentAirFlapControl = value;
            }
        }

        public bool IsSegmentFanControl
        {
            get
            {
                return this.isSegmentFanControl;
            }
            set
            {
                this.isSegmentFanControl = value;
            }
        }

        public bool IsSegmentLightControl
        {
            get
            {
                return this.isSegmentLightControl;
            }
            set
            {
                this.isSegmentLightControl = value;
            }
        }

        /// <summary>
        /// Kept as its own flag next to IsSegmentLightControl; setting one does not change the
        /// other.
        /// </summary>
        public bool IsSegmentLightOnOffStep
        {
            get
            {
                return this.isSegmentLightOnOffStep;
            }
            set
            {
                this.isSegmentLightOnOffStep = value;
            }
        }

        public bool IsSegmentUVAControl
        {
            get
            {
                return this.isSegmentUVAControl;
            }
            set
            {
                this.isSegmentUVAControl = value;
            }
        }

        public bool IsSegmentUVBControl
        {
            get
            {
                return this.isSegmentUVBControl;
            }
            set
            {
                this.isSegmentUVBControl = value;
            }
        }

        public bool IsSegmentHumidityControl
        {
            get
            {
                return this.isSegmentHumidityControl;
            }
            set
            {
                this.isSegmentHumidityControl = value;
            }
        }

        /// <summary>
        /// Stored independently of TemperatureMax, so a caller updating both is responsible for
        /// their order.
        /// </summary>
        public short TemperatureMin
        {
            get
            {
                return this.temperatureMin;
            }
            set
            {
                this.temperatureMin = value;
            }
        }

        public short TemperatureMax
        {
            get
            {
                return this.temperatureMax;
            }
            set
            {
                this.temperatureMax = value;
            }
        }

        /// <summary>
        /// The class and the two protection limits are separate fields, so changing the class
        /// leaves the limits as they were.
        /// </summary>
        public SecurityClass ProtectionClass
        {
            get
            {
                return this.protectionClass;
            }
            set
            {
                this.protectionClass = value;
            }
        }

        public short ProtectionTempMin
        {
            get
            {
                return this.protectionTempMin;
            }
            set
            {
                this.protectionTempMin = value;
            }
        }

        public short ProtectionTempMax
        {
            get
            {
                return this.protectionTempMax;
            }
            set
            {
                this.protectionTempMax = value;
            }
        }

        public bool IsMemory
        {
            get
            {
                return this.isMemory;
            }
            set
            {
                this.isMemory = value;
            }
        }

        public short LightTemperatureMin
        {
            get
            {
                return this.lightTemperatureMin;
            }
            set
            {
                this.lightTemperatureMin = value;
            }
        }

        public short LightTemperatureMax
        {
            get
            {
                return this.lightTemperatureMax;
            }
            set
            {
                this.lightTemperatureMax = value;
            }
        }

        public short HumidityTemperatureMin
        {
            get
            {
                return this.humidityTemperatureMin;
            }
            set
            {
                this.humidityTemperatureMin = value;
            }
        }

        public short HumidityTemperatureMax
        {
            get
            {
                return this.humidityTemperatureMax;
            }
            set
            {
                this.humidityTemperatureMax = value;
            }
        }

        /// <summary>
        /// A short count with no lower bound here, so negative values are stored like any other.
        /// </summary>
        public short ProgramSegments
        {
            get
            {
                return this.programSegments;
            }
            set
            {
                this.programSegments = value;
            }
        }

        public byte FanMinimumValue
        {
            get
            {
                return this.fanMinimumValue;
            }
            set
            {
                this.fanMinimumValue = value;
            }
        }

        public short HumidityMin
        {
            get
            {
                return this.humidityMin;
            }
            set
            {
                this.humidityMin = value;
            }
        }

        public short HumidityMax
        {
            get
            {
                return this.humidityMax;
            }
            set
            {
                this.humidityMax = value;
            }
        }

        /// <summary>
        /// Turning this off leaves DaliGroups unchanged.
        /// </summary>
        public bool IsDaliProtocolEnabled
        {
            get
            {
                return this.isDaliProtocolEnabled;
            }
            set
            {
                this.isDaliProtocolEnabled = value;
            }
        }

        public byte DaliGroups
        {
            get
            {
                return this.daliGroups;
            }
            set
            {
                this.daliGroups = value;
            }
        }

        public HumiditySensor HumiditySensor
        {
            get
            {
                return this.humiditySensor;
            }
            set
            {
                this.humiditySensor = value;
            }
        }

        /// <summary>
        /// Kept as text, so leading zeros or letters are preserved; it is null until assigned.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }

        /// <summary>
        /// Always returns -1; the setter is empty, so an assignment is discarded and reading back
        /// still gives -1.
        /// </summary>
        public int Address
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }

        public DeviceType DeviceType
        {
            get
            {
                return this.deviceType;
            }
            set
            {
                this.deviceType = value;
            }
        }

        /// <summary>
        /// Always true whatever is assigned, because the empty setter ignores the value.
        /// </summary>
        public bool IsTemperatureSensor
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// The flag and the AdditionalSensor value are stored separately; the flag neither clears
        /// nor validates the sensor value.
        /// </summary>
        public bool IsAdditionalTemperatureSensor 
        {
            get
            {
                return this.isAdditionalTemperatureSensor;
            }
            set
            {
                this.isAdditionalTemperatureSensor = value;
            }
        }

        public AdditionalSensor AdditionalSensor
        {
            get
            {
                return this.additionalSensor;
            }
            set
            {
                this.additionalSensor = value;
            }
        }

        public bool IsAmbientTemperatureSensor
        {
            get
            {
                return this.isAmbientTemperatureSensor;
            }
            set
            {
                this.isAmbientTemperatureSensor = value;
            }
        }

        public bool IsLight
        {
            get
            {
                return this.isLight;
            }
            set
            {
                this.isLight = value;
            }
        }

        /// <summary>
        /// Always string.Empty, and assigned names are dropped; DeviceDescription, by contrast,
        /// keeps what is assigned.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public string DeviceDescription
        {
            get
            {
                return this.deviceDescription;
            }
            set
            {
                this.deviceDescription = value;
            }
        }

        public bool IsFanRegulated
        {
            get
            {
                return this.isFanRegulated;
            }
            set
            {
                this.isFanRegulated = value;
            }
        }

        /// <summary>
        /// Stored as a flag only; this class does not compute or check any CRC.
        /// </summary>
        public bool IsModbusCrc
        {
            get
            {
                return this.isModbusCrc;
            }
            set
            {
                this.isModbusCrc = value;
            }
        }

        /// <summary>
        /// Always null, and the setter ignores its input, so this class never carries an alarm
        /// threshold.
        /// </summary>
        public float? TemperatureAlarm
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same as TemperatureAlarm: it reads null whatever was assigned.
        /// </summary>
        public float? HumidityAlarm
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
    }
}
