using System;
using System.Diagnostics;
using System.IO;
using ASF900Startup.Utilities.CommonUnit;

namespace ASF900Startup.Utilities.SystemUnit
{
    /// <summary>
    /// Starts and stops the product's programs.
    /// </summary>
    internal class ProcessControl
    {
        private static ProcessControl instance = null;

        public static ProcessControl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProcessControl();
                }
                return (instance);
            }
        }

        /// <summary>
        /// Kills every process started from one of the product folders (ASF900_RENAME_FOLDER), so
        /// that no open handle keeps a folder from being renamed.
        /// </summary>
        public void AllProgramStop()
        {
            string[] folders = Properties.Settings.Default.ASF900_RENAME_FOLDER.Split(',');
            int self = Process.GetCurrentProcess().Id;
            foreach (Process proc in Process.GetProcesses())
            {
                try
                {
                    string exe = proc.MainModule.FileName;
                    foreach (string folder in folders)
                    {
                        if (proc.Id != self && exe.StartsWith(Path.GetFullPath(folder) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                        {
                            LogWrite.logWrite(LogNo.Info, "[AllProgramStop] kill " + exe);
                            proc.Kill();
                            proc.WaitForExit();
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // A process that ended or cannot be read is none of ours to stop.
                }
            }
        }

        //UACで実行する処理 (010's, the one copy)
        public bool ExtUacProcessStartWait(string fname)
        {
            return ASF900ShutdownMonitor.MainWindow.ExtUacProcessStartWait(fname);
        }
    }
}
