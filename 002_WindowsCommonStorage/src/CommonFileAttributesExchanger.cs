namespace WindowsCommonStorage
{
    /// <summary>
    /// This class maps between the library's attribute enum and System.IO.FileAttributes in both
    /// directions.
    /// </summary>
    internal static class CommonFileAttributesExchanger
    {
        internal static System.IO.FileAttributes Exchange(CommonFileAttributes attributes)
        {
            // The switch matches whole values only. A combined value such as ReadOnly | Archive
            // hits no case and becomes Normal, so round trips lose every flag combination.
            switch (attributes)
            {
                case CommonFileAttributes.Normal:
                    return System.IO.FileAttributes.Normal;
                case CommonFileAttributes.ReadOnly:
                    return System.IO.FileAttributes.ReadOnly;
                case CommonFileAttributes.Directory:
                    return System.IO.FileAttributes.Directory;
                case CommonFileAttributes.Archive:
                    return System.IO.FileAttributes.Archive;
                case CommonFileAttributes.Temporary:
                    return System.IO.FileAttributes.Temporary;
                // Any unlisted value also falls back to Normal instead of throwing.
                default:
                    return System.IO.FileAttributes.Normal;
            }
        }
        internal static CommonFileAttributes Exchange(System.IO.FileAttributes attributes)
        {
            // Real files usually report combined flags, for example Archive | ReadOnly. Those
            // match no case and map to Normal.
            switch (attributes)
            {
                case System.IO.FileAttributes.Normal:
                    return CommonFileAttributes.Normal;
                case System.IO.FileAttributes.ReadOnly:
                    return CommonFileAttributes.ReadOnly;
                case System.IO.FileAttributes.Directory:
                    return CommonFileAttributes.Directory;
                case System.IO.FileAttributes.Archive:
                    return CommonFileAttributes.Archive;
                case System.IO.FileAttributes.Temporary:
                    return CommonFileAttributes.Temporary;
                default:
                    return CommonFileAttributes.Normal;
            }
        }
    }
}
