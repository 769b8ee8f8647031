/*
 * Builds a directory name that is not yet in use by appending "(n)" to a path, counting up from 1:
 * "Logs" tries "Logs(1)", then "Logs(2)".
 */
using System.IO;

namespace WindowsCommonStorage
{
    internal static class FileNameExtentions
    {
        internal static string GetUniqueName(string path)
        {
            return GetUniqueName(path, 1);
        }

        internal static string GetUniqueName(string path, int count)
        {
            var name = string.Format("{0}({1})", path, count);

            if (Directory.Exists(name))
            {
                return GetUniqueName(path, count + 1);
            }
            else
            {
                return name;
            }
        }
    }
}
