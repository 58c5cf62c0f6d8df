/*
 * Fetches order details for a user token while the object is being constructed. GetInstance builds
 * an instance, and the constructor resets the results, adds the token as an authorization header
 * on a stitched URL and sends the request. If the primary HttpHelperBase request returns nothing,
 * the same URL, token and parameters are sent once more through NewHttpHelperBase. Results go to
 * two places: the per-instance StatusCode and the static OrderInformation. OrderInformation is
 * shared by all instances, so each new instance clears and replaces the previous order. Failures
 * are caught, logged and reported through GAHelpers.
 */
using System;
using System.Collections.Generic;
using TS.Base;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using Newtonsoft.Json;


namespace IxdeNia.Services
{
    public class PayYesOrderDetailSever
    {
        /// <summary>
        /// A base path from configuration, which GetHttpUrlStitchCommon turns into the full request
        /// URL.
        /// </summary>
        private readonly string _address;
        #region 属性
        /// <summary>
        /// "0" means success. The value is empty until a response is read, and it is set to
        /// CommonStatusCodeEmpty when both requests return nothing.
        /// </summary>
        public string StatusCode { get; set; } = "";
        /// <summary>
        /// 订单信息
        /// </summary>
        public static OrderInformation OrderInformation { get; set; }


        #endregion

        #region 方法
        /// <summary>
        /// The request finishes inside the constructor, so callers can read StatusCode and
        /// OrderInformation as soon as this returns.
        /// </summary>
        public static PayYesOrderDetailSever GetInstance(string token)
        {
            return new PayYesOrderDetailSever(token);
        }

        private PayYesOrderDetailSever(string token)
        {
            _address = LanguageConfig.PayYesOrderDetailActionUrl;
            InitServer(token);
        }

        /// <summary>
        /// 建立获取订单详情服务链接
        /// </summary>
        /// <param name="token">用户令牌</param>
        private void InitServer(string token)
        {

            // Both results are reset first so that a failed request cannot leave the previous
            // call's status or order visible; this matters because OrderInformation is static.
            StatusCode = "";
            OrderInformation = null;
            try
            {
                var headers = new Dictionary<string, string>();
                _ = new HttpHelperBase();
                // The token travels both as this header and as a separate argument to the request.
                headers.Add(LanguageConfig.HttptAuthorization, token);
                var url = AidedBase.GetHttpUrlStitchCommon(_address);
                var paramenter = AidedBase.GetHttpPatamenter(headers);
                HttpHelperBaseGetData(url, token, paramenter);
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Info(LanguageConfig.PayYesOrderDetailInitFailed + e.Message);
            }

        }

        private void HttpHelperBaseGetData(string urlstr, string tokenstr, string paramenterstr)
        {
            var result = "";
            try
            {
                var str = new HttpHelperBase().GetPayYesOrderDetail(urlstr, tokenstr, paramenterstr);
                // A null or empty reply hands over to the fallback request, and the fallback's
                // outcome is final.
                if (string.IsNullOrEmpty(str))
                {
                    NewHttpHelperBaseGetData(urlstr, tokenstr, paramenterstr);
                    return;
                }

                StatusCode = AidedBase.ReadJsonObjectKey(str, LanguageConfig.CommonStatusCodeT);
 

                // Any status other than "0" leaves OrderInformation null and is reported to
                // analytics with the status appended. A "0" with no order yet is an unpaid order.
                if (StatusCode != "0")
                {
                    AidedBase.LogProt?.Info(LanguageConfig.GeOrderFailed + StatusCode);


                    GAHelpers.GAPayFailedReason(LanguageConfig.GeOrderFailed7 + StatusCode);

                    return;
                }

                result = AidedBase.ReadJsonObjectKey(str, LanguageConfig.OrderInformationModelt);
                // When the order key is absent or holds the CommonStauts value, the status is "0"
                // but there is no order.
                if (result != "" && result != LanguageConfig.CommonStauts)
                {
                    OrderInformation = JsonConvert.DeserializeObject<OrderInformation>(result);
                }
                else
                {
                    OrderInformation = null;
                }
            }

            catch (Exception e)
            {
                // Any exception, including malformed order JSON at deserialization, is reported
                // under OrderOVerTime; StatusCode keeps whatever was set before the throw.
                GAHelpers.GAPayFailedReason(LanguageConfig.OrderOVerTime);
                AidedBase.LogProt?.Error(LanguageConfig.ErrorWhenAccessOrderInformation, e);
            }
        }

        /// <summary>
        /// A fallback that repeats the primary parsing, except that an empty reply sets StatusCode
        /// to CommonStatusCodeEmpty and is not retried.
        /// </summary>
        private void NewHttpHelperBaseGetData(string newurl, string newtoken, string newparamenter)
        {
            var result = "";
            try
            {
                var newstr = new NewHttpHelperBase().NewGetPayYesOrderDetail(newurl, newtoken, newparamenter);
                if (string.IsNullOrEmpty(newstr))
                {
                    StatusCode = LanguageConfig.CommonStatusCodeEmpty;
                    return;
                }

                StatusCode = AidedBase.ReadJsonObjectKey(newstr, LanguageConfig.CommonStatusCodeT);


                // Uses the same non-zero handling as the primary path, so analytics cannot tell
                // which request produced the status.
                if (StatusCode != "0")
                {
                    AidedBase.LogProt?.Info(LanguageConfig.GeOrderFailed + StatusCode);

                    GAHelpers.GAPayFailedReason(LanguageConfig.GeOrderFailed7 + StatusCode);

                    return;
                }

                result = AidedBase.ReadJsonObjectKey(newstr, LanguageConfig.OrderInformationModelt);
                if (result != "" && result != LanguageConfig.CommonStauts)
                {
                    OrderInformation = JsonConvert.DeserializeObject<OrderInformation>(result);
                }
                else
                {
                    OrderInformation = null;
                }
            }
            catch (Exception e)
            {
                GAHelpers.GAPayFailedReason(LanguageConfig.OrderOVerTime);
                // A separate log message from the primary path's, so the logs show which request
                // failed.
                AidedBase.LogProt?.Error(LanguageConfig.ErrorWhenAccessOrderInformationNew, e);
            }
        }
        #endregion

    }
}
