/*
 * Private constructor of the purchase request: it sets the order-creation path and an empty
 * parameter table, then calls InitServer with the order's inputs.
 */
using System.Collections.Generic;
using IxdeNia.Models;

namespace IxdeNia.Services
{
    public partial class BuyProductcComboServer
    {
        /// <summary>
        /// 每个实例在构造时提交一次购买请求，结果在构造完成后读取
        /// </summary>
        private BuyProductcComboServer(Combo combo, string phone, string verify, string discount, bool isflush)
        {
            address = "/order/create";
            _paramenter = new Dictionary<string, string>();
            InitServer(combo, phone, verify, discount, isflush);
        }
    }
}
