using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ASF.Tests
{
    /// <summary>Where the built programs and stand-ins are, found from the test assembly.</summary>
    static class Repo
    {
        public static readonly string Root = FindRoot();
        public static readonly string Configuration =
            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Name;

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "ASF.slnx"))) dir = dir.Parent;
            if (dir == null) throw new InvalidOperationException("ASF.slnx not found above the test assembly");
            return dir.FullName;
        }

        /// <summary>The built program of a part, e.g. Exe("002_ASF950FileDelete", "ASF950FileDelete.exe").</summary>
        public static string Exe(string part, string exe) => Path.Combine(Root, part, "bin", Configuration, exe);

        public static string Stubs(params string[] parts) => Path.Combine(new[] { Root, "stubs" }.Concat(parts).ToArray());

        public static string TempDir()
        {
            var d = Path.Combine(Path.GetTempPath(), "asf-test-" + Guid.NewGuid().ToString("N").Substring(0, 12));
            Directory.CreateDirectory(d);
            return d;
        }
    }

    /// <summary>Tests that use the shared PostgreSQL or Redis server run one at a time, after the others.</summary>
    [Xunit.CollectionDefinition("servers", DisableParallelization = true)]
    public class ServersCollection { }

    /// <summary>The real PostgreSQL on 127.0.0.1:5432, reached with psql as postgres.</summary>
    static class Pg
    {
        public static readonly string Password = Environment.GetEnvironmentVariable("ASF_PG_PASSWORD") ?? "postgres";

        public static Dictionary<string, string> Env() => new Dictionary<string, string>
        {
            ["PGHOST"] = "127.0.0.1", ["PGPORT"] = "5432", ["PGUSER"] = "postgres", ["PGPASSWORD"] = Password,
        };

        /// <summary>Runs SQL in a database and returns psql's unaligned, tuples-only output.</summary>
        public static string Sql(string db, string sql)
        {
            var r = Proc.Run("psql", Path.GetTempPath(), Env(), 60000, "-X", "-q", "-A", "-t", "-v", "ON_ERROR_STOP=1", "-d", db, "-c", sql);
            if (r.ExitCode != 0) throw new InvalidOperationException("psql: " + r);
            return r.Out.Trim();
        }

        /// <summary>Drops and creates a database, optionally owned by a role.</summary>
        public static void Recreate(string db, string owner = null)
        {
            Sql("postgres", $"DROP DATABASE IF EXISTS \"{db}\" WITH (FORCE)");
            Sql("postgres", $"CREATE DATABASE \"{db}\"" + (owner == null ? "" : $" OWNER \"{owner}\""));
        }
    }

    /// <summary>Mono's file-based registry in a folder of the test's own (the programs get it as MONO_REGISTRY_PATH).</summary>
    static class MonoRegistry
    {
        /// <summary>Writes a key under HKEY_LOCAL_MACHINE holding one string value, e.g. WriteKey(dir, @"SOFTWARE\X", "name", "v").</summary>
        public static void WriteKey(string registryDir, string key, string name, string value)
        {
            var dir = Path.Combine(new[] { registryDir, "LocalMachine" }.Concat(key.ToLowerInvariant().Split('\\')).ToArray());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), "<values>\n<value name=\"" + System.Security.SecurityElement.Escape(name)
                + "\" type=\"string\">" + System.Security.SecurityElement.Escape(value) + "</value>\n</values>\n");
        }
    }

    /// <summary>The real Redis on 127.0.0.1:6379, reached with redis-cli.</summary>
    static class RedisCli
    {
        /// <summary>Runs one command in a database and returns redis-cli's output.</summary>
        public static string Run(int db, params string[] args)
        {
            var r = Proc.Run("redis-cli", Path.GetTempPath(), null, 30000,
                new[] { "-h", "127.0.0.1", "-p", "6379", "-n", db.ToString() }.Concat(args).ToArray());
            if (r.ExitCode != 0) throw new InvalidOperationException("redis-cli: " + r);
            return r.Out.Trim();
        }
    }

    class ProcResult
    {
        public int ExitCode;
        public string Out, Err;
        public override string ToString() => $"exit {ExitCode}\n{Out}\n{Err}";
    }

    static class Proc
    {
        /// <summary>Runs a program to its end, the way the README starts it.</summary>
        public static ProcResult Run(string file, string cwd, IDictionary<string, string> env, int timeoutMs, params string[] args)
        {
            using (var p = Start(file, cwd, env, args))
            {
                var stdout = p.StandardOutput.ReadToEndAsync();
                var stderr = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(timeoutMs))
                {
                    try { p.Kill(); } catch (InvalidOperationException) { }
                    throw new TimeoutException($"{file} {string.Join(" ", args)} did not end in {timeoutMs} ms");
                }
                p.WaitForExit();
                return new ProcResult { ExitCode = p.ExitCode, Out = stdout.Result, Err = stderr.Result };
            }
        }

        /// <summary>Runs a .NET program under Mono: <c>mono exe args</c>.</summary>
        public static ProcResult Mono(string exe, string cwd, IDictionary<string, string> env, params string[] args)
            => Run("mono", cwd, env, 120000, new[] { exe }.Concat(args).ToArray());

        public static Process Start(string file, string cwd, IDictionary<string, string> env, params string[] args)
        {
            var psi = new ProcessStartInfo(file, string.Join(" ", args.Select(Quote)))
            {
                WorkingDirectory = cwd,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (env != null)
                foreach (var kv in env)
                    psi.EnvironmentVariables[kv.Key] = kv.Value;
            return Process.Start(psi);
        }

        static string Quote(string a) =>
            a.Length > 0 && a.IndexOfAny(new[] { ' ', '"', '\t', '\'', '\\' }) < 0 ? a : "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }
}
