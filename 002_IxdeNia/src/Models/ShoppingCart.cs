using System;
using Newtonsoft.Json;

namespace IxdeNia.Models
{
    /// <summary>
    /// 下单成功后服务器返回的购物车：支付页显示的金额、商品名和二维码，以及轮询订单用的 token
    /// </summary>
    [Serializable]
    public class ShoppingCart
    {
        /// <summary>
        /// 待支付金额
        /// </summary>
        [JsonProperty(@"amount")]
        public string Amount { get; set; }
        /// <summary>
        /// 商品名
        /// </summary>
        [JsonProperty(@"goods_name")]
        public string GoodsName { get; set; }
        /// <summary>
        /// 支付内容，"rsp=" 之后是 base64 编码的二维码 png
        /// </summary>
        [JsonProperty(@"body")]
        public string Body { get; set; }
        /// <summary>
        /// 订单token
        /// </summary>
        [JsonProperty(@"token")]
        public string Token { get; set; }
    }

    /// <summary>
    /// 订单里的一项产品
    /// </summary>
    [Serializable]
    public class ItemPro
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty(@"goods_name")]
        public string GoodsName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [JsonProperty(@"quantity")]
        public int Quantity { get; set; }
        /// <summary>
        /// 激活码
        /// </summary>
        [JsonProperty(@"reg_code")]
        public string RegCode { get; set; }
        /// <summary>
        /// 货币符号
        /// </summary>
        [JsonProperty(@"currency")]
        public string Currency { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        [JsonProperty(@"amount")]
        public double Amount { get; set; }
    }
}
