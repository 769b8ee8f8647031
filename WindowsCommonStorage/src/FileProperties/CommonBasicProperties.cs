using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WindowsCommonStorage.FileProperties
{
    /// <summary>
    /// This is the base for per-item size, date and property access. Derived classes implement the
    /// Protected members, and the public wrappers add shared error handling.
    /// </summary>
    public abstract class CommonBasicProperties
    {
        /// <summary>
        /// Gets the size, in bytes, of the item.
        /// </summary>
        public long Size
        {
            get
            {
                // Any exception from ProtectedSize is routed through ErrorHandler.Func before it
                // reaches the caller.
                return ErrorHandler.Func(() =>
                {
                    return ProtectedSize;
                });
            }
        }
        protected internal abstract long ProtectedSize { get; }

        /// <summary>
        /// Gets the date that the item was last modified.
        /// </summary>
        public DateTimeOffset DateModified
        {
            get
            {
                return ErrorHandler.Func(() =>
                {
                    return ProtectedDateModified;
                });
            }
        }
        /// <summary>
        /// DateModified and ItemDate are separate values. ItemDate depends on the file kind, so the
        /// two need not match.
        /// </summary>
        protected internal abstract DateTimeOffset ProtectedDateModified { get; }

        /// <summary>
        /// Gets the item's date. The meaning of this property varies based on the kind of file. For example, for music, this is typically the year that the album was released, while for photos, it is typically the date that the photo was taken.
        /// </summary>
        public DateTimeOffset ItemDate
        {
            get
            {
                return ErrorHandler.Func(() =>
                {
                    return ProtectedItemDate;
                });
            }
        }
        protected internal abstract DateTimeOffset ProtectedItemDate { get; }

        /// <summary>
        /// Retrieves a collection of the specified file properties as an unordered map.
        /// </summary>
        /// <param name="propertiesToRetrieve">A set of file property names.</param>
        /// <returns>When this method completes, it returns an unordered map that contains a collection of file properties that match the properties that the propertiesToRetrieve
        /// parameter specifies.</returns>
        public Task<IDictionary<string, object>> RetrievePropertiesAsync(IEnumerable<string> propertiesToRetrieve)
        {
            // This call goes straight to the derived implementation without an ErrorHandler
            // wrapper. Its failures surface directly in the returned task.
            return ProtectedRetrievePropertiesAsync(propertiesToRetrieve);
        }
        protected internal abstract Task<IDictionary<string, object>> ProtectedRetrievePropertiesAsync(IEnumerable<string> propertiesToRetrieve);

        /// <summary>
        /// Saves any changes to a cloned prpoerty collection.
        /// </summary>
        public async Task SavePropertiesAsync()
        {
            // Both awaits use ConfigureAwait(false), so callers that block on the task do not
            // deadlock on a UI context.
            await ErrorHandler.AsyncAction(async () => await ProtectedSavePropertiesAsync().ConfigureAwait(false)).ConfigureAwait(false);
        }
        protected internal abstract Task ProtectedSavePropertiesAsync();

        /// <summary>
        /// Saves any changes to a collection of properties.
        /// </summary>
        /// <param name="propertiesToSave">The properties to save.</param>
        public async Task SavePropertiesAsync(IEnumerable<KeyValuePair<string, object>> propertiesToSave)
        {
            // The enumerable is handed to the derived implementation unchanged. How it treats an
            // empty or null sequence is decided there.
            await ErrorHandler.AsyncAction(async () => await ProtectedSavePropertiesAsync(propertiesToSave).ConfigureAwait(false)).ConfigureAwait(false);
        }
        protected internal abstract Task ProtectedSavePropertiesAsync(IEnumerable<KeyValuePair<string, object>> propertiesToSave);

        /// <summary>
        /// The protected constructor allows creation only through a subclass.
        /// </summary>
        protected CommonBasicProperties() { }
    }
}
