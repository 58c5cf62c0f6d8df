/*
 * Holds the order details and activation state behind an activation and order window, filling its
 * bindable properties from an OrderInformation and starting activation as soon as the view model
 * is built. The constructor calls InitOrderDetail, which copies the order fields (taking goods,
 * quantity, code and amount from the first item) and then calls ActivationRegisterLoad. Activation
 * runs on the single activationThread field: each new attempt, from the initial load or a retry,
 * aborts the previous thread before starting its own, and closing the window or jumping to
 * registration aborts it too. The thread reports its outcome through ActivationModeType and
 * CurrentModeType, which the view observes through OnPropertyChanged. CopyOrderInformation puts
 * the text built by CopyContent on the clipboard and raises a success flag for two seconds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Threading;
using System.Windows;
using System.Threading.Tasks;

using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;
using System.Net.Http;
using System.Net.Http.Headers;
using IxdeNia.Helpers;

namespace IxdeNia.ViewModels
{
    public class ActivationAndOrderDetailViewModel : ContextBase
    {
        /// <summary>
        /// The one background activation attempt in flight. It is shared by the load, retry, close
        /// and jump paths, and each of them aborts it before replacing it or leaving.
        /// </summary>
        Thread activationThread;

        public double _titleHeight => PriveDex.TitleHeight;

        ToastType _currentModeType;
        public ToastType CurrentModeType
        {
            get { return _currentModeType; }
            set { _currentModeType = value; OnPropertyChanged(nameof(CurrentModeType)); }
        }

        /// <summary>
        /// Starts at Loading so the view shows progress until the first activation thread sets
        /// Succes or Failed.
        /// </summary>
        ActivationType _activationModeType = ActivationType.Loading;
        public ActivationType ActivationModeType
        {
            get { return _activationModeType; }
            set
            {
                _activationModeType = value;
                OnPropertyChanged(nameof(ActivationModeType));
            }
        }

        /// <summary>
        /// Set to true by CopyOrderInformation and back to false about two seconds later.
        /// </summary>
        bool _isCopySuccesMes = false;
        public bool IsCopySuccesMes
        {
            get { return _isCopySuccesMes; }
            set { _isCopySuccesMes = value; OnPropertyChanged(nameof(IsCopySuccesMes)); }
        }

        string _customOid;
        public string CustomOid
        {
            get { return _customOid; }
            set { _customOid = value; OnPropertyChanged(nameof(CustomOid)); }
        }

        string _goodsName;
        public string GoodsName
        {
            get { return _goodsName; }
            set { _goodsName = value; OnPropertyChanged(nameof(GoodsName)); }
        }

        int _quantity;
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; OnPropertyChanged(nameof(Quantity)); }
        }

        string _phone;
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; OnPropertyChanged(nameof(Phone)); }
        }

        string _amount;
        public string Amount
        {
            get { return _amount; }
            set { _amount = value; OnPropertyChanged(nameof(Amount)); }
        }

       
        string _email;
        public string Email
        {
            get { return _email; }
            set { _email = value; OnPropertyChanged(nameof(Email)); }
        }


        string _regCode;
        public string RegCode
        {
            get { return _regCode; }
            set { _regCode = value; OnPropertyChanged(nameof(RegCode)); }
        }

        /// <summary>
        /// Each get builds a new command. Closing aborts a running activation so its thread stops
        /// setting properties once the window is gone.
        /// </summary>
        public RelayCommand<Window> WinClose
        {
            get
            {
                return new RelayCommand<Window>((p) =>
                {
                    GAHelpers.GACloseBuyDialog("ActivationWindow");
                    if (activationThread != null)
                    {
                        activationThread.Abort();
                    }
                    p.Close();
                });

            }
        }

        /// <summary>
        /// Runs activation again from the failed state, reading the current Email and RegCode
        /// properties instead of taking arguments.
        /// </summary>
        public RelayCommand ActivationFailedRetry
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        AidedBase.LogProt?.Info("重新激活...", new object[0]);

                        //激活重试点击事件统计
                        GAHelpers.GARegistAgainTimes();

                        // Captured before the thread starts, so the success timing counts from the
                        // retry click.
                        DateTime timeRetry = DateTime.Now;
                        if (activationThread != null)
                        {
                            activationThread.Abort();
                        }

                        // Switched to Loading before the thread starts, so the view leaves the
                        // failed state at once.
                        ActivationModeType = ActivationType.Loading;

                        activationThread = new Thread(() =>
                        {
                            // With no registration port there is nothing to call, so the thread
                            // ends and the mode stays at Loading.
                            if (AidedBase.RegistersPort == null)
                            {
                                AidedBase.LogProt?.Info("失敗页上无邮箱信息，查看激活码认证时间...", new object[0]);
                                return;
                            }
                            // The register call happens only when both Email and RegCode are
                            // non-blank. Otherwise the condition is false and control falls to the
                            // failure branch, so an empty RegCode goes straight to Failed.
                            if (!string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(RegCode) ?
                                AidedBase.RegistersPort.IEmailAndCodeRegister(Email, RegCode) : false)
                            {
                                //激活成功統計
                                GAHelpers.GAAutoRegistTime(timeRetry);
                                CurrentModeType = ToastType.None;
                                ActivationModeType = ActivationType.Succes;
                                return;
                            }
                            AidedBase.LogProt?.Info("激活失敗,1秒以後重激活...", new object[0]);
                            // Failure sets both the toast mode and the activation mode so the view
                            // can offer the retry path.
                            CurrentModeType = ToastType.Activation;
                            ActivationModeType = ActivationType.Failed;
                        });

                        activationThread.Start();
                    }
                    catch (Exception ex)
                    {
                        // Only setup on the calling thread, such as starting the thread, is caught
                        // here. Exceptions raised inside the thread body do not reach this block.
                        GAHelpers.GAAutoRegisteFailedReason((nameof(ActivationRegisterLoad)));
                        AidedBase.LogProt?.Error("ActivationFailedRetry",ex);
                    }
                });
            }
        }

        public RelayCommand CopyOrderInformation
        {
            get
            {
                return new RelayCommand(() =>
                {
                   
                    try
                    {
                        AidedBase.LogProt?.Info("复制性订单详细信息", new object[0]);
                        GAHelpers.GACopyButtonClicks();

                        // With copy set to true the data stays on the clipboard after the
                        // application exits, and the call tries up to 3 times, 200 ms apart, if
                        // the clipboard is busy.
                        System.Windows.Forms.Clipboard.SetDataObject(CopyContent(), true, 3, 200);
                        IsCopySuccesMes = true;

                        // The sleep runs on a pool thread so the UI is not blocked while the flag
                        // waits to be cleared.
                        Task.Run(() => { Thread.Sleep(2000); IsCopySuccesMes = false; });
                    }
                    catch (Exception ex)
                    {
                        AidedBase.LogProt?.Error("CopyOrderInformation",ex);
                    }
                });
            }
        }

        /// <summary>
        /// Aborts activation and closes the window, then passes Email and RegCode to the
        /// registration window.
        /// </summary>
        public RelayCommand<Window> JumpRegisterPage
        {
            get
            {
                return new RelayCommand<Window>((p) =>
                {
                    GAHelpers.GAActivateClicks();
                    GAHelpers.GACloseBuyDialog("ActivationWindow");
                    if (activationThread != null)
                    {
                        activationThread.Abort();
                    }
                    p.Close();
                    AidedBase.RegistersPort?.SetEmailAndCodeOnRegisterWin(Email, RegCode);
                });
            }
        }
        /// <summary>
        /// 订单支付成功后打开：填入订单信息并开始激活
        /// </summary>
        /// <param name="order">订单信息</param>
        public ActivationAndOrderDetailViewModel(OrderInformation order)
        {
            // Construction starts activation immediately, because InitOrderDetail ends by calling
            // ActivationRegisterLoad.
            InitOrderDetail(order);
        }

        /// <summary>
        /// 初始化激活/订单信息
        /// </summary>
        /// <param name="order">订单信息</param>
        public void InitOrderDetail(OrderInformation order)
        {
            try
            {
                
                #region 页面授权信息初始化

                AidedBase.LogProt?.Info("激活/订单详细页面信息填充", new object[0]);
                CustomOid = order.CustomOid;

                // Only the first order item is used. If Items is null or empty, the goods name,
                // code and amount stay null and Quantity becomes 0.
                ItemPro itemPro = order.Items?.FirstOrDefault();
                GoodsName = itemPro?.GoodsName;
                Quantity = itemPro == null ? 0 : itemPro.Quantity;
                Phone = order.Phone;
                Email = order.Email;

                #endregion

                #region 页面订单信息初始化

                RegCode = itemPro?.RegCode;
                // The amount is the first item's Amount as text; when there is no item,
                // CurrencyType receives null.
                Amount = CurrencyType(itemPro?.Currency, itemPro != null ? (itemPro.Amount.ToString()) : null);

                #endregion

                //授权码验证
                AidedBase.LogProt?.Info("开始授权码验证", new object[0]);
                // The thread's blank check reads the Email and RegCode properties, which at this
                // point hold the same values as the arguments.
                ActivationRegisterLoad(Email, RegCode);

            }
            catch (Exception ex)
            {
                // A null order throws at order.CustomOid and ends up here, so no activation
                // starts.
                AidedBase.LogProt?.Error("InitOrderDetail",ex);
            }
        }

        /// <summary>
        /// 金额显示
        /// </summary>
        public string CurrencyType(string type,string amount)
        {
            // The type argument is not read. Any non-null amount gets ¥ appended, so "99" gives
            // "99¥", and null gives the literal text "null".
            if (amount != null)
            {
                return amount + "¥";
            }
            return "null";
        }

        public void ActivationRegisterLoad(string email, string code)
        {
            try
            {
                AidedBase.LogProt?.Info("开始授权->", new object[0]);
                DateTime time = DateTime.Now;

                // Aborting first keeps only one activation thread alive when this method is called
                // again.
                if (activationThread != null)
                    activationThread.Abort();

                activationThread = new Thread(() =>
                  {
                      if (AidedBase.RegistersPort == null)
                      {
                          AidedBase.LogProt?.Info("注册接口不可用", new object[0]);
                          return;
                      }
                      // The blank check reads the Email and RegCode properties, while the call
                      // passes the email and code arguments. On success this path also calls
                      // TSChinesePurchaseInitHelper.UserRegisterSucces before switching the mode
                      // to Succes.
                      if (!string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(RegCode) ?
                          AidedBase.RegistersPort.IEmailAndCodeRegister(email, code) : false)
                      {
                          GAHelpers.GAAutoRegisteResultSuc();
                          //激活成功統計
                          GAHelpers.GAAutoRegistTime(time);
                          TSChinesePurchaseInitHelper.UserRegisterSucces();
                          ActivationModeType = ActivationType.Succes;
                          return;
                      }
                      // A second call with the same arguments, reached only if the first one
                      // returned false. If it succeeds the mode becomes Succes, but
                      // UserRegisterSucces is not called on this path.
                      if (!string.IsNullOrWhiteSpace(Email) && !string.IsNullOrWhiteSpace(RegCode) ?
                          AidedBase.RegistersPort.IEmailAndCodeRegister(email, code) : false)
                      {
                          GAHelpers.GAAutoRegisteResultSuc();
                          //激活成功統計
                          GAHelpers.GAAutoRegistTime(time);
                          ActivationModeType = ActivationType.Succes;
                          return;
                      }
                      // Reached when both calls fail or either value is blank. Unlike the retry
                      // path, this path leaves CurrentModeType unchanged.
                      GAHelpers.GAAutoRegisteFailedReason("ActivationRegisterLoadFailed");
                      AidedBase.LogProt?.Info("激活失敗", new object[0]);
                      ActivationModeType = ActivationType.Failed;
                  });
                activationThread.Start();
            }
            catch (Exception ex)
            {
                GAHelpers.GAAutoRegisteFailedReason((nameof(ActivationRegisterLoad)));
                AidedBase.LogProt?.Error("CopyOrderInformation", ex);
            }
        }

        #region 便捷方法

        /// <summary>
        /// 订单复制详情
        /// </summary>
        /// <returns></returns>
        public string CopyContent()
        {
            // Each field is appended as a <label:value> segment with no separator, and null or
            // empty strings are skipped. For example, an order number A1 and quantity 2 give
            // "<订单号:A1><数量:2>".
            string content = "";

            if (!string.IsNullOrEmpty(CustomOid))
            {
                content += "<订单号:" + CustomOid + ">";
            }

            if (!string.IsNullOrEmpty(GoodsName))
            {
                content += "<商品名称:" + GoodsName + ">";
            }

            // Quantity is an int, so its text is never empty and the quantity segment is always
            // included, even when it is 0.
            if (!string.IsNullOrEmpty(Quantity.ToString()))
            {
                content += "<数量:" + Quantity.ToString() + ">";
            }

            if (!string.IsNullOrEmpty(Phone))
            {
                content += "<电话:" + Phone + ">";
            }

            // Amount holds "null" as text when the order had no item, so that text is copied as
            // well.
            if (!string.IsNullOrEmpty(Amount))
            {
                content += "<支付金额:" + Amount + ">";
            }

            if (!string.IsNullOrEmpty(Email))
            {
                content += "<邮箱:" + Email + ">";
            }

            if (!string.IsNullOrEmpty(RegCode))
            {
                content += "<激活码:" + RegCode + ">";
            }
            return content;
        }
        #endregion


    }
}
