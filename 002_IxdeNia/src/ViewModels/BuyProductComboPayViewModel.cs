/*
 * Drives a payment window that shows a QR code taken from an order body, polls the order status in
 * the background, and expires the code after five minutes. The constructor calls InitPayPageData,
 * which fills the price, name, image, order token and payment-method display, then starts a
 * polling loop on a pool thread and a five-minute timer. DestroyTimerResource is the shared stop
 * point: it stops the timer and the current polling stopwatch, and sets _isStopFlag, which the
 * close commands read. A refresh runs QRCodeFlushRetry, which asks the server for a new cart off
 * the UI thread and, on success, stops the old timers and re-initializes through
 * InitPayPageDataRetry on the UI thread. CurrentModeType and the mask flags are set from the
 * polling thread and timer thread as well as from commands.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 购买产品 ViewModel
    /// </summary>
    public class BuyProductComboPayViewModel : ContextBase
    {
        /// <summary>
        /// 购买产品窗口
        /// </summary>
        private Window _thisWin;
        /// <summary>
        ///  刷新二维码线程标识
        /// </summary>
        private bool _isStopFlag;
        /// <summary>
        /// 二维码过期定时器
        /// </summary>
        private System.Timers.Timer _flushQRCodeTimer;
        /// <summary>
        /// 支付超时线程
        /// </summary>
        private Stopwatch _timeoutWatcher;
        /// <summary>
        /// 二维码开始计时的时间
        /// </summary>
        private DateTime _dateTime = DateTime.Now;

        /// <summary>
        /// 订单token
        /// </summary>
        private string _orderToken = "";
        /// <summary>
        /// 支付方式
        /// </summary>
        private string _paymentMethodsText = Application.Current.TryFindResource("PaymentMethodsText").ToString();
        /// <summary>
        /// 待支付金额
        /// </summary>
        private string _toBePaidPrice;
        /// <summary>
        /// 二维码图片
        /// </summary>
        private byte[] _imageQRCode;
        /// <summary>
        /// 商品名
        /// </summary>
        private string _buyProductName;
        /// <summary>
        /// 窗口是否被遮罩
        /// </summary>
        private bool _isWinMaskShow;
        /// <summary>
        /// 二维码图片是否被遮罩
        /// </summary>
        private bool _isQRCodeMaskShow;
        /// <summary>
        /// 二维码图片是否被刷新
        /// </summary>
        private bool _isQRCodeFlush;
        /// <summary>
        /// 支付宝图标是否显示
        /// </summary>
        private bool _isAlipayShow;
        /// <summary>
        /// 微信图标是否显示
        /// </summary>
        private bool _isWechatShow;
        /// <summary>
        /// 二维码异常状态
        /// </summary>
        private ToastType _currentModeType;

        /// <summary>
        /// Read-only and recomputed on every get from PriveDex.TitleHeight; it has no backing field
        /// and raises no change notification.
        /// </summary>
        public double _titleHeight
        {
            get { return PriveDex.TitleHeight; }
        }

        /// <summary>
        /// 遮罩圆角
        /// </summary>
        public CornerRadius MaskCornerRadius
        {
            get { return PriveDex.WinCornerRadius; }
        }

        /// <summary>
        /// 支付方式
        /// </summary >
        public string PaymentMethodsText
        {
            get { return _paymentMethodsText; }
            // Like the other setters here, this raises PropertyChanged on every assignment, even
            // when the value is unchanged.
            set
            {
                _paymentMethodsText = value;
                OnPropertyChanged("PaymentMethodsText");
            }
        }

        /// <summary>
        /// 待支付金额
        /// </summary >
        public string ToBePaidPrice
        {
            get { return _toBePaidPrice; }
            set
            {
                _toBePaidPrice = value;
                OnPropertyChanged("ToBePaidPrice");
            }
        }

        /// <summary>
        /// 二维码图片
        /// </summary >
        public byte[] ImageQRCode
        {
            get { return _imageQRCode; }
            set
            {
                _imageQRCode = value;
                OnPropertyChanged("ImageQRCode");
            }
        }

        /// <summary>
        /// 商品名
        /// </summary >
        public string BuyProductName
        {
            get { return _buyProductName; }
            set
            {
                _buyProductName = value;
                OnPropertyChanged("BuyProductName");
            }
        }

        /// <summary>
        /// 窗口是否被遮罩
        /// </summary >
        public bool IsWinMaskShow
        {
            get { return _isWinMaskShow; }
            set
            {
                _isWinMaskShow = value;
                OnPropertyChanged("IsWinMaskShow");
            }
        }

        /// <summary>
        /// 二维码图片是否被遮罩
        /// </summary >
        public bool IsQRCodeMaskShow
        {
            get { return _isQRCodeMaskShow; }
            set
            {
                _isQRCodeMaskShow = value;
                OnPropertyChanged("IsQRCodeMaskShow");
            }
        }

        /// <summary>
        /// 二维码图片是否被刷新
        /// </summary >
        public bool IsQRCodeFlush
        {
            get { return _isQRCodeFlush; }
            set
            {
                _isQRCodeFlush = value;
                OnPropertyChanged("IsQRCodeFlush");
            }
        }

        /// <summary>
        /// 支付宝图标是否显示
        /// </summary >
        public bool IsAlipayShow
        {
            get { return _isAlipayShow; }
            set
            {
                _isAlipayShow = value;
                OnPropertyChanged("IsAlipayShow");
            }
        }

        /// <summary>
        /// 微信图标是否显示
        /// </summary >
        public bool IsWechatShow
        {
            get { return _isWechatShow; }
            set
            {
                _isWechatShow = value;
                OnPropertyChanged("IsWechatShow");
            }
        }

        /// <summary>
        /// 二维码异常状态
        /// </summary >
        public ToastType CurrentModeType
        {
            get { return _currentModeType; }
            // Besides the commands, this is written from the polling loop and from the expiry
            // timer's Elapsed handler, both of which run off the UI thread.
            set
            {
                _currentModeType = value;
                OnPropertyChanged("CurrentModeType");
            }
        }

        /// <summary>
        /// 购买窗口 ViewModel 构造函数
        /// </summary>
        /// <param name="window">窗口实体</param>
        public BuyProductComboPayViewModel(ShoppingCart data, List<PaymentMethod> payment, Window window)
        {
            // The window is stored before InitPayPageData runs, because that call starts the
            // polling loop, whose success path closes this window.
            _thisWin = window;

            InitPayPageData(data, payment);
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        public RelayCommand<Window> WinClose
        {
            get
            {
                // A new command object is built on every read of the property; the lambda uses the
                // window passed as the command parameter, not _thisWin.
                return new RelayCommand<Window>(p =>
                {
                    // _isStopFlag is still false only while polling has not been stopped by a
                    // success, failure, expiry or refresh, so only then is the close logged as a
                    // payment failure.
                    if (!_isStopFlag)
                    {
                        GAHelpers.GAPayFailedReason("closewindows");
                    }
                    // Stops the expiry timer and the polling stopwatch before closing, so neither
                    // the timer nor the loop acts on the closed window afterwards.
                    DestroyTimerResource();
                    GAHelpers.GACloseBuyDialog("buypage_closebutton");
                    p.Close();
                });
            }
        }

        /// <summary>
        /// 反馈
        /// </summary >
        public RelayCommand WinFeedBack
        {
            get
            {
                return new RelayCommand(() =>
                {
                    TSChinesePurchaseInitHelper.FeedBack();
                });
            }
        }

        /// <summary>
        /// 刷新二维码按钮事件
        /// </summary >
        public RelayCommand QRCodeFlushBtn
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Same retry path as RefreshPayMes; this command also records an analytics
                    // event for the manual refresh.
                    GAHelpers.GARefreshQRCode();
                    QRCodeFlushRetry();
                });
            }
        }

        /// <summary>
        /// 关闭二维码异常 toast框
        /// </summary >
        public RelayCommand CloseToast
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Hides the toast only until the next write; the polling loop can set
                    // InternetError again on its next failed query.
                    CurrentModeType = ToastType.None;
                });
            }
        }

        /// <summary>
        /// 刷新支付信息
        /// </summary >
        public RelayCommand RefreshPayMes
        {
            get
            {
                return new RelayCommand(() =>
                {
                    AidedBase.LogProt?.Info("刷新支付信息");
                    QRCodeFlushRetry();
                });
            }
        }

        /// <summary>
        /// 点击服务器返回的combo返回 查看ComboView按键,返回到ComboView窗口(上一级菜单)
        /// </summary> 
        public RelayCommand<Window> ReturnComboView
        {
            get
            {
                return new RelayCommand<Window>(p =>
                {
                    try
                    {
                        if (AidedBase.LogProt != null)
                        {
                            AidedBase.LogProt.Info("点击查看ComboView按键,返回到ComboView窗口(上一级菜单)");
                        }

                        // The window is masked while the confirmation dialog is open. If
                        // ShowMassageDialog returns false, the mask is removed and the page stays
                        // open with polling and the timer still running.
                        IsWinMaskShow = true;
                        if (!TSChinesePurchaseBaseHelper.ShowMassageDialog(p, "GIVEUPBUYDEVICE"))
                        {
                            GAHelpers.GAReturnButtonClicks("buypage_closegiveup");

                            IsWinMaskShow = false;
                            return;
                        }

                        if (!_isStopFlag)
                        {
                            GAHelpers.GAPayFailedReason("closewindows");
                        }

                        GAHelpers.GAReturnButtonClicks("buypage_continuepurchase");

                        // Leaving runs in this order: stop the timers, close this window, reset
                        // OldParamenter to an empty dictionary, then reopen the purchase dialog
                        // with false.
                        DestroyTimerResource();
                        p.Close();
                        AidedBase.OldParamenter = new Dictionary<string, string>();
                        TSChinesePurchaseBaseHelper.ShowPurchaseDialog(false);
                    }
                    catch (Exception e)
                    {
                        AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
                    }
                });
            }
        }

        #region 函数

        /// <summary>
        /// 初始化
        /// </summary> 
        public void InitPayPageData(ShoppingCart data, List<PaymentMethod> payment)
        {
            try
            {
                AidedBase.LogProt?.Info($"{GetType().FullName}.初始化(构造时)被调用, 当前窗口:{_thisWin}");
                // If data is null or anything below throws, the catch logs it, and neither polling
                // nor the expiry timer is started.
                _orderToken = "";
                ToBePaidPrice = data.Amount;
                BuyProductName = data.GoodsName;

                ImageQRCode = CreateQRCodeBtye(data.Body);

                _orderToken = data.Token;

                // Only changes the label when exactly one of the two method types is present;
                // otherwise the resource default loaded in the field initializer stays.
                GetPaymentMethodsText(payment);

                foreach (PaymentMethod p in payment)
                {
                    // Type 2 turns on the Alipay icon and Type 1 the WeChat icon. Both can be on,
                    // and these flags are only ever set to true here.
                    if (p.Type == 2)
                    {
                        IsAlipayShow = true;
                    }
                    if (p.Type == 1)
                    {
                        IsWechatShow = true;
                    }
                }

                AidedBase.LogProt?.Info($"开始后端轮询");
                // Polling starts first and the expiry timer second. Both are later stopped
                // together by DestroyTimerResource.
                PollingOrderInformation();

                QRCodeOverdueThread();

                AidedBase.LogProt?.Info($"{GetType().FullName}.初始化(构造时)完成");
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
            }
        }

        /// <summary>
        /// 重新购买,重新初始化界面
        /// </summary> 
        public void InitPayPageDataRetry(ShoppingCart data)
        {
            try
            {
                // Unlike InitPayPageData, this leaves the payment-method text and icons as they
                // are and does not clear _orderToken first. It is reached from QRCodeFlushRetry on
                // the UI thread after DestroyTimerResource has stopped the previous stopwatch, so
                // the earlier loop ends at its next check.
                ToBePaidPrice = data.Amount;
                BuyProductName = data.GoodsName;

                ImageQRCode = CreateQRCodeBtye(data.Body);

                _orderToken = data.Token;

                PollingOrderInformation();

                QRCodeOverdueThread();

                AidedBase.LogProt?.Info("重新初始化界面完成");
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
            }
        }

        /// <summary>
        /// 获取 json rsp 字段，并转化成二维码图片
        /// </summary>
        private byte[] CreateQRCodeBtye(string body)
        {
            // Returns an empty array for a null or empty body or on any exception, so the bound
            // image is never set to null by this method.
            int index;
            byte[] iamgeByte;

            try
            {
                if (!string.IsNullOrEmpty(body))
                {
                    // The image starts right after "rsp=": "a&rsp=QUJD" gives "QUJD". If "rsp=" is
                    // missing, IndexOf returns -1 and the body from index 3 is decoded. Any decode
                    // failure falls to the catch and gives an empty image.
                    index = body.IndexOf("rsp=") + 4;

                    iamgeByte = Convert.FromBase64String(body.Substring(index, body.Length - index));
                }
                else
                {
                    iamgeByte = new byte[0];
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
                iamgeByte = new byte[0];
            }
            return iamgeByte;
        }

        /// <summary>
        /// 二维码从现在的时间向后过期线程
        /// </summary>
        private void QRCodeOverdueThread()
        {
            try
            {
                // Restarting _dateTime here makes GAPaySucTime measure from the most recently
                // shown QR code, not from when the window opened.
                _dateTime = DateTime.Now;
                // Each call creates a new timer and overwrites the field. Only the latest timer
                // can be stopped through DestroyTimerResource, which is why the retry path calls
                // it before this method runs again.
                _flushQRCodeTimer = new System.Timers.Timer();
                _flushQRCodeTimer.Elapsed += (sender, args) =>
                {
                    AidedBase.LogProt?.Info($"{GetType().FullName}.5分钟二维码异常 QRCodeOverdueThread 函数被调用");
                    GAHelpers.GAPaymentTimeOut();
                    // Shows the delay toast only when CurrentModeType holds the enum's default
                    // value, so an existing toast such as InternetError or OrderFailedFeedBack is
                    // not replaced.
                    if (CurrentModeType == default(ToastType))
                    {
                        CurrentModeType = ToastType.PayDelayFeedBack;
                    }

                    IsQRCodeMaskShow = true;
                    // Elapsed runs on a thread-pool thread. Stopping here keeps AutoReset from
                    // firing the handler again every five minutes, and it also stops the current
                    // polling loop.
                    DestroyTimerResource();
                };
                // 5 * 60 * 1000 = 300000 ms, so the handler first fires five minutes after the QR
                // code is shown.
                _flushQRCodeTimer.Interval = 5 * 60 * 1000; // 5分钟
                _flushQRCodeTimer.AutoReset = true;
                _flushQRCodeTimer.Enabled = true;
                _flushQRCodeTimer.Start();
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
            }
        }

        /// <summary>
        /// 刷新二维码
        /// </summary>
        public void QRCodeFlushRetry()
        {
            try
            {
                CurrentModeType = ToastType.None;
                // The time taken here is passed to GAReloadQRCodeTime once the reload succeeds, so
                // that call receives the moment the refresh began.
                DateTime time = DateTime.Now;
                IsQRCodeFlush = true;
                // The server call blocks, so it runs on a pool thread. The try/catch around it
                // covers only starting the task, not exceptions thrown inside it.
                Task.Run(() =>
                {
                    // Only the _isBuyComboSuccess flag of the returned instance is read. On
                    // failure the Refresh toast is shown, the spinner is cleared, and the old
                    // timer and stopwatch are left as they were.
                    if (!BuyProductcComboServer.GetInstance(new Models.Combo(), "", "", "", false)._isBuyComboSuccess)
                    {
                        CurrentModeType = ToastType.Refresh;
                        IsQRCodeFlush = false;
                        return;
                    }

                    // On success, the work switches to the UI thread. The old timer and stopwatch
                    // are stopped before re-initializing, so the old loop exits while the new one
                    // starts from the new _shoppingCart.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        GAHelpers.GAReloadQRCodeTime(time);

                        DestroyTimerResource();
                        InitPayPageDataRetry(BuyProductcComboServer._shoppingCart);
                        IsQRCodeMaskShow = false;
                        IsQRCodeFlush = false;
                    });
                });
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
            }
        }

        /// <summary>
        ///  后端轮询,后端返回支付成功标识则跳转到支付成功界面
        /// </summary> 
        public void PollingOrderInformation()
        {
            try
            {
                AidedBase.LogProt?.Info($"开始轮询点赞后端接口(订单号)");
                _isStopFlag = false;
                // The stopwatch is captured in a local, so this loop keeps checking its own
                // instance after a later call replaces _timeoutWatcher.
                Stopwatch timeoutWatcher = _timeoutWatcher = new Stopwatch();
                _timeoutWatcher.Start();

                // A new loop is started each time this method runs. Each loop keeps its own
                // stopwatch and ends once DestroyTimerResource has stopped it, so on a retry the
                // old loop ends even though this method has cleared _isStopFlag again.
                Task.Factory.StartNew(() =>
                {
                    string orderState = "0";

                    while (true)
                    {
                        TimeSpan elapsedSpan = timeoutWatcher.Elapsed;
                        // Minutes is the minutes component, not the total. At 5:59 it is 5 and the
                        // loop goes on; at 6:00 it is 6 and the loop breaks.
                        if (elapsedSpan.Minutes > 5)
                        {
                            break;
                        }

                        // An empty token leaves nothing to query, and a new token only comes with a
                        // new loop, so this loop ends here.
                        if (string.IsNullOrEmpty(_orderToken))
                        {
                            AidedBase.LogProt?.Info("订单号为空");
                            break;
                        }

                        // Waits 5 seconds between status queries. The stopwatch is checked again
                        // after the sleep and after the request, because DestroyTimerResource can
                        // stop it from the UI thread or the expiry timer while this thread is
                        // blocked.
                        Thread.Sleep(5000);

                        if (!timeoutWatcher.IsRunning)
                        {
                            break;
                        }

                        // The status code drives the loop. "-1" shows a network toast and retries,
                        // "1" is queried again and then treated as failed, and "0" with order
                        // information present is success. Any other value simply loops again.
                        orderState = PayYesOrderDetailSever.GetInstance(_orderToken).StatusCode;

                        if (!timeoutWatcher.IsRunning)
                        {
                            break;
                        }

                        // continue goes back to the top, so the next query still waits the
                        // 5-second sleep.
                        if (orderState == "-1")
                        {
                            CurrentModeType = ToastType.InternetError;
                            continue;
                        }

                        // Clears the toast only when it is the network error one, so other toasts
                        // stay visible after a good response.
                        if (CurrentModeType == ToastType.InternetError)
                        {
                            CurrentModeType = ToastType.None;
                        }

                        // A "1" must be returned twice in a row before the order is shown as
                        // failed. Both queries are bracketed by stopwatch checks.
                        if (orderState == "1")
                        {
                            if (!timeoutWatcher.IsRunning)
                            {
                                break;
                            }

                            orderState = PayYesOrderDetailSever.GetInstance(_orderToken).StatusCode;

                            if (!timeoutWatcher.IsRunning)
                            {
                                break;
                            }
                        }

                        if (orderState == "1")
                        {
                            // This path stops the timers and this loop's stopwatch, so the next
                            // loop pass breaks out after its sleep.
                            CurrentModeType = ToastType.OrderFailedFeedBack;
                            DestroyTimerResource();
                        }
                        else if (orderState == "0" && PayYesOrderDetailSever.OrderInformation != null)
                        {
                            AidedBase.LogProt?.Info($"轮询点赞间判断点赞成功，退出轮询:{PayYesOrderDetailSever.OrderInformation?.CustomOid}");
                            GAHelpers.GAPaymentSuccessful();
                            GAHelpers.GAPayGoodsInfo(AidedBase.HttpComboGA);

                            // PlatformType 1 maps to "wechat". Any other value, including a
                            // missing OrderInformation, maps to "ZFB".
                            bool isWechat = PayYesOrderDetailSever.OrderInformation?.PlatformType == 1;
                            GAHelpers.GAPaymentMethodOfSuc(isWechat ? "wechat" : "ZFB");

                            GAHelpers.GAPaySucTime(_dateTime);
                            // The stopwatch is stopped before dispatching, so this loop breaks at
                            // its next check. Closing the window and opening the order dialog must
                            // run on the UI thread because this loop runs on a pool thread.
                            DestroyTimerResource();
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                _thisWin?.Close();
                                TSChinesePurchaseBaseHelper.ShowPayOrderInformationDialog(PayYesOrderDetailSever.OrderInformation);
                            });
                        }
                    }
                });
            }
            catch (Exception e)
            {
                // This catch logs only the message, at Info level, and covers only setting up the
                // stopwatch and starting the task.
                AidedBase.LogProt?.Info($"{GetType().FullName}.{e.Message}");
            }
        }

        #endregion

        #region 帮助类

        /// <summary>
        /// 销毁支付倒计时
        /// </summary>
        public void DestroyTimerResource()
        {
            try
            {
                AidedBase.LogProt?.Info($"{GetType().FullName}.销毁当前定时器被调用 DestroyTimerResource");

                // The timer is null if QRCodeOverdueThread has not yet run. This method can run
                // more than once, because stopping an already stopped timer or stopwatch changes
                // nothing further.
                if (_flushQRCodeTimer != null)
                {
                    _flushQRCodeTimer.Stop();
                }

                // Stopping the stopwatch ends the polling loop that started it. _isStopFlag tells
                // the close commands that polling has stopped.
                _isStopFlag = true;

                if (_timeoutWatcher != null)
                {
                    _timeoutWatcher.Stop();
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error($"{GetType().FullName}.{e}", e);
            }
        }

        /// <summary>
        /// 获取支付方式
        /// </summary>
        public void GetPaymentMethodsText(List<PaymentMethod> payment)
        {
            // An empty list returns at once and leaves the current text unchanged.
            if (payment.Count() < 1)
            {
                return;
            }

            bool isAlipayShow = false;
            bool isWechatShow = false;

            foreach (PaymentMethod p in payment)
            {
                if (p.Type == 2)
                {
                    isAlipayShow = true;
                }
                if (p.Type == 1)
                {
                    isWechatShow = true;
                }
            }
            // For example, [Type 2] picks "AlipayPay" and [Type 1] picks "WechatPay". [Type 1,
            // Type 2] or a list with neither type matches no branch, and the text stays as it was.
            if (isAlipayShow && !isWechatShow)
            {
                PaymentMethodsText = Application.Current.TryFindResource("AlipayPay").ToString();
            }
            if (!isAlipayShow && isWechatShow)
            {
                PaymentMethodsText = Application.Current.TryFindResource("WechatPay").ToString();
            }
        }
        #endregion
    }
}
