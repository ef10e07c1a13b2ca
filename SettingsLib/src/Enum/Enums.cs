/*
 * Shared enumerations and integer constants for settings code: the company choice, program
 * interval ids, chart curve kinds and a flags set of additional sensors.
 */
namespace SettingsLib.Enum
{
    public enum Company
    {
        CALVIRO,
        BELLELIN,
        GALTEREN
    }

    /// <summary>
    /// Program interval ids of the interval choice list.
    /// </summary>
    public static class ProgramInterval
    {
        /// <summary>
        /// Values are consecutive indices from 0 to 7, not durations in minutes.
        /// </summary>
        public const int Minutes3 = 0;
        public const int Minutes15 = 1;
        public const int Minutes30 = 2;
        public const int Minutes45 = 3;
        public const int Hours1 = 4;
        public const int Hours2 = 5;
        public const int Hours4 = 6;
        public const int Daily = 7;
    }

    public enum ChartCurve
    {
        None,
        Temperature,
        Humidity,
        Additional,
        Approximation
    };

    /// <summary>
    /// Flags can combine: Normal | CompensatorySensor gives 3, and None (0) means no bit is set.
    /// </summary>
    [System.Flags]
    public enum AdditionalSensor
    {
        None = 0,
        Normal = 1,
        CompensatorySensor = 2
    }
}
