/*
 * Backs a WPF window for choosing a product combo and placing an order. It loads combos on a
 * background task, shows them three to a page by animating a list margin, checks the phone number,
 * SMS verification code and discount code, requests a code with a 60-second countdown, and submits
 * the purchase. The constructor restores the last phone and discount code from AidedBase and
 * starts InitProduct. The arrow and dot commands route to LeftPageChoose and RightPageChoose,
 * which share _currentPage, _maxPage and _productListLenght. FetchVerifyCode must run before a
 * submit can pass, because SubmitVerifyCodeRules requires the AidedBase.IsClickVerifyCode flag it
 * sets. Both server requests run on Task.Run, apply results through the application dispatcher,
 * and map the server's status codes to resource strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Timers;
using TS.Base;
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;


namespace IxdeNia.ViewModels
{
    public class PriceAndOrderCreationViewModel : ContextBase
    {
        /// <summary>
        /// Countdown timer for the verification-code button. FetchPhoneVerifyCode creates a new one
        /// per request, and TimerStop and DestroyResource stop it. No synchronizing object is set,
        /// so Elapsed is raised on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Passed as both the state object and the token of the combo-loading task in InitProduct,
        /// which checks it after reading the combos. WinClose and a successful purchase cancel it,
        /// and each InitProduct call replaces it with a new source.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource; //定时器取消

        /// <summary>
        /// 第一次加载列表
        /// </summary>
        private bool _isFristPage;
        /// <summary>
        /// 是否选中该页
        /// </summary>
        private bool _isSelectedPage;
        /// <summary>
        /// Horizontal offset per combo item in the slide calculations. LeftPageChoose and
        /// RightPageChoose multiply an item count by it, so a full page of three items moves 3 ×
        /// 294 = 882.
        /// </summary>
        private readonly int _marginNumber = 294;
        /// <summary>
        /// 套餐列表长度
        /// </summary>
        private int _productListLenght;

        /// <summary>
        /// Page count, the ceiling of combos / 3, set when loading finishes. The right arrow and
        /// the dot command use it as the upper bound.
        /// </summary>
        private int _maxPage;
        /// <summary>
        /// One-based page currently shown. It starts at 1 and changes only after a slide animation
        /// has finished.
        /// </summary>
        private int _currentPage;

        private bool _isAcceptTerms;

        public double _titleHeight
        {
            get
            {
                return PriveDex.TitleHeight;
            }
        }
        public int OrderCornerRadius
        {
            get
            {
                return 5;
            }
        }
        /// <summary>
        /// CornerRadius takes top-left, top-right, bottom-right, bottom-left, so this rounds only
        /// the left corners. Top-left uses the window's top-left radius, bottom-left uses the
        /// window's bottom-right radius, and both right corners are square.
        /// </summary>
        public CornerRadius ImageCornerRadius
        {
            get
            {
                return new CornerRadius(PriveDex.WinCornerRadius.TopLeft, 0, 0, PriveDex.WinCornerRadius.BottomRight);
            }
        }
        public CornerRadius MaskCornerRadius
        {
            get
            {
                return PriveDex.WinCornerRadius;
            }
        }
        public bool IsTestShowText
        {
            get
            {
                return AidedBase.ApiIsTest;
            }
        }
        public bool IsAcceptTerms
        {
            get
            {
                return _isAcceptTerms;
            }
            // Each assignment sends a select or deselect tracking event, even when the value
            // doesn't change.
            set
            {
                if (value)
                {
                    GAHelpers.GASelectPrivacy();//埋点选中用户协议及隐私政策
                }
                else
                {
                    GAHelpers.GADeselectPrivacy();//埋点未选择用户协议及隐私政策
                }
                _isAcceptTerms = value;
                OnPropertyChanged("IsAcceptTerms");
            }
        }
        /// <summary>
        /// 套餐类型显示
        /// </summary>
        public bool IsComboCheckedType
        {
            get
            {
                return _isComboCheckedType;
            }
            set
            {
                _isComboCheckedType = value;
                OnPropertyChanged("IsComboCheckedType");
            }
        }
        private bool _isComboCheckedType;

        /// <summary>
        /// True exactly when PriveDex.OrderPriceWinBanner is set.
        /// </summary>
        public bool ImageControl
        {
            get
            {
                if (PriveDex.OrderPriceWinBanner == null)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Current toast state. This class uses Loading, Refresh, Networkerror and None, set by
        /// InitProduct and the two request handlers.
        /// </summary>
        public ToastType CurrentModeType
        {
            get
            {
                return _currentModeType;
            }
            set
            {
                _currentModeType = value;
                OnPropertyChanged("CurrentModeType");
            }
        }
        private ToastType _currentModeType;

        /// <summary>

        /// 手机号码验证错误信息

        /// </summary>

        public string PhoneErrorMes
        {

            get
            {
                return _phoneErrorMes;
            }

            set
            {
                _phoneErrorMes = value;

                OnPropertyChanged("PhoneErrorMes");
            }

        }

        private string _phoneErrorMes;


        public bool IsPhoneTrue
        {
            get
            {
                return _isPhoneTrue;
            }
            set
            {
                _isPhoneTrue = value;
                OnPropertyChanged("IsPhoneTrue");
            }
        }
        private bool _isPhoneTrue;


        public bool IsVerifyCodeSuccess
        {
            get
            {
                return _isVerifyCodeSuccess;
            }
            set
            {
                _isVerifyCodeSuccess = value;
                OnPropertyChanged("IsVerifyCodeSuccess");

            }
        }

        /// <summary>

        /// 验证码验证结果

        /// </summary>

        private bool _isVerifyCodeSuccess;
        /// <summary>
        /// Countdown flag: FetchPhoneVerifyCode sets it true, and it goes false when TimerStop
        /// reaches zero or a code request fails.
        /// </summary>
        public bool IsVerifyCodeBtn
        {
            get
            {
                return _isVerifyCodeBtn;
            }
            set
            {
                _isVerifyCodeBtn = value;

                OnPropertyChanged("IsVerifyCodeBtn");
            }
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        private bool _isVerifyCodeBtn;

        /// <summary>
        /// 验证码定时器
        /// </summary>
        public int IsVerifyCodeTime
        {
            get
            {
                return _isVerifyCodeTime;
            }
            set
            {
                _isVerifyCodeTime = value;
                OnPropertyChanged("IsVerifyCodeTime");
            }
        }
        /// <summary>
        /// Seconds left in the countdown. It starts at 60, drops by one per TimerStop tick, and
        /// never goes below zero.
        /// </summary>
        private int _isVerifyCodeTime;
        /// <summary>
        /// 验证码验证错误信息

        /// </summary>
        public string VerifyCodeErrorMes
        {
            get
            {
                return _verifyCodeErrorMes;
            }
            set
            {
                _verifyCodeErrorMes = value;
                OnPropertyChanged("VerifyCodeErrorMes");
            }
        }
        private string _verifyCodeErrorMes;

        /// <summary>

        /// 是否点击了优惠码

        /// </summary>


        public bool IsRebateCode
        {
            get
            {
                return _isRebateCode;
            }
            set
            {
                _isRebateCode = value;

                OnPropertyChanged("IsRebateCode");
            }
        }
        /// <summary>
        /// Set from a non-empty restored discount code in the constructor, or by ShowRebateCode.
        /// Nothing in this class sets it back to false.
        /// </summary>
        private bool _isRebateCode;

        /// <summary>

        /// 提交错误信息

        /// </summary>

        public string SubmitErrorMes
        {
            get
            {
                return _submitErrorMes;
            }

            set
            {
                _submitErrorMes = value;
                OnPropertyChanged("SubmitErrorMes");
            }
        }
        private string _submitErrorMes;

        /// <summary>

        /// 是否有错误提示

        /// </summary>

        public bool IsSubmitError
        {
            get
            {
                return _isSubmitError;
            }

            set
            {
                _isSubmitError = value;
                OnPropertyChanged("IsSubmitError");
            }
        }
        /// <summary>
        /// Shared by discount-code checks and purchase-failure handling, so a passing
        /// IsDiscountCodeRules also clears a server error flagged by an earlier submit.
        /// </summary>
        private bool _isSubmitError;

        /// <summary>

        /// 优惠码验证结果

        /// </summary>
        public bool IsDiscountCodeError
        {
            get
            {
                return _isDiscountCodeError;
            }
            set
            {
                _isDiscountCodeError = value;

                OnPropertyChanged("IsDiscountCodeError");
            }
        }
        private bool _isDiscountCodeError;
        /// <summary>

        /// 是否点击提交或者关闭

        /// </summary>
        public bool IsSubmitIoc
        {
            get
            {
                return _isSubmitIoc;
            }
            set
            {
                _isSubmitIoc = value;
                OnPropertyChanged("IsSubmitIoc");
            }
        }
        /// <summary>
        /// True while a purchase request is in flight. Only a failed request resets it, since
        /// success closes the window.
        /// </summary>
        private bool _isSubmitIoc;

        /// <summary>

        /// 价格确认界面确认框蒙版是否显示

        /// </summary>
        public bool IsWinMaskShow
        {
            get
            {
                return _isWinMaskShow;
            }
            set
            {
                _isWinMaskShow = value;
                OnPropertyChanged("IsWinMaskShow");
            }
        }
        private bool _isWinMaskShow;

        /// <summary>

        /// listbox向左偏移量

        /// </summary>

        public Thickness CurrentMargin
        {
            get
            {
                return _currentMargin;
            }
            set
            {
                _currentMargin = value;
                OnPropertyChanged("CurrentMargin");
            }
        }
        /// <summary>
        /// Left offset of the combo list. It starts at zero and becomes negative as later pages are
        /// shown; the slide tasks move it by one eighth of a computed distance per step.
        /// </summary>
        private Thickness _currentMargin;

        public int CurrentListPage
        {
            get
            {
                return _urrentListPage;
            }
            set
            {
                _urrentListPage = value;
                OnPropertyChanged("CurrentListPage");
            }
        }
        /// <summary>
        /// Zero-based index of the shown page: the slide methods set it to _currentPage - 1, and it
        /// keeps its default 0 for page 1.
        /// </summary>
        private int _urrentListPage;
        /// <summary>

        /// 左右切换判断

        /// </summary>

        public bool ListPageBtnIsEnabled
        {
            get
            {
                return _listPageBtnIsEnabled;
            }
            set
            {
                _listPageBtnIsEnabled = value;
                OnPropertyChanged("ListPageBtnIsEnabled");
            }
        }
        /// <summary>
        /// False while a slide animation runs, true again once it ends.
        /// </summary>
        private bool _listPageBtnIsEnabled;

        public bool IsLeftSwitch
        {
            get
            {
                return _isLeftSwitch;
            }
            set
            {
                _isLeftSwitch = value;
                OnPropertyChanged("IsLeftSwitch");
            }
        }
        /// <summary>
        /// Arrow availability. After loading, left is false, and right is true only when there is
        /// more than one page.
        /// </summary>
        private bool _isLeftSwitch;
        public bool IsRightSwitch
        {
            get
            {
                return _isRightSwitch;
            }
            set
            {
                _isRightSwitch = value;
                OnPropertyChanged("IsRightSwitch");
            }
        }
        private bool _isRightSwitch;
        /// <summary>
        /// 验证码按钮是否可用

        /// </summary>

        public bool IsEnabledVerifyCode
        {
            get
            {
                return _isEnabledVerifyCode;
            }
            set
            {
                _isEnabledVerifyCode = value;
                OnPropertyChanged("IsEnabledVerifyCode");
            }
        }
        private bool _isEnabledVerifyCode;

        /// <summary>

        /// 提交按钮是否可用

        /// </summary>

        public bool IsEnabledSubmitBtn
        {
            get
            {
                return _isEnabledSubmitBtn;
            }
            set
            {
                _isEnabledSubmitBtn = value;
                OnPropertyChanged("IsEnabledSubmitBtn");
            }
        }
        /// <summary>
        /// Set true once a combo list has been added by InitProduct.
        /// </summary>
        private bool _isEnabledSubmitBtn;

        public bool IsSubmitBtnIsEnabled
        {
            get
            {
                return _isSubmitBtnIsEnabled;
            }
            set
            {
                _isSubmitBtnIsEnabled = value;
                OnPropertyChanged("IsSubmitBtnIsEnabled");
            }
        }
        /// <summary>
        /// Re-entry guard for SubmitBuyInformation. It is cleared at the start of a submit and
        /// restored by each validation, consent or request failure.
        /// </summary>
        private bool _isSubmitBtnIsEnabled;

        /// <summary>
        /// 套餐页面数量

        /// </summary>

        public ThreadSafeCollection<int> ProductPageNum
        {
            get
            {
                return _productPageNum;
            }
            set
            {
                _productPageNum = value;
                OnPropertyChanged("ProductPageNum");
            }
        }

        /// <summary>
        /// Page numbers 1 to _maxPage, one per page, added by InitProduct.
        /// </summary>
        private ThreadSafeCollection<int> _productPageNum;

        /// <summary>

        /// 套餐集合

        /// </summary>

        public ThreadSafeCollection<Combo> GetProductCombos
        {
            get
            {
                return _getProductCombos;
            }
            set
            {
                _getProductCombos = value;
                OnPropertyChanged("GetProductCombos");
            }
        }
        /// <summary>
        /// Combos in server order. ProdouctComboHttpData reports a combo's one-based position here,
        /// and SubmitBuyInformation buys the first one with IsChecked set.
        /// </summary>
        private ThreadSafeCollection<Combo> _getProductCombos;

        public bool IsProductCombosDefault
        {
            get
            {
                return _isProductCombosDefault;
            }
            set
            {
                _isProductCombosDefault = value;
                OnPropertyChanged("IsProductCombosDefault");
            }
        }
        /// <summary>
        /// Set false once InitProduct has added a combo list.
        /// </summary>
        private bool _isProductCombosDefault;

        /// <summary>

        /// 输入的手机号

        /// </summary>

        public string UserPhoneStr
        {
            get
            {
                return _userPhoneStr;
            }

            set
            {
                // Stored trimmed, so validation and RemovePhone86 never see surrounding spaces
                // entered through this property.
                _userPhoneStr = value.Trim();

                OnPropertyChanged("UserPhoneStr");
            }

        }
        private string _userPhoneStr;
        /// <summary>

        /// 输入的验证码

        /// </summary>

        public string PhoneVerifyCode
        {
            get
            {
                return _phoneVerifyCode;
            }

            set
            {
                _phoneVerifyCode = value.Trim();

                OnPropertyChanged("PhoneVerifyCode");
            }

        }
        private string _phoneVerifyCode;

        /// <summary>

        /// 优惠码

        /// </summary>

        public string DiscountCode
        {
            get
            {
                return _discountCode;
            }

            set
            {
                _discountCode = value.Trim();

                OnPropertyChanged("DiscountCode");
            }

        }
        private string _discountCode;

        /// <summary>
        /// 打开价格窗口：建集合（在界面线程，工作线程填入时交回这里），取回上次提交的手机号和优惠码，
        /// 按配置表设好同意条款和套餐样式，提交可用，然后加载套餐
        /// </summary>
        public PriceAndOrderCreationViewModel()
        {
            ProductPageNum = new ThreadSafeCollection<int>();
            GetProductCombos = new ThreadSafeCollection<Combo>();
            UserPhoneStr = AidedBase.OldPhone;
            PhoneVerifyCode = string.Empty;
            DiscountCode = AidedBase.OldDiscount;
            // Starts true exactly when a non-empty discount code was restored.
            IsRebateCode = !string.IsNullOrEmpty(DiscountCode);
            // Written to the field rather than the property, so restoring the saved choice sends
            // no select or deselect tracking event.
            _isAcceptTerms = AidedBase.AcceptTerms;
            IsComboCheckedType = AidedBase.ComboIsCheckedType;
            // The validity flags start true, so no phone or code error state exists before the
            // user types.
            IsPhoneTrue = true;
            IsVerifyCodeSuccess = true;
            IsEnabledVerifyCode = true;
            IsSubmitBtnIsEnabled = true;
            ListPageBtnIsEnabled = true;
            _currentPage = 1;
            InitProduct();
        }

        #region  命令

        /// <summary>

        /// 关闭按钮的命令

        /// </summary>
        public RelayCommand<Window> WinClose
        {
            // Cancels a combo load that may still be pending, stops the countdown timer, then
            // closes the window passed as the command parameter.
            get { return new RelayCommand<Window>((p) => 
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Info("Close the price selection window", new object[] { });
                }

                _cancellationTokenSource?.Cancel();

                DestroyResource();

                GAHelpers.GACloseBuyDialog("GAResources/OrderPriceAndCreation_Win/Window_Price_GaClosePayDialogKey");//埋点关闭价格选择弹窗

                p.Close();

            }, null); }
        }
        /// <summary>

        /// 查看优惠码

        /// </summary>

        public RelayCommand ShowRebateCode
        {

            get

            {

                return new RelayCommand(() =>

                {

                    if (AidedBase.LogProt != null)

                    {

                        AidedBase.LogProt.Info("User Premium button clicked", new object[] { });//埋点优惠码按钮点击

                    }
                    GAHelpers.GADiscountCodeClicks();

                    IsRebateCode = true;

                });
            }
        }
        /// <summary>

        /// 左箭头

        /// </summary>

        public RelayCommand OrderPageChooseLeft
        {
            get
            {
                return new RelayCommand(() => {
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("Left side button of the slide page clicked", new object[] { });
                    }
                    GAHelpers.GAScrollLeftClicks();
                    // On page 1 there is nothing to the left, so only the arrow flags are reset
                    // and no slide starts.
                    if (_currentPage == 1)
                    {
                        IsLeftSwitch = false;
                        IsRightSwitch = true;
                        return;
                    }
                    var page = _currentPage - 1;
                    // OrderPageChoose acts only while _isSelectedPage is true. The flag is false
                    // only during this synchronous call, and LeftPageChoose returns as soon as its
                    // slide task has started.
                    _isSelectedPage = false;
                    LeftPageChoose(page);
                    _isSelectedPage = true;

                }, null);
            }
        }

        /// <summary>

        /// 右箭头

        /// </summary>

        public RelayCommand OrderPageChooseRight
        {
            get
            {
                return new RelayCommand(() => {
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("User click the slide page button on the right", new object[] { });
                    }
                    GAHelpers.GAScrollRightClicks();
                    // On the last page there is nothing to the right, so only the arrow flags are
                    // reset.
                    if (_currentPage == _maxPage)
                    {
                        IsLeftSwitch = true;
                        IsRightSwitch = false;
                        return;
                    }
                    var page = _currentPage + 1;
                    // Same guard around the call as in OrderPageChooseLeft.
                    _isSelectedPage = false;
                    RightPageChoose(page);
                    _isSelectedPage = true;

                }, null);
            }
        }

        /// <summary>

        /// 点击小圆点跳转到对应page

        /// </summary>
        public RelayCommand<int> OrderPageChoose
        {
            get
            {
                return new RelayCommand<int>((page) =>
                {
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("Dot of the slide page clicked", new object[] { });
                    }
                    // Page numbers of zero or below, and calls made while an arrow command is
                    // running, are ignored.
                    if (page > 0 && _isSelectedPage)
                    {
                        // InitProduct sets _isFristPage, so the first dot selection after a load
                        // is not reported as a dot click; every later one is.
                        if (!_isFristPage)
                        {
                            GAHelpers.GAScrollDotsClicks();
                        }
                        _isFristPage = false;
                        // The target decides the direction. A page equal to _currentPage matches
                        // neither branch and does nothing, and pages above _maxPage are ignored.
                        if (page > _currentPage && page <= _maxPage)
                        {
                            RightPageChoose(page);
                        }
                        if (page < _currentPage)
                        {
                            LeftPageChoose(page);
                        }
                    }

                }, null);
            }
        }
        /// <summary>

        /// 图片换成窗口点击刷新获取实时价格

        /// </summary>
        public RelayCommand RefreshProductMes
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("The user clicks to refresh the network exception pop-up window", new object[] { });
                    }

                    // Starts a new load with a new cancellation source. The toast moves to
                    // Loading, then to None, or to Refresh if no combos come back.
                    InitProduct();

                }, null);
            }
        }
        /// <summary>

        /// 图片换成窗口点击跳转buy页面

        /// </summary>
        public RelayCommand NetworkerrorProductGoToBug
        {
            get
            {
                return new RelayCommand(() =>
                {
                    GAHelpers.GAWebSiteUrlClicksFromToast();
                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("User click the website link of the network error toast", new object[] { });
                    }
                    TSChinesePurchaseInitHelper.JumpWebBuy();

                }, null);
            }
        }

        /// <summary>
        /// 输入框失去焦点收起键盘

        /// </summary>

        public RelayCommand<TextBox> MouseLeftBut
        {
            get
            {
                return new RelayCommand<TextBox>((p) =>
                {
                    // Clears keyboard focus from whatever element holds it, then calls Focus on
                    // the TextBox passed as the parameter.
                    Keyboard.ClearFocus();//移除焦点
                    p.Focus();
                }, null);
            }
        }

        /// <summary>

        /// 手机号码失去焦点

        /// </summary>

        public RelayCommand PhoneBoxLostFocus

        {

            get

            {

                return new RelayCommand(() =>
                {

                    // Runs with isnull true, so an empty box gets the empty-number message rather
                    // than the format message.
                    ISPhoneVerifyRules(UserPhoneStr);

                }, null);

            }

        }

        /// <summary>

        /// 验证码失去焦点

        /// </summary>

        public RelayCommand VerifyCodeBoxLostFocus

        {

            get

            {

                return new RelayCommand(() =>
                {

                    // Runs with isnull true, so an empty box gets the empty-code message.
                    IsVerifyCodeRules(PhoneVerifyCode);

                }, null);

            }

        }

        /// <summary>

        /// 优惠码输入框获得焦点

        /// </summary>

        public RelayCommand DiscountCodeBoxGotFocus
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Hides any submit error while the discount code is being edited; losing focus
                    // checks it again.
                    IsSubmitError = false;

                }, null);
            }
        }
        /// <summary>

        /// 优惠码失去焦点

        /// </summary>

        public RelayCommand DiscountCodeBoxLostFocus
        {
            get
            {
                return new RelayCommand(() =>
                {

                    // An empty code passes. Only a non-empty code outside 4 to 20 letters and
                    // digits sets an error.
                    IsDiscountCodeRules(DiscountCode);

                }, null);

            }
        }

        /// <summary>

        /// 获取验证码

        /// </summary>

        public RelayCommand FetchVerifyCode
        {
            get
            {
                return new RelayCommand(() =>
                {

                    if (AidedBase.LogProt != null)

                    {

                        AidedBase.LogProt.Info("Click on the validation code", new object[] { });

                    }

                    // Set before the phone is checked, so it is true even when the phone check
                    // fails and no request is sent. SubmitVerifyCodeRules rejects a submit until
                    // it has been set.
                    AidedBase.IsClickVerifyCode = true;

                    FetchPhoneVerifyCode();

                }, null);
            }
        }
        /// <summary>

        /// 提交

        /// </summary>

        public RelayCommand<Window> SubmitBuy
        {
            get
            {
                return new RelayCommand<Window>((p) =>
                {

                    if (AidedBase.LogProt != null)
                    {
                        AidedBase.LogProt.Info("Submit order information", new object[] { });

                    }

                    SubmitBuyInformation(p);


                }, null);
            }
        }
        
        #endregion
        #region  跳转页面

        #region  跳转界面代码

        /// <summary>

        /// 从服务器异步首次加载分页

        /// </summary>

        public void InitProduct()
        {
            try
            {
                // Marks the next dot selection as the automatic first one and allows dot
                // selection.
                _isFristPage = true;
                _isSelectedPage = true;
                var time = DateTime.Now;
                // Loading stays until the task sets None, or Refresh when the server returned no
                // combos.
                CurrentModeType = ToastType.Loading;

                // A cancel before the task starts stops it from running at all; a cancel before
                // the check below makes it return early.
                _cancellationTokenSource = new CancellationTokenSource();

                //异步从服务器获取
                Task.Factory.StartNew((cancelTokenSource) =>
                {
                    // Reads the combo list held by ProductComboServer's shared instance, on the
                    // worker thread.
                    List<Combo> combos = ProductComboServer.GetInstance()._getCombos;

                    // An empty list leaves the pages empty and switches to Refresh, so
                    // RefreshProductMes can retry.
                    if (combos.Count <= 0)
                    {
                        CurrentModeType = ToastType.Refresh;
                        return;
                    }

                    var cts = cancelTokenSource as CancellationTokenSource;
                    if (cts != null && cts.IsCancellationRequested)
                    {
                        return;
                    }

                    // Reports the time elapsed since the load began, using the time captured
                    // before the task started.
                    GAHelpers.GAGoodsDataLoadTime(time);

                    try
                    {
                        foreach (var item in combos)
                        {
                            //如果为推荐项处理勾选
                            if (item.Recommend == 1)
                            {
                                // Recommended combos start checked, and SubmitBuyInformation buys
                                // the first checked combo.
                                item.IsChecked = true;
                            }
                        }
                        // Ceiling of count / 3. For 7 combos, 7 % 3 = 1, so 7 / 3 + 1 = 3 pages;
                        // for 6 combos, exactly 2.
                        _maxPage = combos.Count % 3 > 0 ? (combos.Count / 3) + 1 : (combos.Count / 3);
                        // The left arrow stays off at load time because _currentPage starts at 1.
                        IsRightSwitch = _maxPage > 1 ? true : false;//大于一页显示翻页按钮
                        for (int i = 1; i <= _maxPage; i++)
                        {

                            ProductPageNum.Add(i);

                        }

                    }
                    catch (Exception e)
                    {
                        if (AidedBase.LogProt != null)
                        {
                            AidedBase.LogProt.Error("Get product packages fail", e);

                        }
                    }
                    // These run even if the paging setup above threw, so the combos are still
                    // added and the loading state cleared.
                    IsProductCombosDefault = false;

                    GetProductCombos.AddRange(combos);

                    // Kept for the slide calculations, which need how many items sit on the last
                    // page.
                    _productListLenght = GetProductCombos.Count;

                    CurrentModeType = ToastType.None;

                    IsEnabledSubmitBtn = true;

                }, _cancellationTokenSource, _cancellationTokenSource.Token);

            }
            catch (Exception e)
            {
                // Only exceptions raised while starting the task reach this block; exceptions
                // inside the task are not routed here.
                if (AidedBase.LogProt != null)
                {

                    AidedBase.LogProt.Error("Initialization product package failure", e);

                }
            }
        }

        #region 左右滑动逻辑
        /// <summary>
        /// Slides the list right to reveal page p, below _currentPage, over eight 30 ms steps, then
        /// records p as current. The distance is an item count times _marginNumber. From a middle
        /// page it is (p - _currentPage) × 3 items, made positive. From the last page it is the
        /// items on that page plus three per further page. With 7 combos (last page holds 1): 3 to
        /// 2 moves 1 + |(2 - 3 + 1) × 3| = 1 item = 294, 3 to 1 moves 1 + 3 = 4 items = 1176, and 2
        /// to 1 moves 3 items = 882.
        /// </summary>
        public void LeftPageChoose(int p)
        {
            try
            {
                // Page buttons are disabled until the slide task finishes.
                ListPageBtnIsEnabled = false;
                var margin = Math.Abs((_maxPage == _currentPage ? Math.Abs(_productListLenght - (_maxPage - 1) * 3) + Math.Abs((p - _currentPage + 1) * 3) : (p - _currentPage) * 3) * _marginNumber);//边界判断
                //listbox整体向左偏移
                Task.Factory.StartNew(() =>
                {
                    // Eight equal steps 30 ms apart, about 240 ms in all. A distance of 882 gives
                    // steps of 110.25.
                    double step = margin / 8d;
                    for (int i = 0; i < 8; i++)
                    {
                        System.Threading.Thread.Sleep(30);
                        // Each step reads and updates CurrentMargin through the application
                        // dispatcher, so the read-modify-write happens on the UI thread.
                        Application.Current.Dispatcher.Invoke(() => { CurrentMargin = new Thickness(CurrentMargin.Left + step, 0, 0, 0); });
                    }//每波偏移怎见边距的八分之一，循环8次达到下一页，滑动的时间为30ms每次一共为240ms
                    // Page state changes only after the animation, so during it _currentPage still
                    // names the old page.
                    CurrentListPage = p - 1;//当前页设置为下一页
                    _currentPage = p;//当前页设置为下一页
                    // Moving left always leaves a page to the right; the left arrow turns off only
                    // on reaching page 1.
                    IsRightSwitch = true;
                    if (p == 1)
                    {
                        IsLeftSwitch = false;
                    }
                    ListPageBtnIsEnabled = true;
                });
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Error("Click the left side button of the sliding page failure", e);

                }
            }
        }

        /// <summary>
        /// Slides the list left to reveal page p, above _currentPage, over eight 30 ms steps. When
        /// p × 3 exceeds the item count, p is the partial last page, and the distance is the items
        /// on it plus three per page skipped in between. Otherwise it is (p - _currentPage) × 3
        /// items. With 7 combos: 1 to 2 moves 3 items = 882, 2 to 3 moves 7 - 6 = 1 item = 294, and
        /// 1 to 3 moves 1 + (3 - 1 - 1) × 3 = 4 items = 1176, matching LeftPageChoose in reverse.
        /// </summary>
        public void RightPageChoose(int p)
        {
            try
            {
                ListPageBtnIsEnabled = false;

                var margin = ((p * 3 - _productListLenght) > 0 ? (_productListLenght - (p - 1) * 3) + ((p - _currentPage - 1) * 3) : (p - _currentPage) * 3) * _marginNumber;//如果向右滑动大于边界则当前page边界加上当前page的下一页的边界
                //listbox整体向右偏移
                Task.Factory.StartNew(() =>
                {
                    double step = margin / 8d;
                    for (int i = 0; i < 8; i++)
                    {
                        System.Threading.Thread.Sleep(30);//每波偏移怎见边距的八分之一，循环8次达到下一页，滑动的时间为30ms每次一共为240ms
                        // Subtracting pushes the list's left edge further negative.
                        Application.Current.Dispatcher.Invoke(() => { CurrentMargin = new Thickness(CurrentMargin.Left - step, 0, 0, 0); });
                    }
                    // After moving right the left arrow is always on; the right arrow turns off
                    // only on reaching _maxPage.
                    IsLeftSwitch = true;
                    CurrentListPage = p - 1;//chanlist添加下一页
                    _currentPage = p;//当前page换为下一页
                    if (p == _maxPage)
                    {
                        IsRightSwitch = false;
                    }
                    ListPageBtnIsEnabled = true;
                });
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Error("Click the sliding page to the right side button to fail", e);

                }
            }
        }

        #endregion

        #endregion

        #endregion
        #region 按钮验证

        /// <summary>

        /// 手机号码验证规则

        /// </summary>

        /// <param name="phone"></param>

        /// <returns></returns>

        public bool ISPhoneVerifyRules(string phone, bool isnull = true)

        {
            // Accepts 11 digits starting with 1 and then a digit from 3 to 9. The check runs after
            // the 86 prefix has been removed.
            Regex regex = new Regex(@"^[1][3456789][0-9]{9}$");

            // 手机号是否为空

            if (isnull && String.IsNullOrEmpty(phone))
            {
                // With isnull true, an empty or null number stops here with the empty-number
                // message. With isnull false, an empty number falls through to the format check.
                PhoneErrorMes = Application.Current.TryFindResource("Window_Price_PhoneNullkey").ToString();

                IsPhoneTrue = false;

                return false;
            }

            //验证规则判断
            if (!regex.IsMatch(RemovePhone86(phone)))
            {
                // The number is checked after RemovePhone86. "8613812345678" and "+8613812345678"
                // both become "13812345678" and match. "23812345678" fails the leading 1, and
                // "1381234567" has only ten digits.
                PhoneErrorMes = Application.Current.TryFindResource("Window_Price_PhoneFMkey").ToString();

                IsPhoneTrue = false;

                return false;
            }

            // Clears the error flag; PhoneErrorMes keeps its previous text.
            IsPhoneTrue = true;

            return true;

        }

        /// <summary>

        /// 优惠码验证规则

        /// </summary>

        /// <param name="code"></param>

        /// <returns></returns>

        public bool IsDiscountCodeRules(string code)

        {
            // Four to twenty ASCII letters or digits: "AB12" passes, while "AB1" and "AB-12" fail.
            // An empty or null code skips the check and counts as valid, so submitting without a
            // code is allowed.
            Regex regex = new Regex(@"^[a-zA-Z0-9]{4,20}$");

            //验证规则判断
            if (!String.IsNullOrEmpty(code) && !regex.IsMatch(code))
            {
                // Format errors use the shared submit-error line, and IsDiscountCodeError marks
                // the discount box itself.
                SubmitErrorMes = Application.Current.TryFindResource("Window_Price_DiscountCodeFMkey").ToString();

                IsSubmitError = true;

                IsDiscountCodeError = true;

                return false;
            }

            IsSubmitError = false;

            IsDiscountCodeError = false;

            return true;

        } 
        

        /// <summary>

        /// 验证码验证规则

        /// </summary>

        /// <param name="verifycode"></param>

        /// <returns></returns>

        public bool IsVerifyCodeRules(string verifycode, bool isnull = true)

        {
            // Exactly six ASCII digits: "123456" passes, while "12345" and "12a456" fail.
            Regex regex = new Regex(@"^[0-9]{6}$");

            // 验证码是否为空

            if (isnull && String.IsNullOrEmpty(verifycode))
            {
                // With isnull false, an empty code reaches the format check and gets the format
                // message instead.
                VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeNullkey").ToString();

                IsVerifyCodeSuccess = false;

                return false;
            }

            //验证规则判断
            if (!regex.IsMatch(verifycode))
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Info("验证码验证失败", new object[] { });
                }

                VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeZfkey").ToString();

                IsVerifyCodeSuccess = false;

                return false;
            }

            IsVerifyCodeSuccess = true;

            return true;

        }


        #endregion
        #region 手机验证码请求

        public void FetchPhoneVerifyCode()
        {
            try
            {
            // 网络异常时重置状态

            if (CurrentModeType == ToastType.Networkerror)

            {
                // Clears a network-error toast left by an earlier request, so the retry starts
                // from the normal state.
                CurrentModeType = ToastType.None;
            }

            // Clears an old code error before the new request.
            IsVerifyCodeSuccess = true;

            GAHelpers.GAVerificationCodeClickCount();

            // An invalid phone ends here, before any timer or network call; ISPhoneVerifyRules has
            // already set the message.
            if (ISPhoneVerifyRules(UserPhoneStr) == false)

            {

                GAHelpers.GAReasonOfGetVerifCodeFailed("手机号码错误");

                GAHelpers.GAGetVerificationCodeFailed();

                IsPhoneTrue = false;

                return;

            }



            // 清理信息

            IsEnabledVerifyCode = false;

            // The button's enabled flag is cleared and the countdown flag raised before the
            // request starts. Success or failure later sets the enabled flag back.
            IsVerifyCodeBtn = true;

            _timer = new System.Timers.Timer();


            //开启按钮状态转换定时器，开始验证码请求

            _timer.Interval = 1000;

            // Ticks every 1000 ms and repeats. TimerStop lowers IsVerifyCodeTime from 60 and stops
            // the timer at zero, about a minute later.
            _timer.AutoReset = true;

            IsVerifyCodeTime = 60;

            _timer.Elapsed += new ElapsedEventHandler(TimerStop);

            _timer.Enabled = true;

            _timer.Start();

            // The request blocks a worker thread, and its results are applied through the
            // dispatcher.
            Task.Run(() =>

            {

                // The number is sent without its 86 prefix. Failure details are then read from
                // PhoneVerifyCodeServer's static status code and message.
                if (PhoneVerifyCodeServer.GetInstance(RemovePhone86(UserPhoneStr))._getVerifyCodeSuccess)

                {

                    Application.Current.Dispatcher.Invoke(() =>

                    {
                        GAHelpers.GAGetVerificationCodeSuc();//埋点获取验证码成功

                        IsVerifyCodeSuccess = true;

                        // On success the button's enabled flag comes back at once, while
                        // IsVerifyCodeBtn stays true until the countdown ends.
                        IsEnabledVerifyCode = true;
                    });

                    return;

                }

                Application.Current.Dispatcher.Invoke(() =>

                {

                    GAHelpers.GAGetVerificationCodeFailed();

                    // Any failure stops the countdown through DestroyResource before the status
                    // code is mapped.
                    DestroyResource();

                    // 手机号码错误
                    if (PhoneVerifyCodeServer._serverStatusCode == "4001")
                    {
                        // 4001 marks the phone as wrong, and 504 switches to the network-error
                        // toast. Both return before IsVerifyCodeSuccess is cleared.
                        PhoneErrorMes = Application.Current.TryFindResource("Window_Price_PhoneErrorkey").ToString();

                        IsPhoneTrue = false;
                        IsEnabledVerifyCode = true;

                        IsVerifyCodeBtn = false;
                        return;
                    }

                    // 网络请求超时
                    if (PhoneVerifyCodeServer._serverStatusCode == "504")
                    {
                        CurrentModeType = ToastType.Networkerror;

                        GAHelpers.GAHttpSecurityToastTimes();//埋点网络异常弹窗显示次数

                        IsPhoneTrue = false;
                        IsEnabledVerifyCode = true;

                        IsVerifyCodeBtn = false;
                        return;
                    }

                    // 验证码请求过多超时
                    if (PhoneVerifyCodeServer._serverStatusCode == "5000")
                    {
                        // The remaining known codes each pick a resource string for the code
                        // error; an unknown code shows the server's own message text.
                        VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeXfkey").ToString();
                    }
                    // 验证码发送失败
                    else if (PhoneVerifyCodeServer._serverStatusCode == "4011")
                    {
                        VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeFSkey").ToString();
                    }
                    // 超过请求限制次数
                    else if (PhoneVerifyCodeServer._serverStatusCode == "456")
                    {
                        VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeCqkey").ToString();
                    }
                    else if (PhoneVerifyCodeServer._serverStatusCode == "56")
                    {
                        VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeqzcKey").ToString();
                    }
                    else
                    {
                        VerifyCodeErrorMes = PhoneVerifyCodeServer._massage;
                    }

                    IsVerifyCodeSuccess = false;
                    IsEnabledVerifyCode = true;

                    IsVerifyCodeBtn = false;

                });

            });
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {

                    AidedBase.LogProt.Error("验证码请求失败或超时", e);

                }
            }
        }

        /// <summary>
        /// Elapsed handler, run once per second on a thread-pool thread. The count drops only while
        /// it is at least 1, so it can't go below zero. At zero the countdown flag is cleared and
        /// the timer stopped; starting from 60, the sixtieth tick reaches zero.
        /// </summary>
        private void TimerStop(object sender, ElapsedEventArgs e)
        {
            if (IsVerifyCodeTime >= 1)
            {
                IsVerifyCodeTime--;
            }

            // 倒计时结束，释放定时器

            if (IsVerifyCodeTime == 0)
            {
                IsVerifyCodeBtn = false; _timer.Enabled = false; _timer?.Stop();
            }
        }
        #endregion

        #region 购买请求

        /// <summary>
        /// Checks the form, asks for terms consent if needed, then sends the purchase on a worker
        /// thread. Success closes the window and opens the payment dialog; failure maps the status
        /// code to a message and re-enables submitting. Calls made while IsSubmitBtnIsEnabled is
        /// false do nothing.
        /// </summary>
        public void SubmitBuyInformation(Window window)
        {
            try
            {
                if (IsSubmitBtnIsEnabled)
                {
                    // 网络异常后重新提交时恢复网络状态
                    if (CurrentModeType == ToastType.Networkerror)
                    {
                        // Clears a network-error toast from an earlier attempt before checking
                        // again.
                        CurrentModeType = ToastType.None;
                    }

                    // Cleared first as a re-entry guard. Each validation, consent and request
                    // failure below sets it back.
                    IsSubmitBtnIsEnabled = false;
                    IsSubmitError = false;

                    bool isPhoneTrue = true;

                    // 手机号检验
                    if (ISPhoneVerifyRules(UserPhoneStr) == false)
                    {
                        GAHelpers.GAPaySubmitFailedReason("未输入手机号");//埋点提交失败原因
                        isPhoneTrue = false;
                    }

                    // All three checks run before deciding. The phone and code results are stored
                    // first, and IsDiscountCodeRules is the first operand of the condition, so
                    // each field shows its own error in one pass.
                    bool isVerifyCodeTrue = SubmitVerifyCodeRules();

                    // 优惠码检验
                    if (IsDiscountCodeRules(DiscountCode) == false || !isVerifyCodeTrue || !isPhoneTrue)
                    {
                        GAHelpers.GAPaySubmitFailed();
                        IsSubmitBtnIsEnabled = true;
                        return;
                    }

                    // 检查是否同意用户协议和隐私政策

                    if (!IsAcceptTerms)
                    {
                        // Without consent, a modal dialog opens over a mask. Declining restores
                        // the button and stops; accepting sets IsAcceptTerms, which also sends the
                        // select tracking event.
                        IsWinMaskShow = true;

                        if (!TSChinesePurchaseBaseHelper.ShowMassageDialog(window, "请您关注微信公众号【Wi-Fi万能钥匙】，以便后续产品续费和版本升级消息通知，如您同意请阅读并勾选《用户许可协议》和《隐私政策》选项，再进行下一步。"))
                        {
                            IsWinMaskShow = false;
                            IsSubmitBtnIsEnabled = true;
                            return;

                        }

                        IsWinMaskShow = false;
                        IsAcceptTerms = true;
                    }

                    // Start time for the submit-duration event sent on success.
                    var time = DateTime.Now;

                    // The first checked combo is bought. InitProduct checks every recommended
                    // combo, so when several are recommended the earliest in the list wins.
                    Combo combo = GetProductCombos.FirstOrDefault(p => p.IsChecked == true);
                    ProdouctComboHttpData(combo);

                    // HttpComboGA was just built by ProdouctComboHttpData.
                    GAHelpers.GAPayButtonClicks(AidedBase.HttpComboGA);

                    var phoneData = RemovePhone86(UserPhoneStr);

                    // 必要变量赋值
                    AidedBase.OldDiscount = DiscountCode;
                    // Phone and discount are saved before the request, whatever its outcome, so
                    // the next window's constructor restores them.
                    AidedBase.OldPhone = UserPhoneStr;
                    IsSubmitIoc = true;
                    Task.Run(() =>

                    {

                        // 套餐购买

                        if (BuyProductcComboServer.GetInstance(combo, phoneData, PhoneVerifyCode, DiscountCode, true).
                        _isBuyComboSuccess == true)
                        {

                            // Cancels any pending combo load and stops the timer, then closes this
                            // window. Only after that does it open the payment dialog with the
                            // server's shopping cart and the combo's payment methods.
                            Application.Current.Dispatcher.Invoke(() =>

                            {
                                GAHelpers.GAPaySubmitSuc();
                                GAHelpers.GAPaySubmitTime(time);

                                _cancellationTokenSource?.Cancel();

                                DestroyResource();
                                window.Close();

                                // 跳转支付
                                TSChinesePurchaseBaseHelper.ShowProductComboPayDialog(BuyProductcComboServer._shoppingCart, combo.PaymentMethods);
                            });

                        }

                        else
                        {

                            Application.Current.Dispatcher.Invoke(() =>

                            {

                                GAHelpers.GAPaySubmitFailed();

                                // 显示提交失败原因并且提交按钮可再次点击

                                if (BuyProductcComboServer._serverStatusCode == "504")//网络请求超时
                                {

                                    // 504 switches to the network-error toast, and 4011 and 4001
                                    // mark the code or phone field. The other known codes pick a
                                    // submit message from resources, and an unknown code shows the
                                    // server's message.
                                    CurrentModeType = ToastType.Networkerror;

                                    GAHelpers.GAHttpSecurityToastTimes();

                                    IsSubmitError = true;
                                }

                                else if (BuyProductcComboServer._serverStatusCode == "4011")//验证码错误
                                {

                                    VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeFMkey").ToString();

                                    IsVerifyCodeSuccess = false;

                                }

                                else if (BuyProductcComboServer._serverStatusCode == "4001")//手机号码错误
                                {

                                    PhoneErrorMes = Application.Current.TryFindResource("Window_Price_PhoneErrorkey").ToString();

                                    IsPhoneTrue = false;
                                }

                                else if (BuyProductcComboServer._serverStatusCode == "5000")//请求限频
                                {

                                    SubmitErrorMes = Application.Current.TryFindResource("Window_Price_SubmitXfkey").ToString();

                                    IsSubmitError = true;
                                }

                                else if (BuyProductcComboServer._serverStatusCode == "4002")//套餐不可用
                                {

                                    SubmitErrorMes = Application.Current.TryFindResource("Window_Price_SubmitBk1key").ToString();

                                    IsSubmitError = true;
                                }

                                else if (BuyProductcComboServer._serverStatusCode == "4008")//支付链接错误
                                {

                                    SubmitErrorMes = Application.Current.TryFindResource("Window_Price_SubmitBk2key").ToString();

                                    IsSubmitError = true;
                                }

                                else if (BuyProductcComboServer._serverStatusCode == "4009")//参数错误
                                {

                                    SubmitErrorMes = Application.Current.TryFindResource("Window_Price_SubmitBk3key").ToString();

                                    IsSubmitError = true;
                                }

                                else if (BuyProductcComboServer._serverStatusCode == "4010")//参数错误，优惠码不实用
                                {

                                    SubmitErrorMes = Application.Current.TryFindResource("Window_Price_DiscountCodeBxykey").ToString();

                                    IsSubmitError = true;
                                }

                                else
                                {

                                    SubmitErrorMes = BuyProductcComboServer._massage;

                                    IsSubmitError = true;
                                }

                                // Every failure re-enables submitting and clears the in-flight
                                // flag.
                                IsSubmitBtnIsEnabled = true;
                                IsSubmitIoc = false;

                            });

                        }

                    });

                }
            }
            catch (Exception ex)
            {
                if (AidedBase.LogProt != null)
                {

                    AidedBase.LogProt.Error("购买时失败", ex);

                }
            }

        }

        /// <summary>
        /// Builds the tracking label position_Recommend_IsSupportRenewal_DiscountState, where
        /// position is the combo's one-based index in GetProductCombos, matched by Id. For the
        /// third combo with Recommend 1 and a discount entered, the label is "3_1_", then
        /// IsSupportRenewal's text, then "_Not_Empty". If no Id matches, the count runs past the
        /// end, so with five combos the index is 6. Exceptions are logged and leave HttpComboGA
        /// unchanged.
        /// </summary>
        private void ProdouctComboHttpData(Combo combo)
        {
            try
            {
                var index = 1;
                foreach (var item in GetProductCombos)
                {
                    if (item.Id == combo.Id)
                    {
                        break;
                    }
                    else
                    {
                        index++;
                        continue;
                    }
                }
                AidedBase.HttpComboGA = index + "_" + combo.Recommend + "_" + combo.IsSupportRenewal + "_" + (string.IsNullOrEmpty(DiscountCode) ? "Empty" : "Not_Empty");
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {

                    AidedBase.LogProt.Error("Submit order information failure", e);

                }
            }
        }

        //提交时验证验证码
        internal bool SubmitVerifyCodeRules()
        {
            //检验验证码是不是有效
            if (IsVerifyCodeRules(PhoneVerifyCode) == false)
            {
                // Format is checked first: an empty or malformed code fails here with the message
                // set by IsVerifyCodeRules.
                GAHelpers.GAPaySubmitFailedReason("未输入验证码");//埋点提交失败原因
                return false;
            }

            // A well-formed code still fails when FetchVerifyCode never set
            // AidedBase.IsClickVerifyCode. The flag lives on AidedBase, not on this instance.
            if (!AidedBase.IsClickVerifyCode)
            {
                GAHelpers.GAPaySubmitFailedReason("未输入验证码");//埋点提交失败原因

                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Info("Haven't triggered SubmitVerifyCodeRules()", new object[] { });
                }

                VerifyCodeErrorMes = Application.Current.TryFindResource("Window_Price_VerifyCodeFMkey").ToString();

                IsVerifyCodeSuccess = false;
                return false;
            }
            return true;
        }
        #endregion
        #region 内存释放

        /// <summary>

        /// 资源释放

        /// </summary>

        public void DestroyResource()
        {
            // Stops only the countdown timer; the load task is cancelled separately by its
            // callers. Called by WinClose, a failed code request and a successful purchase. A
            // timer that was never created is skipped by the null check.
            try
            {
                if (AidedBase.LogProt != null)
                {
                    AidedBase.LogProt.Info("toDestroyResource", new object[] { });
                }


                // 定时器销毁

                _timer?.Stop();
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null)
                {

                    AidedBase.LogProt.Error("资源释放失败", e);

                }
            }

        }
        #endregion

        #region 共用方法

        /// <summary> 

        /// 电话号码+判断 

        /// </summary> 

        /// <param name="phone"></param> 

        /// <returns></returns> 

        internal string RemovePhone86(string phone)

        {



            //去掉电话中的+86

            try
            {
                // A leading "86" is cut off; otherwise every "+86" anywhere in the string is
                // removed, and both results are trimmed. "8613812345678" becomes "13812345678". A
                // string shorter than two characters makes Substring throw; this is logged and the
                // input returned unchanged, so "" comes back as "" and then fails the phone
                // pattern.
                if (phone.Substring(0, 2) == "86")

                {

                    return phone.Substring(2, phone.Length - 2).Trim();

                }

                return (phone.Replace("+86", "").Trim());
            }
            catch (Exception e)
            {
                if (AidedBase.LogProt != null) AidedBase.LogProt.Error("电话号码格式转换失败", e);
                return phone;
            }

        }
        #endregion
    }
}
