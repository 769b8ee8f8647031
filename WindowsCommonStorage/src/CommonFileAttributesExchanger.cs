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
            // The switch matches single values; a combined value such as ReadOnly | Archive keeps
            // its flags through the default case, since both enums share their bits.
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
                default:
                    return (System.IO.FileAttributes)attributes;
            }
        }
        internal static CommonFileAttributes Exchange(System.IO.FileAttributes attributes)
        {
            // Real files usually report combined flags, for example Archive | ReadOnly. Those keep
            // each flag the enum has; a value with none of them maps to Normal.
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
                    return (CommonFileAttributes)(attributes & (System.IO.FileAttributes.ReadOnly | System.IO.FileAttributes.Directory | System.IO.FileAttributes.Archive | System.IO.FileAttributes.Temporary));
            }
        }
    }
}
