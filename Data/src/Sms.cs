/*
 * Stores up to two phone numbers and two alarm flags, and derives IsEnabled from the numbers.
 */
using SettingsLib;

namespace Data
{
    public class Sms
    {
        private string _number1;
        private string _number2;
        private bool _isTemperatureAlarming;
        private bool _isHumidityAlarming;

        public bool IsEnabled
        {
            // True when at least one number is non-null and non-empty. Whitespace counts as set,
            // so Number1 null with Number2 " " gives true; both null or empty gives false.
            get { return !string.IsNullOrEmpty(Number1) || !string.IsNullOrEmpty(Number2); }
        }

        public string Number1
        {
            get { return _number1; }
            set { _number1 = value; }
        }

        public string Number2
        {
            get { return _number2; }
            set { _number2 = value; }
        }

        public bool IsTemperatureAlarming
        {
            get { return _isTemperatureAlarming; }
            set { _isTemperatureAlarming = value; }
        }

        public bool IsHumidityAlarming
        {
            get { return _isHumidityAlarming; }
            set { _isHumidityAlarming = value; }
        }
    }
}
