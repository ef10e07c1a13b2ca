namespace Common.FileData
{
    /// <summary>
    /// Base of the data files.
    /// </summary>
    public abstract class FileDataBase
    {
    }
}
