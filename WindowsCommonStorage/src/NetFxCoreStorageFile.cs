/*
 * Wraps a WinRT StorageFile behind the library's file abstraction. The static path factory creates
 * a wrapper and stores the StorageFile looked up by path in _file, which ProtectedEnvironmentFile
 * exposes. The other members read EnvironmentFile and forward to the matching StorageFile call,
 * translating enums through the exchanger classes.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using Windows.Storage;

namespace WindowsCommonStorage
{
    class NetFxCoreStorageFile : CommonStorageFile
    {
        /// <summary>
        /// Stays null after the parameterless constructor until something assigns it, as the path
        /// factory does.
        /// </summary>
        internal StorageFile _file;
        public NetFxCoreStorageFile()
            : base()
        {
            _file = null;
        }
        protected internal override StorageFile ProtectedEnvironmentFile
        {
            get
            {
                return _file;
            }
        }

        protected internal override string ProtectedPath
        {
            get { return EnvironmentFile.Path; }
        }

        protected internal override DateTimeOffset ProtectedDateCreated
        {
            get { return EnvironmentFile.DateCreated; }
        }

        protected internal override async Task ProtectedCopyAndReplaceAsync(CommonStorageFile fileToReplace)
        {
            // The target is the other wrapper's EnvironmentFile, so fileToReplace must not be
            // null. ConfigureAwait(false) lets the continuation run without returning to the
            // caller's context, as in the other forwarding methods.
            await EnvironmentFile.CopyAndReplaceAsync(fileToReplace.EnvironmentFile).AsTask().ConfigureAwait(false);
        }

        protected internal override async Task ProtectedDeleteAsync()
        {
            await EnvironmentFile.DeleteAsync().AsTask().ConfigureAwait(false);
        }

        protected internal override string ProtectedName
        {
            get
            {
                return EnvironmentFile.Name;
            }
        }

        protected internal override async Task ProtectedRenameAsync(string desiredName)
        {
            await EnvironmentFile.RenameAsync(desiredName).AsTask().ConfigureAwait(false);

        }

        protected internal override async Task ProtectedRenameAsync(string desiredName, CommonNameCollisionOption option)
        {
            // The option is converted first, so an unlisted value arrives at WinRT as
            // FailIfExists.
            await EnvironmentFile.RenameAsync(desiredName, CommonNameColltionOptionExchanger.Exchange(option)).AsTask().ConfigureAwait(false);
        }

        protected internal override bool ProtectedIsOfType(CommonStorageItemTypes itemType)
        {
            return EnvironmentFile.IsOfType(CommonStorageItemTypesExchanger.Exchange(itemType));
        }

        protected internal override CommonFileAttributes ProtectedAttributes
        {
            get { return CommonFileAttributesExchanger.Exchange(EnvironmentFile.Attributes); }
        }

        protected internal override async Task<Stream> ProtectedOpenStreamAsync()
        {
            // The file is opened read-only, and AsStream adapts the random-access stream to a .NET
            // Stream that the caller receives and should dispose.
            Windows.Storage.Streams.IRandomAccessStream rast = await EnvironmentFile.OpenAsync(FileAccessMode.Read);
            return rast.AsStream();

        }
        protected internal static async Task<CommonStorageFile> ProtectedGetFileFromPathAsync(string path) {
            var file = new NetFxCoreStorageFile();
            // GetFileFromPathAsync throws for a missing or inaccessible path, and in that case no
            // wrapper is returned.
            file._file = await Windows.Storage.StorageFile.GetFileFromPathAsync(path);
            return file;
        }
    }
}
