namespace SettingsLib.Enum
{
    public enum Company
    {
        CALVIRO,
        BELLELIN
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
    /// Values are powers of two so they combine, e.g. Normal | CompensatorySensor = 3.
    /// </summary>
    [System.Flags]
    public enum AdditionalSensor
    {
        None = 0,
        Normal = 1,
        CompensatorySensor = 2
    }
}
