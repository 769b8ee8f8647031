/*
 * Converts the library's name-collision choice into Windows.Storage.NameCollisionOption; in this
 * document it feeds the file rename overload that takes an option.
 */
namespace WindowsCommonStorage
{
    static class CommonNameColltionOptionExchanger
    {
        static internal Windows.Storage.NameCollisionOption Exchange(CommonNameCollisionOption option)
        {
            switch (option)
            {
                case CommonNameCollisionOption.FailIfExists:
                    return Windows.Storage.NameCollisionOption.FailIfExists;

                case CommonNameCollisionOption.GenerateUniqueName:
                    return Windows.Storage.NameCollisionOption.GenerateUniqueName;
                case CommonNameCollisionOption.ReplaceExisting:
                    return Windows.Storage.NameCollisionOption.ReplaceExisting;
                // Unlisted values become FailIfExists, so an unexpected input never replaces an
                // existing item or invents a new name.
                default:
                    return Windows.Storage.NameCollisionOption.FailIfExists;
            }
        }
    }
}
