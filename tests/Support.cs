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
