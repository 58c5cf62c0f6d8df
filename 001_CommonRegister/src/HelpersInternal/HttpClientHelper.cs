/*
 * Sends JSON requests to the account service and turns the replies into typed data and integer
 * result codes. Post<T> and Get<T> feed Request<T>, which serializes the body and can encrypt it.
 * Request<T> then joins the path to NewRegisterBuyHelper.AccountDomain and sends it with
 * HttpWebRequest through RequestFun. An empty reply is sent again through CommonUrlAction, but
 * only once that has been initialised. GetData unwraps the reply and decrypts its Data, falling
 * back to GetNoDecryptData; the caller's callback runs only on success.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Net;
using CommonRegister.Helpers;
using CommonRegister.Models.HttpJsons;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 处理http请求
    /// </summary>
    class HttpClientHelper
    {
        /// <summary>
        /// The client environment named to the account service in the CommunicationEnvironment
        /// header.
        /// </summary>
        internal const string CommunicationEnvironment = "Windows";

        /// <summary>
        /// Runs once, before the class is first used, and sets the process-wide ServicePointManager
        /// protocols, so requests made here may negotiate TLS 1.0, 1.1 or 1.2.
        /// </summary>
        static HttpClientHelper()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; 
        }

        /// <summary>
        /// 拼接URL地址
        /// </summary>
        /// <param name="baseurl"></param>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string CombineUrl(string baseurl, string site)
        {
            // When baseurl ends with the fixed marker string its last character is dropped, and
            // site gets that marker put in front when it does not already start with it.
            if (!string.IsNullOrWhiteSpace(baseurl) && baseurl.EndsWith("UNREADABLE_838"))
            {
                baseurl = baseurl.Substring(0, baseurl.Length - 1);
            }

            if (!site.StartsWith("UNREADABLE_838"))
            {
                site = "UNREADABLE_838" + site;
            }
            return baseurl + site;
        }

        /// <summary>
        /// Sends the JSON body under a fixed method string; its signature matches the actRequest
        /// delegate that Request&lt;T&gt; takes.
        /// </summary>
        protected static string Post(string url, string strJson, Dictionary<string, string> headers = null)
        {
            return RequestFun("UNREADABLE_25516", url, strJson, headers);
        }

        protected static string Get(string url, string strJson, Dictionary<string, string> headers = null)
        {
            // A GET carries no body, as the host's GET fallback below sends none.
            return RequestFun("UNREADABLE_25528", url, string.Empty, headers);
        }

        /// <summary>
        /// Returns the response body only for status OK; any other outcome, including exceptions
        /// from creating, sending or reading the request, is logged and yields an empty string,
        /// which Request&lt;T&gt; treats as the cue for its fallback.
        /// </summary>
        protected static string RequestFun(string method, string url, string strJson, Dictionary<string, string> headers = null)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                var data = Encoding.UTF8.GetBytes(strJson);

                request.Method = method;
                // Timeout is in milliseconds, so 30000 allows 30 seconds for the response.
                request.Timeout = 30000;
                if (headers != null)
                {
                    foreach (var item in headers)
                    {
                        // One header name, compared ignoring case, is never copied; ContentType is
                        // set separately below.
                        if (item.Key.Equals("UNREADABLE_25538", StringComparison.InvariantCultureIgnoreCase))
                        {
                            continue;
                        }

                        request.Headers[item.Key] = item.Value;
                    }
                }
                request.ContentType = "UNREADABLE_20234";
                // An empty body writes nothing and leaves ContentLength unset, which is the case
                // for every GET here; ContentLength has to be set before the request stream is
                // opened.
                if (data.Length > 0)
                {
                    request.ContentLength = data.Length;
                    using (var reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(data, 0, data.Length);
                    }
                }

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    LogHelper.WriteLog(string.Format("UNREADABLE_25554", response.StatusCode));
                    // A status other than OK that reaches here falls through to the empty-string
                    // return.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var resStream = response.GetResponseStream())
                        {
                            using (var streamReader = new StreamReader(resStream))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Default headers that the fallback path uses when the caller gave null or an empty
        /// dictionary.
        /// </summary>
        private static Dictionary<string, string> GetHeaders()
        {
            return new Dictionary<string, string>()
            {
                {"UNREADABLE_20206", "UNREADABLE_20234" }
            };
        }

        /// <summary>
        /// Round-trips the text through its UTF-8 bytes before it goes to the fallback sender.
        /// </summary>
        private static string GetUtf8String(string postData)
        {
            return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(postData));
        }

        /// <summary>
        /// 网络请求，将入参json和接受参数反序列化为对应实体类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="webInterface"></param>
        /// <param name="jsonobj"></param>
        /// <param name="ActionDealData"></param>
        /// <returns></returns>
        private static int Request<T>(
            string webInterface
            , object jsonobj
            , Action<T> ActionDealData
            , Dictionary<string, string> headers
            , bool isNeedEncrypt
            , Func<string, string, Dictionary<string, string>, string> actRequest
            , bool isPost = false)
        {
            // Any exception below, including ones from GetData or from the callback, ends in the
            // catch and becomes 服务器错误.
            try
            {
                // A null jsonobj gives an empty body; otherwise the body is the serialized JSON,
                // encrypted afterwards when isNeedEncrypt is set.
                string strPost = string.Empty;
                if (jsonobj != null)
                {
                    strPost = ConvertHelper.SerializeObject(jsonobj);
                }

                if (isNeedEncrypt)
                {
                    strPost = ConvertHelper.Encrypt(strPost);
                }
                string url = CombineUrl(NewRegisterBuyHelper.AccountDomain, webInterface);
                
                // Only encrypted forms of the URL, body and headers are logged, and errors while
                // logging are swallowed so they cannot stop the request.
                try
                {
                    var urlenc = ConvertHelper.AesEncrypt(url, "UNREADABLE_24340", "UNREADABLE_24376");
                    var postenc = ConvertHelper.AesEncrypt(strPost, "UNREADABLE_25620", "UNREADABLE_24376");
                    var headersenc = ConvertHelper.AesEncrypt(ConvertHelper.SerializeObject(headers), "UNREADABLE_24340", "UNREADABLE_24376");

                    LogHelper.WriteLog(
                        "UNREADABLE_25656" + urlenc
                        + "UNREADABLE_25694" + postenc
                        + "UNREADABLE_25716" + headersenc);
                }
                catch (Exception)
                {

                }



                // Calls the first sender, which is this class's Post or Get; a null delegate
                // leaves strData null and leads into the fallback.
                string strData = actRequest ?.Invoke(url, strPost, headers);

                try
                {
                    var datasEnc = ConvertHelper.AesEncrypt(strData, "UNREADABLE_24340", "UNREADABLE_24376");

                    LogHelper.WriteLog("UNREADABLE_25738" + datasEnc);
                }
                catch (Exception)
                {

                }


                if (string.IsNullOrWhiteSpace(strData))
                {
                    // Without an initialised CommonUrlAction there is no second route, so the call
                    // reports 网络繁忙.
                    if (!CommonUrlAction.IsHasInitHttpRequest)
                    {
                        LogHelper.WriteLog("UNREADABLE_25770");
                        return (int)EnumType.HttpResult.网络繁忙;
                    }
                    // 对字符串再次转码
                    strPost = GetUtf8String(strPost);

                    // Example: null or zero-count headers are replaced by GetHeaders, while any
                    // non-empty dictionary is passed on unchanged.
                    headers = (headers == null || headers.Count == 0) ? GetHeaders() : headers;

                    // isPost makes the fallback use the same verb as the first attempt; an empty
                    // reply from the fallback also ends as 网络繁忙.
                    if (isPost)
                    {
                        strData = CommonUrlAction.PostHttptRequestContent(url, strPost, headers, 10000, 10000);
                    }
                    else
                    {
                        strData = CommonUrlAction.GetHttptRequestContent(url, headers, 10000, 10000);
                    }

                    if (string.IsNullOrEmpty(strData))
                    {
                        return (int)EnumType.HttpResult.网络繁忙;
                    }
                }

                LogHelper.WriteLog("UNREADABLE_25846" + strData);

                int status;
                // GetData sets status from the reply's Code, and ConvertHttpCode maps it to a
                // result value; only 请求成功 with a non-null callback hands tdata on, so callers
                // receive data on success alone.
                var tdata = GetData<T>(strData, out status);
                int result = ConvertHelper.ConvertHttpCode(status);

                if (result == (int)EnumType.HttpResult.请求成功 && ActionDealData != null)
                {
                    ActionDealData(tdata);
                }
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("UNREADABLE_25912", ex);
                return (int)EnumType.HttpResult.服务器错误;
            }
        }

        /// <summary>
        /// 将返回值反序列化为标准http返回实体类
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <param name="responsestr"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static TData GetData<TData>(string responsestr, out int status)
        {
            try
            {
                // First reply form: an outer ResponseData whose Data is an encrypted string, which
                // is decrypted and then deserialized into TData.
                var responseDataTemp = ConvertHelper.DeserializeObject<ResponseData>(responsestr);
                if (responseDataTemp == null)
                {
                    LogHelper.WriteLog("UNREADABLE_25964");

                    status = (int)EnumType.HttpResult.服务器错误;
                    return default(TData);
                }
                else
                {
                    LogHelper.WriteLog("UNREADABLE_26052");

                    status = responseDataTemp.Code;

                    string jsonData = responseDataTemp.Data;
                    jsonData = ConvertHelper.Decrypt(jsonData);

                    LogHelper.WriteLog("UNREADABLE_26132" + jsonData);

                    var responseData = ConvertHelper.DeserializeObject<TData>(jsonData);

                    LogHelper.WriteLog("UNREADABLE_26180");

                    return responseData;
                }
            }
            catch
            {
                // Any failure while decrypting or parsing re-reads the same text in the second
                // form, where Data already holds TData; status is set again there.
                LogHelper.WriteLog("UNREADABLE_26252");

                return GetNoDecryptData<TData>(responsestr, out status);
            }
        }

        /// <summary>
        /// 将返回值反序列化为标准http返回实体类
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <param name="responsestr"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static TData GetNoDecryptData<TData>(string responsestr, out int status)
        {
            // Exceptions here are not caught and pass to the caller, so in Request<T> they end as
            // 服务器错误.
            var responseDataTemp = ConvertHelper.DeserializeObject<ResponseDataBase<TData>>(responsestr);
            if (responseDataTemp == null)
            {
                LogHelper.WriteLog("UNREADABLE_26314");

                status = (int)EnumType.HttpResult.服务器错误;
                return default(TData);
            }
            else
            {
                status = responseDataTemp.Code;

                return responseDataTemp.Data;
            }
        }

        /// <summary>
        /// Passes the string Post method and isPost true, so both the first attempt and the
        /// fallback send a POST.
        /// </summary>
        internal static int Post<T>(string webInterface
            , object jsonobj
            , Action<T> ActionDealData
            , Dictionary<string, string> headers = null
            , bool isNeedEncrypt = false)
        {
            return Request<T>(webInterface, jsonobj, ActionDealData, headers, isNeedEncrypt, Post, true);
        }

        /// <summary>
        /// isPost false sends the fallback to GetHttptRequestContent, which takes no body, matching
        /// the body-less first attempt.
        /// </summary>
        internal static int Get<T>(string webInterface
            , object jsonobj
            , Action<T> ActionDealData
            , Dictionary<string, string> headers = null
            , bool isNeedEncrypt = false)
        {
            return Request<T>(webInterface, jsonobj, ActionDealData, headers, isNeedEncrypt, Get, false);
        }

        /// <summary>
        /// 带令牌的Get请求
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <param name="webInterface"></param>
        /// <param name="jsonobj"></param>
        /// <param name="ActionDealData"></param>
        /// <returns></returns>
        internal static int GetInfo<TData>(
            string token
            , string linksite
            , object jsonobj
            , Action<TData> setData)
        {
            try
            {
                // A null, empty or whitespace token returns 请求未授权拒绝 at once, without sending any
                // request.
                if (string.IsNullOrWhiteSpace(token))
                {
                    return (int)EnumType.HttpResult.请求未授权拒绝;
                }
                // Two headers are sent: a fixed pair, and a second whose value is a fixed prefix
                // followed by the token; as the dictionary is non-empty, the fallback path also
                // uses it unchanged.
                Dictionary<string, string> headers = new Dictionary<string, string> ();
                headers.Add("UNREADABLE_20206", "UNREADABLE_20234");
                headers.Add("UNREADABLE_20270", "UNREADABLE_20300" + token);

                // Encryption stays off, so jsonobj is serialized as plain JSON before the request.
                return Get<TData>(linksite, jsonobj, setData, headers);
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("UNREADABLE_26396", ex);
                return (int)EnumType.HttpResult.服务器错误;
            }
        }
    }
}
