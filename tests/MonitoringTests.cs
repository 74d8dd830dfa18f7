using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace ASF.Tests
{
    /// <summary>004 ASF950Monitoring under Mono as the README starts it, against the real Redis (DB 4).</summary>
    [Collection("servers")]
    public class MonitoringTests
    {
        static readonly string Exe = Repo.Exe("004_ASF950Monitoring", "ASF950Monitoring.exe");

        /// <summary>A fresh working folder; without MONO_IOMAP the program's Windows path is one file name in it.</summary>
        static string OutputFile(out string cwd)
        {
            cwd = Repo.TempDir();
            return Path.Combine(cwd, @"C:\ASF900\htdocs\ASF900\BestShotLimited.txt");
        }

        /// <summary>Key times are whole UTC minutes: start well inside one so the window does not move during a run.</summary>
        static void AwayFromMinuteEnd()
        {
            if (DateTime.UtcNow.Second >= 50) Thread.Sleep((61 - DateTime.UtcNow.Second) * 1000);
        }

        static string Minute(int back) => DateTime.UtcNow.AddMinutes(-back).ToString("yyyy-MM-dd HH:mm");

        static void Seed(Dictionary<int, string> counts)
        {
            foreach (var c in counts) RedisCli.Run(4, "SET", Minute(c.Key) + "_L", c.Value);
        }

        static void Unseed(Dictionary<int, string> counts)
        {
            foreach (var c in counts) RedisCli.Run(4, "DEL", Minute(c.Key) + "_L");
        }

        [Fact]
        public void AppendsTheNonzeroCountsOfTheWholeMinutesBeforeNowInTimeOrder()
        {
            AwayFromMinuteEnd();
            var file = OutputFile(out var cwd);
            File.WriteAllText(file, "old\n");
            // minute 2 is missing; 0 (the current minute) and 6 lie outside the default window of 5.
            var counts = new Dictionary<int, string> { [0] = "99", [1] = "3", [3] = "7", [4] = "0", [6] = "5" };
            Seed(counts);
            try
            {
                Assert.Equal(0, Proc.Mono(Exe, cwd, null).ExitCode);
                Assert.Equal("old\n" + Minute(3) + ",7\n" + Minute(1) + ",3\n", File.ReadAllText(file));

                File.WriteAllText(file, "");
                Assert.Equal(0, Proc.Mono(Exe, cwd, null, "2").ExitCode);
                Assert.Equal(Minute(1) + ",3\n", File.ReadAllText(file));
            }
            finally { Unseed(counts); }
        }

        [Fact]
        public void AFileOfOneMebibyteIsShiftedIntoTheHistoryBeforeTheAppend()
        {
            AwayFromMinuteEnd();
            var file = OutputFile(out var cwd);
            File.WriteAllText(file, new string('x', 1024 * 1024));
            File.WriteAllText(file + ".1", "old1");
            File.WriteAllText(file + ".9", "old9");
            var counts = new Dictionary<int, string> { [1] = "4" };
            Seed(counts);
            try
            {
                Assert.Equal(0, Proc.Mono(Exe, cwd, null).ExitCode);

                Assert.Equal(Minute(1) + ",4\n", File.ReadAllText(file));
                Assert.Equal(1024 * 1024, new FileInfo(file + ".1").Length);
                Assert.Equal("old1", File.ReadAllText(file + ".2"));
                Assert.False(File.Exists(file + ".9"));
                Assert.False(File.Exists(file + ".10"));
            }
            finally { Unseed(counts); }
        }
    
        [Fact]
        public void RedisOutOfReachIsCaughtAndTheRunEndsNormally()
        {
            var file = OutputFile(out var cwd);
            File.WriteAllText(file, "old\n");

            // A network namespace of its own: nothing answers on 127.0.0.1:6379 there.
            var r = Proc.Run("unshare", cwd, null, 120000, "-n", "mono", Exe);

            Assert.Equal(0, r.ExitCode);
            Assert.DoesNotContain("Unhandled", r.Out + r.Err);
            Assert.Equal("old\n", File.ReadAllText(file));
        }
    }
}
