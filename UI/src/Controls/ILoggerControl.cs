namespace UI.Controls
{
    /// <summary>
    /// A view in the main panel whose data the export buttons save.
    /// </summary>
    public interface ILoggerControl
    {
        void SaveAsTxtFile();

        void SaveAsCsvFile();
    }
}
