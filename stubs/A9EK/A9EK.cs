// Stand-in for the maker's key-store library A9EK (not in the repository, not served), with only
// the members its callers use: 001 ASF950BackupTable and 009 ASF950RestoreTable (init, selpq,
// mkpq), 012 ASF900Startup (init, mkpq, regpq, mkck, regck) and 013 ASFCheckFv (static AE9K.mkpq).
// 0 means OK. Passwords are kept in plain text in the registry key that 003 and 013 read
// (HKLM\SOFTWARE\WOW6432Node\Lorvolin\ASF950: pq1 = BRK "b", pq3 = OMM "o"; this stand-in uses
// pq0 for the postgres password "p" and pq2 for MM "m"). The stored value does not depend on the
// version number. Licence keys (mkck, regck) are never made or registered: both always refuse.
using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace A9EKM_SME_XT01
{
    public class A9EK
    {
        const string StoreKey = @"SOFTWARE\WOW6432Node\Lorvolin\ASF950";

        public void init()
        {
        }

        /// <summary>Reads the password stored for a selector into value; nonzero when none is stored.</summary>
        public int selpq(string sel, int ver, ref string value)
        {
            string name = ValueName(sel);
            if (name == null)
                return 1;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StoreKey))
            {
                string stored = key == null ? null : key.GetValue(name) as string;
                if (stored == null)
                    return 1;
                value = stored;
                return 0;
            }
        }

        /// <summary>Stores a password for a selector.</summary>
        public int regpq(string value, string sel, int ver)
        {
            string name = ValueName(sel);
            if (name == null || value == null)
                return 1;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(StoreKey))
                    key.SetValue(name, value);
                return 0;
            }
            catch (Exception)
            {
                return 2;
            }
        }

        /// <summary>Derives the password for a selector from an input code into outValue.</summary>
        public int mkpq(string input, string sel, int ver, ref string outValue, ref string message)
        {
            outValue = A9EKM_SME_XT02.AE9K.Derive(input, sel);
            message = String.Empty;
            return 0;
        }

        /// <summary>Licence key creation: this stand-in makes no key.</summary>
        public int mkck(int ver, ref string key)
        {
            return 1;
        }

        /// <summary>Licence key registration: always refused.</summary>
        public int regck(string key, string sel, int ver)
        {
            return 1;
        }

        static string ValueName(string sel)
        {
            int i = sel == null || sel.Length != 1 ? -1 : "pbmo".IndexOf(sel);
            return i < 0 ? null : "pq" + i;
        }
    }
}

namespace A9EKM_SME_XT02
{
    public static class AE9K
    {
        /// <summary>Derives the password for a selector given by its character code (0x62 = "b").</summary>
        public static int mkpq(string input, int selCode, int ver, out string password, out string message)
        {
            password = Derive(input, ((char)selCode).ToString());
            message = String.Empty;
            return 0;
        }

        /// <summary>This stand-in's own rule: the first 16 hex digits of SHA-256 over "selector:input".</summary>
        internal static string Derive(string input, string sel)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(sel + ":" + input));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
