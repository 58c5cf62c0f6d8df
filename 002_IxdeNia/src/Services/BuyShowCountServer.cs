/*
 * Sends a count request for the running application. InitServer asks GetServerUrl for a URL, and
 * GetServerUrl builds it from the configured BuyCountuRL, the given pid and the executable's
 * product version read by GetAppVersion. If the version or the base URL is empty, the URL stays
 * empty and no request is sent. Exceptions at each step are caught and logged through
 * AidedBase.LogProt rather than passed on to callers.
 */
using System;
using System.Diagnostics;
using System.IO;
using TS.Base;
using IxdeNia.Helpers.Context;

namespace IxdeNia.Services
{
    /// <summary>
    /// 计数http接口
    /// </summary>
    public class BuyShowCountServer
    {

        /// <summary>
        /// 厂商名字
        /// </summary>
        internal static string ProducterNmae { get; set; } = string.Empty;

        /// <summary>
        /// 计数URL
        /// </summary>
        internal static string BuyCountuRL { get; set; } = "";

        /// <summary>
        /// 建立计数服务链接
        /// </summary>
        /// <param name="pid">厂商id</param>
        internal static void InitServer(int pid)
        {

            try
            {
                // An empty URL here means the version or the base URL was missing, or building the
                // URL failed; the request is then skipped.
                var url = GetServerUrl(pid);
          
                if (!string.IsNullOrEmpty(url))
                {
                    new HttpHelperBase().GetBuyShowCount(url);
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error(LanguageConfig.GAShareSendMessageFaied,e);
            }
        
           
        }

        /// <summary>
        /// 获取URl服务
        /// </summary>
        private static string GetServerUrl(int pid)
        {
            var url = string.Empty;

            try
            {
                var version = GetAppVersion();
                if (!string.IsNullOrEmpty(version) && !string.IsNullOrEmpty(BuyCountuRL))
                {
                    // For example, base "B", pid 7 and version "1.2.0" give
                    // "B?uid=7&producter=1.2.0"; the values are concatenated without URL encoding.
                    url = BuyCountuRL + "?uid=" + pid + "&producter=" + version;
                }
                // Logged even when the URL stays empty, so the version and pid that were used can
                // be traced.
                AidedBase.LogProt?.Info($"tahoedebuginfo:[GetServerUrl],version={version},pid={pid}");

                
            }
            catch (Exception e)
            {
              
                AidedBase.LogProt?.Error(LanguageConfig.GAPayFailedCount,e);

            }

            return url;
        }

        /// <summary>
        /// 获取APP版本号
        /// </summary>
        private static string GetAppVersion()
        {
            string FilePath;
            // This is the path of the running executable; it is read outside the try, so a failure
            // here goes to GetServerUrl's handler.
            FilePath = Process.GetCurrentProcess().MainModule.FileName;

            string FileVer = string.Empty;

            try
            {
                if (File.Exists(FilePath))
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(FilePath);
                    // ProductVersion can be null, which GetServerUrl treats as empty through
                    // IsNullOrEmpty.
                    FileVer = versionInfo?.ProductVersion;

                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error(LanguageConfig.GAPayFailedReason,e);

            }
 
            // Empty when the file is missing or reading its version failed.
            return FileVer;
        }








    }
}
