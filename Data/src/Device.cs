/*
 * Describes one device as settable properties exposed through IDevice: name, description, serial
 * number, address, device type and temperature scale, sensor and segment-control capability flags,
 * and temperature ranges; it holds no behavior and validates nothing.
 */
using System;
using Data.View;
using Data.Enums;
using SettingsLib;

namespace Data
{
    public class Device : IDevice
    {
        public String DeviceName { get; set; }
        public String DeviceDescription { get; set; }
        public Boolean IsHumiditySensor { get; set; }
        public Boolean IsOpenDoorSensor { get; set; }
        /// <summary>
        /// Int16 limits are whole numbers from -32768 to 32767, and nothing here requires the
        /// minimum to be at or below the maximum.
        /// </summary>
        public Int16 TemperatureMin { get; set; }
        public Int16 TemperatureMax { get; set; }
        public Boolean IsMemory { get; set; }
        public TemperatureScale TemperatureScale { get; set; }
        public Boolean IsModbusCrc { get; set; }
        public Int32 Address { get; set; }
        public Boolean IsTemperatureSensor { get; set; }
        public Boolean IsAdditionalTemperatureSensor { get; set; }
        public Boolean IsAmbientTemperatureSensor { get; set; }
        public DeviceType DeviceType { get; set; }
        public Boolean IsSegmentAirFlapControl { get; set; }
        public Boolean IsSegmentFanControl { get; set; }
        public Boolean IsSegmentHumidityControl { get; set; }
        public Boolean IsSegmentLightControl { get; set; }
        public Int16 ProtectionTempMin { get; set; }
        public Int16 ProtectionTempMax { get; set; }
        /// <summary>
        /// Nullable, so these two can hold no value at all, unlike every other numeric property
        /// here.
        /// </summary>
        public Single? TemperatureAlarm { get; set; }
        public Single? HumidityAlarm { get; set; }
        public HumiditySensor HumiditySensor { get; set; }
        public String SerialNumber { get; set; }
    }
}
