/*
 * Wraps file and directory operations from System.IO, and the WinForms folder and file dialogs,
 * behind one shared instance. Most methods turn a failure into a false or empty return after
 * writing the exception message to the console, so callers learn only success or failure.
 * DirectoryCopy, FileDelete, the path helpers and the delete inside FileWrite let exceptions
 * through instead. DirectoryRename uses DirectoryExist and DirectoryDelete, FileWrite uses
 * FileDelete, FileCopy with dirMake uses dirNameGet, DirectoryCheck and DirectoryMake, and
 * fileCopy names its target with fileNameConvert. The dialogs and the current-directory methods
 * share the process current directory.
 */
namespace ASF900Startup.Utilities.FileUnit
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;


    internal class FileUtility
    {
        private static FileUtility instance = null;
        public static FileUtility Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FileUtility();
                }

                return (instance);
            }
        }
        /// <summary>
        /// This gives the same answer as DirectoryExist, one through DirectoryInfo.Exists and the
        /// other through Directory.Exists; both return false for a file path or an inaccessible
        /// path.
        /// </summary>
        public bool DirectoryCheck(string dirPath)
        {
            bool ret = false;
            DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
            if (dirInfo.Exists == true)
            {
                ret = true;
            }
            return (ret);
        }
        public bool DirectoryExist(string dirpath)
        {
            bool ret = false;

            if (System.IO.Directory.Exists(dirpath) == true)
            {
                ret = true;
            }

            return (ret);
        }
        /// <summary>
        /// Recursively copies a tree, overwriting files of the same name at the destination. The
        /// destination directory takes the source's attributes only when this call creates it; an
        /// existing one keeps its own. Nothing is caught, so a missing source or a locked file
        /// throws to the caller partway through, and whatever was already copied stays.
        /// </summary>
        public void DirectoryCopy(string sourcePath, string destinationPath)
        {
            DirectoryInfo sourceDirectory = new DirectoryInfo(sourcePath);
            DirectoryInfo destinationDirectory = new DirectoryInfo(destinationPath);

            if (!destinationDirectory.Exists)
            {
                destinationDirectory.Create();
                destinationDirectory.Attributes = sourceDirectory.Attributes;
            }
            foreach (FileInfo fileInfo in sourceDirectory.GetFiles())
            {
                fileInfo.CopyTo(destinationDirectory.FullName + @"\" + fileInfo.Name, true);
            }
            foreach (DirectoryInfo subDirectories in sourceDirectory.GetDirectories())
            {
                DirectoryCopy(subDirectories.FullName, destinationDirectory.FullName + @"\" + subDirectories.Name);
            }
        }
        /// <summary>
        /// Returns false and changes nothing when srcname is missing. An existing dstname is
        /// removed first because Directory.Move fails when the target exists. If that removal
        /// fails, DirectoryDelete only reports false, Move then throws, and the catch returns
        /// false.
        /// </summary>
        public bool DirectoryRename(string srcname, string dstname)
        {
            bool ret = false;
            try
            {
                if (DirectoryExist(srcname) == true)
                {
                    if (DirectoryExist(dstname) == true)
                    {
                        DirectoryDelete(dstname);
                    }
                    System.IO.Directory.Move(srcname, dstname);
                    ret = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return (ret);
        }
        public bool DirectoryDelete(string deletePath)
        {
            // The result starts as true, so a path that does not exist counts as success; only a
            // failed recursive delete gives false.
            bool ret = true;

            DirectoryInfo dirInfo = new DirectoryInfo(deletePath);

            if (dirInfo.Exists == true)
            {
                try
                {
                    dirInfo.Delete(true);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                    ret = false;
                }
            }
            return (ret);
        }
        public bool DirectoryMake(string makePath)
        {
            bool ret = true;

            DirectoryInfo dirInfo = new DirectoryInfo(makePath);

            try
            {
                // Create does nothing on an existing directory, so the method returns true in that
                // case too. It also creates any missing parent directories.
                dirInfo.Create();
                return (ret);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                ret = false;
                return (ret);
            }
        }
        public string dirNameGet(string pathName)
        {
            string ret = Path.GetDirectoryName(pathName);
            return (ret);
        }
        /// <summary>
        /// On cancel the return value stays the empty string, which callers must treat as no
        /// selection.
        /// </summary>
        public string openDirectoryNameGet(string defaultPath)
        {
            string ret = string.Empty;

            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            // Descriptionプロパティを設定すると、上部に説明が表示されます
            folderBrowser.Description = "Please select folder ...";

            // RootFolderプロパティを設定すると、ルートフォルダを指定できます。
            // 初期値は"MyComputer"です。
            folderBrowser.RootFolder = System.Environment.SpecialFolder.Desktop;

            // 初期選択するパスを指定します。
            folderBrowser.SelectedPath = defaultPath;

            // ユーザーが新しいフォルダを作成できるようにするには
            // ShowNewFolderButtonをTrueにします。初期値はTrueです
            folderBrowser.ShowNewFolderButton = true;

            // ダイアログを表示します。
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                System.Console.WriteLine(folderBrowser.SelectedPath);
                ret = folderBrowser.SelectedPath;
            }
            return (ret);
        }
        public string fileNameGet(string pathName)
        {
            string ret = Path.GetFileName(pathName);
            return (ret);
        }
        public string fileNameGetWithoutExtension(string pathName)
        {
            string ret = Path.GetFileNameWithoutExtension(pathName);
            return (ret);
        }

        /// <summary>
        /// filterSelect is the 1-based FilterIndex into filter; for example, 2 picks the second
        /// description|pattern pair. The method returns the empty string on cancel. Because
        /// RestoreDirectory is false, picking a file can leave the process current directory
        /// changed, and CurrentDirectoryGet and the next "./" start both see that change.
        /// </summary>
        public string openFileNameGet(string ininame, string filter, short filterSelect)
        {
            string ret = string.Empty;

            // インスタンスを作成する (デザイナから追加している場合は不要)
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FileName = ininame;
            //初期表示するディレクトリを指定します。
            openFileDialog1.InitialDirectory = "./";
            //ダイアログに表示するフィルタを指定します。
            openFileDialog1.Filter = filter;
            //ダイアログに表示されるフィルタの初期インデックスを指定します。
            openFileDialog1.FilterIndex = filterSelect;
            //ダイアログのタイトルを指定します。
            openFileDialog1.Title = "Select Open File";
            //ダイアログボックスを閉じる前に現在のディレクトリを復元するかを指定します。
            openFileDialog1.RestoreDirectory = false;
            //存在しないファイルの名前が指定された場合に警告を表示するかを指定します。
            openFileDialog1.CheckFileExists = true;
            //存在しないパスが指定された場合に警告を表示するかを指定します。
            openFileDialog1.CheckPathExists = true;

            //ダイアログを表示する
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ret = openFileDialog1.FileName;
            }
            return (ret);
        }
        public bool FileExist(string filepath)
        {
            bool ret = false;

            if (File.Exists(filepath) == true)
            {
                ret = true;
            }

            return (ret);
        }
        /// <summary>
        /// buf is only written on a successful UTF-8 read. When the file is missing or the read
        /// fails, buf keeps the caller's value and the result is false.
        /// </summary>
        public bool FileRead(string filepath, ref string buf)
        {
            bool ret = false;

            if (File.Exists(filepath))
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(filepath, System.Text.Encoding.UTF8);
                    buf = sr.ReadToEnd();
                    ret = true;

                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }

                }
            }
            return (ret);
        }
        /// <summary>
        /// Any existing file is deleted first, then the file is written fresh with Encoding.UTF8,
        /// so the output starts with a UTF-8 byte-order mark. The delete runs outside the try, so
        /// an exception from it reaches the caller instead of a false.
        /// </summary>
        public bool FileWrite(string filepath, string buf)
        {
            bool ret = false;

            if (File.Exists(filepath))
            {
                FileDelete(filepath);
            }
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(filepath, false, System.Text.Encoding.UTF8);
                sw.Write(buf);
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            return (ret);
        }
        public void FileDelete(string filepath)
        {
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
        }
        /// <summary>
        /// An existing dstname is removed before File.Move because Move does not overwrite. A
        /// missing srcname then makes Move throw and the result false, after dstname may already
        /// have been deleted.
        /// </summary>
        public bool FileRename(string srcname, string dstname)
        {
            bool ret = false;
            try
            {
                if (File.Exists(dstname))
                {
                    File.Delete(dstname);
                }
                File.Move(srcname, dstname);
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return (ret);
        }
        /// <summary>
        /// With dirMake true, the destination's parent folder is created when absent.
        /// DirectoryMake's result is not checked, so a failure there shows up as File.Copy throwing
        /// and the method returning false. The old dstname is already gone before the copy is
        /// attempted.
        /// </summary>
        public bool FileCopy(string srcname, string dstname, bool dirMake)
        {
            bool ret = false;
            try
            {
                if (File.Exists(dstname))
                {
                    File.Delete(dstname);
                }
                if (dirMake == true)
                {
                    string dstDir = dirNameGet(dstname);
                    if (DirectoryCheck(dstDir) == false)
                    {
                        DirectoryMake(dstDir);
                    }
                }
                File.Copy(srcname, dstname);
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return (ret);
        }
        /// <summary>
        /// This form does the same without folder creation; any exception leaves the result false
        /// and writes no console message.
        /// </summary>
        public bool FileCopy(string srcname, string dstname)
        {
            bool ret = false;
            try
            {
                if (File.Exists(dstname))
                {
                    File.Delete(dstname);
                }
                File.Copy(srcname, dstname);
                ret = true;
            }
            catch
            {
            }
            return (ret);
        }

        /// <summary>
        /// Copies the file into dstDirName under a name prefixed with the camera number: camNo 7
        /// and "C:\img\a.jpg" give dstDirName + "/007_a.jpg". It returns false when the source is
        /// missing, when dstDirName does not exist, or when that target file already exists,
        /// because CopyTo is called without overwrite.
        /// </summary>
        public bool fileCopy(long camNo, string pathName, string dstDirName)
        {
            bool ret = false;
            if (File.Exists(pathName) == false)
            {
                return (ret);
            }
            FileInfo fileInf = new FileInfo(pathName);
            string dstfileName = fileNameConvert(camNo, pathName);
            string dstPath = dstDirName + "/" + dstfileName;
            try
            {
                // フォルダは作成しない
                fileInf.CopyTo(dstPath);
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }


            return (ret);
        }
        public string fileNameConvert(long camNo, string pathName)
        {
            // D3 pads to at least three digits: 7 becomes "007" and 42 becomes "042", while 1234
            // stays "1234".
            string camPrefix = string.Format("{0:D3}", camNo);
            string ret = camPrefix + "_" + Path.GetFileName(pathName);
            return (ret);
        }


        public string CurrentDirectoryGet()
        {
            string ret = Directory.GetCurrentDirectory();
            return (ret);
        }
        /// <summary>
        /// GetParent returns null at a drive root, so this method throws there instead of
        /// returning.
        /// </summary>
        public string ParentDirectoryGet()
        {
            string selfPath = Directory.GetCurrentDirectory();
            string ret = Directory.GetParent(selfPath).ToString();
            return (ret);
        }

        public string parentDirectoryGet(string path)
        {
            string ret = Directory.GetParent(path).ToString();
            return (ret);
        }

        /// <summary>
        /// Returns false when the folder is missing or cannot be entered, leaving the current
        /// directory unchanged.
        /// </summary>
        public bool currentDirectorySet(string dirName)
        {
            bool ret = false;
            try
            {
                Directory.SetCurrentDirectory(dirName);
                ret = true;
            }
            catch( Exception e )
            {
                System.Console.WriteLine(e.Message);
            }
            return (ret);
        }

    }
}
