/*
 * Wraps a FileInfo as a CommonStorageFile and runs each blocking System.IO call in a task from
 * Task.Factory.StartNew, awaited with ConfigureAwait(false) everywhere except the path factory.
 * ProtectedGetFileFromPathAsync builds instances with _file set. The parameterless constructor
 * leaves it null, so the file must be set before any member that reads EnvironmentFile is used.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace WindowsCommonStorage
{
    internal class NetFxStorageFile : CommonStorageFile
    {
        internal FileInfo _file;

        internal NetFxStorageFile() : base()
        {
            _file = null;
        }

        protected internal override async Task ProtectedCopyAndReplaceAsync(CommonStorageFile fileToReplace)
        {
            // Overwrites whatever is at fileToReplace's path with a copy of this file, because the
            // overwrite flag is true.
            await Task.Factory.StartNew(() => { System.IO.File.Copy(Path, fileToReplace.Path, true); }).ConfigureAwait(false);
        }

        protected internal override string ProtectedPath
        {
            get { return EnvironmentFile.FullName; }
        }

        protected internal override string ProtectedName
        {
            get { return EnvironmentFile.Name; }
        }

        protected internal override CommonFileAttributes ProtectedAttributes
        {
            get { return CommonFileAttributesExchanger.Exchange(EnvironmentFile.Attributes); }
        }

        protected internal override DateTimeOffset ProtectedDateCreated
        {
            // CreationTime is local time, so the implicit conversion gives it the local UTC
            // offset.
            get { return EnvironmentFile.CreationTime; }
        }

        protected internal override async Task ProtectedRenameAsync(string desiredName)
        {
            // Without an explicit option, a rename onto another existing file throws.
            await ProtectedRenameAsync(desiredName, CommonNameCollisionOption.FailIfExists).ConfigureAwait(false);
        }

        protected internal override async Task ProtectedRenameAsync(string desiredName, CommonNameCollisionOption option)
        {
            string path = System.IO.Path.Combine(EnvironmentFile.Directory.FullName, desiredName);
            // The file's own name, or where the file system ignores letter case a name that differs
            // only in case, is this file itself and no collision.
            bool self = string.Equals(path, EnvironmentFile.FullName, OperatingSystem.IsLinux() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

            // Only an existing file counts as a collision here. A directory with that name is left
            // for MoveTo to reject.
            if (System.IO.File.Exists(path) && !self)
            {
                switch (option)
                {

                    case CommonNameCollisionOption.FailIfExists:
                        throw new IOException("すでにファイルは存在します");
                    case CommonNameCollisionOption.GenerateUniqueName:
                        path = FileNameExtentions.GetUniqueName(path, 1);
                        break;
                    case CommonNameCollisionOption.ReplaceExisting:
                        // The target is deleted on the calling thread before the move, so MoveTo
                        // does not hit an existing file.
                        System.IO.File.Delete(path);
                        break;
                }
            }

            // FileInfo.MoveTo also repoints the wrapped FileInfo, so Path and Name report the new
            // name afterwards.
            await Task.Factory.StartNew(() => { EnvironmentFile.MoveTo(path); }).ConfigureAwait(false);
        }

        protected internal override async Task ProtectedDeleteAsync()
        {
            // Passes the current synchronization context as the state argument to the private
            // Delete, which ignores it.
            await Task.Factory.StartNew(this.Delete, SynchronizationContext.Current).ConfigureAwait(false);
        }

        private void Delete(object sender)
        {
            EnvironmentFile.Delete();
        }

        protected internal override bool ProtectedIsOfType(CommonStorageItemTypes itemType)
        {
            // Instances of this class report only the File type.
            return itemType == CommonStorageItemTypes.File;
        }

        protected internal override System.IO.FileInfo ProtectedEnvironmentFile
        {
            get { return _file; }
        }

        protected internal override async Task<Stream> ProtectedOpenStreamAsync()
        {
            return await Task.Factory.StartNew<FileStream>(this.OpenStream, SynchronizationContext.Current).ConfigureAwait(false);
        }

        private FileStream OpenStream(object sender)
        {
            // FileMode.Open throws if the file is missing and opens it for read and write with no
            // sharing. The caller owns and must dispose the stream.
            return EnvironmentFile.Open(FileMode.Open);
        }

        protected internal async static Task<CommonStorageFile> ProtectedGetFileFromPathAsync(string path)
        {
            // Constructing a FileInfo does not check that the file exists, so a bad path fails
            // only when the file is later used.
            return await Task.Factory.StartNew<NetFxStorageFile>(() => { return new NetFxStorageFile() { _file = new FileInfo(path) }; });
        }
    }
}
