/*
 * Sets up the purchase dialog component the first time this class is used. The static constructor
 * merges a Chinese language dictionary and eight dialog style dictionaries into the application
 * resources. It then reads the "UIStyleJson" configuration and passes each non-empty colour,
 * radius or height value to PriveDex, section by section. The public Init methods store the host's
 * logger, analytics, register and HTTP services in Context.AidedBase, and the static events let
 * the host react when the dialogs call the internal FeedBack, JumpWebBuy, PrivacyPolicy,
 * UserAgreement and UserRegisterSucces methods. Since the static constructor runs before the body
 * of whichever static member is used first, style loading finishes before any Init method stores
 * its service.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using IxdeNia.Models;
using Newtonsoft.Json;
using IxdeNia.Services;

namespace IxdeNia.Helpers
{
    /// <summary>
    /// TSChinese购买组件初始化
    /// </summary>
    public class TSChinesePurchaseInitHelper
    {
        /// <summary>
        /// Guards AppDomainInitializer against a second run. It is set after loading whether
        /// loading succeeded or failed, so a failed load is never retried through this path.
        /// </summary>
        private static bool _isInit;

        /// <summary>
        /// 反馈按钮事件
        /// </summary>
        public static event Action FeedBackFunc;
        /// <summary>
        /// 官网连接事件
        /// </summary>
        public static event Action JumpWebBuyFunc;
        /// <summary>
        /// 隐私连接事件
        /// </summary>
        public static event Action PrivacyPolicyFunc;
        /// <summary>
        /// 用户连接事件
        /// </summary>
        public static event Action UserAgreementFunc;
        /// <summary>
        /// 注册成功事件
        /// </summary>
        public static event Action UserRegisterSuccesFunc;


        /// <summary>
        /// 反馈
        /// </summary>
        internal static void FeedBack()
        {
            // The analytics click is recorded before the host callback, so if the analytics call
            // throws, FeedBackFunc is not raised.
            IxdeNia.Helpers.Context.GAHelpers.GAOnlineServiceClicks();
            // With no subscribers the null-conditional invoke does nothing. Because the event is
            // static, each subscriber stays referenced until it is removed.
            FeedBackFunc?.Invoke();
        }
        /// <summary>
        /// 官网连接
        /// </summary>
        internal static void JumpWebBuy()
        {
            // Same order as FeedBack: record the website click first, then notify any host
            // handler.
            Context.GAHelpers.GAWebSiteUrlClicks();
            // Raising the event only notifies the host; any navigation has to happen inside the
            // subscriber.
            JumpWebBuyFunc?.Invoke();
        }
        /// <summary>
        /// 隐私连接
        /// </summary>
        internal static void PrivacyPolicy()
        {
            // Records the privacy-policy click before raising PrivacyPolicyFunc; an exception here
            // skips the event.
            Context.GAHelpers.GAPrivacyClicks();
            // Silently does nothing when no handler is attached.
            PrivacyPolicyFunc?.Invoke();
        }
        /// <summary>
        /// 注册成功
        /// </summary>
        internal static void UserRegisterSucces()
        {
            // Unlike the other four raisers, no analytics event is recorded for a successful
            // registration; only subscribers are notified.
            UserRegisterSuccesFunc?.Invoke();
        }
        /// <summary>
        /// 用户连接
        /// </summary>
        internal static void UserAgreement()
        {
            // Records the terms click before raising UserAgreementFunc.
            Context.GAHelpers.GATermsConditionsClicks();
            // Does nothing when no handler is attached.
            UserAgreementFunc?.Invoke();
        }


        /// <summary>
        /// 初始化应用域
        /// </summary>
        static void AppDomainInitializer()
        {
            // The static constructor already runs this once per application domain, so the flag
            // only matters if the method is called again from inside this class.
            if (_isInit)
                return;

            // The language dictionary is merged before the style dictionaries. Any key defined in
            // both resolves to the style value, because later merged dictionaries take precedence
            // in WPF lookups.
            InitLanguageResource();

            // Any exception from the merges or from LoadAllDialogStyle is caught below and logged,
            // so a broken resource never stops the type from initialising. It does leave the
            // dialogs without the remaining styles.
            try
            {
                // LogProt may still be null here, because the static constructor runs before the
                // body of InitLogger when InitLogger is the first member used. The
                // null-conditional calls then skip logging.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                log?.Info("开始加载购买组件样式资源！");

                // Entries are merged in list order. If two files define the same key, the later
                // file wins, so reordering the list can change which style the dialogs get.
                List<string> uriPaths = new List<string>();
                uriPaths.Add("BaseStyle.xaml");
                uriPaths.Add("ButtonStyle.xaml");
                uriPaths.Add("ComboStyle.xaml");
                uriPaths.Add("MassageDialogMinor.xaml");
                uriPaths.Add("PayWinStyle.xaml");
                uriPaths.Add("ActivationStyle.xaml");
                uriPaths.Add("TextBoxStyle.xaml");
                uriPaths.Add("ToastStyle.xaml");

                foreach (var uriPath in uriPaths)
                {
                    // Builds a component URI into the IxdeNia assembly's resources. For example,
                    // "ButtonStyle.xaml" becomes
                    // "/IxdeNia;component/Resources/DialogStyle/ButtonStyle.xaml".
                    var uri = new Uri($"/IxdeNia;component/Resources/DialogStyle/" + uriPath, UriKind.RelativeOrAbsolute);
                    // Setting Source loads and parses the XAML at once. A missing or invalid file
                    // throws here, which skips every later file in the list and the JSON
                    // overrides.
                    Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = uri });
                }

                // JSON overrides are applied only after all base dictionaries are merged, so the
                // values set through PriveDex replace the defaults rather than being
                // replaced by them.
                LoadAllDialogStyle();
            }
            catch (Exception ex)
            {
                // Reads the logger again instead of reusing the one from the try block, which is
                // out of scope here. It may still be null.
                var logProt = IxdeNia.Helpers.Context.AidedBase.LogProt;
                logProt?.Error("加载样式出现异常：", ex);

            }
            // Marks initialisation done even after an exception, so there is no second attempt.
            _isInit = true;
        }


        /// <summary>
        /// 加载所有资源样式
        /// </summary>
        internal static void LoadAllDialogStyle()
        {
            // Errors in the top-level section are logged here. Each section loader has its own
            // handler, so a failure in one section does not stop the next.
            try
            {
                // LogProt can be null during static construction; logging is then skipped.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                log?.Info("开始加载程序窗口样式配置表！");

                // A null result skips both the product-name setup and every style override,
                // leaving only the XAML defaults.
                var obj = IxdeNia.Helpers.Context.AidedBase.ReadJson<StyleResource>("UIStyleJson");
                if (obj != null)
                {
                    // When the "Common" section is absent, a null product name is passed on
                    // unchanged.
                    PriveDex.SetProProductName(obj.Common?.product_name);

                    // Both values start as null, so a configuration without a purchases section or
                    // product name clears the static fields assigned below.
                    string buyCountUrl = default;
                    string producterNmae = default;
                    // Always true here, since the outer check already excluded null.
                    if (obj != null)
                    {
                        buyCountUrl = obj.EmbeddedPurchases?.ShowBuyUrl;
                        producterNmae = obj.Common?.product_name;
                    }
                    // These static fields are overwritten every time this method runs, including
                    // with null.
                    IxdeNia.Services.BuyShowCountServer.ProducterNmae = producterNmae;
                    // If EmbeddedPurchases is missing, BuyCountuRL becomes null.
                    IxdeNia.Services.BuyShowCountServer.BuyCountuRL = buyCountUrl;
                }

                // The null-conditional makes this work when obj is null as well; embeddedPurchase
                // is then null and no override is applied.
                EmbeddedPurchase embeddedPurchase = obj?.EmbeddedPurchases;                

                // The body ends with break, so it runs at most once and acts as a null check on
                // the purchases section.
                while (embeddedPurchase != null)
                {
                    // Every string override follows the same rule: null or empty means the value
                    // is absent, and the existing default stays in place.
                    if (!string.IsNullOrEmpty(embeddedPurchase.IsAcceptTerms))
                        PriveDex.SetIsAcceptTerms(embeddedPurchase.IsAcceptTerms);
             
                    if (!string.IsNullOrEmpty(embeddedPurchase.ComboCheckedStye))
                        PriveDex.SetComboCheckedStye(embeddedPurchase.ComboCheckedStye);
                    // Numeric overrides apply only when greater than zero, so 0 or a negative
                    // value keeps the default. A value of 8 becomes a uniform CornerRadius of 8 on
                    // all four corners.
                    if (embeddedPurchase.WinCornerRadius > 0)
                    {
                        PriveDex.SetWinCornerRadius(new CornerRadius(embeddedPurchase.WinCornerRadius));
                    }
                    // Same rule for text boxes: a positive number is turned into a uniform corner
                    // radius for all corners.
                    if (embeddedPurchase.TextboBoxCornerRadius > 0)
                    {
                        PriveDex.SetTextboBoxCornerRadius(new CornerRadius(embeddedPurchase.TextboBoxCornerRadius));
                    }
                    // Button corners follow the same greater-than-zero rule.
                    if (embeddedPurchase.ButtonCornerRadius > 0)
                    {
                        PriveDex.SetButtonCornerRadius(new CornerRadius(embeddedPurchase.ButtonCornerRadius));
                    }
                    //窗口顶置高度
                    if (embeddedPurchase.WinTopHeight > 0)
                    {
                        // Unlike the radii, the height is passed as the raw number rather than
                        // wrapped in a CornerRadius.
                        PriveDex.SetTitleHeight(embeddedPurchase.WinTopHeight);
                    }
                    // Colours are passed as the configuration strings, with no parsing or
                    // validation in this method.
                    if (!string.IsNullOrEmpty(embeddedPurchase.Accentcolor))
                        PriveDex.SetAccentcolor(embeddedPurchase.Accentcolor);//题目文字
                    if (!string.IsNullOrEmpty(embeddedPurchase.AccentBackcolor))
                        PriveDex.SetAccentBackcolor(embeddedPurchase.AccentBackcolor);//标题背景色
                    if (!string.IsNullOrEmpty(embeddedPurchase.AccentcolorTwo))
                        PriveDex.SetAccentcolorTwo(embeddedPurchase.AccentcolorTwo);//副标题题目文字
                    // Prompt settings also apply only when non-empty.
                    if (!string.IsNullOrEmpty(embeddedPurchase.ErrorPrompt))
                        PriveDex.SetErrorPrompt(embeddedPurchase.ErrorPrompt);
                    if (!string.IsNullOrEmpty(embeddedPurchase.SuccesPrompt))
                        PriveDex.SetSuccesPrompt(embeddedPurchase.SuccesPrompt);
                    if (!string.IsNullOrEmpty(embeddedPurchase.OneLevelText))
                        PriveDex.SetOneLevelText(embeddedPurchase.OneLevelText);
                    if (!string.IsNullOrEmpty(embeddedPurchase.TwoLevelText))
                        PriveDex.SetTwoLevelText(embeddedPurchase.TwoLevelText);
                    if (!string.IsNullOrEmpty(embeddedPurchase.PromptAndIocn))
                        PriveDex.SetPromptAndIocn(embeddedPurchase.PromptAndIocn);
                    // The grey background values are checked and set independently, so one can be
                    // set without the other.
                    if (!string.IsNullOrEmpty(embeddedPurchase.BackgroundGreyVital))
                    {
                        PriveDex.SetBackgroundGreyVital(embeddedPurchase.BackgroundGreyVital);
                    }
                    if(!string.IsNullOrEmpty(embeddedPurchase.BackgroundGrey))
                        PriveDex.SetBackgroundGrey(embeddedPurchase.BackgroundGrey);
                    // The window title, border and background colours are each applied on their
                    // own, so a partial configuration keeps defaults for the rest.
                    if (!string.IsNullOrEmpty(embeddedPurchase.WinTilteColor))
                        PriveDex.SetWinTilteColor(embeddedPurchase.WinTilteColor);
                    if (!string.IsNullOrEmpty(embeddedPurchase.WinBorderBrush))
                        PriveDex.SetWinBorderBrush(embeddedPurchase.WinBorderBrush);
                    if (!string.IsNullOrEmpty(embeddedPurchase.WinBackGround))
                        PriveDex.SetWinBackGround(embeddedPurchase.WinBackGround);                        
                    // The three close-button states are independent settings; giving only the
                    // normal colour leaves the focus and disabled defaults unchanged.
                    if (!string.IsNullOrEmpty(embeddedPurchase.CloseBtnColor))
                        PriveDex.SetCloseColor(embeddedPurchase.CloseBtnColor);//关闭按钮的颜色
                    if (!string.IsNullOrEmpty(embeddedPurchase.CloseBtnFouscColor))
                        PriveDex.SetCloseFouscColor(embeddedPurchase.CloseBtnFouscColor);//关闭按钮的焦点颜色
                    if (!string.IsNullOrEmpty(embeddedPurchase.CloseBtnDisableColor))
                        PriveDex.SetCloseDisableColor(embeddedPurchase.CloseBtnDisableColor);//关闭按钮禁用颜色

                    // All four section loaders read the same EmbeddedPurchase object. They run
                    // only after the top-level values above are applied; an exception above skips
                    // all four.
                    LoadDialogStyleCombo(embeddedPurchase);
                    LoadDialogStyleMinor(embeddedPurchase);
                    LoadDialogStylePay(embeddedPurchase);
                    LoadDialogStyleActivation(embeddedPurchase);
                    // Leaves the single-pass loop once all sections are applied.
                    break;

                }
            }
            catch (Exception ex)
            {
                // Fetches the logger again; a null logger means the error is swallowed silently.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                log?.Error("加载资源样式配置表出现异常:", ex);

            }

        }
        /// <summary>
        /// 加载组合
        /// </summary>
        /// <param name="dialogStyle">样式</param>
        internal static void LoadDialogStyleCombo(EmbeddedPurchase dialogStyle)
        {
            // The JSON "Combo" fields feed the "Order" setters. For example,
            // ComboMaxRircleStartColor goes to SetOrderBorderBackColorOne and ComboMinRircleColor
            // goes to SetOrderBorderBackColorThree. dialogStyle is not null-checked here; a null
            // argument throws and is caught and logged below.
            try
            {
                #region 起始边框
                // 非选中 中间背景颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboBorderColor))
                    PriveDex.SetOrderBorderColor(dialogStyle.ComboBorderColor);

                // 选中 中间背景颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboBorderCheckedColor))
                    PriveDex.SetOrderBorderCheckedColor(dialogStyle.ComboBorderCheckedColor);

                // 非选中渐变色开始
                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackColorStart))
                    PriveDex.SetOrderContentBackColorStart(dialogStyle.ComboContentBackColorStart);

                // 非选中渐变色结束
                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackColorEnd))
                    PriveDex.SetOrderContentBackColorEnd(dialogStyle.ComboContentBackColorEnd);

                // 选中 渐变色开始
                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackCheckedColorStart))
                    PriveDex.SetOrderContentBackCheckedColorStart(dialogStyle.ComboContentBackCheckedColorStart);

                // 选中 渐变色结束
                if (!string.IsNullOrEmpty(dialogStyle.ComboContentBackCheckedColorEnd))
                    PriveDex.SetOrderContentBackCheckedColorEnd(dialogStyle.ComboContentBackCheckedColorEnd);                

                // 非选中推荐标签渐变色开始
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelMinRadiuColor))
                    PriveDex.SetOrderRecommendLabelMinRadiuColor(dialogStyle.ComboRecommendLabelMinRadiuColor);

                // 选中 推荐标签渐变色开始
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelMinRadiuIsCheckedColor))
                    PriveDex.SetOrderRecommendLabelMinRadiuIsCheckedColor(dialogStyle.ComboRecommendLabelMinRadiuIsCheckedColor);

                // 非选中 复选框背景颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckBoxBackColor))
                    PriveDex.SetOrderCheckBoxBackColor(dialogStyle.ComboCheckBoxBackColor);

                // 非选中 最大圆圈颜色渐变色开始
                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleStartColor))
                    PriveDex.SetOrderBorderBackColorOne(dialogStyle.ComboMaxRircleStartColor);

                // 非选中 最大圆圈颜色渐变色结束
                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleEndColor))
                    PriveDex.SetOrderBorderBackColorTwo(dialogStyle.ComboMaxRircleEndColor);

                // 选中 最大圆圈颜色渐变色开始
                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleStartCheckedColor))
                    PriveDex.SetOrderBorderBackCheckedColorOne(dialogStyle.ComboMaxRircleStartCheckedColor);

                // 选中 最大圆圈颜色渐变色结束
                if (!string.IsNullOrEmpty(dialogStyle.ComboMaxRircleEndCheckedColor))
                    PriveDex.SetOrderBorderBackCheckedColorTwo(dialogStyle.ComboMaxRircleEndCheckedColor);

                // 非选中 最小圆圈颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboMinRircleColor))
                    PriveDex.SetOrderBorderBackColorThree(dialogStyle.ComboMinRircleColor);

                // 选中 最小圆圈颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboMinRircleCheckedColor))
                    PriveDex.SetOrderBorderBackCheckedColorThree(dialogStyle.ComboMinRircleCheckedColor);

                // 非选中 打钩背景色
                if (!string.IsNullOrEmpty(dialogStyle.ComboProjectionColor))
                    PriveDex.SetOrderProjectionColor(dialogStyle.ComboProjectionColor);

                // 非选中 打钩颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocColor))
                    PriveDex.SetOrderCheckedIocColor(dialogStyle.ComboCheckedIocColor);

                // 非选中 打钩颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocColorTwo))
                    PriveDex.SetOrderCheckedIocColorTwo(dialogStyle.ComboCheckedIocColorTwo);


                // 选中 打钩底色色
                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocBackColor))
                    PriveDex.SetOrderCheckedIocBackColor(dialogStyle.ComboCheckedIocBackColor);

                // 选中 打钩底下颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboCheckedIocBackColorTwo))
                    PriveDex.SetOrderCheckedIocBackColorTwo(dialogStyle.ComboCheckedIocBackColorTwo);

                // 非选中 推荐标签底色
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelBackColor))
                    PriveDex.SetOrderRecommendLabelColor(dialogStyle.ComboRecommendLabelBackColor);

                // 非选中 推荐标签文字色
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendLabelTitleColor))
                    PriveDex.SetOrderRecommendLabelTitleColor(dialogStyle.ComboRecommendLabelTitleColor);

                // 非选中 推文字色
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendTextColor))
                    PriveDex.SetOrderRecommendTextColor(dialogStyle.ComboRecommendTextColor);

                // 选中 推文字色
                if (!string.IsNullOrEmpty(dialogStyle.ComboRecommendTextCheckedColor))
                    PriveDex.SetOrderRecommendTextCheckedColor(dialogStyle.ComboRecommendTextCheckedColor);

                // 非选中 新价格字颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboNewPriceTextColor))
                    PriveDex.SetOrderNewPriceTextColor(dialogStyle.ComboNewPriceTextColor);

                // 选中  新价格字颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboNewPriceTextCheckedColor))
                    PriveDex.SetOrderNewPriceTextCheckedColor(dialogStyle.ComboNewPriceTextCheckedColor);

                // 非选中 月份计算颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboFollowMonthTextColor))
                    PriveDex.SetOrderFollowMonthTextColor(dialogStyle.ComboFollowMonthTextColor);

                // 选中 月份计算颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboFollowMonthTextCheckedColor))
                    PriveDex.SetOrderFollowMonthTextCheckedColor(dialogStyle.ComboFollowMonthTextCheckedColor);

                // 详情背景色
                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailBackColor))
                    PriveDex.SetOrderDetailBackColor(dialogStyle.ComboDetailBackColor);

                // 详情背景色
                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailBackCheckedColor))
                    PriveDex.SetOrderDetailBackCheckedColor(dialogStyle.ComboDetailBackCheckedColor);

                // 详情左右按钮颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboLeftRightBtnBackColor))
                    PriveDex.SetOrderDetailLeftRightColor(dialogStyle.ComboLeftRightBtnBackColor);

                // 详情左右IOC按钮颜色
                if (!string.IsNullOrEmpty(dialogStyle.ComboLeftRightIocColor))
                    PriveDex.SetOrderDetailLeftRightIocColor(dialogStyle.ComboLeftRightIocColor);

                // 遮照详情左右按钮色
                if (!string.IsNullOrEmpty(dialogStyle.ComboLeftRightMaskColor))
                    PriveDex.SetComboLeftRightMaskColor(dialogStyle.ComboLeftRightMaskColor);

                // 详情文字色
                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailPageColor))
                    PriveDex.SetOrderDetailPageColor(dialogStyle.ComboDetailPageColor);

                // 详情文字色
                if (!string.IsNullOrEmpty(dialogStyle.ComboDetailPageCheckedColor))
                    PriveDex.SetOrderDetailPageCheckedColor(dialogStyle.ComboDetailPageCheckedColor);
                #endregion

            }
            catch (Exception ex)
            {
                // A failure inside this section stops the remaining combo settings, but the caller
                // still goes on to the other section loaders.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                // Logging is skipped when no logger is set.
                log?.Error("加载组合配置出现异常：", ex);

            }

        }
        /// <summary>
        /// 加充
        /// </summary>
        /// <param name="dialogStyle">样式</param>
        internal static void LoadDialogStyleMinor(EmbeddedPurchase dialogStyle)
        {
            try
            {
                // Text-box settings map onto setters with a "ComboTextBoxPhone" prefix. Each value
                // applies only when non-empty.
                if (!string.IsNullOrEmpty(dialogStyle.TextBoxBackColor))
                    PriveDex.SetComboTextBoxPhoneBackColor(dialogStyle.TextBoxBackColor);
                if (!string.IsNullOrEmpty(dialogStyle.TextBoxBorderColor))
                    PriveDex.SetComboTextBoxPhoneBrushColor(dialogStyle.TextBoxBorderColor);
                if (!string.IsNullOrEmpty(dialogStyle.TextBoxTextColor))
                    PriveDex.SetComboTextBoxPhoneTextColor(dialogStyle.TextBoxTextColor);
                // The focus and error colours are independent of the base border colour; each
                // needs its own configuration entry.
                if (!string.IsNullOrEmpty(dialogStyle.TextBoxFouseColor))
                    PriveDex.SetComboTextBoxPhoneFouseColor(dialogStyle.TextBoxFouseColor);
                if (!string.IsNullOrEmpty(dialogStyle.TextBoxErrorColor))
                    PriveDex.SetComboTextBoxPhoneErrorColor(dialogStyle.TextBoxErrorColor);
                // The verification-code button has a single colour setting; there is no gradient
                // pair for it.
                if (!string.IsNullOrEmpty(dialogStyle.BtnVerifyCodeColor))
                    PriveDex.SetComboVerifyCodeColor(dialogStyle.BtnVerifyCodeColor);
                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnTextColor))
                    PriveDex.SetComboSubmitBtnTextColor(dialogStyle.SubmitBtnTextColor);
                // Gradient start and end are set independently, so configuring only the start
                // keeps the default end colour.
                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnBackStartColor))
                    PriveDex.SetComboSubmitBtnTextBackColorStart(dialogStyle.SubmitBtnBackStartColor);
                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnBackEndColor))
                    PriveDex.SetComboSubmitBtnTextBackColorEnd(dialogStyle.SubmitBtnBackEndColor);
                // The focus colour for the submit button is separate from its gradient, so hover
                // or focus styling does not follow the gradient automatically.
                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnFouseColor))
                    PriveDex.SetComboSubmitBtnTextFouseColor(dialogStyle.SubmitBtnFouseColor);
                if (!string.IsNullOrEmpty(dialogStyle.SubmitBtnIocColor))
                    PriveDex.SetComboSubmitBtnTextIocColor(dialogStyle.SubmitBtnIocColor);
                // WinLinkColor feeds the hyperlink setter, and WinbottomAidedTextColor the bottom
                // helper text setter.
                if (!string.IsNullOrEmpty(dialogStyle.WinLinkColor))
                    PriveDex.SetComboHyperlinkColor(dialogStyle.WinLinkColor);
                if (!string.IsNullOrEmpty(dialogStyle.WinbottomAidedTextColor))
                    PriveDex.SetWinButtomAidedTextColor(dialogStyle.WinbottomAidedTextColor);
                // Only the toast error icon background has a setting in this section.
                if (!string.IsNullOrEmpty(dialogStyle.ToastErrorIocBackColor))
                    PriveDex.SetWinToastErrorIocBackColor(dialogStyle.ToastErrorIocBackColor);
                // The message dialog buttons split into text colours, then left and right gradient
                // start and end pairs, then focus colours.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnTextColor))
                    PriveDex.SetMassageTextLeftBtnColor(dialogStyle.MassageTextLeftBtnTextColor);
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnTextColor))
                    PriveDex.SetMassageTextRightBtnColor(dialogStyle.MassageTextRightBtnTextColor);
                // As with the submit button, each gradient end can be given on its own.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnColorStart))
                    PriveDex.SetMassageBackLeftBtnColorStart(dialogStyle.MassageTextLeftBtnColorStart);
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnColorEnd))
                    PriveDex.SetMassageBackLeftBtnColorEnd(dialogStyle.MassageTextLeftBtnColorEnd);
                // The right button's gradient start and end are separate entries.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnColorStart))
                    PriveDex.SetMassageBackRightBtnColorStart(dialogStyle.MassageTextRightBtnColorStart);

                // Leaving this empty keeps the default end colour even when the start colour was
                // configured.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnColorEnd))
                    PriveDex.SetMassageBackRightBtnColorEnd(dialogStyle.MassageTextRightBtnColorEnd);
                // Left and right focus colours are set independently of each other.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextLeftBtnFouseColor))
                    PriveDex.SetMassageTextFouseLeftBtnColor(dialogStyle.MassageTextLeftBtnFouseColor);
                // This entry has no left-hand counterpart in this method; the right button is
                // handled alone here.
                if (!string.IsNullOrEmpty(dialogStyle.MassageTextRightBtnFouseColor))
                    PriveDex.SetMassageBackFouseRightBtnColor(dialogStyle.MassageTextRightBtnFouseColor);
                // The last message-dialog setting, for the icon shown when leaving the purchase
                // flow.
                if (!string.IsNullOrEmpty(dialogStyle.MassageBackIsOutBuyIocnColor))
                    PriveDex.SetMassageBackIsOutBuyIocnColor(dialogStyle.MassageBackIsOutBuyIocnColor);



            }
            catch (Exception ex)
            {
                // The logger is read afresh and may be null.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                // After logging, the caller continues with the payment and activation sections.
                log?.Error("加载小弹窗配置出现异常：", ex);

            }

        }
        /// <summary>
        /// 加载支付窗口
        /// </summary>
        internal static void LoadDialogStylePay(EmbeddedPurchase dialogStyle)
        {
            // Each payment-window colour applies only when its configuration string is non-empty.
            // An exception partway through leaves the earlier settings applied and skips the rest
            // of this section only.
            try
            {
                //二维码数据底色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboDataBackColor))
                    PriveDex.SetPayComboDataBackColor(dialogStyle.PayComboDataBackColor);
                //返回按钮的Ioc颜色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboReturnIocColor))
                    PriveDex.SetPayComboReturnIocColor(dialogStyle.PayComboReturnIocColor);
                //返回按钮的焦点Ioc颜色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboReturnIocFouseColor))
                    PriveDex.SetPayComboReturnIocFouseColor(dialogStyle.PayComboReturnIocFouseColor);
                //桌面遮照
                if (!string.IsNullOrEmpty(dialogStyle.PayComboWinMaskColor))
                    PriveDex.SetPayComboWinMaskColor(dialogStyle.PayComboWinMaskColor);

                //二维码Ioc颜色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeIocColor))
                    PriveDex.SetPayComboQRcodeIocColor(dialogStyle.PayComboQRcodeIocColor);

                //二维码遮照颜色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeMaskColor))
                    PriveDex.SetPayComboQRcodeMaskColor(dialogStyle.PayComboQRcodeMaskColor);

                //二维码遮照底颜色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeMaskIocBackColor))
                    PriveDex.SetPayComboQRcodeMaskBackIocColor(dialogStyle.PayComboQRcodeMaskIocBackColor);

                //二维码遮照Ioc颜色
                if (!string.IsNullOrEmpty(dialogStyle.PayComboQRcodeMaskIocColor))
                    PriveDex.SetPayComboQRcodeMaskIocColor(dialogStyle.PayComboQRcodeMaskIocColor);

            }
            catch (Exception ex)
            {
                // The logger may be null, in which case the error goes unrecorded.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                // The activation section still runs after this.
                log?.Error("加载支付小弹窗配置出现异常：", ex);

            }

        }

        /// <summary>
        /// 加载账户激活窗口
        /// </summary>
        internal static void LoadDialogStyleActivation(EmbeddedPurchase dialogStyle)
        {
            try
            {
                // Each activation state (loading, success, failed) has an icon colour and a text
                // colour that are configured independently.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationLoadingIocColor))
                    PriveDex.SetActivationLoadingIocColor(dialogStyle.ActivationLoadingIocColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationLoadingTextColor))
                    PriveDex.SetActivationLoadingTextColor(dialogStyle.ActivationLoadingTextColor);
                // The success state is configured like the loading state, with separate icon and
                // text colours.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationSuccesIocColor))
                    PriveDex.SetActivationSuccesIocColor(dialogStyle.ActivationSuccesIocColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationSuccesTextColor))
                    PriveDex.SetActivationSuccesTextColor(dialogStyle.ActivationSuccesTextColor);
                // The failed state follows the same icon-and-text pattern.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationFailedIocColor))
                    PriveDex.SetActivationFailedIocColor(dialogStyle.ActivationFailedIocColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationFailedTextColor))
                    PriveDex.SetActivationFailedTextColor(dialogStyle.ActivationFailedTextColor);
                // The "ActivationCopy" entries feed setters named "CopySucces". For example,
                // ActivationCopySucMesBackColor goes to SetCopySuccesBackGroundColor.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopySuccesIocColor))
                    PriveDex.SetCopySuccesIocColor(dialogStyle.ActivationCopySuccesIocColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopySucMesBackColor))
                    PriveDex.SetCopySuccesBackGroundColor(dialogStyle.ActivationCopySucMesBackColor);
                // The inner border colour of the copy message is separate from its background
                // colour.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopySucMessBorderInnyColor))
                    PriveDex.SetCopySuccesBorderInnyColor(dialogStyle.ActivationCopySucMessBorderInnyColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationCopyTextColor))
                    PriveDex.SetCopySuccesTextColor(dialogStyle.ActivationCopyTextColor);
                // The order details on the activation page have their own border and background
                // entries.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationOrderBorderColor))
                    PriveDex.SetActivationPageOrderBorderColor(dialogStyle.ActivationOrderBorderColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationOrderBackColor))
                    PriveDex.SetActivationPageOrderBackColor(dialogStyle.ActivationOrderBackColor);
                // Text colours for the registered email and the registration code are the last
                // activation settings.
                if (!string.IsNullOrEmpty(dialogStyle.ActivationRegisterEmailTextColor))
                    PriveDex.SetActivationPageRegisterEmailTextColor(dialogStyle.ActivationRegisterEmailTextColor);
                if (!string.IsNullOrEmpty(dialogStyle.ActivationRegisterCodeTextColor))
                    PriveDex.SetActivationPageRegisterCodeTexColor(dialogStyle.ActivationRegisterCodeTextColor);

            }
            catch (Exception ex)
            {
                // As in the other loaders, a failure is logged (when a logger exists) and nothing
                // is rethrown.
                var log = IxdeNia.Helpers.Context.AidedBase.LogProt;
                // Logging is skipped when no logger is set.
                log?.Error("加载账户激活配置出现异常：", ex);

            }

        }


        /// <summary>
        /// 初始化语言资源
        /// </summary>
        static void InitLanguageResource()
        {
            // A failure here is logged and does not stop the style dictionaries from loading
            // afterwards.
            try
            {
                // The language resource is always zh-CN; the current UI culture is not consulted.
                var uri = new Uri($"/IxdeNia;component/Resources/zh-CN.xaml", UriKind.RelativeOrAbsolute);
                // This throws if there is no WPF Application yet, because Application.Current is
                // then null. The exception is caught and logged.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = uri });
            }
            catch (Exception ex)
            {
                var logProt = IxdeNia.Helpers.Context.AidedBase.LogProt;
                // The message shown is the same one AppDomainInitializer uses for style failures.
                logProt?.Error("加载样式出现异常：", ex);
            }
        }


        /// <summary>
        /// 添加日志组件
        /// </summary>
        /// <param name="logBase">日志组件</param>
        public static void InitLogger(TS.Base.ILogBase logBase)
        {
            // Replaces any earlier logger. Using this method triggers the static constructor
            // first, so messages from style loading cannot reach this logger.
            Context.AidedBase.LogProt = logBase;
        }
        /// <summary>
        /// 添加GA服务
        /// </summary>
        /// <param name="ga">GA服务</param>
        public static void InitGABase(TS.Base.IGABase ga)
        {
            // Stores the analytics service read through Context by the click helpers that
            // FeedBack, JumpWebBuy, PrivacyPolicy and UserAgreement call.
            Context.AidedBase.GABasePort = ga;
        }
        /// <summary>
        /// 添加注册器服务
        /// </summary>
        /// <param name="register">注册服务</param>
        public static void InitRegisters(IRegisters register)
        {
            // Replaces any previously stored register service.
            Context.AidedBase.RegistersPort = register;
        }
        /// <summary>
        /// 添加网络请求 
        /// </summary>
        /// <param name="requests">网络请求</param>
        public static void InitNetworkRequests(TS.Base.IHttpRequestBase requests)
        {
            // Replaces any previously stored HTTP request service; calling again swaps the
            // instance.
            Context.AidedBase.NetworkRequestsPort = requests;
        }

        /// <summary>
        /// Runs once per application domain, before the body of whichever static member is used
        /// first, including the Init methods and event subscriptions.
        /// </summary>
        static TSChinesePurchaseInitHelper()
        {
            // An exception inside is caught and logged, so the type still finishes initialising
            // and never fails with a type initialisation error from style loading.
            AppDomainInitializer();
        }
        

    }
}
