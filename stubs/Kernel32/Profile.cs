// Stand-in for kernel32.dll's GetPrivateProfileString (Windows' INI reader), which Mono does not
// have. Reads the INI file itself: a Windows path (backslashes, "..") is turned into this machine's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Kernel32
{
    public static class Profile
    {
        /// <summary>The value of a key, or lpDefault ("" when null); returns the length copied.</summary>
        public static int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, int nSize, string lpFileName)
        {
            string text = Lookup(lpAppName, lpKeyName, lpDefault, lpFileName);
            if (text.Length > nSize - 1) text = text.Substring(0, Math.Max(0, nSize - 1));
            lpReturnedString.Clear().Append(text);
            return text.Length;
        }

        /// <summary>As above; a null key gives the section's key names, each ended by '\0', then a '\0'.</summary>
        public static int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
            char[] lpReturnedString, int nSize, string lpFileName)
        {
            string text = Lookup(lpAppName, lpKeyName, lpDefault, lpFileName);
            // When a null key's list of names is cut short, this stub returns nSize - 1 and adds
            // one '\0', unlike Windows, which returns nSize - 2 and ends with two.
            int n = Math.Min(text.Length, Math.Max(0, nSize - 1));
            text.CopyTo(0, lpReturnedString, 0, n);
            if (n < lpReturnedString.Length) lpReturnedString[n] = '\0';
            return n;
        }

        /// <summary>
        /// A null section matches only key lines before the first section header in this stub,
        /// unlike Windows, which then returns the file's section names.
        /// </summary>
        static string Lookup(string section, string key, string def, string fileName)
        {
            var keys = new List<string>();
            string current = null;
            foreach (string raw in ReadLines(fileName))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.StartsWith(";") || !string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                    continue;
                string name = line.Substring(0, eq).Trim();
                if (key == null)
                    keys.Add(name);
                else if (string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
                    return Unquote(line.Substring(eq + 1).Trim());
            }
            if (key == null)
                return keys.Count == 0 ? "" : string.Join("\0", keys) + "\0";
            return def ?? "";
        }

        static IEnumerable<string> ReadLines(string fileName)
        {
            string path = Path.GetFullPath(fileName.Replace('\\', Path.DirectorySeparatorChar));
            return File.Exists(path) ? File.ReadAllLines(path, Encoding.Default) : Enumerable.Empty<string>();
        }

        static string Unquote(string v) =>
            v.Length >= 2 && (v[0] == '"' && v[v.Length - 1] == '"' || v[0] == '\'' && v[v.Length - 1] == '\'')
                ? v.Substring(1, v.Length - 2) : v;
    }
}
