/*
 * Adapts a Windows.Storage.StorageFolder to the CommonStorageFolder abstraction. Each override
 * forwards to the wrapped native folder through EnvironmentFolder. Common option and type enums
 * are converted to their Windows.Storage counterparts before each call, and native attributes are
 * converted back. Native folders and files returned by the platform are wrapped in new
 * NetFxCoreStorageFolder or NetFxCoreStorageFile instances, and each wrapper's backing field is
 * assigned right after it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Storage;

namespace WindowsCommonStorage
{
    internal class NetFxCoreStorageFolder : CommonStorageFolder
    {
        #region Constructors
        /// <summary>
        /// The constructor leaves _folder null. Every creator below assigns it after the awaited
        /// native call, so a failing call throws before a half-built wrapper reaches the caller.
        /// </summary>
        internal NetFxCoreStorageFolder()
        {
        }
        #endregion

        #region Non-public members
        /// <summary>
        /// The wrapped native folder, which ProtectedEnvironmentFolder hands to the base class.
        /// Being internal lets code in this assembly set it, as the object initializers below do.
        /// </summary>
        internal Windows.Storage.StorageFolder _folder;

        protected internal override StorageFolder ProtectedEnvironmentFolder
        {
            get { return _folder; }
        }

        protected internal override string ProtectedName
        {
            get { return EnvironmentFolder.Name; }
        }

        protected internal override string ProtectedPath
        {
            get { return EnvironmentFolder.Path; }
        }

        protected internal override DateTimeOffset ProtectedDateCreated
        {
            get { return EnvironmentFolder.DateCreated; }
        }

        protected internal override async Task ProtectedRenameAsync(string desiredName)
        {
            await EnvironmentFolder.RenameAsync(desiredName);
        }

        protected internal override async Task ProtectedRenameAsync(string desiredName,
            CommonNameCollisionOption option)
        {
            // RenameAsync's second parameter is a Windows.Storage.NameCollisionOption, so the
            // exchanger translates the Common option into that type before the call.
            await EnvironmentFolder.RenameAsync(desiredName,
                CommonNameColltionOptionExchanger.Exchange(option));
        }
        protected internal override async Task<CommonStorageFolder> ProtectedCreateFolderAsync(string desiredName)
        {
            var folder = new NetFxCoreStorageFolder();
            folder._folder = await EnvironmentFolder.CreateFolderAsync(desiredName);
            return folder;
        }


        protected internal override async Task<CommonStorageFolder> ProtectedCreateFolderAsync(string desiredName,
            CommonCreationCollisionOption option)
        {
            var folder = new NetFxCoreStorageFolder();
            // Same flow as the single-argument overload, except that the collision option is first
            // translated to a Windows.Storage.CreationCollisionOption.
            folder._folder = await EnvironmentFolder.CreateFolderAsync(desiredName,
                CommonCreationCollisionOptionExchanger.Exchange(option));
            return folder;
        }
        protected internal override async Task<CommonStorageFile> ProtectedCreateFileAsync(string desiredName)
        {
            var file = new NetFxCoreStorageFile();
            file._file = await EnvironmentFolder.CreateFileAsync(desiredName);
            return file;
        }

        protected internal override async Task<CommonStorageFile> ProtectedCreateFileAsync(string desiredName,
            CommonCreationCollisionOption option)
        {
            var file = new NetFxCoreStorageFile();
            file._file = await EnvironmentFolder.CreateFileAsync(desiredName,
                CommonCreationCollisionOptionExchanger.Exchange(option));
            return file;
        }
        protected internal override async Task ProtectedDeleteAsync()
        {
            await EnvironmentFolder.DeleteAsync();
        }

        protected internal override bool ProtectedIsOfType(CommonStorageItemTypes itemType)
        {
            // The Common item type is translated to Windows.Storage.StorageItemTypes, and the
            // native IsOfType gives the answer.
            return EnvironmentFolder.IsOfType(CommonStorageItemTypesExchanger.Exchange(itemType));
        }

        protected internal override CommonFileAttributes ProtectedAttributes
        {
            // Read from the native folder and translated on every access; nothing is cached.
            get { return CommonFileAttributesExchanger.Exchange(EnvironmentFolder.Attributes); }
        }

        protected internal override async Task<IEnumerable<CommonStorageFile>> ProtectedGetFilesAsync()
        {
            // The native results are copied into a new List, so the returned sequence is fully
            // built. An empty folder yields an empty list, and the order matches what
            // GetFilesAsync returned.
            var nativeFiles = await EnvironmentFolder.GetFilesAsync();
            var files = new List<CommonStorageFile>();
            foreach (var file in nativeFiles)
            {
                files.Add(new NetFxCoreStorageFile()
                {
                    _file = file,
                });
            }

            return files;

        }
        protected internal override async Task<CommonStorageFolder> ProtectedGetFolderAsync(string name)
        {
            var folder = new NetFxCoreStorageFolder();
            folder._folder = await EnvironmentFolder.GetFolderAsync(name);
            return folder;
        }
        protected internal override async Task<IEnumerable<CommonStorageFolder>> ProtectedGetFoldersAsync()
        {
            // Each native subfolder gets a new wrapper, so two calls produce distinct wrapper
            // objects for the same folders.
            var nativeFolders = await EnvironmentFolder.GetFoldersAsync();
            var folders = new List<CommonStorageFolder>();
            foreach(var folder in nativeFolders)
            {
                folders.Add(new NetFxCoreStorageFolder()
                {
                    _folder = folder,
                });
            }

            return folders;

        }
        protected internal static async Task<CommonStorageFolder> ProtectedGetFolderFromPathAsync(string path)
        {
            var folder = new NetFxCoreStorageFolder();
            // Needs no existing wrapper: the native lookup by path supplies the folder, and if the
            // lookup fails, the exception propagates.
            folder._folder = await StorageFolder.GetFolderFromPathAsync(path);
            return folder;
        }
        #endregion
    }
}
