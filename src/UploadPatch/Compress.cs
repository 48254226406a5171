/*
 * Packs a folder into an archive by starting an external archiver process, choosing the format
 * from the folder's size. CheckDir_Compress checks that the folder exists, totals its bytes with
 * the recursive CalculateDirectorySize, and derives the output folder and name from the source
 * path. It then calls RAR to make either split RAR volumes or a single ZIP. Only the ZIP branch
 * asks before overwriting, and only it deletes the source folder, once the archiver exits with
 * code 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


namespace UploadPatch
{
    class Compress
    {
        /// <summary>
        /// 壓縮資料夾
        /// </summary>
        /// <param name="sourcepath">來源路徑</param>
        /// <param name="destpath">輸出路徑</param>
        /// <param name="filename">輸出檔名</param>
        public void CheckDir_Compress(string sourcepath, string destpath, string filename)
        {
            DirectoryInfo dir = new DirectoryInfo(sourcepath);
            long size = 0;
            // A missing folder ends the call after a message, so no size is computed and no
            // archive is made.
            if (dir.Exists == false)
            {
                MessageBox.Show(string.Format("{0} 目錄不存在", sourcepath));
                return;
            }
            size = CalculateDirectorySize(dir);

            try
            {
                // A trailing backslash is dropped, so C:\rel\v1\ is named and archived as C:\rel\v1.
                sourcepath = sourcepath.TrimEnd('\\');
                // An empty destpath puts the archive beside the source: C:\rel\v1 gives destpath
                // C:\rel\ and, with an empty filename, filename v1, so the target is C:\rel\v1.zip
                // or C:\rel\v1.rar.
                if (destpath == string.Empty)
                    destpath = sourcepath.Substring(0, sourcepath.LastIndexOf('\\') + 1);
                if (filename == string.Empty)
                    filename =sourcepath.Substring(sourcepath.LastIndexOf('\\') + 1);
                if (!destpath.EndsWith("\\"))
                    destpath += "\\";

                // Folders of 400,000,000 bytes or more take the split branch: a 500,000,000-byte
                // folder becomes .rar volumes of 200 MB each, with no overwrite prompt and the
                // source folder kept.
                if (size >= 400000000)
                {
                    string targetFile = destpath + filename + ".rar";
                    RAR(sourcepath, destpath, targetFile, true);
                }
                else
                {
                    string targetFile = destpath + filename + ".zip";
                    if (File.Exists(targetFile))
                    {
                        DialogResult result = MessageBox.Show(String.Format("檔案已存在。是否覆蓋？"), "Confirmation is Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result != DialogResult.Yes)
                            return;//停止上傳
                        else
                            File.Delete(targetFile);
                    }
                    // The source folder is removed only when RAR reports exit code 0, so a failed
                    // archive leaves the files in place.
                    if (RAR(sourcepath, destpath, targetFile, false))
                        Directory.Delete(sourcepath, true);

                }

            }
            catch (Exception e)
            {
                // Exceptions rethrown by RAR end up here and are only shown to the user, not
                // passed to the caller.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// 壓縮檔案
        /// </summary>
        /// <param name="source">要壓縮的檔案</param>
        /// <param name="rarPath">壓縮到哪裡(檔案路徑)</param>
        /// <param name="rarName">壓縮出來的檔案名稱(包含副檔名)</param>
        public bool RAR(string source, string rarPath, string rarName, bool isCut)
        {

            bool result = false;
            try
            {
                Directory.CreateDirectory(source);
                string Command;
                // isCut selects stored, uncompressed entries (-m0) in 200 MB volumes (-v200m) in
                // RAR format; otherwise -afzip writes one ZIP. -r recurses into subfolders, and
                // -ep1 keeps the source folder's own path out of the entry names.
                if (isCut)
                    Command = string.Format("a -r -m0 -v200m -ep1 \"{0}\" \"{1}\"", rarName, source); //winrar.exe a -r d:\test.rar d:\test -m0   //-v200m切割檔案 
                else
                    Command = string.Format("a -afzip -r -ep1 \"{0}\" \"{1}\"", rarName, source); //winrar.exe a -r d:\test.rar d:\test

                // 設定要啟動的應用程式
                Process compress = new Process();
                compress.StartInfo.FileName = "WinRAR.exe";
                compress.StartInfo.Arguments = Command;
                compress.StartInfo.WindowStyle = ProcessWindowStyle.Normal; // 視窗樣式
                compress.StartInfo.WorkingDirectory = rarPath;
                // 啟動
                compress.Start();
                // Blocks until the archiver exits, so the exit code is final before it is read.
                compress.WaitForExit();
                if (compress.ExitCode == 0)
                {
                    result = true;
                }
                compress.Close();


            }

            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// 確認檔案大小
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        private static long CalculateDirectorySize(DirectoryInfo directory)
        {
            long totalSize = 0;
            try
            {
                FileInfo[] fis = directory.GetFiles();
                foreach (FileInfo fi in fis)
                {
                    totalSize += fi.Length;
                }
                DirectoryInfo[] dis = directory.GetDirectories();
                foreach (DirectoryInfo di in dis)
                {
                    // Sizes are summed recursively. If listing a folder throws, a message is shown
                    // and the bytes counted so far are still returned, so the total can come out
                    // low.
                    totalSize += CalculateDirectorySize(di);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }



            return totalSize;
        }
    }
}
