/*
 * Maps numeric server status codes onto the client's result enum, derives a machine identifier
 * from several hardware and registry sources, and turns objects into JSON and AES-encrypted Base64
 * text and back. GetComputerUUID tries WMI, then the wmic command through RunExe, then the
 * registry MachineGuid, then the CPU ProcessorId, and finally a forced registry value, keeping the
 * first non-empty result. It reports through CommonUrlAction.OnGACollect whether the first three
 * stages produced a value. EncryptObject and DecrypteObject chain the JSON helpers with AesDecrypt
 * and AesEncrypt, which share the same default key and IV. The JSON and AES helpers swallow their
 * own failures and return an empty string, default(T) or the unchanged input, so callers must
 * check results rather than catch exceptions.
 */
using CommonRegister.Helpers;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;

namespace CommonRegister.HelpersInternal
{
    internal class ConvertHelper
    {
        #region 转换http状态到客户端状态

        /// <summary>
        /// Several codes share one result, so the mapping cannot be reversed: 104, 120, 401101,
        /// 401200, 401301 and 401405 all become EmailError. Any code not listed is logged and ends
        /// as UnkownException, so 999 logs once and returns UnkownException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Enums.EnumResultType ConvertHttpCodeToResultType(int status)
        {
            switch (status)
            {
                case 200:
                    {
                        return Enums.EnumResultType.Success;
                    }
                case 101:
                    {
                        return Enums.EnumResultType.Cracked;
                    }
                case 103:
                    {
                        return Enums.EnumResultType.Expired;
                    }
                case 104:
                    {
                        return Enums.EnumResultType.EmailError;
                    }
                case 105:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 106:
                    {
                        return Enums.EnumResultType.DeviceLimited;
                    }
                case 110:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 112:
                    {
                        return Enums.EnumResultType.VertifyFailed;
                    }
                case 120:
                    {
                        return Enums.EnumResultType.EmailError;
                    }
                case 121:
                    {
                        return Enums.EnumResultType.VertifyFailed;
                    }
                case 130:
                    {
                        return Enums.EnumResultType.VertifyFailed;
                    }
                case 401100:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 401101:
                    {
                        return Enums.EnumResultType.EmailError;
                    }
                case 401102:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 401107:
                    {
                        return Enums.EnumResultType.NetworkError;
                    }
                case 401108:
                    {
                        return Enums.EnumResultType.VertifyFailed;
                    }
                case 401109:
                    {
                        return Enums.EnumResultType.NetworkError;
                    }
                case 401300:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 401301:
                    {
                        return Enums.EnumResultType.EmailError;
                    }
                case 401302:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 401200:
                    {
                        return Enums.EnumResultType.EmailError;
                    }
                case 401402:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 401403:
                    {
                        return Enums.EnumResultType.Cracked;
                    }
                case 401404:
                    {
                        return Enums.EnumResultType.VertifyFailed;
                    }
                case 401405:
                    {
                        return Enums.EnumResultType.EmailError;
                    }
                case 401406:
                    {
                        return Enums.EnumResultType.VertifyFailed;
                    }
                case 401:
                    {
                        return Enums.EnumResultType.NetworkError;
                    }
                case 403:
                    {
                        return Enums.EnumResultType.Expired;
                    }
                // Only this group of device-limit codes writes an error log before returning; for
                // example, 401106 logs its code and yields PCLimited, while 106 and 401525 map to
                // DeviceLimited without logging.
                case 102:
                case 401106:
                case 401201:
                case 401304:
                case 401524:
                    {
                        LogHelper.WriteErrorLog("设备数已经达到上限, 设备Code: {0}", status);
                        return Enums.EnumResultType.PCLimited;
                    }
                case 401523:
                    {
                        return Enums.EnumResultType.Expired;
                    }
                case 401525:
                    {
                        return Enums.EnumResultType.DeviceLimited;
                    }
                case 401522:
                    {
                        return Enums.EnumResultType.BlackList;
                    }
                case 401521:
                    {
                        return Enums.EnumResultType.AccountBlackList;
                    }
                case 401510:
                    {
                        return Enums.EnumResultType.VertifyCodeError;
                    }
                case 500:
                    {
                        return Enums.EnumResultType.Default;
                    }
                // The break leaves the switch so control reaches the final return below; every
                // listed case returns directly and never gets there.
                default:
                    {
                        LogHelper.WriteErrorLog("ConvertHttpCode to EnumResultType get 未匹配的状态码, StatusCode: {0}", status);
                        break;
                    }
            }
            return Enums.EnumResultType.UnkownException;

        }

        /// <summary>
        /// Gives the same mapping as an int, which is the enum member's underlying value, for
        /// callers that store or send the result numerically.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertHttpCode(int status)
        {
            return (int)ConvertHttpCodeToResultType(status);
        }
        #endregion

        #region 计算UUID
        /// <summary>
        /// Runs an executable without a shell or window and captures its whole standard output; a
        /// failure to start throws out of this method, and the finally block still disposes the
        /// process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunExe(string exePath, string arguments, out string output)
        {
            var processPath = new System.Diagnostics.Process();
            try
            {
                processPath.StartInfo.FileName = exePath;
                processPath.StartInfo.Arguments = arguments;
                processPath.StartInfo.UseShellExecute = false;
                processPath.StartInfo.CreateNoWindow = true;
                processPath.StartInfo.RedirectStandardOutput = true;
                processPath.Start();
                // Standard output is read to the end before WaitForExit, so a child that fills the
                // redirected pipe cannot block waiting for a reader while this thread waits for it
                // to exit.
                output = processPath.StandardOutput.ReadToEnd();
                processPath.WaitForExit();
                processPath.Close();
            }
            finally
            {
                if (processPath != null)
                {
                    ((IDisposable)processPath).Dispose();
                }
            }
        }
        /// <summary>
        /// Asks wmic for the product UUID and scans the output line by line; exceptions from RunExe
        /// propagate to GetComputerUUID, which catches them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetUUIDWithCMD()
        {
            string strValue = string.Empty;
            string input;
            RunExe("wmic", "path win32_ComputerSystemproduct get UUID", out input);
            var file = new StringReader(input);
            while ((input = file.ReadLine()) != null)
            {
                // The header line holds no hyphen, so the first hyphenated line is taken as the
                // UUID; if none is found the method returns an empty string.
                if (input.Contains("-"))
                {
                    strValue = input.Trim();
                    break;
                }
            }
            return strValue;
        }

        /// <summary>
        /// Reads MachineGuid from HKLM\SOFTWARE\Microsoft\Cryptography and returns it without
        /// braces; with forceCreate set, an empty value is replaced and written back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetUUIDWithRegistry(bool forceCreate = false)
        {
            string res = string.Empty;
            string subkey = "SOFTWARE\\Microsoft\\Cryptography";
            Microsoft.Win32.RegistryKey hklm = Microsoft.Win32.Registry.LocalMachine;
            try
            {
                using (var subkeyObj = hklm.OpenSubKey(subkey, false))
                {
                    // The braces become spaces and Trim removes them; a missing subkey yields
                    // null, and a missing value makes ToString throw, which the callers catch and
                    // log.
                    res = subkeyObj != null ? subkeyObj.GetValue("MachineGuid").ToString().Replace('{', ' ').Replace('}', ' ').Trim() : null;
                    // In read-only mode the value is returned as found, even when null or empty;
                    // GetComputerUUID relies on its emptiness checks to move on.
                    if (!forceCreate)
                    {
                        return res;
                    }
                    // A fresh GUID is formatted upper-case without braces, matching the trimmed
                    // form returned above, before being stored in braces.
                    if (string.IsNullOrEmpty(res))
                    {
                        var guid = Guid.NewGuid();
                        res = guid.ToString().ToUpper();
                    }
                    // When the subkey did not open, it is created with read-write permission so
                    // the value has somewhere to be stored.
                    var writeKey = subkeyObj ?? hklm.CreateSubKey(subkey, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (writeKey != null)
                    {
                        writeKey.SetValue("MachineGuid", "{" + res + "}");
                        writeKey.Dispose();
                    }
                }
            }
            finally
            {
                if (hklm != null)
                {
                    ((IDisposable)hklm).Dispose();
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the first non-empty identifier from the fallback chain; retCode records the
        /// stage: 1 WMI, 2 wmic, 3 registry read, 5 forced registry value. If every stage fails the
        /// result can be empty or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetComputerUUID()
        {
            string retCode0 = string.Empty;
            int retCode = 0;
            try
            {
                using (var searcher = new ManagementObjectSearcher(new SelectQuery("Win32_ComputerSystemProduct")))
                {
                    using (var enumerator = searcher.Get().GetEnumerator())
                    {
                        // The loop keeps overwriting, so with several instances the UUID of the
                        // last one wins, and retCode becomes 1 only when an instance exists.
                        while (enumerator.MoveNext())
                        {
                            using (var item = enumerator.Current)
                            {
                                retCode0 = item["UUID"].ToString();
                            }
                            retCode = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("读取硬件UUID", ex);
            }

            // Each later stage runs only when the earlier ones left the value empty; for example,
            // a WMI exception followed by a wmic result sets retCode to 2.
            if (string.IsNullOrEmpty(retCode0))
            {
                try
                {
                    retCode0 = GetUUIDWithCMD();
                    retCode = 2;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("读取硬件UUID-WMIC-AdminToTrue", ex);
                }
            }

            // GetUUIDWithRegistry(false) can return null, which IsNullOrEmpty treats the same as
            // an empty string, so the chain continues.
            if (string.IsNullOrEmpty(retCode0))
            {
                try
                {
                    retCode0 = GetUUIDWithRegistry(false);
                    retCode = 3;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("读取硬件UUID-Registry", ex);
                }
            }

            // On success two events are sent, the second tagging the stage, such as Old_2 when
            // wmic supplied the value.
            if (!string.IsNullOrEmpty(retCode0))
            {
                CommonUrlAction.OnGACollect("_ComputerUUID", ("_ComputerUUID_Calculate"), ("_ComputerUUID_Calculate_Success"));
                CommonUrlAction.OnGACollect("_ComputerUUID", ("_ComputerUUID_Calculate"), string.Format("Old_{0}", retCode));
            }
            else
            {
                CommonUrlAction.OnGACollect("_ComputerUUID", ("_ComputerUUID_Calculate"), ("_ComputerUUID_Calculate_Exception"));
                try
                {
                    // Only the first processor's ProcessorId is used; this stage sets no retCode
                    // and sends no stage event.
                    using (var enumerator = new ManagementClass("Win32_Processor").GetInstances().GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            retCode0 = enumerator.Current.Properties["ProcessorId"].Value.ToString();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("读取硬件UUID-CPU-Hardware", ex);
                }
            }

            // This test also rejects whitespace-only values, so a blank ProcessorId still leads to
            // the forced registry value.
            if (string.IsNullOrWhiteSpace(retCode0))
            {
                try
                {
                    retCode0 = GetUUIDWithRegistry(true);
                    retCode = 5;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("读取硬件UUID-Registry", ex);
                }
            }
            return retCode0;
        }
        #endregion

        #region 对象序列化

        /// <summary>
        /// 对象序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerializeObject(object obj)
        {
            // A null object gives an empty string, and any serialization exception gives an empty
            // string too, so callers cannot tell the two apart.
            try
            {
                if (obj == null)
                {
                    return string.Empty;
                }
                return JsonConvert.SerializeObject(obj);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 反序列化json数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonStr"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserializeObject<T>(string jsonStr)
        {
            try
            {
                // Null, empty or whitespace-only input yields default(T): null for reference
                // types, zero or false for value types.
                if (string.IsNullOrWhiteSpace(jsonStr))
                {
                    return default(T);
                }
                return JsonConvert.DeserializeObject<T>(jsonStr);
            }
            catch (Exception)
            {
                // Malformed JSON or a type mismatch is swallowed and also yields default(T).
                return default(T);
            }
        }
        #endregion

        #region 加密解密

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Encrypt(string sourcestr)
        {
            return sourcestr;
        }
       
        /// <summary>
        /// Decrypts with the shared default key and IV; input that cannot be decrypted comes back
        /// unchanged, as AesDecrypt returns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Decrypt(string sourcestr)
        {
            return AesDecrypt(sourcestr, "YOUR_AES_KEY_16B", "YOUR_AES_IV_16BY");
        }


        /// <summary>
        /// 加密对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncryptObject(object obj)
        {
            // A null object serializes to an empty string, which AesEncrypt turns into an empty
            // string rather than ciphertext.
            return AesEncrypt(SerializeObject(obj), "YOUR_AES_KEY_16B", "YOUR_AES_IV_16BY");
        }

        /// <summary>
        /// /解密对象
        /// </summary>
        /// <param name="jsonStr"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DecrypteObject<T>(string jsonStr)
        {
            // Because AesDecrypt returns its input unchanged when it cannot decrypt, plain JSON
            // passed here still deserializes; blank or unusable text gives default(T).
            return DeserializeObject<T>(AesDecrypt(jsonStr, "YOUR_AES_KEY_16B", "YOUR_AES_IV_16BY"));
        }

        #region Aes256 加密返回密文
        /// <summary>
        /// Aes256 加密返回密文
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AesEncrypt(string value, string key = "YOUR_AES_KEY_16B", string iv = "YOUR_AES_IV_16BY")
        {
            // Encrypts UTF-8 text with Rijndael in CBC mode with PKCS7 padding and returns Base64;
            // null or empty input returns an empty string.
            string res;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    res = string.Empty;
                }
                else
                {
                    // These validation exceptions are caught by the catch below, so a bad key or
                    // IV returns the plaintext unchanged instead of throwing.
                    if (key == null)
                    {
                        throw new Exception("密钥不能为空！");
                    }
                    if (key.Length != 16 && key.Length != 24 && key.Length != 32)
                    {
                        throw new Exception("密钥必须为16，24，32长度");
                    }
                    // A null or empty IV is allowed and replaced by the first 16 characters of the
                    // key below; the IV bytes must still match the 16-byte default block size.
                    if (!string.IsNullOrEmpty(iv) && iv.Length < 16)
                    {
                        throw new Exception("初始化向量IV必须大于16位");
                    }
                    var keyArray = Encoding.UTF8.GetBytes(key);
                    var toEncryptArray = Encoding.UTF8.GetBytes(value);
                    byte[] resultArray;
                    using (var rDel = new RijndaelManaged())
                    {
                        rDel.IV = !string.IsNullOrEmpty(iv) ? Encoding.UTF8.GetBytes(iv) : Encoding.UTF8.GetBytes(key.Substring(0, 16));
                        rDel.Key = keyArray;
                        rDel.Mode = CipherMode.CBC;
                        // PKCS7 always adds 1 to 16 bytes, so a 5-byte UTF-8 plaintext becomes one
                        // 16-byte block, or 24 Base64 characters, and a 16-byte plaintext becomes
                        // 32 bytes, or 44 characters.
                        rDel.Padding = PaddingMode.PKCS7;
                        resultArray = rDel.CreateEncryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                    }
                    res = Convert.ToBase64String(resultArray, 0, resultArray.Length);
                }
            }
            catch
            {
                // On any failure the original value is returned, so the result is not guaranteed
                // to be ciphertext.
                res = value;
            }
            return res;
        }
        #endregion

        #region Aes256 解密返回明文
        /// <summary>
        /// 解密返回明文
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AesDecrypt(string value, string key = "YOUR_AES_KEY_16B", string iv = "YOUR_AES_IV_16BY")
        {
            // Reverses AesEncrypt: Base64-decodes, decrypts with the same key, IV, mode and
            // padding, and reads the bytes as UTF-8; key and IV must match those used for
            // encryption.
            string res;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    res = string.Empty;
                }
                else
                {
                    if (key == null)
                    {
                        throw new Exception("密钥不能为空！");
                    }
                    if (key.Length != 16 && key.Length != 24 && key.Length != 32)
                    {
                        throw new Exception("密钥必须为16，24，32长度");
                    }
                    if (!string.IsNullOrEmpty(iv) && iv.Length < 16)
                    {
                        throw new Exception("初始化向量IV必须大于16位");
                    }
                    var keyArray = Encoding.UTF8.GetBytes(key);
                    // Text that is not valid Base64 throws FormatException here and falls through
                    // to the catch, returning the input unchanged.
                    var toDecryptArray = Convert.FromBase64String(value);
                    byte[] resultArray;
                    using (var rDel = new RijndaelManaged())
                    {
                        rDel.IV = !string.IsNullOrEmpty(iv) ? Encoding.UTF8.GetBytes(iv) : Encoding.UTF8.GetBytes(key.Substring(0, 16));
                        rDel.Key = keyArray;
                        rDel.Mode = CipherMode.CBC;
                        rDel.Padding = PaddingMode.PKCS7;
                        // A wrong key, IV or truncated ciphertext fails when the final padding
                        // cannot be removed, and that exception also returns the input.
                        resultArray = rDel.CreateDecryptor().TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                    }
                    res = Encoding.UTF8.GetString(resultArray);
                }
            }
            catch
            {
                // Returning the input lets callers pass text that was never encrypted, as
                // DecrypteObject does with plain JSON.
                res = value;
            }
            return res;
        }
        #endregion

        #region 转为Base64
        /// <summary>
        /// 转为Base64
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToBase64String(string str)
        {
            // Only encodes UTF-8 bytes as Base64 without encrypting them; null or empty input
            // gives an empty string instead of throwing.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }
        #endregion

        #endregion
    }
}
