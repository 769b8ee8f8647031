/*
 * Tests the WindowsCommonStorage classes against real directories on disk. A static constructor
 * redirects HOME before any test runs. Each test then works in its own fresh folder from
 * NewFolderAsync, so tests never see each other's files. WriteAsync and ReadAsync move text
 * through the library's OpenStreamAsync rather than System.IO, so content checks exercise the
 * library's streams. The assertions cover how creation, rename, copy, delete and the collision
 * options behave, including what happens on missing or already deleted items.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WindowsCommonStorage;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Every storage test is in this one class: HOME is pointed at a folder of the tests' own, with
    /// the six special folders made, before any storage class is touched (GUIDE.md's pitfall).
    /// </summary>
    public class StorageTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every test run gets a new home
        /// directory under the system temp path.
        /// </summary>
        private static readonly string home = Path.Combine(Path.GetTempPath(), "storage-tests-home-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The runtime runs a static constructor before the first instance is made. xUnit makes an
        /// instance for each test, so HOME is set before any test body runs.
        /// </summary>
        static StorageTests()
        {
            // This changes HOME for the whole process, and it is never restored.
            Environment.SetEnvironmentVariable("HOME", home);
            foreach (var folder in new[] { "Documents", "Music", "Pictures", "Videos", ".config", Path.Combine(".local", "share") })
            {
                Directory.CreateDirectory(Path.Combine(home, folder));
            }
        }

        private static async Task<CommonStorageFolder> NewFolderAsync()
        {
            // CreateDirectory returns a DirectoryInfo whose FullName is absolute, so the library
            // receives a full path under home/work/<guid>.
            var path = Directory.CreateDirectory(Path.Combine(home, "work", Guid.NewGuid().ToString("N"))).FullName;
            return await CommonStorageFolder.GetFolderFromPathAsync(path);
        }

        private static async Task WriteAsync(CommonStorageFile file, string text)
        {
            // Disposing the writer flushes the text and closes the stream; without the using block
            // the text may never reach the file.
            using (var writer = new StreamWriter(await file.OpenStreamAsync()))
            {
                await writer.WriteAsync(text);
            }
        }

        private static async Task<string> ReadAsync(CommonStorageFile file)
        {
            // The stream starts at position 0 here, so ReadToEndAsync returns the whole file
            // content.
            using (var reader = new StreamReader(await file.OpenStreamAsync()))
            {
                return await reader.ReadToEndAsync();
            }
        }

        [Fact]
        public async Task AppDataFoldersExistAndClearAsyncEmptiesThem()
        {
            // Each of the three folders must exist already, with no call that creates them first.
            var data = CommonAppllicationData.Current;
            foreach (var folder in new[] { data.LocalFolder, data.RomingFolder, data.TemporaryFolder })
            {
                Assert.True(Directory.Exists(folder.Path));
                // The parent directory of each folder must be named WindowsStorageData.
                Assert.Equal("WindowsStorageData", Path.GetFileName(Path.GetDirectoryName(folder.Path)));
            }
            // The local folder lies under the redirected HOME, which shows the app-data location
            // is derived from that variable.
            Assert.StartsWith(home, data.LocalFolder.Path);

            var file = await data.LocalFolder.CreateFileAsync("settings.txt");
            Assert.True(File.Exists(Path.Combine(data.LocalFolder.Path, "settings.txt")));

            // As the asserts below show, ClearAsync removes the three directories themselves, not
            // only the files inside them.
            await data.ClearAsync();

            Assert.False(File.Exists(file.Path));
            Assert.False(Directory.Exists(data.LocalFolder.Path));
            Assert.False(Directory.Exists(data.RomingFolder.Path));
            Assert.False(Directory.Exists(data.TemporaryFolder.Path));
        }

        [Fact]
        public async Task FolderOperations()
        {
            var root = await NewFolderAsync();
            var child = await root.CreateFolderAsync("child");
            Assert.Equal(Path.Combine(root.Path, "child"), child.Path);
            Assert.Equal("child", child.Name);
            // A folder reports both the Folder item type and the Directory attribute flag.
            Assert.True(child.IsOfType(CommonStorageItemTypes.Folder));
            Assert.True(child.Attributes.HasFlag(CommonFileAttributes.Directory));
            await child.CreateFileAsync("a.txt");

            Assert.Equal(new[] { "child" }, (await root.GetFoldersAsync()).Select(f => f.Name));
            Assert.Equal(new[] { "a.txt" }, (await child.GetFilesAsync()).Select(f => f.Name));
            Assert.Equal(child.Path, (await root.GetFolderAsync("child")).Path);

            // RenameAsync updates the same object's Name and moves the folder's contents along
            // with it.
            await child.RenameAsync("renamed");
            Assert.Equal("renamed", child.Name);
            Assert.True(File.Exists(Path.Combine(root.Path, "renamed", "a.txt")));

            await child.DeleteAsync();
            Assert.Empty(await root.GetFoldersAsync());
        }

        [Fact]
        public async Task FileOperations()
        {
            var root = await NewFolderAsync();
            var created = await root.CreateFileAsync("a.txt");
            Assert.Equal(Path.Combine(root.Path, "a.txt"), created.Path);
            Assert.True(created.IsOfType(CommonStorageItemTypes.File));

            // The file is opened a second time by its path, so this object is separate from the
            // one CreateFileAsync returned.
            var file = await CommonStorageFile.GetFileFromPathAsync(created.Path);
            await WriteAsync(file, "hello");
            Assert.Equal("hello", await ReadAsync(file));

            var target = await root.CreateFileAsync("b.txt");
            // CopyAndReplaceAsync overwrites the existing b.txt with the source file's content.
            await file.CopyAndReplaceAsync(target);
            Assert.Equal("hello", await ReadAsync(target));

            await file.RenameAsync("c.txt");
            Assert.Equal(Path.Combine(root.Path, "c.txt"), file.Path);
            Assert.Equal("c.txt", file.Name);
            // Renaming onto the file's own current name with ReplaceExisting must keep its
            // content.
            await file.RenameAsync("c.txt", CommonNameCollisionOption.ReplaceExisting);
            Assert.Equal("hello", await ReadAsync(file));

            await file.DeleteAsync();
            // a.txt was renamed to c.txt and then deleted, so b.txt is the only file left.
            Assert.Equal(new[] { "b.txt" }, (await root.GetFilesAsync()).Select(f => f.Name));

            var hidden = await root.CreateFileAsync(".hidden.txt");
            File.SetAttributes(hidden.Path, FileAttributes.ReadOnly);
            // This is an exact match, so a name starting with a dot adds no Hidden flag; only the
            // ReadOnly flag set above appears.
            Assert.Equal(CommonFileAttributes.ReadOnly, hidden.Attributes);
        }

        [Fact]
        public void KnownFoldersAreTheUsersFolders()
        {
            // These paths match only because the static constructor set HOME before
            // CommonKnownFolders was first used.
            Assert.Equal(Path.Combine(home, "Documents"), CommonKnownFolders.DocumentsLibrary.Path);
            Assert.Equal(Path.Combine(home, "Music"), CommonKnownFolders.MusicLibrary.Path);
            Assert.Equal(Path.Combine(home, "Pictures"), CommonKnownFolders.PicturesLibrary.Path);
            Assert.Equal(Path.Combine(home, "Videos"), CommonKnownFolders.VideosLibrary.Path);
        }

        [Fact]
        public async Task CreationCollisionOptions()
        {
            var root = await NewFolderAsync();
            var folder = await root.CreateFolderAsync("f");
            await folder.CreateFileAsync("inner.txt");
            var file = await root.CreateFileAsync("x.txt");
            await WriteAsync(file, "old");

            // With no option given, CreateFolderAsync fails on an existing name, the same as
            // FailIfExists does for files.
            await Assert.ThrowsAsync<IOException>(() => root.CreateFolderAsync("f"));
            await Assert.ThrowsAsync<IOException>(() => root.CreateFileAsync("x.txt", CommonCreationCollisionOption.FailIfExists));

            Assert.Equal("f(1)", (await root.CreateFolderAsync("f", CommonCreationCollisionOption.GenerateUniqueName)).Name);
            // The unique-name suffix goes after the whole name, extension included, so "x.txt"
            // becomes "x.txt(1)", not "x(1).txt".
            Assert.Equal("x.txt(1)", (await root.CreateFileAsync("x.txt", CommonCreationCollisionOption.GenerateUniqueName)).Name);

            var opened = await root.CreateFolderAsync("f", CommonCreationCollisionOption.OpenIfExists);
            Assert.Single(await opened.GetFilesAsync());
            // OpenIfExists returns the existing items: the folder still holds inner.txt, and the
            // file still reads "old".
            Assert.Equal("old", await ReadAsync(await root.CreateFileAsync("x.txt", CommonCreationCollisionOption.OpenIfExists)));

            var replaced = await root.CreateFolderAsync("f", CommonCreationCollisionOption.ReplaceExisting);
            Assert.Empty(await replaced.GetFilesAsync());
            // ReplaceExisting yields a new empty folder and an empty file.
            Assert.Equal("", await ReadAsync(await root.CreateFileAsync("x.txt", CommonCreationCollisionOption.ReplaceExisting)));
        }

        [Fact]
        public async Task NameCollisionOptions()
        {
            var root = await NewFolderAsync();
            var a = await root.CreateFileAsync("a.txt");
            var b = await root.CreateFileAsync("b.txt");
            await WriteAsync(b, "b");

            // Renaming onto a taken name with no option throws an IOException.
            await Assert.ThrowsAsync<IOException>(() => a.RenameAsync("b.txt"));
            await a.RenameAsync("b.txt", CommonNameCollisionOption.GenerateUniqueName);
            Assert.Equal("b.txt(1)", a.Name);
            // ReplaceExisting keeps a's empty content and drops b's "b", which leaves a single
            // b.txt.
            await a.RenameAsync("b.txt", CommonNameCollisionOption.ReplaceExisting);
            Assert.Equal("", await ReadAsync(a));
            Assert.Equal(new[] { "b.txt" }, (await root.GetFilesAsync()).Select(f => f.Name));

            var x = await root.CreateFolderAsync("x");
            await root.CreateFolderAsync("y");
            await Assert.ThrowsAsync<IOException>(() => x.RenameAsync("y"));
            await x.RenameAsync("y", CommonNameCollisionOption.GenerateUniqueName);
            Assert.Equal("y(1)", x.Name);
        }

        [Fact]
        public async Task MissingAndDeletedItems()
        {
            var root = await NewFolderAsync();
            // A missing child folder returns null instead of throwing.
            Assert.Null(await root.GetFolderAsync("none"));

            var file = await root.CreateFileAsync("gone.txt");
            await file.DeleteAsync();
            // ThrowsAnyAsync also accepts subclasses of IOException, such as
            // FileNotFoundException.
            await Assert.ThrowsAnyAsync<IOException>(() => file.OpenStreamAsync());

            var folder = await root.CreateFolderAsync("gone");
            await folder.DeleteAsync();
            await Assert.ThrowsAnyAsync<IOException>(() => folder.RenameAsync("other"));
        }
    }
}
