/*
 * Builds a small tree under the temp folder and checks DirectoryCopy and DirectoryScan against it.
 * The copy checks cover keeping or dropping the root folder, skipping files by extension, and
 * replacing or refusing existing files. The scan checks cover relative and absolute listings,
 * total size, the two progress values and deletion. Each test calls Tree for its own random parent
 * folder, so tests share no files.
 */
using System.IO;
using System.Linq;
using LibX.IO;
using Xunit;

namespace Tests
{
    public class DirectoryTests
    {
        /// <summary>
        /// Expected relative paths are built with the platform separator, so the assertions hold on
        /// Windows and Unix alike.
        /// </summary>
        static readonly char S = Path.DirectorySeparatorChar;

        // A folder src holding a.txt, sub/b.txt, sub/skip.log and sub/deep/b.txt, in a new folder.
        static string Tree()
        {
            // One call creates src, sub and deep together; Parent twice climbs from deep back to
            // src, and src's parent is the random folder where dest and flat are made later.
            string src = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "src", "sub", "deep")).Parent.Parent.FullName;
            File.WriteAllText(Path.Combine(src, "a.txt"), "a");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(src, "sub", "skip.log"), "log");
            File.WriteAllText(Path.Combine(src, "sub", "deep", "b.txt"), "deep b");
            return src;
        }

        [Fact]
        public void CopiesTheTreeWithOrWithoutItsRoot()
        {
            string src = Tree();
            string dest = Path.Combine(Path.GetDirectoryName(src), "dest");
            // With the root kept, files land under dest/src; the exceptions list skips files
            // ending in .log, so skip.log is not copied.
            var copy = new DirectoryCopy(src, dest, exceptions: new[] { ".log" });
            Assert.Equal("deep b", File.ReadAllText(Path.Combine(dest, "src", "sub", "deep", "b.txt")));
            Assert.Equal("a", File.ReadAllText(Path.Combine(dest, "src", "a.txt")));
            Assert.False(File.Exists(Path.Combine(dest, "src", "sub", "skip.log")));
            // DirectoryCopyProgress holds two values, and both read 100 once the constructor has
            // returned.
            Assert.Equal(new[] { 100, 100 }, copy.DirectoryCopyProgress);

            string flat = Path.Combine(Path.GetDirectoryName(src), "flat");
            // Without the root, src's contents go straight into flat; the next copy passes true as
            // the third argument so the changed b.txt replaces the old one, and with no exceptions
            // skip.log comes along.
            new DirectoryCopy(src, flat, copyRootDirectory: false);
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "new b");
            new DirectoryCopy(src, flat, true, false);
            Assert.Equal("new b", File.ReadAllText(Path.Combine(flat, "sub", "b.txt")));
            Assert.Equal("log", File.ReadAllText(Path.Combine(flat, "sub", "skip.log")));
            // Only a.txt and sub sit at the top of flat, so no src folder was made there.
            Assert.Equal(new[] { "a.txt", "sub" }, Directory.GetFileSystemEntries(flat).Select(Path.GetFileName).OrderBy(x => x));

            // With false as the third argument the copy meets files already in flat and throws
            // IOException.
            Assert.Throws<IOException>(() => new DirectoryCopy(src, flat, false, false));

            // A source named like one of its ancestors is cut at its own level.
            string inner = Directory.CreateDirectory(Path.Combine(src, "sub", "src", "x")).Parent.FullName;
            File.WriteAllText(Path.Combine(inner, "x", "c.txt"), "c");
            // inner is src/sub/src, and its copy must start at that last src, giving
            // dest/inner/src/x/c.txt rather than a path rebuilt from the outer src.
            new DirectoryCopy(inner, Path.Combine(dest, "inner"));
            Assert.Equal("c", File.ReadAllText(Path.Combine(dest, "inner", "src", "x", "c.txt")));
        }

        [Fact]
        public void ScansAbsoluteAndRelativeThenDeletes()
        {
            string src = Tree();
            // True asks for paths relative to src; folders end with a separator, files don't.
            var relative = new DirectoryScan(src, true);
            Assert.Equal(new[] { "sub" + S, "sub" + S + "deep" + S }, relative.DirectoryList.OrderBy(x => x));
            Assert.Equal(new[] { "a.txt", "sub" + S + "b.txt", "sub" + S + "deep" + S + "b.txt", "sub" + S + "skip.log" },
                relative.FileList.OrderBy(x => x));
            // 11 is the byte count of the four files: a (1) + b (1) + log (3) + deep b (6).
            Assert.Equal(11, relative.DirectorySize);
            Assert.Equal(new[] { 100, 100 }, relative.DirectoryScanProgress);

            var absolute = new DirectoryScan(src);
            Assert.Contains(Path.Combine(src, "sub", "deep"), absolute.DirectoryList);
            Assert.Contains(Path.Combine(src, "sub", "skip.log"), absolute.FileList);
            Assert.Equal(11, absolute.DirectorySize);
            Assert.Equal(new[] { 100, 100 }, absolute.DirectoryScanProgress);
            // DeleteDirectory empties src but leaves the folder itself, so the check is for no
            // entries, not for absence.
            absolute.DeleteDirectory();
            Assert.Empty(Directory.GetFileSystemEntries(src));

            File.WriteAllText(Path.Combine(src, "only.txt"), "x");
            // With one file and no subfolders, the first progress value stays at 0 while the
            // second reaches 100.
            Assert.Equal(new[] { 0, 100 }, new DirectoryScan(src, true).DirectoryScanProgress);

            // A folder named like one of its ancestors, then a relative scan deleted from elsewhere.
            src = Tree();
            string inner = Directory.CreateDirectory(Path.Combine(src, "sub", "src", "x")).Parent.FullName;
            File.WriteAllText(Path.Combine(inner, "x", "c.txt"), "c");
            var scan = new DirectoryScan(inner, true);
            // Scanning src/sub/src lists x and x/c.txt relative to that inner folder, not to the
            // outer src.
            Assert.Equal(new[] { "x" + S }, scan.DirectoryList);
            Assert.Equal(new[] { "x" + S + "c.txt" }, scan.FileList);
            // Entries of a relative scan are deleted under src, not under the current directory,
            // so the whole tree, inner included, goes.
            new DirectoryScan(src, true).DeleteDirectory();
            Assert.Empty(Directory.GetFileSystemEntries(src));
        }
    }
}
