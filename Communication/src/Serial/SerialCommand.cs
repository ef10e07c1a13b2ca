namespace Communication.Serial.Enums
{
    /// <summary>
    /// The data sets whose record count the device reports.
    /// </summary>
    public enum SerialCommand
    {
        Recorders,
        EventsLogger
    }
}
