/*
 * Supplies local, roaming and temporary storage folders for one application on the desktop file
 * system. The constructor derives a folder name from the assembly name and a SHA-1 hash of a fixed
 * key joined with the assembly's GuidAttribute. It then opens or creates that folder under the
 * application data, local application data and temp directories. The protected overrides expose
 * these three folders, and clearing calls DeleteAsync on each.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Environment = System.Environment;

using System.Threading.Tasks;

namespace WindowsCommonStorage
{
    internal class NetFxApplicatonData : CommonAppllicationData
    {
        /// <summary>
        /// This instance is built once from the entry assembly when the type is initialized, so
        /// every use shares the same three folders.
        /// </summary>
        internal static readonly NetFxApplicatonData _current = new NetFxApplicatonData(Assembly.GetEntryAssembly());

        private CommonStorageFolder localFolder;
        private CommonStorageFolder romingFolder;
        private CommonStorageFolder temporaryFolder;

        protected internal override CommonStorageFolder ProtectedLocalFolder => localFolder;

        protected internal override CommonStorageFolder ProtectedRomingFolder => romingFolder;

        protected internal override CommonStorageFolder ProtectedTemporaryFolder => temporaryFolder;

        /// <summary>
        /// The deletes run in order, and a failure stops the later ones.
        /// </summary>
        protected internal async override Task ProtectedClearAsync()
        { 
            await LocalFolder.DeleteAsync().ConfigureAwait(false);
            await RomingFolder.DeleteAsync().ConfigureAwait(false);
            await ProtectedTemporaryFolder.DeleteAsync().ConfigureAwait(false);
        }

        internal NetFxApplicatonData(Assembly assembly)
        {
            using (var sha1Managed = new SHA1Managed())
            {
                var signature = "WINDOWSCOMMONSTORAGE_KEY";
                var builder = new StringBuilder();

                // An assembly without a GuidAttribute hashes with "_DEFAULT_KEY".
                var attribute = (GuidAttribute)Attribute.GetCustomAttribute(assembly, typeof(GuidAttribute));
                var serialKey = attribute == null ? "_DEFAULT_KEY" : attribute.Value;
                var source = signature + "_" + serialKey;

                // SHA-1 yields 20 bytes, and each byte is written as two uppercase hex digits (10
                // becomes "0A"). The suffix is therefore 40 characters and is stable for a given
                // GUID.
                foreach (var result in sha1Managed.ComputeHash(Encoding.UTF8.GetBytes(source)))
                {
                    builder.AppendFormat("{0:X2}", result);
                }

                var storageFolderName = "WindowsStorageData";
                var appFolderName = assembly.GetName().Name + "_" + builder.ToString();

                var romingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), storageFolderName, appFolderName);
                var localPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), storageFolderName, appFolderName);
                var tempPath = Path.Combine(Path.GetTempPath(), storageFolderName, appFolderName);

                // Each folder is opened if it exists and created otherwise, on its own task, and
                // the lambda assigns the field.
                var task1 = Task.Factory.StartNew(() => romingFolder = new NetFxStorageFolder() { _folder = Directory.Exists(romingPath) ? new DirectoryInfo(romingPath) : Directory.CreateDirectory(romingPath) });
                var task2 = Task.Factory.StartNew(() => localFolder = new NetFxStorageFolder() { _folder = Directory.Exists(localPath) ? new DirectoryInfo(localPath) : Directory.CreateDirectory(localPath) });
                var task3 = Task.Factory.StartNew(() => temporaryFolder = new NetFxStorageFolder() { _folder = Directory.Exists(tempPath) ? new DirectoryInfo(tempPath) : Directory.CreateDirectory(tempPath) });

                // Waiting here guarantees all three fields are set before the constructor returns.
                // A failure in any task surfaces as an AggregateException.
                Task.WaitAll(new[] { task1, task2, task3 });
            }
        }
    }
}
