/*
 * Carries the optional style configuration as serializable classes: a common part holding the
 * product name, and a purchase part with behaviour flags, corner radii, title height and colour
 * strings grouped by window. The classes only hold values; nothing here reads the file or applies
 * the values. Every member keeps its type's default, so an omitted number is 0 and an omitted
 * string is null.
 */
using System;

namespace IxdeNia.Models
{
    /// <summary>
    /// 窗口样式配置表 UIStyleJson（程序目录下，可选）
    /// </summary>
    [Serializable]
    public class StyleResource
    {
        /// <summary>
        /// Null when the configuration has no common section.
        /// </summary>
        public StyleCommon Common { get; set; }

        /// <summary>
        /// The property name is plural while its type is singular; a serializer matching by name
        /// looks for the plural key.
        /// </summary>
        public EmbeddedPurchase EmbeddedPurchases { get; set; }
    }

    /// <summary>
    /// 配置表的公共部分
    /// </summary>
    [Serializable]
    public class StyleCommon
    {
        /// <summary>
        /// 产品名称
        /// </summary>
        public string product_name { get; set; }
    }

    /// <summary>
    /// 购买组件的样式：颜色为 XAML 颜色字符串（如 "#FF2D6BF0"），为空时保留 XAML 中的默认值
    /// </summary>
    [Serializable]
    public class EmbeddedPurchase
    {
        /// <summary>
        /// 计数URL
        /// </summary>
        public string ShowBuyUrl { get; set; }

        /// <summary>
        /// "true"/"false"：默认是否同意用户协议
        /// </summary>
        public string IsAcceptTerms { get; set; }

        /// <summary>
        /// "true"/"false"：套餐的选中样式
        /// </summary>
        public string ComboCheckedStye { get; set; }

        // 圆角与标题栏高度，0 或负数表示不改
        public double WinCornerRadius { get; set; }
        /// <summary>
        /// An omitted radius reads as 0, so a configuration can give one radius and leave the other
        /// two at 0.
        /// </summary>
        public double TextboBoxCornerRadius { get; set; }
        public double ButtonCornerRadius { get; set; }
        public double WinTopHeight { get; set; }

        // 窗口
        public string Accentcolor { get; set; }
        public string AccentBackcolor { get; set; }
        public string AccentcolorTwo { get; set; }
        public string ErrorPrompt { get; set; }
        public string SuccesPrompt { get; set; }
        public string OneLevelText { get; set; }
        public string TwoLevelText { get; set; }
        public string PromptAndIocn { get; set; }
        public string BackgroundGreyVital { get; set; }
        public string BackgroundGrey { get; set; }
        /// <summary>
        /// Colours use the XAML #AARRGGBB form: in #FF2D6BF0, FF is alpha (opaque), 2D red, 6B
        /// green and F0 blue. The six-digit #2D6BF0 is also opaque.
        /// </summary>
        public string WinTilteColor { get; set; }
        public string WinBorderBrush { get; set; }
        public string WinBackGround { get; set; }
        public string CloseBtnColor { get; set; }
        /// <summary>
        /// No JSON names are set on these properties, so keys must be spelt as the properties are,
        /// with Fousc, Fouse and Iocn included.
        /// </summary>
        public string CloseBtnFouscColor { get; set; }
        public string CloseBtnDisableColor { get; set; }

        // 套餐
        public string ComboBorderColor { get; set; }
        /// <summary>
        /// Each checked colour is its own key; setting ComboBorderCheckedColor alone changes only
        /// the checked border.
        /// </summary>
        public string ComboBorderCheckedColor { get; set; }
        /// <summary>
        /// Start and End are separate keys as well; giving only Start leaves the End colour null.
        /// </summary>
        public string ComboContentBackColorStart { get; set; }
        public string ComboContentBackColorEnd { get; set; }
        public string ComboContentBackCheckedColorStart { get; set; }
        public string ComboContentBackCheckedColorEnd { get; set; }
        public string ComboRecommendLabelMinRadiuColor { get; set; }
        public string ComboRecommendLabelMinRadiuIsCheckedColor { get; set; }
        public string ComboCheckBoxBackColor { get; set; }
        public string ComboMaxRircleStartColor { get; set; }
        public string ComboMaxRircleEndColor { get; set; }
        public string ComboMaxRircleStartCheckedColor { get; set; }
        public string ComboMaxRircleEndCheckedColor { get; set; }
        public string ComboMinRircleColor { get; set; }
        public string ComboMinRircleCheckedColor { get; set; }
        public string ComboProjectionColor { get; set; }
        public string ComboCheckedIocColor { get; set; }
        public string ComboCheckedIocColorTwo { get; set; }
        public string ComboCheckedIocBackColor { get; set; }
        public string ComboCheckedIocBackColorTwo { get; set; }
        public string ComboRecommendLabelBackColor { get; set; }
        public string ComboRecommendLabelTitleColor { get; set; }
        public string ComboRecommendTextColor { get; set; }
        public string ComboRecommendTextCheckedColor { get; set; }
        public string ComboNewPriceTextColor { get; set; }
        public string ComboNewPriceTextCheckedColor { get; set; }
        public string ComboFollowMonthTextColor { get; set; }
        public string ComboFollowMonthTextCheckedColor { get; set; }
        public string ComboDetailBackColor { get; set; }
        public string ComboDetailBackCheckedColor { get; set; }
        public string ComboLeftRightBtnBackColor { get; set; }
        public string ComboLeftRightIocColor { get; set; }
        public string ComboLeftRightMaskColor { get; set; }
        public string ComboDetailPageColor { get; set; }
        public string ComboDetailPageCheckedColor { get; set; }

        // 输入框、按钮与消息框
        public string TextBoxBackColor { get; set; }
        /// <summary>
        /// TextBoxFouseColor and TextBoxErrorColor are kept apart from TextBoxBorderColor, so each
        /// state needs its own value to change.
        /// </summary>
        public string TextBoxBorderColor { get; set; }
        public string TextBoxTextColor { get; set; }
        public string TextBoxFouseColor { get; set; }
        public string TextBoxErrorColor { get; set; }
        public string BtnVerifyCodeColor { get; set; }
        public string SubmitBtnTextColor { get; set; }
        /// <summary>
        /// The submit button background is a Start/End pair like the combo colours, while its focus
        /// and icon colours are separate keys.
        /// </summary>
        public string SubmitBtnBackStartColor { get; set; }
        public string SubmitBtnBackEndColor { get; set; }
        public string SubmitBtnFouseColor { get; set; }
        public string SubmitBtnIocColor { get; set; }
        public string WinLinkColor { get; set; }
        public string WinbottomAidedTextColor { get; set; }
        public string ToastErrorIocBackColor { get; set; }
        /// <summary>
        /// The message box's left and right buttons take eight keys between them: a text, start,
        /// end and focus colour for each side.
        /// </summary>
        public string MassageTextLeftBtnTextColor { get; set; }
        public string MassageTextRightBtnTextColor { get; set; }
        public string MassageTextLeftBtnColorStart { get; set; }
        public string MassageTextLeftBtnColorEnd { get; set; }
        public string MassageTextRightBtnColorStart { get; set; }
        public string MassageTextRightBtnColorEnd { get; set; }
        public string MassageTextLeftBtnFouseColor { get; set; }
        public string MassageTextRightBtnFouseColor { get; set; }
        public string MassageBackIsOutBuyIocnColor { get; set; }

        // 支付窗口
        public string PayComboDataBackColor { get; set; }
        public string PayComboReturnIocColor { get; set; }
        public string PayComboReturnIocFouseColor { get; set; }
        /// <summary>
        /// For content beneath a mask to show, its colour needs an alpha below FF: #80000000 is
        /// black at 128 of 255, about half opacity.
        /// </summary>
        public string PayComboWinMaskColor { get; set; }
        public string PayComboQRcodeIocColor { get; set; }
        public string PayComboQRcodeMaskColor { get; set; }
        public string PayComboQRcodeMaskIocBackColor { get; set; }
        public string PayComboQRcodeMaskIocColor { get; set; }

        // 激活窗口
        public string ActivationLoadingIocColor { get; set; }
        public string ActivationLoadingTextColor { get; set; }
        public string ActivationSuccesIocColor { get; set; }
        public string ActivationSuccesTextColor { get; set; }
        public string ActivationFailedIocColor { get; set; }
        public string ActivationFailedTextColor { get; set; }
        public string ActivationCopySuccesIocColor { get; set; }
        public string ActivationCopySucMesBackColor { get; set; }
        public string ActivationCopySucMessBorderInnyColor { get; set; }
        public string ActivationCopyTextColor { get; set; }
        public string ActivationOrderBorderColor { get; set; }
        public string ActivationOrderBackColor { get; set; }
        public string ActivationRegisterEmailTextColor { get; set; }
        public string ActivationRegisterCodeTextColor { get; set; }
    }
}

