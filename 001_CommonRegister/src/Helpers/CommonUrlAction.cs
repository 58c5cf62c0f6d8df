using System;
using System.Collections.Generic;
using CommonRegister.ViewModels;
using DllWrapper.Register;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// Where a purchase was started from.
    /// </summary>
    public enum EnumBuyType
    {
        Logon,
        AccountCenter,
        WebBrowser
    }

    /// <summary>
    /// The host's part in the dialogs: the host sets the callbacks it handles, and each On* method
    /// calls its callback when one is set and does nothing otherwise.
    /// </summary>
    public static class CommonUrlAction
    {
        /// <summary>
        /// Reports an analytics event: category, action, label.
        /// </summary>
        public static Action<string, string, string> GACollectAction { get; set; }

        public static Action<string> OpenBrowserAction { get; set; }

        public static Action<EnumBuyType> OfficalBuyProductAction { get; set; }

        public static Action RegisterSuccessNaviWebUrlAction { get; set; }

        public static Action<RegisterResult, RegisterInfoModel> RegisterStateChangedAction { get; set; }

        public static Action UnRegisterSuccessAction { get; set; }

        public static Action SupportAction { get; set; }

        public static Action OrderProblemAction { get; set; }

        public static Action RegisterQueryAction { get; set; }

        /// <summary>
        /// Packs the host's logs and sends them with the product id and the user's feedback text.
        /// The feedback window cannot open without it.
        /// </summary>
        public static Action<int, string> CompressLog { get; set; }

        /// <summary>
        /// The host's HTTP client, used when the library's own request gets no answer: POST (url,
        /// body, headers, connect timeout, read timeout) and GET (url, headers, connect timeout,
        /// read timeout), each returning the reply's body.
        /// </summary>
        public static Func<string, string, Dictionary<string, string>, int, int, string> PostHttpRequestFunc { get; set; }

        public static Func<string, Dictionary<string, string>, int, int, string> GetHttpRequestFunc { get; set; }

        internal static bool IsHasInitHttpRequest
        {
            get { return PostHttpRequestFunc != null || GetHttpRequestFunc != null; }
        }

        internal static string PostHttptRequestContent(string url, string body, Dictionary<string, string> headers, int connectTimeout, int readTimeout)
        {
            return PostHttpRequestFunc?.Invoke(url, body, headers, connectTimeout, readTimeout);
        }

        internal static string GetHttptRequestContent(string url, Dictionary<string, string> headers, int connectTimeout, int readTimeout)
        {
            return GetHttpRequestFunc?.Invoke(url, headers, connectTimeout, readTimeout);
        }

        internal static void OnGACollect(string category, string action, string label)
        {
            GACollectAction?.Invoke(category, action, label);
        }

        internal static void OnOpenBrowser(string url)
        {
            OpenBrowserAction?.Invoke(url);
        }

        internal static void OnOfficalBuyProduct(EnumBuyType buyType)
        {
            OfficalBuyProductAction?.Invoke(buyType);
        }

        internal static void OnRegisterSuccessNaviWebUrl()
        {
            RegisterSuccessNaviWebUrlAction?.Invoke();
        }

        internal static void OnRegisterStateChanged(RegisterResult result, RegisterInfoModel info)
        {
            RegisterStateChangedAction?.Invoke(result, info);
        }

        internal static void OnUnRegisterSuccess()
        {
            UnRegisterSuccessAction?.Invoke();
        }

        internal static void OnSupport()
        {
            SupportAction?.Invoke();
        }

        internal static void OnOrderProblem()
        {
            OrderProblemAction?.Invoke();
        }

        internal static void OnRegisterQuery()
        {
            RegisterQueryAction?.Invoke();
        }
    }
}
