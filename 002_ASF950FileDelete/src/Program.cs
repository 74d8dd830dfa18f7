/*
 * Deletes files (mode "0") or whole directory trees (mode "1") named on the command line, retrying
 * a limited number of times. Main checks the arguments, collects the paths and logs start and end;
 * delete picks file_delete or directory_delete by mode. Each of those runs passes: it tries every
 * path, checks what still exists and sleeps intTime milliseconds before the next pass.
 * directory_delete removes each tree through the recursive directory_delete_loop.
 */
using System;
using System.IO;

namespace ASF950FileDelete
{
    class Program
    {
        /// <summary>
        /// Logger named after the Program type; all progress and errors go through it.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Pause in milliseconds between retry passes, passed to Thread.Sleep.
        /// </summary>
        private static Int16 intTime = 10;

        static void Main(string[] args)
        {
            string vMode = string.Empty;
            string vPassCnt = string.Empty;
            // Default retry count, kept when args[1] is not a valid Int16.
            Int16 passCnt = 10;
            string emsg = string.Empty;
            string trmsg = string.Empty;
            string rommsg = "ASF950FileDelete ";
            string a_msg = string.Empty;

            try
            {
                int arg_len = args.Length;
                // Needs a mode, a retry count and at least one path; with fewer arguments it exits
                // without logging anything.
                if (arg_len < 3)
                {
                    /*
                    *  Mode : 									
                    *  0 : File Delete,								
                    *  1 : Directory Delete and All Files Delete.	
                    */
                    return;
                }

                vMode = args[0];
                if (vMode != "0" && vMode != "1")
                {
                    return;
                }

                vPassCnt = args[1];
                // A non-numeric or out-of-range value such as "40000" throws and is swallowed, so
                // passCnt stays 10.
                try { passCnt = Convert.ToInt16(vPassCnt); } catch (Exception) { }

                // The paths are the arguments after the first two. For "0 3 a.txt b.txt", a_name
                // is {a.txt, b.txt} and a_msg ends up "[ a.txt b.txt ] ".
                string[] a_name = new string[arg_len - 2];

                a_msg = "[ ";
                int ix = 0;
                for (int iy = 2; iy < arg_len; iy++)
                {
                    a_name[ix] = args[iy];
                    a_msg += args[iy] + " ";
                    ix++;
                }

                a_msg += "] ";

                emsg = rommsg + "---<< Start >>--- " + a_msg;
                logger.Debug(emsg);

                try
                {
                    // trmsg gets the failure text when delete returns false.
                    if (delete(vMode, a_name, passCnt, ref trmsg) == true)
                    {
                        emsg = rommsg + "---<< End >--- " + a_msg;
                        logger.Debug(emsg);
                    }
                    else
                    {
                        emsg = rommsg + "---<< Error >--- " + a_msg + " " + trmsg;
                        logger.Error(emsg);
                    }
                }
                catch (Exception exrun)
                {
                    emsg = rommsg + a_msg + "---<< Exception Occured. >>--- : " + exrun.Message;
                    logger.Error(emsg);
                }




            }
            catch (Exception ex)
            {
                emsg = rommsg + a_msg + "---<< Exception Occured. >>--- : " + ex.Message;
                logger.Error(emsg);
            }

        }
        #region File delete Function

        /// <summary>
        /// Returns true when mode is neither "0" nor "1", though Main has already ruled that out.
        /// </summary>
        private static bool delete(string mode, string[] filePath, Int16 rcnt, ref string emsg)
        {
            bool bResult = true;

            //file delete
            if (mode == "0")
            {
                bResult = file_delete(filePath, rcnt, ref emsg);
            }
            else if (mode == "1")
            {
                //Directory Delete
                bResult = directory_delete(filePath, rcnt, ref emsg);
            }

            return bResult;
        }
        /// <summary>
        /// file delete
        /// </summary>
        private static bool file_delete(string[] filePath, Int16 rcnt, ref string emsg)
        {
            bool bResult = true;

            // Each pass tries every path, even ones already deleted. SetAttributes on a missing
            // file throws, and that error is only logged.
            while (true)
            {
                emsg = string.Empty;

                foreach (String fname in filePath)
                {
                    try
                    {
                        File.SetAttributes(fname, FileAttributes.Normal);
                        File.Delete(fname);
                        logger.Debug(" fname[" + fname + " deleted.] ");
                    }
                    catch (Exception fex)
                    {
                        emsg = " fname[" + fex.Message + "] ";
                        logger.Debug(emsg);
                    }
                }

                // Success depends only on whether the files still exist, not on the errors above:
                // a path that was missing from the start counts as done.
                Int16 iexfcnt = 0;
                foreach (String fname in filePath)
                {
                    if (File.Exists(fname) == true)
                    {
                        iexfcnt++;
                    }
                    else
                    {
                        Console.WriteLine("---------- file nothing -----------");
                    }
                }

                // Clearing emsg makes the result true, even if this pass logged errors.
                if (iexfcnt <= 0)
                {
                    emsg = string.Empty;
                    break;
                }

                // With rcnt 3 there are at most three passes. A count of 1, 0 or less gives one
                // pass, since the decremented value is already 0 or below.
                rcnt--;
                if (rcnt <= 0)
                {
                    emsg += "Retry Times Over.";
                    logger.Error(emsg);
                    break;
                }

                logger.Debug(" --- Retry --- ");

                System.Threading.Thread.Sleep(intTime);

            }

            // The result is false only when the retry limit was hit, because the success path
            // clears emsg.
            if (emsg != string.Empty) bResult = false;
            return bResult;
        }

        /// <summary>
        /// Directory delete
        /// </summary>
        private static bool directory_delete(string[] dirPath, Int16 rcnt, ref string emsg)
        {
            bool bResult = true;

            while (true)
            {
                emsg = string.Empty;

                // Errors here are not logged per path; directory_delete_loop throws on the first
                // file or directory it cannot remove.
                foreach (String fname in dirPath)
                {
                    try
                    {
                        directory_delete_loop(fname);
                    }
                    catch (Exception dex)
                    {
                        // A locked entry leaves its directory in place for the next pass; only the
                        // message of the last failure in this pass is kept.
                        emsg = " fname[" + dex.Message + "] ";
                    }

                }

                // Counts the directories still present; a path that never existed counts as
                // deleted.
                Int16 iexfcnt = 0;
                foreach (String fname in dirPath)
                {
                    if (Directory.Exists(fname) == true)
                    {
                        iexfcnt++;
                    }
                }

                if (iexfcnt <= 0)
                {
                    emsg = string.Empty;
                    break;
                }

                rcnt--;
                if (rcnt <= 0)
                {
                    // The message is the last delete error of this pass plus "Retry Times Over."
                    emsg += "Retry Times Over.";
                    break;
                }

                System.Threading.Thread.Sleep(intTime);


            }

            if (emsg != string.Empty) bResult = false;

            return bResult;
        }
        /// <summary>
        /// Directory delete loop
        /// </summary>
        private static void directory_delete_loop(string dname)
        {
            // A missing directory is treated as already deleted, so later passes skip trees
            // removed earlier.
            if (!Directory.Exists(dname))
                return;

            foreach (string fName in Directory.GetFiles(dname))
            {
                // Clears attributes such as read-only before deleting, since File.Delete cannot
                // remove read-only files.
                File.SetAttributes(fName, FileAttributes.Normal);
                File.Delete(fName);
            }
            foreach (string d in Directory.GetDirectories(dname))
            {
                // Goes depth first, so each subdirectory is empty before it is deleted.
                directory_delete_loop(d);
            }

            // Non-recursive delete succeeds only because the files and subdirectories were removed
            // above. If anything is left or locked, this throws, and directory_delete tries the
            // directory again in its next pass.
            Directory.Delete(dname, false);
        }
        #endregion
    }
}
