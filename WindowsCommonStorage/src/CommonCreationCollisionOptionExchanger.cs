/*
 * Translates the library's own creation-collision choice into the matching
 * Windows.Storage.CreationCollisionOption so it can be handed to WinRT storage calls; each named
 * case maps to the WinRT value of the same name.
 */
namespace WindowsCommonStorage
{
    static class CommonCreationCollisionOptionExchanger
    {

        static internal Windows.Storage.CreationCollisionOption Exchange(CommonCreationCollisionOption option)
        {
            switch (option)
            {
                case CommonCreationCollisionOption.FailIfExists:
                    return Windows.Storage.CreationCollisionOption.FailIfExists;
                case CommonCreationCollisionOption.GenerateUniqueName:
                    return Windows.Storage.CreationCollisionOption.GenerateUniqueName;
                case CommonCreationCollisionOption.OpenIfExists:
                    return Windows.Storage.CreationCollisionOption.OpenIfExists;
                case CommonCreationCollisionOption.ReplaceExisting:
                    return Windows.Storage.CreationCollisionOption.ReplaceExisting;
                // Any value without a case, such as an integer cast to the enum, falls back to
                // FailIfExists, so the call fails instead of opening or replacing an existing
                // item.
                default:
                    return Windows.Storage.CreationCollisionOption.FailIfExists;
            }
        }
    }
}
