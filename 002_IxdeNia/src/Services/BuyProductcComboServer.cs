/*
 * Submits a combo purchase request to the shop server and keeps the outcome in fields that the
 * caller reads afterwards. InitServer resets the result fields and builds the form parameters, or
 * reuses the previous request's set when isflush is false. It stores them in
 * AidedBase.OldParamenter and posts them through HttpHelperBaseGetData, which falls back to
 * NewHttpHelperBaseGetData when the first helper returns nothing or "{}". Both methods read the
 * status, treat "000000" as success, and then either deserialize the data into the cart or keep
 * the server's heading as the message. The status code, message and cart are static, so all
 * instances share them and each request overwrites the previous result.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.ViewModels;

namespace IxdeNia.Services
{
    public partial class BuyProductcComboServer
    {
        private readonly string address;

        /// <summary>
        /// Set only when the server status equals "000000". It is cleared at the start of every
        /// request and whenever a request throws.
        /// </summary>
        public bool _isBuyComboSuccess { get; set; }

        private Dictionary<string, string> _paramenter;
        /// <summary>
        /// Holds the raw status value of the most recent response, or empty when no response could
        /// be read.
        /// </summary>
        public static string _serverStatusCode { get; set; } = "";

        /// <summary>
        /// Replaced with a fresh empty cart at the start of each request and filled from the
        /// response's data on success.
        /// </summary>
        public static ShoppingCart _shoppingCart = new ShoppingCart();

        /// <summary>
        /// Holds the heading text from a failed response, or a fixed message when the fallback
        /// request returns nothing or "{}".
        /// </summary>
        public static string _massage { get; set; } = "";

        /// <summary>
        /// Creates a new instance on every call. The static result fields are still shared between
        /// all instances.
        /// </summary>
        public static BuyProductcComboServer GetInstance(Combo combo,string phone,string verify="",string discount="",bool isflush=true)
        {
            return new BuyProductcComboServer(combo,phone, verify, discount, isflush);
        }
        /// <summary>
        /// 服务器返回数据
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="phone"></param>
        /// <param name="verify"></param>
        /// <param name="discount"></param>
        private void InitServer(Combo combo, string phone, string verify = "", string discount = "",
            bool isflush = true)
        {
            _isBuyComboSuccess = false;
            _serverStatusCode = "";
            _massage = "";
            _shoppingCart = new ShoppingCart();
            try
            {
                // Reuse needs isflush to be false and more than one stored parameter; otherwise a
                // fresh set is built. The stored dictionary is the same object, so removing verify
                // here also removes it from AidedBase.OldParamenter.
                if (AidedBase.OldParamenter.Count > 1 && !isflush)
                {
                    AidedBase.LogProt?.Info("1>>>OldParamenter");
                    _paramenter = AidedBase.OldParamenter;
                    if (_paramenter.ContainsKey("verify"))
                    {
                        _paramenter.Remove("verify");
                    }
                }
                else
                {
                    AidedBase.LogProt?.Info("2>>>OldParamenter===1");
                    _paramenter.Add("regionId", combo.Cart.ToString());
                    _paramenter.Add("siteId", combo.SiteId.ToString());
                    // The combo id becomes part of the key: for example, id 12 gives the key
                    // combo[12] with quantity 1.
                    _paramenter.Add("combo[" + combo.Id + "]", "1");
                    _paramenter.Add("currency", combo.Currency);
                    _paramenter.Add("language", combo.Language);
                    _paramenter.Add("ref", "www.shop.example");
                    _paramenter.Add("paymentPlan", "true");
                    _paramenter.Add("phone", phone);
                    _paramenter.Add("verify", verify);
                    if (!string.IsNullOrEmpty(discount))
                    {
                        _paramenter.Add("discount", discount);
                    }
                    // A non-empty value read from the config file marks the order as an affiliate
                    // order and adds three extra fields.
                    string advertisChannel = this.IsAdvertisChannel();
                    if (!string.IsNullOrEmpty(advertisChannel))
                    {
                        _paramenter.Add("affiliate", advertisChannel);
                        _paramenter.Add("affiliateTime", "1");
                        _paramenter.Add("tourNum", "1");
                    }
                }
                // Saved before sending, so that a later call with isflush false can resend the
                // same parameters.
                AidedBase.OldParamenter = _paramenter;
                var urlstr = AidedBase.GetHttpUrlStitchCommon(address);
                var paramenterstr = AidedBase.GetHttpPatamenter(_paramenter);
                HttpHelperBaseGetData(urlstr, paramenterstr);
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("InitBuyerInfoServer>>", ex);
            }
        }
        /// <summary>
        /// WebRequestBase 获取购买信息的地址 24.0.0
        /// </summary>
        private void HttpHelperBaseGetData(string urlstr, string paramenterstr)
        {
            try
            {
                string jsonstr = new HttpHelperBase().GetBuyInformation(urlstr, paramenterstr);
                // An empty or "{}" reply is not treated as a failure here. The same URL and
                // parameters are retried with the second helper, which sets the result fields
                // itself.
                if (jsonstr == "{}" || string.IsNullOrEmpty(jsonstr))
                {
                    NewHttpHelperBaseGetData(urlstr, paramenterstr);
                    return;
                }
                string status = AidedBase.ReadJsonObjectKey(jsonstr, "status");
                _serverStatusCode = status; 
                // Success is an exact string match, so any other status, including empty, leaves
                // the flag false.
                _isBuyComboSuccess = status == "000000";
                if (string.IsNullOrEmpty(status))
                {
                    GAHelpers.GAPaySubmitFailedReason("Empty");
                }
                if (_isBuyComboSuccess)
                {
                    var data = AidedBase.ReadJsonObjectKey(jsonstr, "data");
                    if (data != "")
                    {
                        _shoppingCart = JsonConvert.DeserializeObject<ShoppingCart>(data);
                    }
                    else
                    {
                        AidedBase.LogProt?.Info($"heading{ _massage}");
                    }
                }
                else 
                {
                    AidedBase.LogProt?.Info($"status{status}");
                    GAHelpers.GAPaySubmitFailedReason("status_" + status);
                    // Removes the literal "_x000D_" plus newline sequence from the heading before
                    // it is kept as the message.
                    _massage = AidedBase.ReadJsonObjectKey(jsonstr, "heading").Replace("_x000D_\n", ""); 
                    AidedBase.LogProt?.Info($"heading{ _massage}");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed deserialization of the cart, marks the
                // purchase as failed and leaves the message unchanged.
                _isBuyComboSuccess = false;
                AidedBase.LogProt?.Error("初始化BuyingProcess页面错误", ex);
            }
        }
        /// <summary>
        /// NewWebRequest 获取购买信息的地址 25.0.0
        /// </summary>
        /// <param name="newurl"></param>
        /// <param name="newparamenter"></param>
        private void NewHttpHelperBaseGetData(string newurl, string newparamenter)
        {
            try
            {
                string jsonstr = new NewHttpHelperBase().NewGetBuyInformation(newurl, newparamenter); 
                // This helper is the last step of the chain. Empty and "{}" replies become
                // failures with different messages, and only the "{}" case is reported through
                // GAHelpers.
                if (string.IsNullOrEmpty(jsonstr))
                {
                    _isBuyComboSuccess = false;
                    _massage = "请求服务器异常";
                    _serverStatusCode = "";
                    return;
                }
                if (jsonstr == "{}")
                {
                    _isBuyComboSuccess = false;
                    _massage = "服务器返回数据为空";
                    _serverStatusCode = "";
                    GAHelpers.GAPaySubmitFailedReason("EmptyResponse");
                    return;
                }
                var status = AidedBase.ReadJsonObjectKey(jsonstr, "status"); 
                _serverStatusCode = status;
                _isBuyComboSuccess = status == "000000"; 
                if (string.IsNullOrEmpty(status))
                {
                    GAHelpers.GAPaySubmitFailedReason("Empty");
                }
                if (!_isBuyComboSuccess)
                {
                    AidedBase.LogProt?.Info("status>>" + status);
                    GAHelpers.GAPaySubmitFailedReason("status_" + status);
                    _massage = AidedBase.ReadJsonObjectKey(jsonstr, "heading").Replace("_x000D_\n", "");
                    AidedBase.LogProt?.Info("heading>>" + _massage);
                }
                else
                {
                    var data = AidedBase.ReadJsonObjectKey(jsonstr, "data");
                    if (data != "")
                    {
                        _shoppingCart = JsonConvert.DeserializeObject<ShoppingCart>(data);
                    }
                    else
                    {
                        AidedBase.LogProt?.Info("heading>>" + _massage);
                    }
                }
            }
            catch (Exception ex)
            {
                _isBuyComboSuccess = false;
                AidedBase.LogProt?.Error("NewShoppingCart",ex);  
            }
        }

        /// <summary>
        /// 获取是否广告购买
        /// </summary>
        /// <returns></returns>
        private string IsAdvertisChannel()
        {
            string path, affiliatetime;
            try
            {
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                if (baseDirectory == null)
                {
                    baseDirectory = "";
                }
                // The file is looked for in the application's base directory. If it does not
                // exist, the method returns empty and no affiliate fields are sent.
                path = Path.Combine(baseDirectory, "cconfig.txt");
                if (File.Exists(path))
                {
                    FileStream stream = new FileStream(path, FileMode.Open);
                    string content = new StreamReader(stream, Encoding.GetEncoding("utf-8"), true).ReadToEnd();
                    stream.Close();
                    // Takes the trimmed text between the last '&' and the last '.'. For example,
                    // "abc&xyz.txt" gives start 4 and length 7-3-1 = 3, which is "xyz". With no
                    // '&' the start is 0. If the '.' is missing or comes before the '&', the
                    // length is negative and Substring throws; the catch below turns that into an
                    // empty result.
                    affiliatetime = content.Substring(content.LastIndexOf("&") + 1,
                        content.LastIndexOf(".") - content.LastIndexOf("&") - 1).Trim();
                }
                else
                {
                    affiliatetime = string.Empty;
                }
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("获取文件异常", ex);
                affiliatetime = string.Empty;
            }
            return affiliatetime;
        }
    }
}
