/*
 * Carries the device configuration as one object of settable properties: clock, name and language,
 * network addresses, temperature scale, serial link, alarm and protection limits, SMS and e-mail
 * alarming, user corrections, and the defrosting, fan, door and logout settings. Each property
 * only reads and writes its own backing field, with no checks, conversions or links between
 * properties. Nullable properties start as null and the rest start at their type defaults, so a
 * caller can tell an unset nullable value from a real zero, but cannot do so for a byte or bool.
 */
using System;
using Data.Events;
using SettingsLib;
using CalviRo.Data;

namespace Data
{
    public class TopConfigurationSettings
    {
        /// <summary>
        /// Nullable, so a new instance carries no clock value until one is assigned.
        /// </summary>
        private DateTime? currentDateTime;

        private string deviceName;
        private string language;
        /// <summary>
        /// Network settings are kept as raw strings; nothing here parses them or checks the address
        /// format.
        /// </summary>
        private string ip;
        private string mask;
        private string gateway;
        private string dns;
        /// <summary>
        /// Nullable with no default, unlike the TopHelp port, which starts at 3000.
        /// </summary>
        private int? port;
        private TemperatureScale temperatureScale;
        /// <summary>
        /// Uart, Sms, Compensation and Email are composite settings, each kept as it was given to
        /// the setter.
        /// </summary>
        private Uart uart;
        /// <summary>
        /// Alarm thresholds stay null until set, so null and 0.0 are distinct values.
        /// </summary>
        private float? temperatureAlarm;
        private float? humidityAlarm;
        private SecurityClass protectionClass;
        /// <summary>
        /// Declared as Int16? and exposed as short?, which is the same type under another name.
        /// </summary>
        private Int16? protectionTempMin;
        private Int16? protectionTempMax;
        /// <summary>
        /// Byte timings are limited to 0..255 by their type and read 0 until set.
        /// </summary>
        private byte alarmActiveTime;
        private byte delayAfterPowerRestart;
        private Sms sms;
        /// <summary>
        /// Five temperature corrections and three humidity points, each nullable, so any one can be
        /// left unset while the others carry values.
        /// </summary>
        private float? userCorrectionT1;
        private float? userCorrectionT2;
        private float? userCorrectionT3;
        private float? userCorrectionT4;
        private float? userCorrectionT5;
        private float? userHumidityPoint1;
        private float? userHumidityPoint2;
        private float? userHumidityPoint3;
        /// <summary>
        /// A nullable bool that reads null until set, giving three states: true, false and unset.
        /// </summary>
        private bool? externalStorageDevice;
        /// <summary>
        /// IsAutomaticDefrosting (nullable) and IsDefrostingEnabled (a plain bool) are separate
        /// fields, and neither updates the other.
        /// </summary>
        private bool? isAutomaticDefrosting;
        private byte delayAfterDefrosting;
        private byte? defrostingFrequency;
        private byte? timeOfDefrosting;
        /// <summary>
        /// A byte minimum and an int range are kept side by side; the int accepts values that a
        /// byte could not hold.
        /// </summary>
        private byte fanMinimumValue;
        private int fanMinimumRange;
        private byte openDoorAlarmDelay;
        private bool isDefrostingEnabled;
        private Compensation compensation;
        private bool isEmailAlarming;
        private Email email;
        private bool isRemoteLogoutEnabled;
        private bool isAutoLogOutEnabled;
        /// <summary>
        /// Stored separately from the enabled flag, so turning auto logout off keeps the timeout
        /// value.
        /// </summary>
        private byte autoLogOutTimeout;

        /// <summary>
        /// Sets nothing, so every field keeps its type default until a property is assigned.
        /// </summary>
        public TopConfigurationSettings()
        {
        }

        public DateTime? CurrentDateTime
        {
            get
            {
                return this.currentDateTime;
            }
            set
            {
                this.currentDateTime = value;
            }
        }

        /// <summary>
        /// This one keeps what it is given, unlike TopHelp.DeviceName, which ignores assignments.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return this.deviceName;
            }
            set
            {
                this.deviceName = value;
            }
        }

        public string Language
        {
            get
            {
                return this.language;
            }
            set
            {
                this.language = value;
            }
        }

        /// <summary>
        /// Whatever string was assigned comes back unchanged, including null or an empty string.
        /// </summary>
        public string IP
        {
            get
            {
                return this.ip;
            }
            set
            {
                this.ip = value;
            }
        }

        public string Mask
        {
            get
            {
                return this.mask;
            }
            set
            {
                this.mask = value;
            }
        }

        public string Gateway
        {
            get
            {
                return this.gateway;
            }
            set
            {
                this.gateway = value;
            }
        }

        public string Dns
        {
            get
            {
                return this.dns;
            }
            set
            {
                this.dns = value;
            }
        }

        /// <summary>
        /// Callers must check HasValue before using the port as a number.
        /// </summary>
        public int? Port
        {
            get
            {
                return this.port;
            }
            set
            {
                this.port = value;
            }
        }

        /// <summary>
        /// Stored as-is; no temperatures in this class are converted when the scale changes.
        /// </summary>
        public TemperatureScale TemperatureScale
        {
            get
            {
                return this.temperatureScale;
            }
            set
            {
                this.temperatureScale = value;
            }
        }

        public Uart Uart
        {
            get
            {
                return this.uart;
            }
            set
            {
                this.uart = value;
            }
        }

        /// <summary>
        /// Stays null until assigned, and assigning null clears an earlier threshold.
        /// </summary>
        public float? TemperatureAlarm
        {
            get
            {
                return this.temperatureAlarm;
            }
            set
            {
                this.temperatureAlarm = value;
            }
        }

        public float? HumidityAlarm
        {
            get
            {
                return this.humidityAlarm;
            }
            set
            {
                this.humidityAlarm = value;
            }
        }

        /// <summary>
        /// Changing the protection class does not reset ProtectionTempMin or ProtectionTempMax.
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

        /// <summary>
        /// Nothing keeps the minimum below ProtectionTempMax; both are stored as given.
        /// </summary>
        public short? ProtectionTempMin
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

        public short? ProtectionTempMax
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

        /// <summary>
        /// Limited to 0..255 by its type; this class does not fix a unit for it.
        /// </summary>
        public byte AlarmActiveTime
        {
            get
            {
                return this.alarmActiveTime;
            }
            set
            {
                this.alarmActiveTime = value;
            }
        }

        public byte DelayAfterPowerRestart
        {
            get
            {
                return this.delayAfterPowerRestart;
            }
            set
            {
                this.delayAfterPowerRestart = value;
            }
        }

        public Sms Sms
        {
            get
            {
                return this.sms;
            }
            set
            {
                this.sms = value;
            }
        }

        /// <summary>
        /// Each correction is independent, so reading T1 tells nothing about T2 to T5.
        /// </summary>
        public float? UserCorrectionT1
        {
            get
            {
                return this.userCorrectionT1;
            }
            set
            {
                this.userCorrectionT1 = value;
            }
        }

        public float? UserCorrectionT2
        {
            get
            {
                return this.userCorrectionT2;
            }
            set
            {
                this.userCorrectionT2 = value;
            }
        }

        public float? UserCorrectionT3
        {
            get
            {
                return this.userCorrectionT3;
            }
            set
            {
                this.userCorrectionT3 = value;
            }
        }

        public float? UserCorrectionT4
        {
            get
            {
                return this.userCorrectionT4;
            }
            set
            {
                this.userCorrectionT4 = value;
            }
        }

        public float? UserCorrectionT5
        {
            get
            {
                return this.userCorrectionT5;
            }
            set
            {
                this.userCorrectionT5 = value;
            }
        }

        /// <summary>
        /// Three separate points, with no ordering between them enforced.
        /// </summary>
        public float? UserHumidityPoint1
        {
            get
            {
                return this.userHumidityPoint1;
            }
            set
            {
                this.userHumidityPoint1 = value;
            }
        }

        public float? UserHumidityPoint2
        {
            get
            {
                return this.userHumidityPoint2;
            }
            set
            {
                this.userHumidityPoint2 = value;
            }
        }

        public float? UserHumidityPoint3
        {
            get
            {
               return this.userHumidityPoint3;
            }
            set
            {
                this.userHumidityPoint3 = value;
            }
        }

        public bool? ExternalStorageDevice
        {
            get
            {
                return this.externalStorageDevice;
            }
            set
            {
                this.externalStorageDevice = value;
            }
        }

        /// <summary>
        /// Three states: null means it was never assigned or was cleared, which is separate from
        /// false.
        /// </summary>
        public bool? IsAutomaticDefrosting
        {
            get
            {
                return this.isAutomaticDefrosting;
            }
            set
            {
                this.isAutomaticDefrosting = value;
            }
        }

        public byte DelayAfterDefrosting
        {
            get
            {
                return this.delayAfterDefrosting;
            }
            set
            {
                this.delayAfterDefrosting = value;
            }
        }

        /// <summary>
        /// A nullable byte, so null is distinct from a frequency of 0.
        /// </summary>
        public byte? DefrostingFrequency
        {
            get
            {
                return this.defrostingFrequency;
            }
            set
            {
                this.defrostingFrequency = value;
            }
        }

        public byte? TimeOfDefrosting
        {
            get
            {
                return this.timeOfDefrosting;
            }
            set
            {
                this.timeOfDefrosting = value;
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

        /// <summary>
        /// Takes any int, including negatives; no relation to FanMinimumValue is checked.
        /// </summary>
        public int FanMinimumRange
        {
            get
            {
                return this.fanMinimumRange;
            }
            set
            {
                this.fanMinimumRange = value;
            }
        }

        public byte OpenDoorAlarmDelay
        {
            get
            {
                return this.openDoorAlarmDelay;
            }
            set
            {
                this.openDoorAlarmDelay = value;
            }
        }

        public bool IsDefrostingEnabled
        {
            get
            {
                return this.isDefrostingEnabled;
            }
            set
            {
                this.isDefrostingEnabled = value;
            }
        }

        public Compensation Compensation
        {
            get
            {
                return this.compensation;
            }
            set
            {
                this.compensation = value;
            }
        }

        /// <summary>
        /// The flag and the Email settings are stored apart, so turning alarming off leaves Email
        /// as it was.
        /// </summary>
        public bool IsEmailAlarming
        {
            get
            {
                return this.isEmailAlarming;
            }
            set
            {
                this.isEmailAlarming = value;
            }
        }

        public Email Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
            }
        }

        /// <summary>
        /// A plain flag, false until assigned; nothing in this class acts on it.
        /// </summary>
        public bool IsRemoteLogoutEnabled
        {
            get
            {
                return this.isRemoteLogoutEnabled;
            }
            set
            {
                this.isRemoteLogoutEnabled = value;
            }
        }

        public bool IsAutoLogOutEnabled
        {
            get
            {
                return this.isAutoLogOutEnabled;
            }
            set
            {
                this.isAutoLogOutEnabled = value;
            }
        }

        /// <summary>
        /// A byte, so the largest timeout that can be stored is 255.
        /// </summary>
        public byte AutoLogOutTimeout
        {
            get
            {
                return this.autoLogOutTimeout;
            }
            set
            {
                this.autoLogOutTimeout = value;
            }
        }
    }
}
