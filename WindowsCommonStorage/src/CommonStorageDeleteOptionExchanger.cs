/*
 * Maps the library's delete choice onto Windows.Storage.StorageDeleteOption by matching names.
 */
namespace WindowsCommonStorage
{
    static class CommonStorageDeleteOptionExchanger
    {
        static internal Windows.Storage.StorageDeleteOption Exchange(CommonStorageDeleteOption option)
        {
            switch (option)
            {
                case CommonStorageDeleteOption.Default:
                    return Windows.Storage.StorageDeleteOption.Default;
                case CommonStorageDeleteOption.PermanentDelete:
                    return Windows.Storage.StorageDeleteOption.PermanentDelete;
                // Any other value becomes Default rather than PermanentDelete.
                default:
                    return Windows.Storage.StorageDeleteOption.Default;
            }

        }
    }
}
