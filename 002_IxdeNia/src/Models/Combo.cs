using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IxdeNia.Models
{
    /// <summary>
    /// 套餐
    /// </summary>
    [Serializable]
    public class Combo
    {
        /// <summary>
        /// 排序ID
        /// </summary>
        [JsonProperty(@"id")]
        public int Id { get; set; }
        /// <summary>
        /// 渠道ID 
        /// </summary>
        [JsonProperty(@"site_id")]
        public int SiteId { get; set; }
        /// <summary>
        ///     语种
        /// </summary>
        [JsonProperty(@"language")]
        public string Language { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        [JsonProperty(@"name")]
        public string Name { get; set; }
        /// <summary>
        /// 产品短名称
        /// </summary>
        [JsonProperty(@"short_name")]
        public string ShortName { get; set; }
        /// <summary>
        ///     产品价格（价格走向cb）
        /// </summary>
        [JsonProperty(@"price")]
        public double Price { get; set; }
        /// <summary>
        ///     货币类型
        /// </summary>
        [JsonProperty(@"currency")]
        public string Currency { get; set; }

        /// <summary>
        ///     是否支持续费（续费购买），请勿使用续费链接购买续费
        ///     0：否
        ///     1：是
        /// </summary>
        [JsonProperty(@"support_renewal")]
        public int IsSupportRenewal { get; set; } = 0;

        /// <summary>
        ///     续费金额（0没有续费单价）
        /// </summary>
        [JsonProperty(@"renewal_price")]
        public double RenewalPrice { get; set; }

        /// <summary>
        /// 套餐描述
        /// </summary>
        [JsonProperty(@"description")]
        public string Description { get; set; }

        /// <summary>
        /// 是否推荐
        /// </summary>
        [JsonProperty(@"recommend")]
        public int Recommend { get; set; }

        /// <summary>
        ///     产品原价
        /// </summary>
        [JsonProperty(@"former_price")]
        public double FormerPrice { get; set; }

        /// <summary>
        /// 对应套餐可支持的支付类型
        /// </summary>
		[JsonProperty(@"payment_methods")]
        public List<PaymentMethod> PaymentMethods { get; set; }
        /// <summary>
        /// 购物车标识： 1，表示加入其它平台购物车，购物车产品包含产品和套餐
        /// </summary>
        [JsonProperty(@"cart")]
        public int Cart { get; set; }

        /// <summary>
        /// Holds the selection state in the window. It has no JsonProperty name, so Json.NET maps
        /// it under its own property name, and it stays false when the payload has no such key.
        /// </summary>
        public bool IsChecked { get; set; } = false;
    }

    /// <summary>
    /// One entry per payment type a bundle accepts. Type is the id sent back to the service, and
    /// Name is shown as received. [Serializable] affects only binary or runtime serialization; the
    /// JSON names come from the JsonProperty attributes.
    /// </summary>
    [Serializable]
    public class PaymentMethod
    {
        /// <summary>
        /// 支付类型id
        /// </summary>
        [JsonProperty(@"type")]
        public int Type { get; set; }
        /// <summary>
        /// 支付类型名称，不需处理，固定显示
        /// paypal
        /// 微信
        /// 支付宝
        /// </summary>
        [JsonProperty(@"name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Order record exchanged with the service. CustomOid and PlatformOid are both kept as strings,
    /// so order ids with leading zeros or letters pass through unchanged. CreateTime is a string as
    /// well, so its format is whatever the service sends and nothing here parses it. PlatformType
    /// is documented as a fixed value, but this class does not set it; whoever builds the order
    /// must assign it. Items is null when the payload has no "items" key, so check it before
    /// iterating.
    /// </summary>
    [Serializable]
    public class OrderInformation
    {
        /// <summary>
        /// 平台订单id
        /// </summary>
        [JsonProperty(@"custom_oid")]
        public string CustomOid { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty(@"platform_oid")]
        public string PlatformOid { get; set; }
        /// <summary>
        /// 平台标识（固定值：7）
        /// </summary>
        [JsonProperty(@"platform_type")]
        public int PlatformType { get; set; }
        /// <summary>
        /// 订单生成时间
        /// </summary>
        [JsonProperty(@"create_time")]
        public string CreateTime { get; set; }
        /// <summary>
        /// 货币符号
        /// </summary>
        [JsonProperty(@"currency")]
        public string Currency { get; set; }
        /// <summary>
        /// 用户邮箱
        /// </summary>
        [JsonProperty(@"email")]
        public string Email { get; set; }
        /// <summary>
        /// 用户手机（格式不固定，可商榷）
        /// </summary>
        [JsonProperty(@"phone")]
        public string Phone { get; set; }
        /// <summary>
        /// 产品信息
        /// </summary>
        [JsonProperty(@"items")]
        public List<ItemPro> Items { get; set; }
    }
}
