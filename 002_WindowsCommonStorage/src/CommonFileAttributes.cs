namespace WindowsCommonStorage
{
    /// <summary>
    /// Values are sequential, not bit flags, so they cannot be combined.
    /// </summary>
    public enum CommonFileAttributes
    {
        Normal = 0,
        ReadOnly = 1,
        Directory = 2,
        Archive = 3,
        Temporary = 4,
    }
}
