namespace IxdeNia.Constant
{
    /// <summary>
    /// HttpHelperBase 请求头的名称和值
    /// </summary>
    internal static class ConstData
    {
        /// <summary>
        /// 要求服务器返回 JSON。这些请求都是不带正文的 GET，HttpClient 也不接受请求头里的
        /// Content-Type，所以内容类型由 Accept 传
        /// </summary>
        internal const string KeyContentType = "Accept";

        internal const string ValueJson = "application/json";

        /// <summary>
        /// 订单 token 所在的请求头
        /// </summary>
        internal const string KeyBearer = "Authorization";
    }
}
