/*
 * Holds one recorded sample: its time, program name and segment, the main and additional
 * temperature and humidity readings, door state, alarm byte and profile phase. The shorter
 * constructors chain into the four-argument one and pass null for the humidity and door values
 * they omit. Setting IsDoorOpen also fills IsDoorOpenDescription with a translated text for the
 * current culture.
 */
using System;
using System.Text;
using Data.Enums;
using SettingsLib;
using TranslateManager;

namespace Data
{
    public class RecorderPointValue
    {
        private int _id;
        private DateTime _date;
        private string _programName;
        private double? _temperature;
        private double? _humidity;
        private bool? _isDoorOpen;
        private double? _additional;
        private double? _ambientTemperature;
        private string _isDoorOpenDescription;
        /// <summary>
        /// Alarm state as one byte; it is 0 unless set.
        /// </summary>
        private byte _alarms;
        private byte _programSegment;
        private ProfilePhase _profilePhase;
        /// <summary>
        /// The three additional temperatures are plain doubles that default to 0, while their
        /// humidity partners are nullable and stay null when unset.
        /// </summary>
        private double _temperatureAdditional1;
        private double? _humidityAdditional1;
        private double _temperatureAdditional2;
        private double? _humidityAdditional2;
        private double _temperatureAdditional3;
        private double? _humidityAdditional3;

        public RecorderPointValue()
        {
        }

        public RecorderPointValue(DateTime date, double temperature)
            : this(date, temperature, null)
        {
        }

        public RecorderPointValue(DateTime date, double temperature, double? humidity)
            : this(date, temperature, humidity, null)
        {
        }

        /// <summary>
        /// Writes the door field directly instead of going through IsDoorOpen, so
        /// IsDoorOpenDescription stays null after construction until that property is set.
        /// </summary>
        public RecorderPointValue(DateTime date, double temperature, double? humidity, bool? door)
        {
            _date = date;
            // The required double is stored in a nullable field. A sample built by any of the
            // value constructors therefore always has a temperature, while the parameterless
            // constructor leaves it null.
            _temperature = temperature;
            _humidity = humidity;
            _isDoorOpen = door;
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string ProgramName
        {
            get { return _programName; }
            set { _programName = value; }
        }

        public double? Temperature
        {
            get { return _temperature; }
            set { _temperature = value; }
        }

        public double? Humidity
        {
            get { return _humidity; }
            set { _humidity = value; }
        }

        public double TemperatureAdditional1
        {
            get { return _temperatureAdditional1; }
            set { _temperatureAdditional1 = value; }
        }

        public double? HumidityAdditional1
        {
            get { return _humidityAdditional1; }
            set { _humidityAdditional1 = value; }
        }

        public double TemperatureAdditional2
        {
            get { return _temperatureAdditional2; }
            set { _temperatureAdditional2 = value; }
        }

        public double? HumidityAdditional2
        {
            get { return _humidityAdditional2; }
            set { _humidityAdditional2 = value; }
        }

        public double TemperatureAdditional3
        {
            get { return _temperatureAdditional3; }
            set { _temperatureAdditional3 = value; }
        }

        public double? HumidityAdditional3
        {
            get { return _humidityAdditional3; }
            set { _humidityAdditional3 = value; }
        }

        public double? Additional
        {
            get { return _additional; }
            set { _additional = value; }
        }

        public double? AmbientTemperature
        {
            get { return _ambientTemperature; }
            set { _ambientTemperature = value; }
        }

        public bool? IsDoorOpen
        {
            get { return _isDoorOpen; }
            // The description is looked up under the door_open or door_closed resource key, in
            // ConfigurationSettings.CurrentCulture at the moment of the set. Setting null keeps
            // whatever description was there before, and a later culture change does not refresh
            // the text.
            set
            {
                _isDoorOpen = value;
                if (_isDoorOpen.HasValue)
                    if (_isDoorOpen.Value)
                        _isDoorOpenDescription = ResourceTranslateManager.Instance.GetString("door_open",
                                                                                             ConfigurationSettings.CurrentCulture);
                    else
                        _isDoorOpenDescription = ResourceTranslateManager.Instance.GetString("door_closed",
                                                                                             ConfigurationSettings.CurrentCulture);
            }
        }

        public string IsDoorOpenDescription
        {
            get { return _isDoorOpenDescription; }
            // A direct set here replaces the translated text until IsDoorOpen is set to true or
            // false again.
            set { _isDoorOpenDescription = value; }
        }

        public byte Alarms
        {
            get { return _alarms; }
            set { _alarms = value; }
        }

        public byte ProgramSegment
        {
            get { return _programSegment; }
            set { _programSegment = value; }
        }

        public ProfilePhase ProfilePhase
        {
            get { return _profilePhase; }
            set { _profilePhase = value; }
        }
    }
}
