/*
 * Turns the library's item-type value into Windows.Storage.StorageItemTypes; the file wrapper uses
 * it to answer IsOfType checks against its StorageFile.
 */
namespace WindowsCommonStorage
{
    internal static class CommonStorageItemTypesExchanger
    {
        public static Windows.Storage.StorageItemTypes Exchange(CommonStorageItemTypes option)
        {
            switch (option)
            {
                case CommonStorageItemTypes.None:
                    return Windows.Storage.StorageItemTypes.None;
                case CommonStorageItemTypes.File:
                    return Windows.Storage.StorageItemTypes.File;
                case CommonStorageItemTypes.Folder:
                    return Windows.Storage.StorageItemTypes.Folder;
                // Values other than None, File and Folder, such as a combined flag, map to None
                // instead of being passed through.
                default:
                    return Windows.Storage.StorageItemTypes.None;
            }
        }

    }
}
