namespace CommonRegister.HelpersInternal
{
    internal static class EnumType
    {
        /// <summary>
        /// How an account request ended before a server status was read.
        /// </summary>
        internal enum HttpResult
        {
            请求成功 = 0,
            网络繁忙,
            服务器错误,
            请求未授权拒绝
        }
    }
}
