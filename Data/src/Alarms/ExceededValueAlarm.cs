/*
 * Plain settings holder for alarm thresholds: three channels, each with an enable flag and a
 * Single min/max pair, plus two window flags; it has no logic and checks no values.
 */
using System;

namespace Data.Alarms
{
    public class ExceededValueAlarm
    {
        public bool TemperatureAlarmEnabled { get; set; }
        public Single MinTemperature { get; set; }
        public Single MaxTemperature { get; set; }
        public bool HumidityAlarmEnabled { get; set; }
        public Single MinHumidity { get; set; }
        public Single MaxHumidity { get; set; }
        public bool AdditionalAlarmEnabled { get; set; }
        public Single MinAdditional { get; set; }
        public Single MaxAdditional { get; set; }
        public bool ShowAlarmWindow { get; set; }
        public bool HideAlarmWindow { get; set; }
    }
}
