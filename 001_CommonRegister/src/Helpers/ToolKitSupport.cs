using System.Security.AccessControl;
using System.Security.Principal;
using System.Collections.Generic;
using CommonRegister.HelpersInternal;
using CommonRegister.Models.HttpJsons;
using Newtonsoft.Json;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// 工具包辅助专用方法
    /// </summary>
    public class ToolKitSupport
    {
  
        /// <summary>
        /// 设置为工具包的子程序
        /// 当设置为工具包的子程序后，
        /// 如果当前会员未登录，
        /// 则所有未登录的接口都会立即返回提示，且并不会发起任何http通信，从而加速运行速度。
        /// </summary>
        // ReSharper disable once InconsistentNaming
        // ReSharper disable once RedundantDefaultMemberInitializer
        // ReSharper disable once ConvertToAutoProperty
        public static bool IsToolkitSubProgram { get; set; }=false;
        /// <summary>
        /// 将登录信息写到注册表中，用于工具包辅助
        /// </summary>
        /// <param name="data">登录返回的信息，即 LogonHelper.ResponseData</param>
        /// <param name="keypath">用于识别登录的工具包的KEY</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteLogonInfoToRegedit(LogonResponseData data, string keypath)
        {
            // A null argument means signed out, so any saved entry is removed rather than written.
            if (data != null)
            {
                // The data is stored encrypted, so other tools reading ReginfoKey under the same
                // keypath must decrypt it the same way.
                var str = ConvertHelper.EncryptObject(data);
                // The entry is written under keypath, so tools that share one keypath share one
                // sign-in.
                RegEditHelper.SetRegistryData(keypath, RegEditHelper.ReginfoKey, str, "");
            }
            else
            {
                // Only ReginfoKey is deleted. Other values under keypath stay.
                RegEditHelper.DeleteRegistryData(keypath, new List<string>() { RegEditHelper.ReginfoKey }, "");
            }
        }
    }
}
