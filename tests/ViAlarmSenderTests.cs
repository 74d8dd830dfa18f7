/*
 * Tests run ViAlarmSender.exe under Mono against a separate VmsServer process, which records each
 * request it receives as a text file. The constructor starts that server on a free port, and
 * Dispose kills it. Each test writes two small image files, runs the sender on an alarm XML taken
 * from a file or from a Redis key, then reads the recorded requests back. Together the tests check
 * the credential retry, the inlined images and the cleanup of the alarm's source.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace ASF.Tests
{
    /// <summary>016 ViAlarmSender under Mono as the README starts it, posting to the VMS stand-in; alarms held in Redis use the real server.</summary>
    [Collection("servers")]
    public class ViAlarmSenderTests : IDisposable
    {
        static readonly string Exe = Repo.Exe("016_ViAlarmSender", "ViAlarmSender.exe");
        static readonly string Basic = "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user:pass"));

        readonly string cwd = Repo.TempDir();
        readonly string records;
        readonly string port;
        readonly System.Diagnostics.Process vms;

        public ViAlarmSenderTests()
        {
            // Binding to port 0 makes the OS pick a free port; the listener is stopped so
            // VmsServer can bind that same number.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
            free.Stop();
            records = Path.Combine(cwd, "vms");
            vms = Proc.Start("mono", cwd, null, Repo.Exe(Path.Combine("stubs", "VmsServer"), "VmsServer.exe"), port, records);
            // Blocks until the server prints its first line, so no test posts before the server
            // has started.
            vms.StandardOutput.ReadLine();
            File.WriteAllBytes(Path.Combine(cwd, "face.jpg"), new byte[] { 0xFF, 0xD8, 1, 2, 3 });
            File.WriteAllBytes(Path.Combine(cwd, "alarm.jpg"), new byte[] { 0xFF, 0xD8, 4, 5, 6, 7 });
        }

        public void Dispose()
        {
            vms.Kill();
            vms.Dispose();
        }

        /// <summary>
        /// Image URLs are parameters because the file test uses paths relative to cwd and the Redis
        /// test uses absolute ones.
        /// </summary>
        static string Alarm(string image1, string image2) =>
            "<Alarm><EventTime>2026-01-02 03:04:05</EventTime><CameraID>12</CameraID><AlertName>顔認証アラーム</AlertName>"
            + "<Image1Name>face.jpg</Image1Name><Image1URL>" + image1 + "</Image1URL>"
            + "<Image2Name>alarm.jpg</Image2Name><Image2URL>" + image2 + "</Image2URL><Category>1</Category></Alarm>";

        /// <summary>
        /// Sorting the file names keeps requests in arrival order; if the server never created the
        /// folder, the result is an empty array.
        /// </summary>
        string[] Requests() => Directory.Exists(records)
            ? Directory.GetFiles(records, "*.txt").OrderBy(f => f).Select(File.ReadAllText).ToArray()
            : new string[0];

        /// <summary>The one request that carried credentials, after the stand-in's 401 challenge.</summary>
        string PostedWithCredentials()
        {
            var requests = Requests();
            // Exactly two requests are expected: the first without credentials, then a retry
            // carrying the Basic header.
            Assert.Equal(2, requests.Length);
            Assert.DoesNotContain("Authorization: Basic", requests[0]);
            // The record format is the request line, the header, then a blank line before the
            // body.
            Assert.StartsWith("POST /ViEnhancedAlarm\n" + Basic + "\n\n", requests[1]);
            return requests[1];
        }

        void AssertImagesEmbedded(string body)
        {
            Assert.Contains("<Image1Data>" + Convert.ToBase64String(File.ReadAllBytes(Path.Combine(cwd, "face.jpg"))) + "</Image1Data>", body);
            Assert.Contains("<Image2Data>" + Convert.ToBase64String(File.ReadAllBytes(Path.Combine(cwd, "alarm.jpg"))) + "</Image2Data>", body);
            // No "URL>" left means both ImageURL elements were replaced rather than kept beside
            // the data.
            Assert.DoesNotContain("URL>", body);
            Assert.Contains("<AlertName>顔認証アラーム</AlertName>", body);
        }

        [Fact]
        public void AnAlarmFileIsPostedWithItsImagesInlineAndDeleted()
        {
            File.WriteAllText(Path.Combine(cwd, "alarm.xml"), Alarm("face.jpg", "alarm.jpg"));

            var r = Proc.Mono(Exe, cwd, null, "127.0.0.1", port, "0", "user", "pass", "1", "alarm.xml");

            Assert.Equal("", r.Out);
            AssertImagesEmbedded(PostedWithCredentials());
            Assert.False(File.Exists(Path.Combine(cwd, "alarm.xml")));
        }

        [Fact]
        public void AnAlarmHeldInRedisUnderAKeyIsPostedAndTheKeyRemoved()
        {
            var key = "vialarm-test-" + Guid.NewGuid().ToString("N");
            // A GUID-based key keeps runs from colliding in the shared Redis database.
            RedisCli.Run(4, "SET", key, Alarm(Path.Combine(cwd, "face.jpg"), Path.Combine(cwd, "alarm.jpg")));

            var r = Proc.Mono(Exe, cwd, null, "127.0.0.1", port, "0", "user", "pass", "1", key);

            Assert.Equal("", r.Out);
            AssertImagesEmbedded(PostedWithCredentials());
            // EXISTS printing "0" shows the sender deleted the key after posting.
            Assert.Equal("0", RedisCli.Run(4, "EXISTS", key));
        }

        [Theory]
        [InlineData("notaport", "1", false)]
        [InlineData(null, null, true)]
        public void APortThatIsNoNumberOrTooFewArgumentsSendNothing(string badPort, string keyno, bool xmlKept)
        {
            File.WriteAllText(Path.Combine(cwd, "alarm.xml"), Alarm("face.jpg", "alarm.jpg"));
            // With nulls the keyno is dropped, leaving six arguments; with "notaport" all seven
            // stay, and the XML file is still removed even though nothing is sent.
            var args = new[] { "127.0.0.1", badPort ?? port, "0", "user", "pass", keyno, "alarm.xml" }.Where(a => a != null).ToArray();

            Assert.Equal(0, Proc.Mono(Exe, cwd, null, args).ExitCode);

            Assert.Empty(Requests());
            Assert.Equal(xmlKept, File.Exists(Path.Combine(cwd, "alarm.xml")));
        }
    }
}
