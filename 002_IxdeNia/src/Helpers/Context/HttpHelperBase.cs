/*
 * Sends synchronous GET requests by blocking on HttpClient tasks and returns the response body as
 * a string, with an empty string standing for a non-success status or a caught exception. A static
 * constructor first sets process-wide TLS and certificate rules, which take effect before this
 * type is first used. Each method builds its own HttpClient, appends an optional parameter string
 * to the URL, adds a JSON content-type header and sometimes an agent or bearer header, and limits
 * the wait to 15 seconds, either through a timed Wait or through client.Timeout. Exceptions are
 * logged by HResult, and two methods also report the code through GAHelpers. GetBuyShowCount runs
 * in the background and hands failures to NewHttpHelperBase.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using IxdeNia;

namespace IxdeNia.Helpers.Context
{
    public class HttpHelperBase
    {
        /// <summary>
        /// Runs once, before the first instance or static member of this type is used; the settings
        /// are global to ServicePointManager, so they also affect other code in the process that
        /// goes through it.
        /// </summary>
        static HttpHelperBase()
        {
            // The assignment replaces the protocol set rather than adding to it, so only TLS 1.2
            // is offered.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
        }

        /// <summary>
        /// Accepts a server certificate only when the platform's own chain and name checks reported
        /// no error.
        /// </summary>
        private static bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns the body on a 2xx status, the literal "Request timeout" if no response arrives
        /// within 15 seconds, and an empty string for any other status or any exception, so callers
        /// must check for the timeout text separately.
        /// </summary>
        internal string GetVerifyCode(string url, string parameters = "")
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add(Constant.ConstData.KeyContentType, Constant.ConstData.ValueJson);

                    // Parameters are appended verbatim, so they must already carry their own "?"
                    // or "&" and be URL-encoded; an empty value is only logged, and the bare URL
                    // is requested.
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        url += parameters;
                    }
                    else
                    {
                        AidedBase.LogProt?.Info("SendVerifCode url parameters is null or empty");
                    }

                    using (var req = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        var t = client.SendAsync(req, HttpCompletionOption.ResponseContentRead);
                        // This timed wait is the only limit here, because client.Timeout keeps its
                        // default; on timeout, the using blocks dispose the client and the request
                        // while the send is still pending.
                        if (!t.Wait(15000))
                        {
                            AidedBase.LogProt?.Info("GetVerifyCode result buy information success");
                            return "Request timeout";
                        }

                        if (t.Result.IsSuccessStatusCode)
                        {
                            // ResponseContentRead means the body is already buffered when this
                            // read blocks on the content task.
                            return t.Result.Content.ReadAsStringAsync()?.Result;
                        }

                        return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // One particular HResult is logged at Info level without the exception object;
                // every other code goes to Error with the exception attached.
                if (ex.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info(string.Format("Http_Fail message:[{0}] code:[{1}]", ex.Message, ex.HResult));
                }
                else
                {
                    AidedBase.LogProt?.Error($"GetVerifyCode get data failed message:{ex.Message} code:{ex.HResult}", ex);
                }

                // Every caught failure is reported with its HResult as text before the empty
                // result is returned.
                GAHelpers.GAReasonOfGetVerifCodeFailed($"{ex.HResult}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike GetVerifyCode, the time limit comes from client.Timeout, so Wait() has no bound
        /// of its own; a timeout surfaces as an exception in the catch block, which returns an
        /// empty string.
        /// </summary>
        internal string GetProduct(string url, string parameters = "")
        {
            try
            {
                if (!string.IsNullOrEmpty(parameters))
                {
                    url += parameters;
                }
                else
                {
                    AidedBase.LogProt?.Info("GetVerifyCode parameters is null or empty");
                }

                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = new TimeSpan(0, 0, 15);
                    client.DefaultRequestHeaders.Add(Constant.ConstData.KeyContentType, Constant.ConstData.ValueJson);

                    using (var req = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        var t = client.SendAsync(req, HttpCompletionOption.ResponseContentRead);
                        t.Wait();
                        // For status 429 with a Retry-After header, the calling thread sleeps for
                        // that long and then returns an empty string rather than retrying, leaving
                        // any retry to the caller. Without the header, execution falls through to
                        // the success check, which fails for 429, so an empty string is returned
                        // at once.
                        if (t.Result.StatusCode == (System.Net.HttpStatusCode)429)
                        {
                            AidedBase.LogProt?.Info("Stop request because of 429.", 429);
                            if (t.Result.Headers.Contains("Retry-After"))
                            {
                                // The header is rendered as text and parsed as whole seconds; for
                                // example, "30" sleeps 30000 ms. A date-form value makes Parse
                                // throw into the outer catch, which also returns an empty string.
                                int seconds = int.Parse(t.Result.Headers.RetryAfter.ToString());
                                try
                                {
                                    System.Threading.Thread.Sleep(seconds * 1000);
                                }
                                catch
                                {
                                    AidedBase.LogProt?.Info(string.Format("await [{0}] second success.", seconds));
                                }

                                AidedBase.LogProt?.Info($"[{seconds}] count is ok. continue connect.");
                                return string.Empty;
                            }
                        }

                        if (t.Result.IsSuccessStatusCode)
                        {
                            return t.Result.Content.ReadAsStringAsync()?.Result;
                        }

                        return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info($"Http_Fail message:[{ex.Message}] code:[{ex.HResult}]");
                }
                else
                {
                    AidedBase.LogProt?.Error(string.Format("GetVerifyCode get data failed message:{0} code:{1}", ex.Message, ex.HResult), ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Follows the same flow as GetVerifyCode, with a fixed User-Agent header added and
        /// failures reported through GAPaySubmitFailedReason.
        /// </summary>
        internal string GetBuyInformation(string url, string parameters = "")
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("User-Agent", "AlipayClient (tsph-hk/1.4.8.10 Linux Android 8.1.0)");
                    client.DefaultRequestHeaders.Add(Constant.ConstData.KeyContentType, Constant.ConstData.ValueJson);
                    if (!string.IsNullOrEmpty(parameters))
                    {
                        url += parameters;
                    }
                    else
                    {
                        AidedBase.LogProt?.Info("GetBuyInformation parameters is null or empty");
                    }

                    using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        var t = client.SendAsync(request, HttpCompletionOption.ResponseContentRead);
                        if (!t.Wait(15000))
                        {
                            AidedBase.LogProt?.Info("Request timeout!");
                            return "Request timeout";
                        }

                        if (t.Result.IsSuccessStatusCode)
                        {
                            return t.Result.Content.ReadAsStringAsync()?.Result;
                        }

                        return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info($"Http_Fail message:[{ex.Message}] code:[{ex.HResult}]");
                }
                else
                {
                    AidedBase.LogProt?.Error(string.Format("GetVerifyCode get data failed message:{0} code:{1}", ex.Message, ex.HResult), ex);
                }

                GAHelpers.GAPaySubmitFailedReason($"{ex.HResult}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Sends the token as given under the header name held in KeyBearer; no scheme prefix is
        /// added here, and the 15-second limit comes from client.Timeout.
        /// </summary>
        internal string GetPayYesOrderDetail(string url, string token, string parameters = "")
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = new TimeSpan(0, 0, 15);
                    client.DefaultRequestHeaders.Add(Constant.ConstData.KeyBearer, token);
                    client.DefaultRequestHeaders.Add(Constant.ConstData.KeyContentType, Constant.ConstData.ValueJson);

                    if (!string.IsNullOrEmpty(parameters))
                    {
                        url += parameters;
                    }
                    else
                    {
                        AidedBase.LogProt?.Info("GetBuyInformation parameters is null or empty");
                    }

                    using (var req = new HttpRequestMessage(HttpMethod.Get, url))
                    {
                        var t = client.SendAsync(req, HttpCompletionOption.ResponseContentRead);
                        t.Wait();
                        if (t.Result.IsSuccessStatusCode)
                        {
                            return t.Result.Content.ReadAsStringAsync()?.Result;
                        }

                        return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // Two HResult values are logged at Info level; any other value goes to Error with
                // the exception attached.
                if (ex.HResult == -2146233088)
                {
                    AidedBase.LogProt?.Info($"Http_Fail message:[{ex.Message}] code:[{ex.HResult}]");
                }
                else if (ex.HResult == -2146233040)
                {
                    AidedBase.LogProt?.Info($"GetPayYesOrderDetail get data failed [{ex.Message}] , code:[{ex.HResult}]");
                }
                else
                {
                    AidedBase.LogProt?.Error($"GetPayYesOrderDetail get data failed [{ex.Message}] , code:[{ex.HResult}]", ex);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns at once, because the request runs on a Task.Factory task that nothing awaits, so
        /// the caller learns nothing of the outcome.
        /// </summary>
        internal void GetBuyShowCount(string url)
        {
            Task.Factory.StartNew(
                () =>
                {
                    try
                    {
                        using (HttpClient client = new HttpClient())
                        {
                            client.Timeout = new TimeSpan(0, 0, 15);
                            client.DefaultRequestHeaders.Add(Constant.ConstData.KeyContentType, Constant.ConstData.ValueJson);

                            using (var req = new HttpRequestMessage(HttpMethod.Get, url))
                            {
                                // The response is discarded, and SendAsync does not throw for a
                                // non-success status, so only transport errors and timeouts reach
                                // the fallback.
                                client.SendAsync(req).Wait();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AidedBase.LogProt?.Info(string.Format("GetBuyShowCount failed reason:[{0}] , code:[{1}]", ex.Message, ex.HResult));
                        // Passes the same URL to NewHttpHelperBase exactly once, from inside the
                        // background task.
                        new NewHttpHelperBase().NewGetBuyShowCount(url);
                    }
                });
        }
    }
}
