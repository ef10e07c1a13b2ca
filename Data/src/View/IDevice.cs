/*
 * Describes a device's identity, which sensors and segment controls it has, its temperature scale
 * and its temperature limits; IThermomatDevice extends it with ThermomatSettings.
 */
using Data.Enums;
using SettingsLib;

namespace Data.View;

public interface IDevice
{
    int Address { get; set; }

    string DeviceName { get; set; }

    string DeviceDescription { get; set; }

    DeviceType DeviceType { get; set; }

    string SerialNumber { get; set; }

    bool IsTemperatureSensor { get; set; }

    bool IsOpenDoorSensor { get; set; }

    bool IsAdditionalTemperatureSensor { get; set; }

    bool IsAmbientTemperatureSensor { get; set; }

    bool IsHumiditySensor { get; set; }

    bool IsMemory { get; set; }

    TemperatureScale TemperatureScale { get; set; }

    bool IsModbusCrc { get; set; }

    bool IsSegmentAirFlapControl { get; set; }

    bool IsSegmentFanControl { get; set; }

    bool IsSegmentHumidityControl { get; set; }

    bool IsSegmentLightControl { get; set; }

    /// <summary>
    /// Temperature and protection limits are 16-bit shorts, ranging from -32768 to 32767.
    /// </summary>
    short TemperatureMin { get; set; }

    short TemperatureMax { get; set; }

    short ProtectionTempMin { get; set; }

    short ProtectionTempMax { get; set; }

    /// <summary>
    /// Both alarm thresholds are nullable floats, so a device may have no temperature or humidity
    /// alarm value set.
    /// </summary>
    float? TemperatureAlarm { get; set; }

    float? HumidityAlarm { get; set; }

    HumiditySensor HumiditySensor { get; set; }
}
