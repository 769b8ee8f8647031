/*
 * Implements the CommonStorageFolder operations on top of System.IO, with each instance wrapping
 * one DirectoryInfo held in _folder. New instances are made through object initializers that set
 * _folder right after the parameterless constructor, whether for a child, a created or opened
 * folder, or a path. Listing, lookup, creation, rename and delete push their blocking file-system
 * calls into tasks started with Task.Factory.StartNew and await them with ConfigureAwait(false).
 * Collision options for create and rename are settled by synchronous checks before that task
 * starts, and the properties read straight from the wrapped DirectoryInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Threading;

namespace WindowsCommonStorage
{
    internal class NetFxStorageFolder : CommonStorageFolder
    {
        /// <summary>
        /// Leaves _folder null; the callers here set it in an object initializer before the
        /// instance is used.
        /// </summary>
        internal NetFxStorageFolder()
        {
            _folder = null;
        }

        protected internal async override Task<IEnumerable<CommonStorageFile>> ProtectedGetFilesAsync()
        {
            // Runs GetFiles as a task and returns its list; the continuation is not sent back to
            // the caller's context.
            return await Task.Factory.StartNew(GetFiles, SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal override async Task<CommonStorageFolder> ProtectedGetFolderAsync(string name)
        {
            return await Task.Factory.StartNew(sender =>
            {
                // name is passed to GetDirectories as a search pattern over immediate children, so
                // wildcards can match several folders and only the first match is kept.
                var dirs = EnvironmentFolder.GetDirectories(name);
                // No match gives a null result rather than an exception.
                if (dirs.Length == 0)
                {
                    return null;
                }
                var dir = dirs.First();
                return new NetFxStorageFolder() { _folder = dir };
            }, SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal async override Task<IEnumerable<CommonStorageFolder>> ProtectedGetFoldersAsync()
        {
            return await Task.Factory.StartNew(GetFolders, SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal async override Task<CommonStorageFolder> ProtectedCreateFolderAsync(string desiredName)
        {
            // Defaults to FailIfExists, so an existing folder of that name raises IOException.
            return await ProtectedCreateFolderAsync(desiredName, CommonCreationCollisionOption.FailIfExists).ConfigureAwait(false);
        }

        protected internal async override Task<CommonStorageFolder> ProtectedCreateFolderAsync(string desiredName, CommonCreationCollisionOption option)
        {
            // The path is joined with the platform's separator; desiredName is not validated, so a
            // name containing separators reaches outside this folder.
            string path = System.IO.Path.Combine(EnvironmentFolder.FullName, desiredName);
            if(Directory.Exists(path))
            {
                switch (option)
                {
            	    case CommonCreationCollisionOption.FailIfExists:
            		    throw new IOException("フォルダがすでに存在します。");
            	    case CommonCreationCollisionOption.GenerateUniqueName:
            		    // The path becomes whatever FileNameExtentions.GetUniqueName returns, and
            		    // that path is created below.
            		    path = FileNameExtentions.GetUniqueName(path);
            		    break;
            	    case CommonCreationCollisionOption.OpenIfExists:
            		    // Opens the existing folder at once, with no task and no creation.
            		    return new NetFxStorageFolder() { _folder = new DirectoryInfo(path) };
            	    case CommonCreationCollisionOption.ReplaceExisting:
                        // Removes the old folder and all its contents so that it is created again
                        // empty below.
                        Directory.Delete(path, true) ;
            		    break;
                }
            }
            // Directory.CreateDirectory returns the DirectoryInfo for the new folder, which
            // becomes the wrapped folder.
            return await Task.Factory.StartNew(sender => new NetFxStorageFolder() { _folder = Directory.CreateDirectory(path) }, SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal async override Task<CommonStorageFile> ProtectedCreateFileAsync(string desiredName)
        {
            return await ProtectedCreateFileAsync(desiredName, CommonCreationCollisionOption.FailIfExists).ConfigureAwait(false);
        }

        protected internal async override Task<CommonStorageFile> ProtectedCreateFileAsync(string desiredName, CommonCreationCollisionOption option)
        {
            // Same collision handling as for folders, tested with File.Exists instead.
            string path = System.IO.Path.Combine(EnvironmentFolder.FullName, desiredName);
            if(File.Exists(path))
            {
                switch(option)
                {
                    case CommonCreationCollisionOption.FailIfExists:
                        throw new IOException("すでにファイルは存在します");
                    case CommonCreationCollisionOption.GenerateUniqueName:
                        path = FileNameExtentions.GetUniqueName(path);
                        break;
                    case CommonCreationCollisionOption.ReplaceExisting:
                        // File.Create below would also truncate an existing file, but here it is
                        // removed first.
                        File.Delete(path);
                        break;
                    case CommonCreationCollisionOption.OpenIfExists:
                        return new NetFxStorageFile() { _file = new FileInfo(path) };
                }
            }
            return await Task.Factory.StartNew(sender =>
            {
                // File.Create makes an empty file and the using block closes its handle at once,
                // so the returned file is not left open.
                using (File.Create(path))
                { }
                return new NetFxStorageFile() { _file = new FileInfo(path) };
            }, SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal override string ProtectedPath
        {
            // FullName is absolute, resolved against the current directory if the wrapped
            // DirectoryInfo was built from a relative path.
            get { return EnvironmentFolder.FullName; }
        }

        protected internal override string ProtectedName
        {
            get { return EnvironmentFolder.Name; }
        }

        protected internal override CommonFileAttributes ProtectedAttributes
        {
            // The System.IO attribute flags are translated into CommonFileAttributes by
            // CommonFileAttributesExchanger.
            get { return CommonFileAttributesExchanger.Exchange(EnvironmentFolder.Attributes); }
        }

        protected internal override DateTimeOffset ProtectedDateCreated
        {
            // CreationTime is local time, and the implicit conversion to DateTimeOffset applies
            // the local offset.
            get { return EnvironmentFolder.CreationTime; }
        }

        protected internal async override Task ProtectedRenameAsync(string desiredName)
        {
            // Defaults to FailIfExists, so renaming onto another existing folder throws
            // IOException.
            await ProtectedRenameAsync(desiredName, CommonNameCollisionOption.FailIfExists).ConfigureAwait(false);
        }

        protected internal async override Task ProtectedRenameAsync(string desiredName, CommonNameCollisionOption option)
        {
            // The new name is resolved in the parent folder, so this needs a folder that has a
            // parent; for a root, Parent is null.
            string path = System.IO.Path.Combine(EnvironmentFolder.Parent.FullName, desiredName);
            // The folder's own name, or where the file system ignores letter case a name that differs
            // only in case, is this folder itself and no collision.
            bool self = string.Equals(path, System.IO.Path.TrimEndingDirectorySeparator(EnvironmentFolder.FullName), OperatingSystem.IsLinux() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            if(Directory.Exists(path) && !self)
            {
                switch(option)
                {
                    case CommonNameCollisionOption.FailIfExists:
                        throw new IOException("すでにフォルダが存在します");
                    case CommonNameCollisionOption.GenerateUniqueName:
                        path = FileNameExtentions.GetUniqueName(path);
                        break;
                    case CommonNameCollisionOption.ReplaceExisting:
                        Directory.Delete(path, true);
                        break;
                }
            }
            // DirectoryInfo.MoveTo updates the wrapped instance, so Path and Name report the new
            // location afterwards.
            await Task.Factory.StartNew(sender => EnvironmentFolder.MoveTo(path), SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal async override Task ProtectedDeleteAsync()
        {
            await Task.Factory.StartNew(Delete, SynchronizationContext.Current).ConfigureAwait(false);
        }

        protected internal override bool ProtectedIsOfType(CommonStorageItemTypes itemType)
        {
            // Only the Folder type matches; asking for File gives false.
            return itemType == CommonStorageItemTypes.Folder;
        }

        protected internal override DirectoryInfo ProtectedEnvironmentFolder
        {
            get { return _folder; }
        }

        protected internal async static Task<CommonStorageFolder> ProtectedGetFolderFromPathAsync(string path)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The DirectoryInfo constructor does not touch the disk, so a missing folder is
                // not detected here but on first use.
                return new NetFxStorageFolder() { _folder = new DirectoryInfo(path) };
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Lists only the folder's direct files, each wrapped in a NetFxStorageFile; an empty
        /// folder gives an empty list.
        /// </summary>
        private List<CommonStorageFile> GetFiles(object sender)
        {
            List<CommonStorageFile> list = new List<CommonStorageFile>();
            foreach (var item in EnvironmentFolder.GetFiles())
            {
                list.Add(new NetFxStorageFile() { _file = item });
            }
            return list;
        }

        /// <summary>
        /// Direct subfolders only, each wrapped in a new NetFxStorageFolder; an empty folder gives
        /// an empty list.
        /// </summary>
        private List<CommonStorageFolder> GetFolders(object sender)
        {
            List<CommonStorageFolder> list = new List<CommonStorageFolder>();
            foreach (var item in EnvironmentFolder.GetDirectories())
            {
                list.Add(new NetFxStorageFolder() { _folder = item });
            }
            return list;
        }
        private void Delete(object sender)
        {
            // Recursive delete, so the folder's files and subfolders go with it.
            EnvironmentFolder.Delete(true);
        }

        /// <summary>
        /// Exposed to the base class through ProtectedEnvironmentFolder; null until an object
        /// initializer assigns it.
        /// </summary>
        internal DirectoryInfo _folder;
    }
}
