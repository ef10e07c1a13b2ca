using System;

using SettingsLib;

namespace Common
{
    /// <summary>
    /// Extension for string
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// A null or empty input returns an empty string, not null. Only the first character is
        /// changed and the rest keeps its case.
        /// </summary>
        public static string ToUpperFirstLetter(string source)
        {
            if (string.IsNullOrEmpty(source))
                return string.Empty;
            // convert to char array of the string
            char[] letters = source.ToCharArray();
            // upper case the first char
            letters[0] = char.ToUpper(letters[0]);
            // return the array made of the new char array
            return new string(letters);
        }

        /// <summary>
        /// The whole text is lowercased and trimmed first, so "hELLO wORLD" becomes "Hello World".
        /// Repeated spaces leave empty words, and these are kept, so the spacing is preserved.
        /// </summary>
        public static string ToUpperWordsFirstLetter(string source)
        {
            if (string.IsNullOrEmpty(source))
                return string.Empty;

            // all to lower
            string lowerCase = source.ToLower().Trim();

            // convert to char array of the string
            string[] lettersWords = lowerCase.Split(' ');
            
           for(int i =0; i < lettersWords.Length; i++)
            {
                char[] letters = lettersWords[i].ToCharArray();

                // upper case the first char
                if (letters.Length > 0)
                    letters[0] = char.ToUpper(letters[0]);

                // return the array made of the new char array
                lettersWords[i] = new string(letters);
            }

            string returnLetters = string.Empty;

           for (int i = 0; i < lettersWords.Length; i++)
           {
                returnLetters += lettersWords[i];

               if((i + 1) < lettersWords.Length)
                    returnLetters += " ";
           }

           return returnLetters;
        }

        public static string GetIp(string serverIpAddress)
        {
            // 001.002.003.004
            string[] srvIpAddress = serverIpAddress.Split('.');
            srvIpAddress[0] = srvIpAddress[0].TrimStart(new Char[] { '0' });
            srvIpAddress[1] = srvIpAddress[1].TrimStart(new Char[] { '0' });
            srvIpAddress[2] = srvIpAddress[2].TrimStart(new Char[] { '0' });
            srvIpAddress[3] = srvIpAddress[3].TrimStart(new Char[] { '0' });

            // An octet made only of zeros trims to empty and is written back as "000", not "0".
            string returnIp;

            // 1.2.3.4 (max)
            if (srvIpAddress[0].Length == 0)
                returnIp = "000.";
            else
                returnIp = srvIpAddress[0] + ".";

            if (srvIpAddress[1].Length == 0)
                returnIp += "000.";
            else
                returnIp += srvIpAddress[1] + ".";

            if (srvIpAddress[2].Length == 0)
                returnIp += "000.";
            else
                returnIp += srvIpAddress[2] + ".";

            if (srvIpAddress[3].Length == 0)
                returnIp += "000";
            else
                returnIp += srvIpAddress[3];
            
            return returnIp;
        }

        public static string ShowIp(string serverIpAddress)
        {
            // 1.2.3.4
            string[] srvIpAddress = serverIpAddress.Split('.');
            srvIpAddress[0] = srvIpAddress[0].PadLeft(3, '0');
            srvIpAddress[1] = srvIpAddress[1].PadLeft(3, '0');
            srvIpAddress[2] = srvIpAddress[2].PadLeft(3, '0');
            srvIpAddress[3] = srvIpAddress[3].PadLeft(3, '0'); 
            
            return 
                srvIpAddress[0] + "." +
                srvIpAddress[1] + "." +
                srvIpAddress[2] + "." +
                srvIpAddress[3];
        }
    }

    /// <summary>
    /// Klasa konwertująca wartości temperatur
    /// </summary>
    public class TemperatureConverter
    {
        /// <summary>
        /// Konfiguracja urządzenia
        /// </summary>
        private Data.View.IDevice deviceConfiguration;

        private char degreeSymbol = '°';

        /// <summary>
        /// Konstruktor klasy TemperatureConverter
        /// </summary>
        public TemperatureConverter()
        {
        }

        /// <summary>
        /// Konfiguracja urządzenia
        /// </summary>
        public Data.View.IDevice DeviceConfiguration
        {
            get { return this.deviceConfiguration; }
            set { this.deviceConfiguration = value; }
        }

        /// <summary>
        /// Konwersja celcjuszy na fahrenheiy
        /// </summary>
        /// <param name="temperatureCelsius">temperatura w stopniach Celsjusza</param>
        /// <returns>Temperatura w stopniah Fahrenheita</returns>
        public double CelsiusToFahrenheit(double temperatureCelsius)
        {
            // The result is F = C × 9/5 + 32, so -18 °C gives -0.4 °F. The value is not rounded.
            return temperatureCelsius * 9 / 5 + 32;
        }

        /// <summary>
        /// Konwersja fahrenheiy na celcjuszy 
        /// </summary>
        /// <param name="temperatureFahrenheit">temperatura w stopniach Fahrenheita</param>
        /// <returns>Temperatura w stopniah Celsjusza</returns>
        public double FahrenheitToCelsius(double temperatureFahrenheit)
        {
            // The result is C = (F − 32) × 5/9, so 41 °F gives 5 °C.
            return (temperatureFahrenheit - 32) * 5 / 9;
        }

        /// <summary>
        /// Konwersja celcjuszy na fahrenheiy
        /// </summary>
        /// <param name="temperatureCelsius">temperatura w stopniach Celsjusza</param>
        /// <returns>Temperatura w stopniah Fahrenheita</returns>
        public double CelsiusToFahrenheit(string temperatureCelsius)
        {
            // double.Parse uses the current thread culture, so "1,5" and "1.5" are read
            // differently depending on locale. Invalid or null text throws.
            double celsius = double.Parse(temperatureCelsius);
            return celsius * 9 / 5 + 32;
        }

        /// <summary>
        /// Konwersja fahrenheiy na celcjuszy 
        /// </summary>
        /// <param name="temperatureFahrenheit">temperatura w stopniach Fahrenheita</param>
        /// <returns>Temperatura w stopniah Celsjusza</returns>
        public double FahrenheitToCelsius(string temperatureFahrenheit)
        {
            double fahrenheit = double.Parse(temperatureFahrenheit);
            return (fahrenheit - 32) * 5 / 9;
        }

        /// <summary>
        /// Konwersja temperatury z Celjusza na Fahrenhein dopasowana do 
        /// ustawień urządzenia
        /// </summary>
        /// <param name="temperature">wartość temperatury</param>
        /// <returns>wartość temperatury w konraktowanej skali</returns>
        public double GetTemperature(double temperature)
        {
            // DeviceConfiguration must be set before any of the scale-dependent methods are
            // called, or they throw NullReferenceException. Input is taken as Celsius, and any
            // scale other than Celsius is treated as Fahrenheit.
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return temperature;
            
            return CelsiusToFahrenheit(temperature);
        }

        /// <summary>
        /// Konwersja temperatury z Fahrenhein na Celjuszy dopasowana do 
        /// ustawień urządzenia
        /// </summary>
        /// <param name="temperature">wartość temperatury</param>
        /// <returns>wartość temperatury w Celjuszy</returns>
        public double GetCelsiusValue(double temperature)
        {
            // This is the inverse of GetTemperature. The input is in the device scale and the
            // result is in Celsius.
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return temperature;

            return FahrenheitToCelsius(temperature);
        }

        /// <summary>
        /// Pokaż wartość temperatury dopasowaną do 
        /// ustawień urządzenia
        /// </summary>
        /// <param name="temperature">wartość temperatury</param>
        /// <returns>tekst wartości temperatury w kontraktowanej skali</returns>
        public string ShowTemperatureAsString(double temperature)
        {
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return temperature.ToString("F2");

            // F2 formats with two decimals in the current culture, so 4.5 °C becomes "40.10".
            return CelsiusToFahrenheit(temperature).ToString("F2");
        }

        /// <summary>
        /// Pokaż temperatury w konraktowanej skali ze
        /// znakiem '°' i skali temperatury dopasowanej do 
        /// ustawień urządzenia
        /// </summary>
        /// <param name="temperature">wartość temperatury</param>
        /// <returns>tekst wartości temperatury z znakiem i dopasowaną skalą temperatury</returns>
        public string ShowTemperatureWithSymbol(double temperature)
        {
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return temperature.ToString("F2") + " " + degreeSymbol + "C";

            return CelsiusToFahrenheit(temperature).ToString("F2") + " " + degreeSymbol + "F";
        }

        /// <summary>
        /// Pokaż temperatury w konraktowanej skali ze
        /// znakiem '°' i skali temperatury dopasowanej do 
        /// ustawień urządzenia
        /// </summary>
        /// <param name="temperature">wartość temperatury</param>
        /// <returns>tekst wartości temperatury z znakiem i dopasowaną skalą temperatury</returns>
        public string ShowTemperatureWithSymbol(Int32 temperature)
        {
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return temperature.ToString() + " " + degreeSymbol + "C";

            // The int is converted as a double without formatting, so 1 °C prints "33.8" and 0 °C
            // prints "32".
            return CelsiusToFahrenheit(temperature).ToString() + " " + degreeSymbol + "F";
        }

        /// <summary>
        /// Wykrywanie temperatury ze znakiem temperatury skali 
        /// </summary>
        /// <param name="temperature">wartość temperatury</param>
        /// <returns>temperatura dopasowane do ustawień urządzenia</returns>
        public string JoinTemperatureScaleSymbol(double temperature)
        {
            // Unlike ShowTemperatureWithSymbol, this does not convert the value. It expects the
            // value to already be in the device scale and only adds the symbol.
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return temperature.ToString("F2") + " " + degreeSymbol + "C";

            return temperature.ToString("F2") + " " + degreeSymbol + "F";
        }

        /// <summary>
        /// Wykrywanie wartość temperatury konraktowanej skali 
        /// (Tylko znak)
        /// </summary>
        /// <returns>zwraca tekst 'Celsjusza' 'Fahrenheita'</returns>
        public string GetDegreeWithScaleSymbol()
        {
            if (this.DeviceConfiguration.TemperatureScale == TemperatureScale.Celsius)
                return degreeSymbol + "C";

            return degreeSymbol + "F";
        }
    }
}
