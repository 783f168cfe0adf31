/*
 * Seeds a throwaway working directory with empty files, runs the cleaner's entry point there, and
 * compares the sorted relative paths that remain. Run switches the process's current directory and
 * deletes the temp folder afterward, so scenarios run one after another.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace CF_Backup_Cleaner.Tests
{
    // On Linux "\temp\Restore" and "\CF_Backup_Cleaner.lnk" are entries of the working directory.
    public class ProgramTests
    {
        const string Restore = @"\temp\Restore";

        // Fills a fresh working directory, runs the program's entry point there and lists what is left.
        static string[] Run(params string[] files)
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            // Must precede the writes so the relative paths in files land inside dir.
            Directory.SetCurrentDirectory(dir);
            foreach (string f in files)
            {
                // Parent folders are created first because WriteAllText fails when they are
                // missing.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f)));
                File.WriteAllText(f, "");
            }
            Assembly.Load("CF_Backup_Cleaner").EntryPoint.Invoke(null, new object[] { new string[0] });
            string[] left = Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories)
                .Select(p => Path.GetRelativePath(dir, p)).OrderBy(p => p).ToArray();
            Directory.Delete(dir, true);
            return left;
        }

        [Fact]
        public void RestoreFolderCleanup()
        {
            // With only .tmp files present, the Restore folder itself is removed too.
            Assert.Empty(Run(Restore + "/a.tmp", Restore + "/b.tmp"));
            Assert.Equal(new[] { Restore, Restore + "/keep.txt" }, Run(Restore + "/a.tmp", Restore + "/keep.txt"));
            Assert.Equal(new[] { Restore, Restore + "/keep.txt" }, Run(Restore + "/keep.txt"));
            Assert.Equal(new[] { Restore, Restore + "/sub", Restore + "/sub/keep.txt" }, Run(Restore + "/a.tmp", Restore + "/sub/keep.txt"));
        }

        [Fact]
        public void StartupShortcutRemoval()
        {
            Assert.Equal(new[] { "other.lnk" }, Run(@"\CF_Backup_Cleaner.lnk", "other.lnk"));
            // An empty directory stays empty when no shortcut exists.
            Assert.Empty(Run());
        }
    }
}
