using System;
using System.Diagnostics;

namespace ASF900UtilityTool.Utility
{
    /// <summary>
    /// PPS の有効/無効 (singleton). PPS is "not wanted" while its service is set to demand start
    /// (as 006 reads it with sc.exe qc); enabling it sets the service to start automatically.
    /// </summary>
    public class ServiceControl
    {
        private static ServiceControl instance = null;

        public static ServiceControl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServiceControl();
                }

                return (instance);
            }
        }

        //==================================================
        //処理概要: PPS有効チェック
        //戻り値  : true: 有効 false: 無効(手動起動)
        //==================================================
        public bool PpsEnableCheck()
        {
            string msg = scExecute(" qc " + Properties.Settings.Default.PPS_TASK);
            return msg.IndexOf("DEMAND_START") < 0;
        }

        //==================================================
        //処理概要: PPS有効設定(自動起動にする)
        //==================================================
        public void PpsEnableSet()
        {
            scExecute(" config " + Properties.Settings.Default.PPS_TASK + " start= auto");
        }

        private string scExecute(string para)
        {
            string msg = "";
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("sc.exe", para);
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.CreateNoWindow = true;
                Process p = Process.Start(info);
                msg = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("ServiceControl: " + e.Message);
            }
            return msg;
        }
    }
}
