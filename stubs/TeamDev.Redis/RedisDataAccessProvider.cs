// Stand-in for the TeamDev.Redis client library (not served on NuGet), with only the members that
// 004 ASF950Monitoring, 013 ASFCheckFv and 016 ViAlarmSender call. The Redis protocol itself is
// handed on to the CSRedisCore package; each command is sent and its reply read at once, so the
// id that SendCommand returns is already complete when WaitComplete is given it.
using System;
using System.Net;
using System.Text;
using CSRedis;

namespace TeamDev.Redis
{
    /// <summary>The Redis commands the callers send.</summary>
    public enum RedisCommand
    {
        SELECT, MULTI, LPUSH, LTRIM, HSET, EXPIRE, EXEC, DEL, INFO, FLUSHALL, GET
    }

    /// <summary>Where to connect.</summary>
    public class RedisConfiguration
    {
        public string Host = "127.0.0.1";
        public int Port = 6379;
        /// <summary>Accepted and unused: every reply is read as soon as its command is sent.</summary>
        public bool LogUnbalancedCommands;
    }

    public class RedisDataAccessProvider : IDisposable
    {
        private RedisClient client;
        private int lastId;
        private object lastReply;

        public RedisConfiguration Configuration { get; } = new RedisConfiguration();

        /// <summary>String values: <c>Strings[key].Get()</c> gives the value, or null for a missing key.</summary>
        public RedisStrings Strings { get { return new RedisStrings(this); } }

        public void Connect()
        {
            Close();
            client = new RedisClient(new IPEndPoint(Dns.GetHostAddresses(Configuration.Host)[0], Configuration.Port));
            if (!client.Connect(10000))
                throw new InvalidOperationException("Cannot connect to Redis at " + Configuration.Host + ":" + Configuration.Port);
        }

        /// <summary>Sends one command, reads its reply and returns the command's id.</summary>
        public int SendCommand(RedisCommand command, params string[] args)
        {
            if (client == null)
                throw new InvalidOperationException("Not connected");
            lastReply = client.Call(command.ToString(), args);
            return ++lastId;
        }

        /// <summary>Waits for the reply of a command; replies are read in SendCommand, so nothing is left to wait for.</summary>
        public void WaitComplete(int id)
        {
        }

        /// <summary>The reply of the last command as text (a bulk string such as INFO's, or a status).</summary>
        public string ReadString()
        {
            byte[] bulk = lastReply as byte[];
            return bulk != null ? Encoding.UTF8.GetString(bulk) : lastReply as string;
        }

        public void Close()
        {
            if (client != null)
            {
                try { client.Dispose(); } catch (Exception) { }
                client = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public class RedisStrings
        {
            private readonly RedisDataAccessProvider owner;

            internal RedisStrings(RedisDataAccessProvider owner) { this.owner = owner; }

            public RedisString this[string key] { get { return new RedisString(owner, key); } }
        }

        public class RedisString
        {
            private readonly RedisDataAccessProvider owner;
            private readonly string key;

            internal RedisString(RedisDataAccessProvider owner, string key) { this.owner = owner; this.key = key; }

            public string Get()
            {
                owner.SendCommand(RedisCommand.GET, key);
                return owner.ReadString();
            }
        }
    }
}
