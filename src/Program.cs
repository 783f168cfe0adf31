/*
 * Clears a restore scratch folder and then removes a shortcut from the user's Startup folder. If
 * the folder holds only .tmp entries, it is deleted whole; otherwise only its .tmp files go.
 * Errors in either step are ignored.
 */
using System;
using System.IO;

namespace CF_Backup_Cleaner
{
    class Program
    {
        /// <summary>
        /// No drive letter, so this resolves against the root of the current working directory's
        /// drive.
        /// </summary>
        public static string strTempRestoreDir = @"\temp\Restore";
        public static string strTempRestoreExtension = @"*.tmp";
        public static string strLnkFileName = "CF_Backup_Cleaner.lnk";

        static void Main(string[] args)
        {

            if (Directory.Exists(Program.strTempRestoreDir))
            {
                DirectoryInfo di = new DirectoryInfo(Program.strTempRestoreDir);

                FileInfo[] fileTmpInfo = di.GetFiles(Program.strTempRestoreExtension);
                int iExtCount = fileTmpInfo.Length;

                // Counts files and subfolders, for example 3 .tmp files plus 1 log gives 3 against
                // 4, so only the .tmp files are deleted.
                FileSystemInfo[] fileInfo = di.GetFileSystemInfos();
                int iTotalCount = fileInfo.Length;

                if (iExtCount > 0)
                {

                    // Subfolders count too, so a folder that holds any is never deleted whole.
                    if (iExtCount == iTotalCount)
                    {
                        //delete directory
                        try
                        {
                            di.Delete(true);
                        }
                        catch (Exception ex)
                        {
                            ;
                        }

                    }
                    else
                    {
                        //delete only tmp files
                        try
                        {
                            // One try covers the whole loop, so the first failed delete leaves the
                            // remaining files in place.
                            foreach (FileInfo fi in fileTmpInfo)
                            {
                                fi.Delete();
                            }
                        }
                        catch (Exception ex)
                        {
                            ;
                        }
                    }
                }
            }


            string startupPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            string lnkfilepath = startupPath + @"\" + Program.strLnkFileName;

            try
            {
                // File.Delete does not throw when the shortcut is already absent.
                File.Delete(lnkfilepath);
            }
            catch(Exception ex)
            {
                ;
            }
        }
    }
}
