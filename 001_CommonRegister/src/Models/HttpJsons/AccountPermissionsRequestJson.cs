/*
 * Holds the relative request path for fetching account product permissions.
 */
namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 获取权限信息的vo
    /// </summary>
    public class AccountPermissionsRequestJson
    {
        public const string LINKSITE = "/v1/account/product";
    }
}
