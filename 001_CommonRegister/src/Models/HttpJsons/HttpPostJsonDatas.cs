/*
 * Holds the relative endpoint paths for account HTTP calls and the classes that request and
 * response JSON maps onto. Order and permission responses wrap arrays of records, and two computed
 * properties turn raw fields into display text.
 */
using System;

namespace CommonRegister.Models.HttpJsons
{
    static class AccountApi
    {
        /// <summary>
        /// The static constructor below assigns all six paths once; they are relative, so they must
        /// be joined to a base address before use.
        /// </summary>
        internal static readonly string LoginApi;
        internal static readonly string RefreshAuthApi;

        internal static readonly string DeviceQueryApi;
        internal static readonly string DeviceRegisterApi;
        internal static readonly string OrdersApi;
        internal static readonly string ProductsPermissionsApi;
        static AccountApi()
        {
            LoginApi = "UserLogin/Authorize";
            RefreshAuthApi = "UserLogin/RefreshToken";
            DeviceQueryApi = "DeviceRegister/RegisteredVerify";
            DeviceRegisterApi = "DeviceRegister/RegisterDevice";
            OrdersApi = "Orders/UserOrders";
            ProductsPermissionsApi = "ProductAuthorize/UserPermissions";
        }
    }

    public class AccountOrdersResponseData
    {
        public ProductOrderInfo[] orders { get; set; }
    }

    public class ProductOrderInfo
    {
        public string platform_oid { get; set; }
        public string custom_oid { get; set; }
        public float amount { get; set; }
        public string currency { get; set; }
        public int status { get; set; }
        public int create_time { get; set; }
        public string goods_name { get; set; }

        /// <summary>
        /// Joins the amount and currency with no separator, so 9.9 and "CNY" give "9.9CNY"; the
        /// number is formatted with the current culture.
        /// </summary>
        public string FormatAmount
        {
            get
            {
                return string.Format("{0}{1}", amount, currency);
            }
        }
    }

    public class AccountPermissionsResponseData
    {
        public ProductPermission[] products { get; set; }
    }

    public class ProductPermission:LogonAuthData
    {
        public int pid { get; set; }
        public string product_name { get; set; }
        public string system { get; set; }
        
        public int unit_id { get; set; }

        /// <summary>
        /// expire_time is inherited from LogonAuthData, and a value of zero returns fixed
        /// placeholder text instead of a date.
        /// </summary>
        public string ExpireDate
        {
            get
            {
                //有些是1970-01-01
                if (0 == expire_time)
                {
                    return "未知";
                }
                ulong lTime = expire_time;
                // The epoch is treated as UTC and then shifted to local time, so at UTC+8 an
                // expire_time of 86400 gives "1970-1-2", with no leading zeros on month or day.
                var start = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                var dt = start.AddSeconds(lTime);
                return dt.ToString("yyyy-M-d");
            }
        }
    }

    public class DeviceQueryRequestData
    {
        public string[] devices { get; set; }
    }

    public class DeviceRegisterRequestJson
    {
        public string[] devices { get; set; }
    }

    public class DeviceRegisterResponseData
    {
        public LogonAuthData auth { get; set; }
    }
}
