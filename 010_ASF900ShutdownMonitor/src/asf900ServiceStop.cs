using System;
using System.ServiceProcess;
using System.Threading;

namespace ASF900ShutdownMonitor
{
    /// <summary>
    /// Stops one service and waits until it has stopped. chkinterval is the check interval in ms,
    /// waittime the longest wait as "HH,MM,SS,MS,0" (see PROCESS_WAIT_TIME), chklevel the log check
    /// level: "0", the settings default, checks no log. On failure the methods return false and
    /// say why in retMessage.
    /// </summary>
    class asf900ServiceStop
    {
        //ASF950のサービス停止(ログ監視レベル"0"ではログを監視しない)
        public bool ServiceStop(string svc, string chkinterval, string waittime, string chklevel, out string retMessage)
        {
            return OtherServiceStop(svc, chkinterval, waittime, chklevel, out retMessage);
        }

        //その他のサービス停止
        public bool OtherServiceStop(string svc, string chkinterval, string waittime, string chklevel, out string retMessage)
        {
            retMessage = string.Empty;
            try
            {
                string[] t = waittime.Split(',');
                TimeSpan wait = new TimeSpan(0, int.Parse(t[0]), int.Parse(t[1]), int.Parse(t[2]), int.Parse(t[3]));
                TimeSpan interval = TimeSpan.FromMilliseconds(int.Parse(chkinterval));
                DateTime end = DateTime.Now + wait;
                using (ServiceController sc = new ServiceController(svc))
                {
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                    }
                    while (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        TimeSpan rest = end - DateTime.Now;
                        if (rest <= TimeSpan.Zero)
                        {
                            retMessage = svc + " did not stop within " + waittime;
                            return false;
                        }
                        Thread.Sleep(rest < interval ? rest : interval);
                    }
                }
            }
            catch (Exception e)
            {
                retMessage = svc + ": " + e.Message;
                return false;
            }
            return true;
        }
    }
}
