using System.Threading.Tasks;

namespace WindowsCommonStorage
{
    /// <summary>
    /// Provides a container for application data properties and methods.
    /// </summary>
    public abstract class CommonAppllicationData
    {
        /// <summary>
        /// Gets the folder path used to store application data.
        /// </summary>
        public CommonStorageFolder LocalFolder
        {
            get
            {
                return ErrorHandler.Func(() =>
                {
                    return ProtectedLocalFolder;
                });
            }
        }
        /// <summary>
        /// Derived classes supply the folder here. The public LocalFolder property wraps every read
        /// in ErrorHandler, so a failure raised by this getter goes through the shared handler.
        /// </summary>
        protected internal abstract CommonStorageFolder ProtectedLocalFolder { get; }

        /// <summary>
        /// Gets the folder path to store day-to-day application data. It might be sychronized by the app or not based on platform policy.
        /// </summary>
        public CommonStorageFolder RomingFolder
        {
            get
            {
                return ErrorHandler.Func(() =>
                {
                    return ProtectedRomingFolder;
                });
            }
        }
        /// <summary>
        /// This is the roaming counterpart of ProtectedLocalFolder and is read only through
        /// RomingFolder.
        /// </summary>
        protected internal abstract CommonStorageFolder ProtectedRomingFolder { get; }

        /// <summary>
        /// Gets the folder path to store temporary application data.
        /// </summary>
        public CommonStorageFolder TemporaryFolder
        {
            get
            {
                return ErrorHandler.Func(() =>
                {
                    return ProtectedTemporaryFolder;
                });
            }
        }
        /// <summary>
        /// This is read only through TemporaryFolder, which passes failures to ErrorHandler.
        /// </summary>
        protected internal abstract CommonStorageFolder ProtectedTemporaryFolder { get; }

        /// <summary>
        /// Clears all local storage.
        /// </summary>
        /// <returns>A task that represents the clear operation. The value of the TResult parameter contains nothing.</returns>
        public async Task ClearAsync()
        {
            // ConfigureAwait(false) on both awaits keeps the continuations from needing the
            // caller's synchronization context. A UI caller that blocks on this task therefore
            // does not deadlock here.
            await ErrorHandler.AsyncAction(async () => await ProtectedClearAsync().ConfigureAwait(false)).ConfigureAwait(false);
        }
        protected internal abstract Task ProtectedClearAsync();

        public static CommonAppllicationData Current
        {
            get
            {
                // Every caller shares this single static instance, so there is no per-call
                // construction.
                return NetFxApplicatonData._current;
            }
        }


        /// <summary>
        /// Instances come only from subclasses.
        /// </summary>
        protected internal CommonAppllicationData() { }
    }
}
