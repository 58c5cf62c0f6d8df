/*
 * Gives a window two bindable commands that run the purchase module's static privacy-policy and
 * user-agreement methods; the subclass adds nothing and reuses both commands for the terms links.
 */
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;

namespace IxdeNia.ViewModels.LinkText
{
    /// <summary>
    /// 窗口底部的隐私政策和用户协议链接
    /// </summary>
    public class WinButtomLinkTextModel : ContextBase
    {
        /// <summary>
        /// 隐私连接
        /// </summary>
        public RelayCommand PrivacyPolicy
        {
            // Each read builds a new RelayCommand around the static method, so nothing is cached
            // and every binding gets its own command object.
            get { return new RelayCommand(TSChinesePurchaseInitHelper.PrivacyPolicy); }
        }

        /// <summary>
        /// 用户连接
        /// </summary>
        public RelayCommand UserAgreement
        {
            get { return new RelayCommand(TSChinesePurchaseInitHelper.UserAgreement); }
        }
    }

    /// <summary>
    /// 同意条款旁的《用户许可协议》和《隐私政策》链接，与底部链接相同
    /// </summary>
    public class WinUserProtocolTextModel : WinButtomLinkTextModel
    {
    }
}
