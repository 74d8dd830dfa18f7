/*
 * Runs the ASF950FileDelete program under Mono on files in a temporary folder, then checks the
 * exit code, what remains on disk and the log beside the exe. Arguments are a mode, a number and
 * then paths: mode 0 deletes files and mode 1 deletes whole folder trees. The cases check that
 * read-only files, a missing path and a file made immutable for a while do not stop the deletion.
 * They also check that too few arguments or an unknown mode leave everything in place.
 */
using System.IO;
using System.Threading;
using Xunit;

namespace ASF.Tests
{
    /// <summary>002 ASF950FileDelete, run under Mono as the README starts it.</summary>
    public class FileDeleteTests
    {
        static readonly string Exe = Repo.Exe("002_ASF950FileDelete", "ASF950FileDelete.exe");

        [Fact]
        public void Mode0DeletesFilesReadOnlyIncludedAndAMissingPathIsNoError()
        {
            var dir = Repo.TempDir();
            var a = Path.Combine(dir, "a.txt");
            var ro = Path.Combine(dir, "ro.txt");
            File.WriteAllText(a, "a");
            File.WriteAllText(ro, "ro");
            // A read-only file must still be deleted in mode 0.
            File.SetAttributes(ro, FileAttributes.ReadOnly);

            // The third path does not exist, and the run must still exit 0.
            var r = Proc.Mono(Exe, dir, null, "0", "3", a, ro, Path.Combine(dir, "missing.txt"));

            Assert.Equal(0, r.ExitCode);
            Assert.False(File.Exists(a));
            Assert.False(File.Exists(ro));
            var log = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Exe), "ASF950FileDelete.log"));
            // The log's end marker is expected to be followed by the first path given.
            Assert.Contains("---<< End >--- [ " + a, log);
        }

        [Fact]
        public void Mode1DeletesWholeDirectoryTrees()
        {
            var dir = Repo.TempDir();
            var tree = Path.Combine(dir, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "sub", "deeper"));
            File.WriteAllText(Path.Combine(tree, "sub", "deeper", "f.txt"), "f");
            // A read-only file two levels down checks that the tree removal reaches and clears
            // nested read-only files.
            File.SetAttributes(Path.Combine(tree, "sub", "deeper", "f.txt"), FileAttributes.ReadOnly);
            File.WriteAllText(Path.Combine(tree, "g.txt"), "g");

            var r = Proc.Mono(Exe, dir, null, "1", "3", tree);

            Assert.Equal(0, r.ExitCode);
            Assert.False(Directory.Exists(tree));
        }

        /// <summary>A file made immutable (chattr +i: not even root may change or delete it) stands for a
        /// locked one; it is released once the first pass has met it.</summary>
        [Fact]
        public void Mode1RetriesATreeWithALockedFileUntilItIsReleased()
        {
            var dir = Repo.TempDir();
            var tree = Path.Combine(dir, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "sub"));
            var first = Path.Combine(tree, "a.txt");
            var locked = Path.Combine(tree, "sub", "locked.txt");
            File.WriteAllText(first, "a");
            File.WriteAllText(locked, "l");
            // chattr +i blocks deletion until -i is set, so the program's first pass over the tree
            // cannot finish.
            Proc.Run("chattr", dir, null, 10000, "+i", locked);
            try
            {
                // Started without waiting, with 3000 as its number, so the file can be released
                // while the program is still retrying.
                using (var p = Proc.Start("mono", dir, null, Exe, "1", "3000", tree))
                {
                    // Polls for up to 30 s (300 × 100 ms) for a.txt to vanish, which shows the
                    // first pass has reached the tree; the extra 500 ms lets it meet the locked
                    // file before release.
                    for (var i = 0; i < 300 && File.Exists(first); i++) Thread.Sleep(100);
                    Thread.Sleep(500);
                    Proc.Run("chattr", dir, null, 10000, "-i", locked);

                    // Exiting within 60 s of the release shows that a later pass deleted the tree.
                    Assert.True(p.WaitForExit(60000));
                }
            }
            finally
            {
                // Clears the flag again even after a failed assertion, so the file does not stay
                // undeletable.
                Proc.Run("chattr", dir, null, 10000, "-i", locked);
            }
            Assert.False(Directory.Exists(tree));
        }

        [Theory]
        [InlineData("0", "3", null)]
        [InlineData("2", "3", "file")]
        public void TooFewArgumentsOrAnotherModeDeletesNothing(string mode, string count, string withFile)
        {
            var dir = Repo.TempDir();
            var f = Path.Combine(dir, "keep.txt");
            File.WriteAllText(f, "keep");

            // The first case passes only the mode and one path; the second passes mode 2 with a
            // full argument list. Both must exit 0 and keep the file.
            var r = withFile == null ? Proc.Mono(Exe, dir, null, mode, f) : Proc.Mono(Exe, dir, null, mode, count, f);

            Assert.Equal(0, r.ExitCode);
            Assert.True(File.Exists(f));
        }
    }
}
