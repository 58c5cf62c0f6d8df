using System.Collections.Generic;
using System.Xml;
using CommonRegister.Helpers;
using Xunit;

namespace Tests.CommonRegister
{
    /// <summary>
    /// The texts that ResourceDictionaryHelper loads for a language without a file of its own: the
    /// embedded en-us file, read entry by entry as the loader reads it, holds every key that the
    /// code turns into a message (a missing one throws there).
    /// </summary>
    public class LanguageResourceTests
    {
        [Fact]
        public void FallbackLanguageFileHoldsEveryTextTheCodeReads()
        {
            var keys = new HashSet<string>();
            using (var stream = typeof(ToolKitSupport).Assembly.GetManifestResourceStream("CommonRegister.Resources.en-us.xml"))
            using (var reader = XmlReader.Create(stream))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "add")
                    {
                        keys.Add(reader.GetAttribute("key"));
                        reader.ReadElementString();
                    }
                }
            }

            Assert.Subset(keys, new HashSet<string>
            {
                "expired_reqister_license_credeterror", "LicenceCountErrorMsg", "expired_reqister_title_found_message",
                "expired_reqister_license_expired", "expired_reqister_license_path_create_error", "expired_reqister_license_black",
                "expired_reqister_license_device_limit", "Rg_DeviceUnlimited", "Rg_DeviceLimit12345", "Rg_DeviceUsed", "Rg_PCLimit",
                "Rg_PCUsed12345", "Rg_TimeUnlimited", "Rg_Welcome", "Rg_Error_Failed", "Rg_Error_Black", "Rg_Error_SomeHelp",
                "defaulterrrorinfo_", "Rg_Error_NotExist", "Rg_Error_FailedBadMemory", "Rg_Error_Expired", "Rg_String12",
                "IDC_BUTTON_Renewal_REGISTER", "IDC_BUTTON_EXCEED_LIMIT_MESSAGE", "IDC_BUTTON_Renewal_MESSAGE", "IDC_BUTTON_LOGOUT",
                "IDC_BUTTON_DEVICE_LIMIT_MESSAGE", "IDS_ACCOUNT_LOGON_ERROR_UNKNOWN", "License_AccountError_Msg",
                "License_AccountError_Title", "无限制", "{0} / {1}", "提示", "登录信息已失效，请重新登录", "_14436", "_14502"
            });
        }
    }
}
