/*
 * Opens the modal feedback window on the UI thread and packs log files into a zip archive.
 * ShowFeedBackWin requires a CompressLog subscriber and takes the culture and product id from
 * ResourceDictionaryHelper when they are not given. It shares MainViewModel.Instance as the
 * window's data context and updates that model's language and images before showing the window.
 * CreateZipFile can first copy matching files into a logFile subfolder. It then compresses the
 * top-level files of the folder with SharpZipLib through FileZipEntry and removes the copy
 * afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using CommonRegister.Views;
using CommonRegister.Helpers;
using CommonRegister.ViewModels;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// FeedBack窗口的帮助类。主要用于获取FeedBack窗口
    /// </summary>
    public class FeedBackHelper
    {
        /// <summary>
        /// Runs once before any static member is used, so resources are loaded before
        /// ShowFeedBackWin reads CurrentCulture or ProductInfo.
        /// </summary>
        static FeedBackHelper()
        {
            ResourceDictionaryHelper.Init();
        }
        /// <summary>
        /// The member is obsolete at error level, so any code that still reads Instance fails to
        /// compile. The getter only returns null.
        /// </summary>
        [Obsolete("此方法已无效，该对象的方法已全部改成静态方法，将解决方案中所有的FeedBackHelper.Instance替换成FeedBackHelper即可",true)]
        public static FeedBackHelper Instance {get{return null;}}

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("FeedBackHelper Log:" + log);
        }
        /// <summary>
        /// 返回FeedBack窗口
        /// </summary>
        /// <param name="culture">语言</param>
        /// <param name="pid">订单产品号，为0则取当前产品id</param>
        /// <param name="info">主要填写错误内容</param>
        /// <param name="owner">RegisterView的</param>
        /// <returns>FeedBack页面</returns>
        public static void ShowFeedBackWin(CultureInfo culture = null, int pid = 0, string info = "", Window owner = null)
        {
            // This check runs before any window work, so a missing subscriber throws to the caller
            // instead of being logged inside the dispatcher call.
            if (CommonUrlAction.CompressLog == null)
                throw new Exception("Must subscribe CommonUrlAction.CompressLog event!");
            if (culture != null)
            {
                // An explicit culture also switches the loaded language resources; otherwise the
                // culture that is already active is reused.
                ResourceDictionaryHelper.InitLanguageResource(culture);
            }
            else
            {
                culture = ResourceDictionaryHelper.CurrentCulture;
            }
            // 0 stands for the current product, so a product id of 0 cannot be passed through as
            // itself.
            if (pid == 0)
            {
                pid = ResourceDictionaryHelper.ProductInfo.ProductID;
            }
           
            
            // Invoke blocks the caller until the modal window closes; errors while building or
            // showing it are logged.
            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    var feedbackWin = new FeedBackView(culture, pid, info) { DataContext = MainViewModel.Instance };
                    // The shared MainViewModel is changed in place, and nothing here resets it
                    // after the window closes.
                    MainViewModel.Instance.CurrentLanguage = culture;
                    MainViewModel.Instance.InitImages();
                    // Only Arabic, matched by its two-letter code, gets right-to-left layout.
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        feedbackWin.FlowDirection = FlowDirection.RightToLeft;
                    }
                    if (owner != null)
                    {
                        feedbackWin.Owner = owner;
                    }
                    feedbackWin.ShowDialog();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("ShowFeedBackWin", ex);
                }
            });
        }

        public static void CreateZipFile(string filesPath, bool copy, string targetPath = "", string fileZipName = "", string fileType = "*")
        {
            //压缩文件夹下所有文件(不包含文件夹)

            if (!Directory.Exists(filesPath))
            {
                Console.WriteLine("Cannot find directory '{0}'", filesPath);
                return;
            }
            // With no targetPath the archive is written inside filesPath itself. For example,
            // folder Logs with no name gives Logs\fileZip.zip.
            if (string.IsNullOrEmpty(targetPath))
            {
                targetPath = filesPath;
            }
            if (string.IsNullOrEmpty(fileZipName))
            {
                fileZipName = @"\fileZip.zip";
            }
            else
            {
                fileZipName = @"\" + fileZipName;
            }
            string target = targetPath + fileZipName;
            // The old archive is deleted before the files are listed, so it is never packed inside
            // the new one.
            if (File.Exists(target))
            {
                File.Delete(target);
            }

            // In copy mode only matching files go into a logFile subfolder, and that folder is
            // zipped instead of the original.
            if (copy == true)
            {
                DirectoryInfo dir = new DirectoryInfo(filesPath);
                dir.CreateSubdirectory("logFile");
                string subFilePath = Path.Combine(filesPath, "logFile");
                CopyFile(filesPath, subFilePath, fileType);
                filesPath = subFilePath;
            }
            try
            {
                // Only files directly in the folder are listed, so the logFile subfolder and any
                // other subfolders are not packed.
                string[] files = Directory.GetFiles(filesPath);
                using (ZipOutputStream s = new ZipOutputStream(File.Create(target)))
                {
                    s.SetLevel(9);
                    byte[] buffer = new byte[51200];
                    //遍历文件夹下的文件
                    foreach (string file in files)
                    {
                        //压缩指定类型的文件
                        if (fileType != "*")
                        {
                            // The extension is lowercased and tested with Contains, so fileType
                            // "log" matches A.LOG and also .logx.
                            if (Path.GetExtension(file).ToLower().Contains(fileType))
                            {
                                FileZipEntry(file, s, buffer);
                            }
                        }
                        //若没有指定文件类型则打包全部文件
                        else
                        {
                            FileZipEntry(file, s, buffer);
                        }
                    }
                    s.Finish();
                    s.Close();
                }

                // The temporary copy is deleted only after the archive is written. If zipping
                // throws, the logFile folder remains and the error is only logged.
                if (copy == true)
                {
                    Directory.Delete(filesPath,true);
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteExceptionLog("CreateZipFile", e);
            }
        }
        private static void FileZipEntry(string file, ZipOutputStream s, byte[] buffer)
        {
            // Each entry uses only the file name and the current time, not the file's own
            // timestamp.
            ZipEntry entry = new ZipEntry(Path.GetFileName(file));
            entry.DateTime = DateTime.Now;
            s.PutNextEntry(entry);
            using (FileStream fs = File.OpenRead(file))
            {
                int sourceBytes;
                // Copies in 50 KB chunks through the shared buffer. The last pass writes zero
                // bytes and ends the loop.
                do
                {
                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                    s.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
            }
        }

        public static void CopyFile(string src, string saveFilePath, string fileType = "*")
        {
            var files = Directory.GetFiles(src);
            foreach (string sChildPath in files)
            {
                if (fileType != "*")
                {
                    if (Path.GetExtension(sChildPath).ToLower().Contains(fileType))
                    {
                        string saveFile = saveFilePath + @"\" + Path.GetFileName(sChildPath);
                        // Files that already exist in the target are skipped, so an older copy in
                        // saveFilePath is kept instead of the source file.
                        if (!File.Exists(saveFile))
                        {
                            File.Copy(sChildPath, saveFile, true);
                        }
                    }
                }
                else
                {
                    string saveFile = saveFilePath + @"\" + Path.GetFileName(sChildPath);
                    if (!File.Exists(saveFile))
                    {
                        File.Copy(sChildPath, saveFile, true);
                    }
                }

            }
        }
    }

}
