/*
 * Decides whether this is the test environment by whether a marker file exists in the application
 * base directory. Any error counts as not test.
 */
using System;
using System.IO;

namespace IxdeNia.Helpers.Context
{
    internal static class ContextHelper
    {
        /// <summary>
        /// 是否测试环境：程序目录下有 "test.unlock" 文件时是，与 GAHelpers 的 "log.unlock" 同样读法
        /// </summary>
        internal static bool IsTestEnv()
        {
            try
            {
                // With a null base directory the name stays relative and is looked up in the
                // current directory.
                return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory ?? "", "test.unlock"));
            }
            catch
            {
                return false;
            }
        }
    }
}
