/*
 * Holds the relative request path for fetching account orders.
 */
namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 获取订单信息的vo
    /// </summary>
    public class AccountOrdersRequestJson
    {
        public const string LINKSITE = "/v1/account/order";
    }
}
