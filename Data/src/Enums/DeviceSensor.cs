/*
 * Bit flags in a 16-bit short, one bit per sensor or option, combined with OR; for example,
 * TemperatureSensor | HumiditySensor gives 0x0009.
 */
using System;

namespace Data.Enums
{
    public enum DeviceSensor : short
    {
        TemperatureSensor = 0x0001,
        OpenDoorSensor = 0x0002,
        AdditionalSensor = 0x0004,
        HumiditySensor = 0x0008,
        Memory = 0x0010,
        TemperatureScale = 0x0020,
        AmbientTemperatureSensor = 0x0040,
        ModbusCrc = 0x0080,
    }
}
