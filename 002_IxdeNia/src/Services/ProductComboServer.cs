/*
 * Fetches the combo list for one product from a remote endpoint when an instance is built, and
 * exposes it through _getCombos. The constructor creates the query parameters and calls
 * InitServer, which adds pid and quantity, builds the URL and query string, and passes them to
 * HttpHelperBaseGetData. That method tries HttpHelperBase twice, then falls back to
 * NewHttpHelperBaseGetData, which tries NewHttpHelperBase twice. Exceptions are caught and logged,
 * so a failed fetch leaves _getCombos as the empty list set at the start.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TS.Base;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;

namespace IxdeNia.Services
{
    public class ProductComboServer
    {
        private readonly string address = AidedBase.ProductPackageProductid;
        private Dictionary<string, string> _paramenter;
        /// <summary>
        /// Starts as an empty list and is replaced only when a reply is deserialized.
        /// </summary>
        public List<Combo> _getCombos { get; set; }

        /// <summary>
        /// Each call builds a new instance and so repeats the whole network fetch; nothing is
        /// cached.
        /// </summary>
        public static ProductComboServer GetInstance()
        {
            return new ProductComboServer();
        }

        private ProductComboServer()
        {
            _paramenter = new Dictionary<string, string>();
            InitServer();
        }

        private void InitServer()
        {
            _getCombos = new List<Combo>();
            try
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Info(@"初始化套餐服务器！" + "……");

                }

                int pid = AidedBase.ProductMinPid;
                // A pid of 0 is only logged; the request still goes out with pid=0.
                if (pid == 0)
                {
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info(string.Format(@"产品Pid为：{0}", pid));
                    }
                }

                // Add throws on a duplicate key, so these lines rely on InitServer running once
                // per instance, from the constructor.
                _paramenter.Add(@"pid", pid.ToString());
                _paramenter.Add(@"quantity", (1).ToString());

                string url = AidedBase.GetHttpUrlStitch(address);
                string parameter = AidedBase.GetHttpPatamenter(_paramenter);
                HttpHelperBaseGetData(url, parameter);
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Error(@"初始化套餐服务器失败", e);
                }
            }
        }

        private void HttpHelperBaseGetData(string urlstr, string paramenterstr)
        {
            try
            {
                HttpHelperBase httpHelper = new HttpHelperBase();
                string jsonString = httpHelper.GetProduct(urlstr, paramenterstr);
                // A null or empty reply is retried once with the same helper before the fallback
                // is used.
                if (string.IsNullOrEmpty(jsonString))
                {
                    jsonString = httpHelper.GetProduct(urlstr, paramenterstr);
                    if (string.IsNullOrEmpty(jsonString))
                    {
                        // Returning here skips the parse below, since the fallback sets _getCombos
                        // itself.
                        NewHttpHelperBaseGetData(urlstr, paramenterstr);
                        return;
                    }
                }

                _getCombos = JsonConvert.DeserializeObject<List<Combo>>(jsonString);
                if (_getCombos.Count < 1)
                {
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info(@"");
                    }
                }
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Error(@"初始化套餐服务器失败！", e);
                }
            }
        }

        private void NewHttpHelperBaseGetData(string newurl, string newparamenter)
        {
            try
            {
                NewHttpHelperBase httpHelper = new NewHttpHelperBase();
                string jsonString = httpHelper.NewGetProduct(newurl, newparamenter);
                if (string.IsNullOrEmpty(jsonString))
                {
                    jsonString = httpHelper.NewGetProduct(newurl, newparamenter);
                    if (!string.IsNullOrEmpty(jsonString))
                    {
                        _getCombos = JsonConvert.DeserializeObject<List<Combo>>(jsonString);
                    }
                    // If both fallback attempts return nothing, _getCombos keeps the empty list
                    // from InitServer.
                    return;
                }

                _getCombos = JsonConvert.DeserializeObject<List<Combo>>(jsonString);
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Error(@"初始化新套餐服务器失败！", e);
                }
            }
        }
    }
}
