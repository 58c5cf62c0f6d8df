/*
 * Reports user-interface and timing events to an analytics port. Each public wrapper pairs a fixed
 * category constant with a fixed action string and an optional label, then forwards them to
 * SendGAReport. SendGAReport passes the event to AidedBase.GABasePort when that port is set. When
 * a marker file was found at startup, it also appends a padded text line to a local log file
 * through WriteGALogFile. The static constructor sets that log flag and path once, before any
 * method runs, and the timing wrappers send the whole seconds since a caller-supplied start as the
 * label.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// Holds no state beyond the static fields set once in the static constructor, so callers need
    /// no setup before using any method.
    /// </summary>
    class GAHelpers
    {

        /// <summary>
        /// Category for purchase-dialog events; the next three fields are the categories for the
        /// goods page, payment page and order page wrappers, and _productPerformance is the
        /// category of the elapsed-time reports at the end.
        /// </summary>
        private static readonly string _buyModule = "Purchase_Module";

        private static readonly string _goodsInfoPageCollect = "Goods_Page_Collect";

        private static readonly string _paymentPageCollect = "Deposit_Page_Show";

        private static readonly string _orderPageCollect = "Order_Page_Show";

        private static readonly string _productPerformance = "Product_Performance";

        /// <summary>
        /// Full path of the local event log; stays empty if the static constructor's try block
        /// throws before assigning it.
        /// </summary>
        static readonly string gaLogFile = "";

        /// <summary>
        /// When false, SendGAReport skips the local log entirely; it is set only in the static
        /// constructor.
        /// </summary>
        static readonly bool _iswriteGAlog = false;


        /// <summary>
        /// ga3 and ga4 are passed unchanged as the second and third arguments of every port call.
        /// </summary>
        static readonly string ga3 = "Toast";

        static readonly string ga4 = "PC";

        /// <summary>
        /// Readonly statics may be assigned here; any exception is swallowed so type initialization
        /// does not fail, which leaves the file log disabled.
        /// </summary>
        static GAHelpers()
        {
            try
            {
                // Paths are relative to the application's base directory, not a per-user data
                // folder.
                var appDataPath = AppDomain.CurrentDomain.BaseDirectory ?? "";
                // Local logging is turned on only by a file named log.unlock in the base
                // directory, checked once per process, so creating it later has no effect until
                // restart.
                _iswriteGAlog = File.Exists(System.IO.Path.Combine(appDataPath, "log.unlock"));
                // Resolves to <base>\Data\ga.txt; WriteGALogFile creates the Data folder on
                // demand.
                gaLogFile = System.IO.Path.Combine(appDataPath, @"Data\", "ga.txt");
            }
            catch
            {

            }

        }

        /// <summary>
        /// Single entry point used by every wrapper below; the label defaults to empty.
        /// </summary>
        public static void SendGAReport(string category, string action, string label = "")
        {
            try
            {
                // With no port assigned, the event is not sent but can still reach the local log.
                if (AidedBase.GABasePort != null)
                {
                    // The 0 and true arguments are the same for every event.
                    AidedBase.GABasePort.SendGAReport(0, ga3, ga4, category, action, label, true);
                }

                // The file write comes after the port call, so if the port throws, no line is
                // written for that event.
                if (_iswriteGAlog)
                {
                    WriteGALogFile(category, action, label);
                }
            }
            catch (Exception ex)
            {
                // Any failure from the port or the file write ends here, so callers never see an
                // exception; the null-conditional skips logging when no logger is set.
                AidedBase.LogProt?.Error("GA LOG异常：" + ex.Message, ex);
            }

        }

        /// <summary>
        /// Public, so it can also be called directly, independent of the log.unlock flag.
        /// </summary>
        public static void WriteGALogFile(string category, string action, string label = "")
        {
            FileStream stream = null;

            try
            {
                var sbLog = new System.Text.StringBuilder();
                // Each line is a local timestamp followed by the three fields, each padded with
                // spaces to a 32-character column.
                sbLog.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "     ");
                sbLog.Append("Category:  ").Append(category);
                // Math.Max keeps the pad count from going negative: category "Purchase_Module" (15
                // characters) gets 17 spaces, while a 40-character value gets none and pushes the
                // next column right. A null argument throws on Length and is handled by the catch.
                sbLog.Append(' ', Math.Max(0, 32 - category.Length));
                sbLog.Append("Action:  ").Append(action);
                sbLog.Append(' ', Math.Max(0, 32 - action.Length));
                sbLog.Append("Label:  ").Append(label);
                sbLog.Append(' ', Math.Max(0, 32 - label.Length));
                sbLog.Append("\r\n");

                // The folder must exist before the FileStream opens, because OpenOrCreate creates
                // the file but not missing directories.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Data\"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Data\");
                }

                // FileShare.ReadWrite lets other handles to the same file stay open while this one
                // writes.
                using (stream = new FileStream(gaLogFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // OpenOrCreate starts at position 0, so seeking to the current length makes
                    // each write an append instead of overwriting earlier lines.
                    stream.Seek(stream.Length, System.IO.SeekOrigin.Begin);
                    // Encoding.UTF8.GetBytes emits no byte-order mark, so appended lines carry no
                    // stray marker, and the Chinese action names of the timing events are stored
                    // as multi-byte sequences.
                    var nbuff = System.Text.Encoding.UTF8.GetBytes(sbLog.ToString());
                    stream.Write(nbuff, 0, nbuff.Length);
                }
            }
            catch (Exception ex)
            {
                // The CanWrite check skips a stream that the using block has already closed.
                if (stream != null && stream.CanWrite)
                {
                    stream.Flush();
                    stream.Close();
                    stream = null;
                }

                AidedBase.LogProt?.Error("GA WriteLogFile异常：" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 购买对话框打开的GA
        /// </summary>
        public static void GAOpenBuyDialog()
        {
            // The open event carries no label; the matching close event in GACloseBuyDialog takes
            // one from the caller.
            SendGAReport(_buyModule, "Purchase_Module_Show", "");
        }

        /// <summary>
        /// 购买对话框关闭的GA
        /// </summary>
        public static void GACloseBuyDialog(string label)
        {
            SendGAReport(_buyModule, "Purchase_Module_Closed", label);
        }

        /// <summary>
        /// 在线客服点击量的GA
        /// </summary>
        public static void GAOnlineServiceClicks()
        {
            SendGAReport(_buyModule, "Online_Service_Clicks", "");
        }

        /// <summary>
        /// 官网网址点击量的GA
        /// </summary>
        public static void GAWebSiteUrlClicks()
        {
            SendGAReport(_buyModule, "WebSite_Url_Clicks", "");
        }
        /// <summary>
        /// 验证码点击量的GA
        /// </summary>
        public static void GAVerificationCodeClickCount()
        {
            // From here through GAWebSiteUrlClicksFromToast every wrapper uses the goods page
            // category.
            SendGAReport(_goodsInfoPageCollect, "Verification_Code_Clicks", "");
        }

        /// <summary>
        /// 获取验证码成功的GA
        /// </summary>
        public static void GAGetVerificationCodeSuc()
        {
            SendGAReport(_goodsInfoPageCollect, "Verification_Code_Suc", "");
        }

        /// <summary>
        /// 获取验证码失败的GA
        /// </summary>
        public static void GAGetVerificationCodeFailed()
        {
            SendGAReport(_goodsInfoPageCollect, "Verification_Code_Failed", "");
        }

        /// <summary>
        /// 获取验证码失败原因的GA
        /// </summary>
        public static void GAReasonOfGetVerifCodeFailed(string label)
        {
            // The caller's label carries the failure reason text unchanged.
            SendGAReport(_goodsInfoPageCollect, "Reason_Of_GetVerifCode_Failed", label);
        }

        /// <summary>
        /// 折扣码点击量的GA
        /// </summary>
        public static void GADiscountCodeClicks()
        {
            SendGAReport(_goodsInfoPageCollect, "Discount_Code_Clicks", "");
        }

        /// <summary>
        /// 支付按钮点击量的GA
        /// </summary>
        public static void GAPayButtonClicks(string label)
        {
            SendGAReport(_goodsInfoPageCollect, "Pay_Button_Clicks", label);
        }

        /// <summary>
        /// 支付请求提交成功的GA
        /// </summary>
        public static void GAPaySubmitSuc()
        {
            SendGAReport(_goodsInfoPageCollect, "Pay_Submit_Suc", "");
        }

        /// <summary>
        /// 支付请求提交失败的GA
        /// </summary>
        public static void GAPaySubmitFailed()
        {
            SendGAReport(_goodsInfoPageCollect, "Pay_Submit_Failed", "");
        }

        /// <summary>
        /// 支付请求提交失败原因的GA
        /// </summary>
        public static void GAPaySubmitFailedReason(string label)
        {
            SendGAReport(_goodsInfoPageCollect, "Pay_Submit_Failed_Reason", label);
        }

        /// <summary>
        /// 所有支付方式左切换点击量的GA
        /// </summary>
        public static void GAScrollLeftClicks()
        {
            SendGAReport(_goodsInfoPageCollect, "Scroll_Left_Clicks", "");
        }

        /// <summary>
        /// 所有支付方式右切换点击量的GA
        /// </summary>
        public static void GAScrollRightClicks()
        {
            SendGAReport(_goodsInfoPageCollect, "Scroll_Right_Clicks", "");
        }

        /// <summary>
        /// 支付方式切换点击量的GA（点击底部两个点）
        /// </summary>
        public static void GAScrollDotsClicks()
        {
            SendGAReport(_goodsInfoPageCollect, "Scroll_Dots_Clicks", "");
        }

        /// <summary>
        /// 查看邮箱选项的GA
        /// </summary>
        public static void GASelectPrivacy()
        {
            SendGAReport(_goodsInfoPageCollect, "Select_Privacy", "");
        }

        /// <summary>
        /// 取消查看邮箱选项的GA
        /// </summary>
        public static void GADeselectPrivacy()
        {
            SendGAReport(_goodsInfoPageCollect, "Deselect_Privacy", "");
        }

        /// <summary>
        /// 链接点击量的GA（隐私政策）
        /// </summary>
        public static void GAPrivacyClicks()
        {
            SendGAReport(_goodsInfoPageCollect, "Privacy_Clicks", "");
        }

        /// <summary>
        /// 链接点击量的GA（条款和条件）
        /// </summary>
        public static void GATermsConditionsClicks()
        {
            SendGAReport(_goodsInfoPageCollect, "TermsConditions_Clicks", "");
        }

        /// <summary>
        /// 弹窗中HTTP Security Warning出现次数的GA
        /// </summary>
        public static void GAHttpSecurityToastTimes()
        {
            SendGAReport(_goodsInfoPageCollect, "Http_Security_Toast_Times", "");
        }

        /// <summary>
        /// 官网网址点击量（弹窗）的GA
        /// </summary>
        public static void GAWebSiteUrlClicksFromToast()
        {
            SendGAReport(_goodsInfoPageCollect, "WebSite_Url_Clicks_FromToast", "");
        }

        /// <summary>
        /// 刷新二维码按钮点击量的GA
        /// </summary>
        public static void GARefreshQRCode()
        {
            // The wrappers from here to GAPayFailedReason share the payment page category.
            SendGAReport(_paymentPageCollect, "Refresh_QRCode", "");
        }

        /// <summary>
        /// 支付成功的GA
        /// </summary>
        public static void GAPaymentSuccessful()
        {
            SendGAReport(_paymentPageCollect, "Payment_Successful", "");
        }

        /// <summary>
        /// 支付超时的GA
        /// </summary>
        public static void GAPaymentTimeOut()
        {
            SendGAReport(_paymentPageCollect, "Payment_TimeOut", "");
        }

        /// <summary>
        /// 使用哪种支付方式支付成功的GA
        /// </summary>
        public static void GAPaymentMethodOfSuc(string label)
        {
            SendGAReport(_paymentPageCollect, "Payment_Method_Of_Suc", label);
        }

        /// <summary>
        /// 点击查看明细的GA
        /// </summary>
        public static void GAPayGoodsInfo(string label)
        {
            SendGAReport(_paymentPageCollect, "Pay_Goods_Info", label);
        }

        /// <summary>
        /// 返回按钮点击量的GA
        /// </summary>
        public static void GAReturnButtonClicks(string label)
        {
            SendGAReport(_paymentPageCollect, "Return_Button_Clicks", label);
        }

        /// <summary>
        /// 支付失败原因的GA
        /// </summary>
        public static void GAPayFailedReason(string label)
        {
            SendGAReport(_paymentPageCollect, "Pay_Failed_Reason", label);
        }

        /// <summary>
        /// 自动注册成功的GA
        /// </summary>
        public static void GAAutoRegisteResultSuc()
        {
            // The wrappers from here to GAActivateClicks share the order page category.
            SendGAReport(_orderPageCollect, "AutoRegiste_Result_Suc", "");
        }

        /// <summary>
        /// 自动注册失败原因的GA
        /// </summary>
        public static void GAAutoRegisteFailedReason(string label)
        {
            SendGAReport(_orderPageCollect, "AutoRegiste_Failed_Reason", label);
        }

        /// <summary>
        /// 自动注册失败的GA（记录哪个版本失败）
        /// </summary>
        public static void GASysVersionForRegisteFailed(string label)
        {
            SendGAReport(_orderPageCollect, "SysVersion_For_Reste_Failed", label);
        }

        /// <summary>
        /// 重新注册的次数的GA
        /// </summary>
        public static void GARegistAgainTimes()
        {
            SendGAReport(_orderPageCollect, "Regist_Again_Times", "");
        }

        /// <summary>
        /// 复制按钮点击量的GA
        /// </summary>
        public static void GACopyButtonClicks()
        {
            SendGAReport(_orderPageCollect, "Copy_Button_Clicks", "");
        }

        /// <summary>
        /// 激活按钮点击量的GA
        /// </summary>
        public static void GAActivateClicks()
        {
            SendGAReport(_orderPageCollect, "Activate_Clicks", "");
        }

        /// <summary>
        /// 商品信息页商品数据加载完成时间
        /// </summary>
        /// <param name="dateTime"></param>
        public static void GAGoodsDataLoadTime(DateTime dateTime)
        {
            var label = "";
            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds, and Math.Ceiling
            // rounds up. For example, 2.3 s elapsed (23,000,000 ticks) becomes label "3", and any
            // positive fraction of a second gives at least "1". The start value should also come
            // from DateTime.Now, because a UTC start would shift the result by the time-zone
            // offset.
            label = Math.Ceiling(((DateTime.Now.Ticks - dateTime.Ticks) * 1.0) / 10000000) + "";
            SendGAReport(_productPerformance, "商品信息页商品数据加载完成时间", label);
        }

        /// <summary>
        /// 支付请求提交时间
        /// </summary>
        public static void GAPaySubmitTime(DateTime dateTime)
        {
            var label = "";
            // Uses the same whole-second rounding as above; the Chinese string is sent as the
            // event action.
            label = Math.Ceiling(((DateTime.Now.Ticks - dateTime.Ticks) * 1.0) / 10000000) + "";
            SendGAReport(_productPerformance, "支付请求提交时间", label);
        }

        /// <summary>
        /// 重载获取二维码时间
        /// </summary>
        /// <param name="dateTime"></param>
        public static void GAReloadQRCodeTime(DateTime dateTime)
        {
            var label = "";
            // Same rounding; a start time later than now gives a zero or negative label instead of
            // an error.
            label = Math.Ceiling(((DateTime.Now.Ticks - dateTime.Ticks) * 1.0) / 10000000) + "";
            SendGAReport(_productPerformance, "重载获取二维码时间", label);
        }

        /// <summary>
        /// 支付成功时间
        /// </summary>
        /// <param name="dateTime"></param>
        public static void GAPaySucTime(DateTime dateTime)
        {
            var label = "";
            // Same rounding; the interval ends when this method is called, so call it right when
            // the measured step finishes.
            label = Math.Ceiling(((DateTime.Now.Ticks - dateTime.Ticks) * 1.0) / 10000000) + "";
            SendGAReport(_productPerformance, "支付成功时间", label);
        }

        /// <summary>
        /// 自动订阅时间
        /// </summary>
        /// <param name="dateTime"></param>
        public static void GAAutoRegistTime(DateTime dateTime)
        {
            var label = "";
            // Last of the timing wrappers; like the others, it measures from the given start to
            // now in whole seconds, rounded up.
            label = Math.Ceiling(((DateTime.Now.Ticks - dateTime.Ticks) * 1.0) / 10000000) + "";
            SendGAReport(_productPerformance, "自动订阅时间", label);
        }
    }
}
