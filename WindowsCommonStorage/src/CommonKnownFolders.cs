namespace WindowsCommonStorage
{
    /// <summary>
    /// A collection of commonly used folders for common user data, such as Documents and Music.
    /// </summary>
    public static class CommonKnownFolders
    {
        /// <summary>
        /// The paths are resolved once, when the type is first used, and stay fixed for the life of
        /// the process. A folder the user redirects later is not picked up.
        /// </summary>
        static CommonKnownFolders()
        {
            #region .Net Framework
            // Personal is the documents folder on Windows. The DirectoryInfo is only constructed
            // here, so nothing checks that the folder exists.
            DocumentsLibrary = new NetFxStorageFolder { _folder = new System.IO.DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)) };
            MusicLibrary = new NetFxStorageFolder { _folder = new System.IO.DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic)) };
            PicturesLibrary = new NetFxStorageFolder { _folder = new System.IO.DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures)) };
            VideosLibrary = new NetFxStorageFolder { _folder = new System.IO.DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyVideos)) };
            #endregion
        }

        /// <summary>
        /// Gets the document library.
        /// </summary>
        public static readonly CommonStorageFolder DocumentsLibrary;

        /// <summary>
        /// Gets the music library.
        /// </summary>
        public static readonly CommonStorageFolder MusicLibrary;

        /// <summary>
        /// Gets the pictures library.
        /// </summary>
        public static readonly CommonStorageFolder PicturesLibrary;

        /// <summary>
        /// Gets the video library.
        /// </summary>
        public static readonly CommonStorageFolder VideosLibrary;
    }
}
