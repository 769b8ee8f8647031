/*
 * Adapts the running app's WinRT ApplicationData to the library's application-data abstraction. A
 * single shared instance wraps ApplicationData.Current. Its constructor builds one folder wrapper
 * each for the local, roaming and temporary stores, and the overridden properties hand back those
 * same wrappers on every read. Clearing is delegated to the wrapped ApplicationData.
 */
using System;
using System.Threading.Tasks;

namespace WindowsCommonStorage {
    class NetFxCoreApplicationData : CommonAppllicationData {
        internal static readonly NetFxCoreApplicationData _current = new NetFxCoreApplicationData(Windows.Storage.ApplicationData.Current);

        Windows.Storage.ApplicationData _appdata;
        CommonStorageFolder _localFolder;
        CommonStorageFolder _romingFolder;
        CommonStorageFolder _temporaryFolder;
        /// <summary>
        /// The folder wrappers are created once here, so repeated property reads return the same
        /// objects rather than new wrappers around the same folders.
        /// </summary>
        internal NetFxCoreApplicationData(Windows.Storage.ApplicationData appData) {
            _appdata = appData;
            _localFolder = new NetFxCoreStorageFolder { _folder = _appdata.LocalFolder };
            _romingFolder = new NetFxCoreStorageFolder { _folder = _appdata.RoamingFolder };
            _temporaryFolder = new NetFxCoreStorageFolder { _folder = _appdata.TemporaryFolder };
        }
        protected internal override async Task ProtectedClearAsync() {
            await _appdata.ClearAsync();
        }

        protected internal override CommonStorageFolder ProtectedLocalFolder {
            get {
                return _localFolder;
            }
        }

        protected internal override CommonStorageFolder ProtectedRomingFolder {
            get {
                return _romingFolder;
            }
        }

        protected internal override CommonStorageFolder ProtectedTemporaryFolder {
            get {
                return _temporaryFolder;
            }
        }
    }
}
