/*
 * Starts a fixed executable with elevation through the shell unless a process with the given name
 * is already running. Main checks for that process up to ten times, ten milliseconds apart, and
 * returns as soon as one is found; only when every check misses does it fall through to the launch
 * step, which prints any failure to the console.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace ASF950ProgramManager
{
    class Program
    {
        /// <summary>
        /// Also serves as the loop counter and is decremented in place; with 10, the wait before
        /// launching is roughly 100 ms.
        /// </summary>
        static Int16 rcnt = 10; //ループ回数
        static String pName = "ASF950ShutdownMonitor"; //起動チェックするプロセス名（拡張子を除く）
        static String fname = @"C:\ASF900\tool\ASF950ShutdownMonitor\ASF950ShutdownMonitor.exe"; //起動するプロセスのフルパス

        static void Main(string[] args)
        {
            // An exception here ends the checking early, and the launch below still runs after the
            // message is printed.
            try
            {
                //ループ回数と同じ回数だけ処理をループさせる
                while (rcnt > 0)
                {
                    //起動対象プロセスが既に動いているかチェック
                    if (Process.GetProcessesByName(pName).Length > 0)
                    {
                        //すでに対象プロセスが動いているときは終了する
                        return;
                    }

                    //起動実行する前にループカウンタをデクリメント
                    rcnt -= 1;

                    //10msスリープする
                    Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                //エラーメッセージを出力する
                Console.WriteLine(e.Message);
            }


            try
            {
                System.Diagnostics.ProcessStartInfo pInfo = new ProcessStartInfo();

                //起動ファイルのパスを設定
                pInfo.FileName = fname;
                //管理者での起動を指示
                pInfo.Verb = "RunAs";
                //ウィンドウを表示しないで起動
                pInfo.CreateNoWindow = true;
                //シェルを使用するときはtrue、しないときはfalse
                pInfo.UseShellExecute = true;
                //最小化で起動
                pInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;

                //プロセスを起動する
                System.Diagnostics.Process.Start(pInfo);
            }
            catch (Exception e)
            {
                //エラーメッセージを出力する
                Console.WriteLine(e.Message);
            }

        }
    }
}
