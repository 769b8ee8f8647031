/*
 * Exercises the folder and file calls of WindowsCommonStorage against a real directory. It creates
 * a subfolder and a text file, writes and reads back the text, renames the file, copies it into a
 * second file, lists the subfolder and deletes it. Each step prints a line so the results can be
 * checked by eye.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WindowsCommonStorage;

namespace StorageExample
{
    /// <summary>
    /// フォルダとファイルを作り、書いて読み、一覧し、名前を変えてコピーし、最後に消す
    /// 引数: フォルダのパス(省略時は一時フォルダの下に新しく作る)
    /// </summary>
    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            // Without an argument a fresh folder is made under the temp path, named with a GUID in
            // N format (32 hex digits, no hyphens), so repeated runs never share one.
            var path = args.Length > 0 ? args[0] : Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StorageExample-" + Guid.NewGuid().ToString("N"))).FullName;
            var root = await CommonStorageFolder.GetFolderFromPathAsync(path);
            Console.WriteLine("folder: " + root.Path);

            // GenerateUniqueName yields a different name when example already exists in the chosen
            // folder, so the printed path shows the name actually used.
            var folder = await root.CreateFolderAsync("example", CommonCreationCollisionOption.GenerateUniqueName);
            Console.WriteLine("created folder: " + folder.Path);

            var file = await folder.CreateFileAsync("hello.txt");
            Console.WriteLine("created file: " + file.Path);
            // The writer is disposed before the file is opened again, so the text has been flushed
            // when it is read.
            using (var writer = new StreamWriter(await file.OpenStreamAsync()))
            {
                await writer.WriteAsync("Hello, storage!");
            }
            using (var reader = new StreamReader(await file.OpenStreamAsync()))
            {
                Console.WriteLine("contents: " + await reader.ReadToEndAsync());
            }

            await file.RenameAsync("renamed.txt");
            Console.WriteLine("renamed: " + file.Name);
            var copy = await folder.CreateFileAsync("copy.txt");
            // copy.txt is created empty first and then overwritten with the renamed file's
            // contents.
            await file.CopyAndReplaceAsync(copy);
            using (var reader = new StreamReader(await copy.OpenStreamAsync()))
            {
                Console.WriteLine("copy contents: " + await reader.ReadToEndAsync());
            }

            // Names are sorted so the listing prints in a stable order, here copy.txt then
            // renamed.txt.
            Console.WriteLine("listing of " + folder.Name + ": " + string.Join(", ", (await folder.GetFilesAsync()).Select(f => f.Name).OrderBy(n => n)));

            await folder.DeleteAsync();
            Console.WriteLine("deleted: " + folder.Name);
            // A folder passed as an argument is kept; only the temporary one created above is
            // deleted.
            if (args.Length == 0)
            {
                await root.DeleteAsync();
            }
        }
    }
}
