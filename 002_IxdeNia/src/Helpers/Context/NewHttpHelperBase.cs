/*
 * Wraps GET requests for purchase data, verification codes, buy information, order detail and
 * click counting, each sent through the shared AidedBase.NetworkRequestsPort with a user-agent
 * header and logged through AidedBase.LogProt. Every method appends the optional parameter string
 * to the URL, builds its headers and returns the response body on success. A missing request port,
 * a non-success status and any caught exception all collapse to an empty string. The
 * verification-code and buy-information calls instead return the literal "Timeout" on a timeout
 * status. The click-count call runs on a background task and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TS.Base;

namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// HTTP请求帮助基类
    /// </summary>
    public class NewHttpHelperBase
    {
        #region 请求
        /// <summary>
        /// 获取购买界面数据
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="parameters">URL后面所附加的参数</param>
        /// <returns></returns>
        internal string NewGetProduct(string url, string parameters = "")
        {
            try
            {
                // Parameters are appended verbatim with no separator, so the caller must supply
                // any leading "?" or "&"; an empty or null value leaves the URL as given and only
                // logs the method name.
                if (!string.IsNullOrEmpty(parameters))
                {
                    url += parameters;
                }
                else
                {
                    AidedBase.LogProt?.Info(nameof(NewGetProduct) + "：  ");
                }
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add(CommonHttpConstant.HttpUserAgentName, CommonHttpConstant.HttpUserAgentValue);
                // Checked after the headers are built; with no request port configured, the call
                // logs and returns empty instead of throwing.
                if (AidedBase.NetworkRequestsPort == null)
                {
                    AidedBase.LogProt?.Info("不存在获取数据的方式HttpRequestPost为空");
                    return string.Empty;
                }
                //超时时间15秒
                HttpResponseInfo response = AidedBase.NetworkRequestsPort.Get(url, headers, 3000, 15000);
                // A 429 response without a Retry-After header drops through to the success check
                // below and so also returns empty.
                if (response.Status == HttpStatus.RequestLimit)
                {
                    AidedBase.LogProt?.Info("请求限制 返回 429 ", 429);
                    if (response.Headers != null && response.Headers.ContainsKey("Retry-After"))
                    {
                        // Retry-After is read as whole seconds, so a value of "5" blocks the
                        // calling thread for 5000 ms; a non-numeric value makes int.Parse throw,
                        // which the outer catch turns into an empty result.
                        int secondsToWait = int.Parse(response.Headers["Retry-After"]);
                        try { System.Threading.Thread.Sleep(secondsToWait * 1000); } catch { AidedBase.LogProt?.Info($"sleep失败{secondsToWait}"); }

                        AidedBase.LogProt?.Info($"再次请求 {secondsToWait}");
                        // After the wait the method still returns empty, not a body, so any new
                        // request is left to the caller.
                        return string.Empty;
                    }
                }
                if (response.Status == HttpStatus.Success)
                {
                    return response.Content;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception, including ones from the request port or from header parsing, is
                // logged with its message and HResult and reported to the caller as an empty
                // string.
                AidedBase.LogProt?.Error($"GetProduct失败,{ex.Message}_{ex.HResult}", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取二维码，轮询
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="parameters">URL后面所附加的参数</param>
        /// <returns></returns>
        internal string NewGetVerifyCode(string url, string parameters = "")
        {
            try
            {
                if (!string.IsNullOrEmpty(parameters))
                {
                    url += parameters;
                }
                else
                {
                    AidedBase.LogProt?.Info($"{nameof(NewGetVerifyCode)}: ");
                }
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add(CommonHttpConstant.HttpUserAgentName, CommonHttpConstant.HttpUserAgentValue);
                if (AidedBase.NetworkRequestsPort == null)
                {
                    AidedBase.LogProt?.Info($"不存在获取数据的方式HttpRequestPost为空");
                    return string.Empty;
                }
                //超时时间15秒
                var response = AidedBase.NetworkRequestsPort.Get(url, headers, 3000, 15000);
                //轮询状态码 408表示超时
                if (response.Status == HttpStatus.Timeout)
                {
                    // A timeout status yields the sentinel "Timeout" instead of empty, so callers
                    // can tell a timed-out poll apart from other failures, which all return empty.
                    AidedBase.LogProt?.Info(nameof(NewGetVerifyCode) + "：轮询超时: ");
                    return "Timeout";
                }
                else if (response.Status == HttpStatus.Success)
                {
                    return response.Content;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error($"GetVerifyCode失败,{ex.Message}_{ex.HResult}", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取购买信息
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="parameters">URL后面所附加的参数</param>
        /// <returns></returns>
        internal string NewGetBuyInformation(string url, string parameters = "")
        {
            try
            {
                if (!string.IsNullOrEmpty(parameters))
                {
                    url += parameters;
                }
                else
                {
                    AidedBase.LogProt?.Info($"{nameof(NewGetBuyInformation)}：");
                }
                Dictionary<string, string> headers = new Dictionary<string, string>();
                // Unlike the other calls, this request sends an extra buy-information header
                // alongside the user agent.
                headers.Add(CommonHttpConstant.HttpBuyInfoHeaderName, CommonHttpConstant.HttpBuyInfoHeaderValue);
                headers.Add(CommonHttpConstant.HttpUserAgentName, CommonHttpConstant.HttpUserAgentValue);
                if (AidedBase.NetworkRequestsPort == null)
                {
                    AidedBase.LogProt?.Info("不存在获取数据的方式HttpRequestPost为空");
                    return string.Empty;
                }
                //超时时间15秒
                HttpResponseInfo response = AidedBase.NetworkRequestsPort.Get(url, headers, 3000, 15000);
                //超时
                if (response.Status == HttpStatus.Timeout)
                {
                    AidedBase.LogProt?.Info($"{nameof(NewGetBuyInformation)}：轮询超时");
                    return "Timeout";
                }
                else if (response.Status == HttpStatus.Success)
                {
                    return response.Content;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error($"{nameof(NewGetBuyInformation)}异常,{ex.Message}_{ex.HResult}", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 轮询获取订单详情
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="parameters">URL后面所附加的参数</param>
        /// <returns></returns>
        internal string NewGetPayYesOrderDetail(string url, string token, string parameters = "")
        {
            try
            {
                if (!string.IsNullOrEmpty(parameters))
                {
                    url += parameters;
                }
                else
                {
                    AidedBase.LogProt?.Info($"{nameof(NewGetPayYesOrderDetail)}: ");
                }
                Dictionary<string, string> headers = new Dictionary<string, string>();
                // The caller's token is sent as the authorization header value exactly as passed,
                // so any scheme prefix must already be part of it.
                headers.Add(CommonHttpConstant.HttpAuthorizationName, token);
                headers.Add(CommonHttpConstant.HttpUserAgentName, CommonHttpConstant.HttpUserAgentValue);
                if (AidedBase.NetworkRequestsPort == null)
                {
                    AidedBase.LogProt?.Info("不存在获取数据的方式HttpRequestPost为空");
                    return string.Empty;
                }
                //超时时间15秒
                var response = AidedBase.NetworkRequestsPort.Get(url, headers, 3000, 15000);
                // There is no timeout sentinel here: every non-success status, timeout included,
                // returns empty.
                if (response.Status == HttpStatus.Success)
                {
                    return response.Content;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error($"GetPayYesOrderDetail失败,{ex.Message}_{ex.HResult}", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 统计点击次数
        /// </summary>
        /// <param name="url"></param>
        internal void NewGetBuyShowCount(string url)
        {
            // The request runs on a thread-pool task and the method returns before it completes;
            // the response is discarded, so only the request's effect on the server matters.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    Dictionary<string, string> headers = new Dictionary<string, string>();
                    headers.Add(CommonHttpConstant.HttpUserAgentName, CommonHttpConstant.HttpUserAgentValue);
                    // A missing request port is skipped silently here, without the log entry the
                    // other methods write.
                    if (AidedBase.NetworkRequestsPort != null)
                    {
                        AidedBase.NetworkRequestsPort.Get(url, headers, 3000, 15000);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are caught inside the task, so they are logged rather than left
                    // unobserved on it.
                    AidedBase.LogProt?.Error($"GetBuyShowCount失败,{ex.Message}_{ex.HResult}", ex);
                }
            });
        }
        #endregion
    }

}
