/*
 * Declares an abstract file type whose public instance members each pass the call to a protected
 * abstract counterpart wrapped in ErrorHandler, so subclasses supply only the raw behavior. The
 * static path lookup goes straight to NetFxStorageFile instead.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace WindowsCommonStorage
{
    public abstract class CommonStorageFile : CommonStorageItem
    {
        public FileInfo EnvironmentFile => ErrorHandler.Func(() => ProtectedEnvironmentFile);
        protected internal abstract FileInfo ProtectedEnvironmentFile { get; }

        public async Task CopyAndReplaceAsync(CommonStorageFile fileToReplace)
        {
            await ErrorHandler.AsyncAction(async () =>
            {
                // ConfigureAwait(false) here and below lets continuations run without returning to
                // the caller's synchronization context.
                await ProtectedCopyAndReplaceAsync(fileToReplace).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }
        protected internal abstract Task ProtectedCopyAndReplaceAsync(CommonStorageFile fileToReplace);

        public async Task<Stream> OpenStreamAsync()
        {
            return await ErrorHandler.AsyncFunc(async () =>
            {
                return await ProtectedOpenStreamAsync().ConfigureAwait(false);
            }).ConfigureAwait(false);
        }
        protected internal abstract Task<Stream> ProtectedOpenStreamAsync();
        public static async Task<CommonStorageFile> GetFileFromPathAsync(string path)
        {
            // Unlike the instance members, this lookup is not routed through ErrorHandler.
            return await NetFxStorageFile.ProtectedGetFileFromPathAsync(path).ConfigureAwait(false);
        }
    }
}
