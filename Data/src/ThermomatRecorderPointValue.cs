/*
 * Holds one recorded sample of up to sixteen sensor channels, with its time and an alarm byte.
 * Each channel is a separate nullable property, so a channel that was not read stays null rather
 * than 0. Code that picks a channel by number has to map that number to the matching property
 * itself.
 */
using System;

namespace Data
{
    public class ThermomatRecorderPointValue
    {
        /// <summary>
        /// The only constructor takes no arguments, so Id and Date keep their defaults, 0 and
        /// DateTime.MinValue, until set.
        /// </summary>
        private int _id;
        private DateTime _date;
        /// <summary>
        /// The sixteen channels are separate fields rather than an array, so adding a channel means
        /// adding both a field and a property here.
        /// </summary>
        private double? _sensor1Value;
        private double? _sensor2Value;
        private double? _sensor3Value;
        private double? _sensor4Value;
        private double? _sensor5Value;
        private double? _sensor6Value;
        private double? _sensor7Value;
        private double? _sensor8Value;
        private double? _sensor9Value;
        private double? _sensor10Value;
        private double? _sensor11Value;
        private double? _sensor12Value;
        private double? _sensor13Value;
        private double? _sensor14Value;
        private double? _sensor15Value;
        private double? _sensor16Value;
        /// <summary>
        /// Alarm state as a single byte, 0 unless set; no other member here reads or changes it.
        /// </summary>
        private byte _alarms;

        public ThermomatRecorderPointValue()
        {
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

        /// <summary>
        /// Sensor1Value to Sensor16Value all follow the same pattern: the setter stores the value
        /// as given, including null, with no range check.
        /// </summary>
        public double? Sensor1Value
        {
            get { return _sensor1Value; }
            set { _sensor1Value = value; }
        }

        public double? Sensor2Value
        {
            get { return _sensor2Value; }
            set { _sensor2Value = value; }
        }

        public double? Sensor3Value
        {
            get { return _sensor3Value; }
            set { _sensor3Value = value; }
        }

        public double? Sensor4Value
        {
            get { return _sensor4Value; }
            set { _sensor4Value = value; }
        }

        public double? Sensor5Value
        {
            get { return _sensor5Value; }
            set { _sensor5Value = value; }
        }

        public double? Sensor6Value
        {
            get { return _sensor6Value; }
            set { _sensor6Value = value; }
        }

        public double? Sensor7Value
        {
            get { return _sensor7Value; }
            set { _sensor7Value = value; }
        }

        public double? Sensor8Value
        {
            get { return _sensor8Value; }
            set { _sensor8Value = value; }
        }

        public double? Sensor9Value
        {
            get { return _sensor9Value; }
            set { _sensor9Value = value; }
        }

        public double? Sensor10Value
        {
            get { return _sensor10Value; }
            set { _sensor10Value = value; }
        }

        public double? Sensor11Value
        {
            get { return _sensor11Value; }
            set { _sensor11Value = value; }
        }

        public double? Sensor12Value
        {
            get { return _sensor12Value; }
            set { _sensor12Value = value; }
        }

        public double? Sensor13Value
        {
            get { return _sensor13Value; }
            set { _sensor13Value = value; }
        }

        public double? Sensor14Value
        {
            get { return _sensor14Value; }
            set { _sensor14Value = value; }
        }

        public double? Sensor15Value
        {
            get { return _sensor15Value; }
            set { _sensor15Value = value; }
        }

        public double? Sensor16Value
        {
            get { return _sensor16Value; }
            set { _sensor16Value = value; }
        }

        public byte Alarms
        {
            get { return _alarms; }
            set { _alarms = value; }
        }
    }
}
