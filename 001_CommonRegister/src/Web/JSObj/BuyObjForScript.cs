/*
 * Forwards strings from COM callers to host code: it is marked ComVisible so its public methods
 * can be reached through COM, for example from page script. Each method passes its argument
 * unchanged to a public delegate field that the host assigns beforehand, and nothing is stored or
 * returned.
 */
namespace CommonRegister.Web.JSObj
{
    #region using

    using System;
    #endregion

    /// <summary>buyObject for webBrowser.DOM</summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class BuyObjForScript
    {
        #region events
        /// <summary>获取订单信息事件</summary>
        public Action<string> ActionGetOrderInfo;
        /// <summary>获取协议文件访问地址callback</summary>
        public Action<string> ActionGetAgreementUrl;
        #endregion

        #region constructors

        /// <summary>Initializes a new instance of the <see cref="BuyObjForScript"/> class.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BuyObjForScript()
        {
        }

        #endregion
        /// <summary>订单信息获取callback</summary>
        /// <param name="msg">订单信息</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void getOrderInfo(string msg)
        { 
            // A handler must be assigned before the call arrives. If none is assigned, the order
            // message is dropped without error, and the handler runs on the calling thread.
            ActionGetOrderInfo?.Invoke(msg);
        }
        /// <summary>获取协议文件访问地址</summary>
        /// <param name="url">协议文件访问地址</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void getAgreementUrl(string url)
        { 
            // As with the order info, a null delegate makes this a no-op, so a URL reported before
            // the host assigns the handler is lost.
            ActionGetAgreementUrl?.Invoke(url);
        }
    }
}
