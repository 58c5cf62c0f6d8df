/*
 * Collects as constants the order-detail path, the JSON field names read from its reply, the
 * status sentinels, and the texts written to the log and analytics.
 */
namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// 订单详情服务的地址、字段名，以及日志和GA文字
    /// </summary>
    internal static class LanguageConfig
    {
        /// <summary>
        /// 订单详情地址，接在 PurchaseApi.HttpUrlCommon 后面
        /// </summary>
        internal const string PayYesOrderDetailActionUrl = "/order/detail";

        /// <summary>
        /// 订单 token 的参数名
        /// </summary>
        internal const string HttptAuthorization = "Authorization";

        /// <summary>
        /// 返回数据中订单状态的字段名
        /// </summary>
        internal const string CommonStatusCodeT = "status";

        /// <summary>
        /// 返回数据中订单信息的字段名
        /// </summary>
        internal const string OrderInformationModelt = "data";

        /// <summary>
        /// 订单信息字段为 JSON null 时读出的文字：没有订单
        /// </summary>
        internal const string CommonStauts = "null";

        /// <summary>
        /// 两个通道都没有返回数据时的订单状态；支付页的轮询把它当作网络异常
        /// </summary>
        internal const string CommonStatusCodeEmpty = "-1";

        /// <summary>
        /// These log prefixes end in a full-width colon, so the exception or status text that
        /// follows reads as the detail.
        /// </summary>
        internal const string PayYesOrderDetailInitFailed = "建立获取订单详情服务失败：";
        internal const string GeOrderFailed = "获取订单详情失败，状态：";
        /// <summary>
        /// GeOrderFailed7 ends in an underscore, unlike the colon-ended prefixes around it.
        /// </summary>
        internal const string GeOrderFailed7 = "GetOrderFailed_";
        internal const string OrderOVerTime = "OrderOverTime";
        internal const string ErrorWhenAccessOrderInformation = "获取订单详情出现异常：";
        /// <summary>
        /// Differs from the line above only in naming the new channel, so the log tells the two
        /// channels apart.
        /// </summary>
        internal const string ErrorWhenAccessOrderInformationNew = "新通道获取订单详情出现异常：";
        internal const string GAShareSendMessageFaied = "发送购买计数失败：";
        internal const string GAPayFailedCount = "生成计数地址失败：";
        internal const string GAPayFailedReason = "读取程序版本号失败：";
    }
}
