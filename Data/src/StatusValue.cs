using System;
using Data.Enums;

namespace Data
{
    /// <summary>
    /// Live device status snapshot; as a struct it is copied whenever passed or assigned.
    /// </summary>
    public struct StatusValue
    {
        /// <summary>
        /// Running program
        /// </summary>
        public string RunningProgram { get; set; }
        /// <summary>
        /// Segments of runnning program
        /// </summary>
        public byte RunningProgramSegments { get; set; }
        /// <summary>
        /// Cycles of runnning program
        /// </summary>
        public byte RunningProgramCycle { get; set; }
        /// <summary>
        /// Start date is kept as text, not parsed.
        /// </summary>
        public string RunningProgramStartDate { get; set; }
        public ProgramType ProgramType { get; set; }
        /// <summary>
        /// User name ( email ) who start program
        /// </summary>
        public string User { get; set; }
        /// <summary>
        /// Phase of execute program
        /// </summary>
        public ProfilePhase ProfilePhase { get; set; }
        public byte Control { get; set; }

        /// <summary>
        /// Segments
        /// </summary>
        public byte Segments { get; set; }

        /// <summary>
        /// Null active cycle or segment means the device reported none.
        /// </summary>
        public byte? ActiveCycle { get; set; }

        public byte? ActiveSegment { get; set; }

        public TimeSpan WorkTime { get; set; }

        public DateTime DateTimeRegister { get; set; }
        
        /// <summary>
        /// Current chamber temperature, compared against SetTemperature.
        /// </summary>
        public double Temperature { get; set; }

        public double SetTemperature { get; set; }

        /// <summary>
        /// Humidity  set in alarm time=
        /// </summary>
        public byte SetHumidity { get; set; }

        /// <summary>
        /// Humidity from humidity sensor
        /// </summary>
        public double? Humidity { get; set; }

        /// <summary>
        /// Door status
        /// </summary>
        public bool? IsDoorOpen { get; set; }

        public double? Additional { get; set; }

        /// <summary>
        /// Additional temperature from SENS2
        /// </summary>
        public double TemperatureAdditional1 { get; set; }

        public double? HumidityAdditional1 { get; set; }

        /// <summary>
        /// Additional temperature from SENS3
        /// </summary>
        public double TemperatureAdditional2 { get; set; }

        public double? HumidityAdditional2 { get; set; }

        /// <summary>
        /// Additional temperature from SENS4
        /// </summary>
        public double TemperatureAdditional3 { get; set; }

        public double? HumidityAdditional3 { get; set; }
    }
}
