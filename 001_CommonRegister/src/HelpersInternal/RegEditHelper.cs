/*
 * Reads and writes values under the local machine registry root, choosing the registry view so
 * that 32-bit and 64-bit processes on 64-bit Windows reach the same keys. Device entries are kept
 * as value names that hold the encrypted form of each id. AddRegisteryDevice encrypts a name and
 * writes it, GetRegistryDevices decrypts all names under a subkey, and RemoveRegistryDevices
 * encrypts the given name again to find the value to delete. Each public method catches and logs
 * every exception, so callers get an empty result or a silent no-op instead of an error.
 */
using System;
using System.Collections.Generic;
using CommonRegister.Helpers;
using Microsoft.Win32;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// Holds no state; all registry access goes through MyLocalMachine, and the writing and
    /// removing methods use CreateSubKey, so a missing path is created rather than failing.
    /// </summary>
    internal class RegEditHelper
    {
        /// <summary>
        /// 申报标志
        /// </summary>
        internal static readonly string ReginfoKey = "RegInfo";

        /// <summary>
        /// 产品信息Key
        /// </summary>
        internal static string ProductInfoPath => $@"Software\{ResourceDictionaryHelper.ProductInfo.Brand}\{ResourceDictionaryHelper.ProductInfo.Product}";

        private static RegistryKey MyLocalMachine
        {
            get
            {
                // On 64-bit Windows a 32-bit process is redirected by WOW64 to the Wow6432Node
                // branch unless the 64-bit view is opened explicitly; 32-bit Windows has only one
                // view.
                if (Environment.Is64BitOperatingSystem)
                {
                    if (Environment.Is64BitProcess)
                    {
                        return Registry.LocalMachine;
                    }

                    // Opens a new base key each time the property is read on this branch.
                    return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                return Registry.LocalMachine;
            }
        }

        /// <summary>
        /// 获取注册表值
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetRegistryData(string path, string name)
        {
            var str = string.Empty;
            try
            {
                // OpenSubKey opens the key read-only and returns null for a missing path, which
                // leaves the result as the empty string.
                var registryKey = MyLocalMachine.OpenSubKey(path);
                if (registryKey != null)
                {
                    // A missing value makes GetValue return null, so ToString throws; the catch
                    // logs this and the method returns the empty string.
                    str = registryKey.GetValue(name).ToString();
                    LogHelper.WriteLog($"{path}{name}:获取{str}");
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteExceptionLog("获取注册表数据异常:", exception);
            }

            return str;
        }

        /// <summary>
        /// 获取注册表中序列号(已解密)
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] GetRegistryDevices(string path, string subkey, bool isCrypto = true)
        {
            string[] str = { };
            try
            {
                // A blank subkey returns the empty array without reading, so devices that
                // AddRegisteryDevice wrote straight under path with a blank subkey cannot be read
                // back here.
                if (String.IsNullOrEmpty(subkey))
                {
                    return str;
                }

                var registryKey = MyLocalMachine.OpenSubKey(path);
                if (registryKey != null)
                {
                    registryKey = registryKey.OpenSubKey(subkey);
                }

                if (registryKey != null)
                {
                    if (isCrypto)
                    {
                        // The device ids live in the value names, not in the value data.
                        var strings = registryKey.GetValueNames();
                        var list = new List<string>();
                        foreach (var s in strings)
                        {
                            var value = ConvertHelper.AesDecrypt(s);
                            // Only names that the decrypt helper changes are kept; a name whose
                            // decrypted result equals the name itself is dropped.
                            if (s != value)
                            {
                                list.Add(value);
                            }
                        }
                        str = list.ToArray();
                    }
                    else
                    {
                        // Without decryption the stored names are returned exactly as they are.
                        str = registryKey.GetValueNames();
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteExceptionLog("获取注册表数据异常:", exception);
            }

            return str;
        }

        /// <summary>
        /// 新增注册表子项(存储MAC地址)
        /// </summary>
        /// <param name="path"></param>
        /// <param name="subkey"></param>
        /// <param name="name"></param>
        public static void AddRegisteryDevice(string path, string subkey, string name)
        {
            string encryptedName = null;
            try
            {
                var key = MyLocalMachine.CreateSubKey(path);
                if (key != null)
                {
                    if (!string.IsNullOrWhiteSpace(subkey))
                    {
                        key = key.CreateSubKey(subkey);
                    }

                    if (key != null)
                    {
                        encryptedName = ConvertHelper.AesEncrypt(name);
                        // The encrypted id becomes the value name; SetValue stores the bool as the
                        // string "True", which only marks that the entry exists.
                        key.SetValue(encryptedName, true);
                        LogHelper.WriteLog($"写入注册表子项:{encryptedName}");
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteExceptionLog("写入注册表数据异常:", exception);
            }
        }

        /// <summary>
        /// 删除注册表数据
        /// </summary>
        /// <param name="path">父名称</param>
        /// <param name="subkey">子名称</param>
        /// <param name="name">待加密值</param>
        public static void RemoveRegistryDevices(string path, string subkey, string name)
        {
            string data = null;
            try
            {
                // The path is created if it is missing, even though this method only removes.
                var registryKey = MyLocalMachine.CreateSubKey(path);
                if (registryKey != null)
                {
                    if (!string.IsNullOrWhiteSpace(subkey))
                    {
                        registryKey = registryKey.CreateSubKey(subkey);
                    }

                    // The value is found by encrypting the name again, so it matches only if
                    // AesEncrypt gives the same text for the same input as when the device was
                    // added.
                    data = ConvertHelper.AesEncrypt(name);
                    // Without a false flag, DeleteValue throws for an absent value; the catch only
                    // logs it.
                    registryKey.DeleteValue(data);
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteExceptionLog("移除注册表数据异常:", exception);
            }
        }

        /// <summary>
        /// 写入注册表数值
        /// </summary>
        /// <param name="path">父路径</param>
        /// <param name="name">名称</param>
        /// <param name="value">值</param>
        /// <param name="subkey">子路径</param>
        public static void SetRegistryData(string path, string name, object value, string subkey = "")
        {
            try
            {
                var key = MyLocalMachine.CreateSubKey(path);
                if (key != null)
                {
                    if (!string.IsNullOrWhiteSpace(subkey))
                    {
                        key = key.CreateSubKey(subkey);
                    }

                    if (key != null)
                    {
                        // SetValue picks the registry kind from the runtime type: an int 5 is
                        // stored as a DWORD and a string as REG_SZ.
                        key.SetValue(name, value);
                        LogHelper.WriteLog($"写入注册表:{name}={value}");
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteExceptionLog("写入注册表数据异常:", exception);
            }
        }

        /// <summary>
        /// Removes several plain values in one pass; unlike RemoveRegistryDevices, the names are
        /// used as given and are not encrypted.
        /// </summary>
        public static void DeleteRegistryData(string path, IEnumerable<string> names, string subkey = "")
        {
            try
            {
                var key = MyLocalMachine.CreateSubKey(path);
                if (key != null)
                {
                    if (!string.IsNullOrWhiteSpace(subkey))
                    {
                        key = key.CreateSubKey(subkey);
                    }

                    // If an exception stops the loop, the values deleted before it stay deleted.
                    foreach (var name in names)
                    {
                        // A name that does not exist is passed over.
                        key.DeleteValue(name, false);
                    }
                }
            }
            catch (Exception exception)
            {
                LogHelper.WriteExceptionLog("移除注册表数据异常:", exception);
            }
        }
    }
}
