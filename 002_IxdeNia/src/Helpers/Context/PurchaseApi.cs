/*
 * Picks the purchase service base addresses once, in a static constructor that runs on first use
 * of PurchaseApi, according to whether ContextHelper reports a test environment, and records that
 * choice in AidedBase.ApiIsTest.
 */
namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// Url地址
    /// </summary>
    internal class PurchaseApi
    {
        //不相同域名，使用基础地址
        internal static readonly string HttpUrl;
        //相同域名，直接在普通地址hots后面加上子域名
        internal static readonly string HttpUrlCommon;
        static PurchaseApi()
        {
            if (ContextHelper.IsTestEnv())     // 是测试环境
            {
                AidedBase.ApiIsTest = true;
            }
            else
            {
                AidedBase.ApiIsTest = false;
            }
            if (AidedBase.ApiIsTest)
            {
                HttpUrl = "https://purchase.example";
                HttpUrlCommon = "https://purchase.example";
            }
            else
            {
                // Only this production HttpUrl ends with a slash.
                HttpUrl = "https://purchase.example/"; 
                HttpUrlCommon = "https://purchase.example";
            }
        }
    }
}
