/*
 * Defines an abstract folder whose public members forward to protected abstract members supplied
 * by a derived class. The create methods and the static path lookup run their calls inside
 * ErrorHandler.AsyncFunc, and the EnvironmentFolder getter inside ErrorHandler.Func. The three get
 * methods call their protected counterparts directly, with no wrapper. Every await uses
 * ConfigureAwait(false), so continuations do not resume on the caller's synchronization context.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace WindowsCommonStorage
{
    public abstract class CommonStorageFolder : CommonStorageItem
    {
        /// <summary>
        /// A null value here is what EnvironmentFolder treats as a disposed folder.
        /// </summary>
        protected internal abstract DirectoryInfo ProtectedEnvironmentFolder { get; }
        protected internal abstract Task<IEnumerable<CommonStorageFile>> ProtectedGetFilesAsync();
        protected internal abstract Task<CommonStorageFolder> ProtectedGetFolderAsync(string name);
        protected internal abstract Task<IEnumerable<CommonStorageFolder>> ProtectedGetFoldersAsync();
        protected internal abstract Task<CommonStorageFolder> ProtectedCreateFolderAsync(string desiredName);
        protected internal abstract Task<CommonStorageFolder> ProtectedCreateFolderAsync(string desiredName, CommonCreationCollisionOption option);
        protected internal abstract Task<CommonStorageFile> ProtectedCreateFileAsync(string desiredName);
        protected internal abstract Task<CommonStorageFile> ProtectedCreateFileAsync(string desiredName, CommonCreationCollisionOption option);

        public DirectoryInfo EnvironmentFolder
        {
            get
            {
                return ErrorHandler.Func<DirectoryInfo>(() => 
                {
                    // A null underlying directory is reported as an ObjectDisposedException named
                    // "Folder", thrown inside the ErrorHandler.Func wrapper rather than directly
                    // to the caller.
                    if (ProtectedEnvironmentFolder == null)
                    {
                        throw new ObjectDisposedException("Folder");
                    }

                    return ProtectedEnvironmentFolder;
                });
            }
        }

        /// <summary>
        /// Unlike the create methods, GetFilesAsync, GetFolderAsync and GetFoldersAsync skip
        /// ErrorHandler, so any exception from the derived class propagates straight to the
        /// awaiting caller.
        /// </summary>
        public async Task<IEnumerable<CommonStorageFile>> GetFilesAsync()
        {
            return await ProtectedGetFilesAsync().ConfigureAwait(false);
        }

        public async Task<CommonStorageFolder> GetFolderAsync(string name)
        {
            return await ProtectedGetFolderAsync(name).ConfigureAwait(false);
        }

        public async Task<IEnumerable<CommonStorageFolder>> GetFoldersAsync()
        {
            return await ProtectedGetFoldersAsync().ConfigureAwait(false);
        }

        public async Task<CommonStorageFolder> CreateFolderAsync(string desiredName)
        {
            return await ErrorHandler.AsyncFunc(async () => 
            {
                return await ProtectedCreateFolderAsync(desiredName).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The collision option is passed through unchanged; what happens when the name already
        /// exists is decided by the derived class.
        /// </summary>
        public async Task<CommonStorageFolder> CreateFolderAsync(string desiredName, CommonCreationCollisionOption option)
        {
            return await ErrorHandler.AsyncFunc(async () =>
            {
                return await ProtectedCreateFolderAsync(desiredName, option).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public async Task<CommonStorageFile> CreateFileAsync(string desiredName)
        {
            return await ErrorHandler.AsyncFunc(async () =>
            {
                return await ProtectedCreateFileAsync(desiredName).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public async Task<CommonStorageFile> CreateFileAsync(string desiredName, CommonCreationCollisionOption option)
        {
            return await ErrorHandler.AsyncFunc(async () =>
            {
                return await ProtectedCreateFileAsync(desiredName, option).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Static lookup that needs no existing folder instance; the path goes straight to
        /// NetFxStorageFolder.ProtectedGetFolderFromPathAsync inside the ErrorHandler wrapper.
        /// </summary>
        public static async Task<CommonStorageFolder> GetFolderFromPathAsync(string path)
        {
            return await ErrorHandler.AsyncFunc<CommonStorageFolder>(async () =>
            {
                return await NetFxStorageFolder.ProtectedGetFolderFromPathAsync(path).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Protected, so instances can only be created through derived classes.
        /// </summary>
        protected CommonStorageFolder()
        {
            
        }
    }
}
