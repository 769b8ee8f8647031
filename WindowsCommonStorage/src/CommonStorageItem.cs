/*
 * Defines an abstract storage item whose public properties and operations each forward to an
 * abstract protected internal counterpart that a derived class implements. Every public member
 * except IsOfType routes that call through ErrorHandler.
 */
using System;
using System.Threading.Tasks;

namespace WindowsCommonStorage
{
    public abstract class CommonStorageItem
    {
        /// <summary>
        /// The constructor is protected, so instances only come from derived types.
        /// </summary>
        protected CommonStorageItem() { }

        protected internal abstract string ProtectedPath { get; }
        /// <summary>
        /// Nothing is cached: each read calls ProtectedPath again through ErrorHandler.Func.
        /// </summary>
        public string Path => ErrorHandler.Func(() => ProtectedPath);


        protected internal abstract string ProtectedName { get; }
        public string Name => ErrorHandler.Func(() => ProtectedName);


        protected internal abstract CommonFileAttributes ProtectedAttributes { get; }
        public CommonFileAttributes Attributes => ErrorHandler.Func(() => ProtectedAttributes);


        protected internal abstract DateTimeOffset ProtectedDateCreated { get; }
        public DateTimeOffset DateCreated => ErrorHandler.Func(() => ProtectedDateCreated);



        protected internal abstract Task ProtectedRenameAsync(string desiredName);
        /// <summary>
        /// ConfigureAwait(false) on both awaits means neither the wrapper nor the inner call
        /// resumes on the caller's synchronization context.
        /// </summary>
        public async Task RenameAsync(string desiredName)
            => await ErrorHandler.AsyncAction(async () => await ProtectedRenameAsync(desiredName).ConfigureAwait(false)).ConfigureAwait(false);


        protected internal abstract Task ProtectedRenameAsync(string desiredName, CommonNameCollisionOption option);
        public async Task RenameAsync(string desiredName, CommonNameCollisionOption option)
            => await ErrorHandler.AsyncAction(async () => await ProtectedRenameAsync(desiredName, option).ConfigureAwait(false)).ConfigureAwait(false);


        protected internal abstract Task ProtectedDeleteAsync();
        public async Task DeleteAsync() => await ErrorHandler.AsyncAction(async () => await ProtectedDeleteAsync().ConfigureAwait(false)).ConfigureAwait(false);


        protected internal abstract bool ProtectedIsOfType(CommonStorageItemTypes itemType);
        /// <summary>
        /// Unlike the other members, this calls the subclass directly without ErrorHandler, so
        /// anything ProtectedIsOfType throws reaches the caller unchanged.
        /// </summary>
        public bool IsOfType(CommonStorageItemTypes itemType) => ProtectedIsOfType(itemType);
    }
}
