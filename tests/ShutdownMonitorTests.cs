using System;
using System.IO;
using ASF900ShutdownMonitor;
using ASF900Startup;
using Xunit;

namespace ASF.Tests
{
    /// <summary>
    /// 010 ASF950ShutdownMonitor's classes that run without WPF: the service stop it runs before a
    /// shutdown (through the service-manager stand-in) and its messages through 012's LangManager.
    /// They use the process's ASF_SERVICES_DIR and working folder, so they run one at a time with
    /// the other tests that use machine-wide state.
    /// </summary>
    [Collection("servers")]
    public class ShutdownMonitorTests
    {
        /// <summary>The stand-in's record folder: one for the whole run, as other tests use it too.</summary>
        static readonly string Services = Environment.GetEnvironmentVariable("ASF_SERVICES_DIR") ?? SetServices();

        static string SetServices()
        {
            var dir = Repo.TempDir();
            Environment.SetEnvironmentVariable("ASF_SERVICES_DIR", dir);
            return dir;
        }

        /// <summary>A service name of its own, since the record folder is shared.</summary>
        static string Unique(string svc) => svc + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        [Theory]
        [InlineData("ASF950_MSM", "Status=Running\n", true, "")]
        [InlineData("ASF950_Unknown", null, false, "{0}: Service {0} was not found")]
        public void ServiceStopStopsARunningServiceAndFailsForAnUnknownOne(string svc, string record, bool stopped, string message)
        {
            svc = Unique(svc);
            if (record != null) File.WriteAllText(Path.Combine(Services, svc), record);

            string retMessage;
            Assert.Equal(stopped, new asf900ServiceStop().ServiceStop(svc, "100", "0,0,5,0,0", "0", out retMessage));

            Assert.StartsWith(string.Format(message, svc), retMessage);
            if (record != null) Assert.Equal("Status=Stopped\n", File.ReadAllText(Path.Combine(Services, svc)));
        }

        [Fact]
        public void ServiceStopGivesUpWhenTheServiceDoesNotStopWithinTheWaitTime()
        {
            var svc = Unique("ASF950_PPS");
            using (var service = Proc.Start("sh", Services, null, "-c", "trap '' TERM; sleep 30"))
            {
                File.WriteAllText(Path.Combine(Services, svc), "Status=Running\nPid=" + service.Id + "\n");

                string retMessage;
                var started = DateTime.UtcNow;
                Assert.False(new asf900ServiceStop().ServiceStop(svc, "100", "0,0,1,0,0", "0", out retMessage));

                Assert.Equal(svc + " did not stop within 0,0,1,0,0", retMessage);
                Assert.InRange((DateTime.UtcNow - started).TotalSeconds, 1, 5);
                service.Kill();
            }
        }

        static T InFolder<T>(string dir, Func<T> run)
        {
            var cwd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try { return run(); }
            finally { Directory.SetCurrentDirectory(cwd); }
        }

        [Theory]
        [InlineData(LangManager.LANG_ENG, "Shutdown")]
        [InlineData(LangManager.LANG_JPN, "シャットダウン")]
        public void LangManagerReadsTheShippedLanguageFiles(int lang, string shutdownButton)
        {
            var lm = InFolder(Path.GetDirectoryName(Repo.Exe("010_ASF900ShutdownMonitor", "ASF950ShutdownMonitor.exe")), () => new LangManager());

            Assert.True(lm.InitLangFileSelect(lang));
            Assert.Equal(shutdownButton, lm.GetMessage(10010002));
        }

        [Fact]
        public void LangManagerReportsAMissingLanguageFileAsNotFound()
        {
            var lm = InFolder(Repo.TempDir(), () => new LangManager());

            Assert.False(lm.InitLangFileSelect(LangManager.LANG_ENG));
            Assert.Equal(LangManager.LANG_ERR_NOTFOUND, LangManager.LangErrorCode);
        }
    }
}
