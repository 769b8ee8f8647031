namespace WindowsCommonStorage
{
    /// <summary>
    /// Values are bit flags with the same bits as System.IO.FileAttributes, so they can be combined.
    /// </summary>
    [System.Flags]
    public enum CommonFileAttributes
    {
        Normal = 0,
        ReadOnly = 1,
        Directory = 16,
        Archive = 32,
        Temporary = 256,
    }
}
