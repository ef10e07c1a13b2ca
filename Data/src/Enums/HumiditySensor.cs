/*
 * Humidity sensor kinds with power-of-two values from 1 to 256, each in its own bit, and None as
 * 0.
 */
namespace Data.Enums
{
    public enum HumiditySensor
    {
        None = 0,
        Hygroclip = 1,
        Sht = 2,
        WaterSensor = 4,
        RS485 = 8,
        TwoHumidity = 16,
        ThreeHumidity = 32,
        FourHumidity = 64,
        ThreeInternalSensors = 128,
        Internal = 256,
    }
}
