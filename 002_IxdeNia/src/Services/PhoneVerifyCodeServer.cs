/*
 * Requests an SMS verification code for a phone number as a side effect of construction.
 * GetInstance builds an object whose constructor calls InitServer, which encodes the phone as a
 * request parameter and passes it to HttpHelperBaseGetData. That method tries one HTTP helper and
 * falls back to NewHttpHelperBaseGetData when the reply is empty or "403". Both paths copy
 * status_code and message from the JSON reply into the instance success flag and the two static
 * properties, so callers read results after construction returns. Exceptions are logged and
 * swallowed, which leaves whatever values were set before the failure.
 */
using System.Runtime.CompilerServices;
namespace IxdeNia.Services
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using TS.Base;
    using IxdeNia.Helpers.Context;
    public class PhoneVerifyCodeServer
    {
        private readonly string address;
        /// <summary>
        /// Static, so every instance shares and overwrites it; InitServer clears it at the start of
        /// each request.
        /// </summary>
        public static string _serverStatusCode { get; set; } = "";
        public static string _massage { get; set; } = "";
        /// <summary>
        /// Set to true only when the reply's status_code is exactly "200".
        /// </summary>
        public bool _getVerifyCodeSuccess { get; set; }
        private Dictionary<string, string> _paramenter;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PhoneVerifyCodeServer GetInstance(string phone)
        {
            // Each call makes a new instance, and the request has already completed by the time it
            // is returned.
            return new PhoneVerifyCodeServer(phone);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PhoneVerifyCodeServer(string phone)
        {
            address = "http://api.example/personal_center/v1/sms_code/";

            _paramenter = new Dictionary<string, string>();
            InitServer(phone);


        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitServer(string phone)
        {
            // Results are reset first so that an exception leaves a failed state instead of values
            // from a previous request.
            _getVerifyCodeSuccess = false;
            _serverStatusCode = "";
            _massage = "";

            try
            {
                // Logging is optional; when the logger is null the message is skipped.
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Info("Getting phone verify code ...", new object[0]);
                }
                // The dictionary is new for each instance, so this Add runs once and cannot hit a
                // duplicate key.
                _paramenter.Add("phone", phone);
                string urlstr = address;
                string paramenterstr = AidedBase.GetHttpPatamenter(_paramenter);
                HttpHelperBaseGetData(urlstr, paramenterstr);
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("GetVerityCode:", e);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HttpHelperBaseGetData(string urlstr, string paramenterstr)
        {
            try
            {
                string backStr = new HttpHelperBase().GetVerifyCode(urlstr, paramenterstr);
                // An empty reply or the literal "403" switches to the fallback helper, and that
                // helper's outcome alone then sets the results.
                if (string.IsNullOrEmpty(backStr) || backStr == "403")
                {
                    NewHttpHelperBaseGetData(urlstr, paramenterstr);
                    return;
                }
                string code = AidedBase.ReadJsonObjectKey(backStr, "status_code");
                _serverStatusCode = code;
                // For example, a status_code of "200" gives true, while "400" or a missing key
                // gives false.
                _getVerifyCodeSuccess = code == "200";
                if (string.IsNullOrEmpty(code))
                {
                    // A missing status_code is reported as a backend data error, and the failure
                    // branch below reports it again with an empty code suffix.
                    GAHelpers.GAReasonOfGetVerifCodeFailed("后台返回数据错误");
                }
                AidedBase.LogProt?.Info("请求出错" + code, new object[0]);
                // Quote characters are stripped from the message value before it is stored.
                _massage = AidedBase.ReadJsonObjectKey(backStr, "message").Replace("\"", "");
                if (_getVerifyCodeSuccess == false)
                {
                    GAHelpers.GAReasonOfGetVerifCodeFailed("NewGetVerifCodeFailed_" + code);
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("Get Verity Code:" + _massage, new object[0]);
                    }
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("GetVerityCode:", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewHttpHelperBaseGetData(string newurl, string newparamenter)
        {

            try
            {

                string backStr = new NewHttpHelperBase().NewGetVerifyCode(newurl, newparamenter);
                // Here "403" is treated as rate limiting, and the stored message says that the
                // same phone must wait 60 seconds between requests.
                if (backStr == "403")
                {
                    _getVerifyCodeSuccess = false;
                    _massage = "用户调用频率过高,同一个手机号请求间隔60s.";
                    _serverStatusCode = "403";
                    GAHelpers.GAReasonOfGetVerifCodeFailed("用户调用频率过高");
                }
                else if (string.IsNullOrEmpty(backStr))
                {
                    _getVerifyCodeSuccess = false;
                    _massage = "无返回数据";
                    // An empty reply also reports status "403", so the code alone does not
                    // separate it from rate limiting.
                    _serverStatusCode = "403";
                }
                else
                {
                    // Parsing matches the first helper's path, with distinct log text.
                    string code = AidedBase.ReadJsonObjectKey(backStr, "status_code");
                    _serverStatusCode = code;
                    _getVerifyCodeSuccess = code == "200";
                    if (string.IsNullOrEmpty(code))
                    {
                        GAHelpers.GAReasonOfGetVerifCodeFailed("后台返回数据错误");
                    }
                    AidedBase.LogProt?.Info("New Get Verity Code:" + code, new object[0]);
                    _massage = AidedBase.ReadJsonObjectKey(backStr, "message").Replace("\"", "");
                    if (!_getVerifyCodeSuccess)
                    {
                        GAHelpers.GAReasonOfGetVerifCodeFailed("NewGetVerifCodeFailed_" + code);
                        if (AidedBase.LogProt != null)
                        {
                            AidedBase.LogProt.Info("New Get Verity Code Message:" + _massage, new object[0]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("Get Verity Code:", e);
            }
        }

    }
}
