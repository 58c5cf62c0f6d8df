/*
 * Holds the program's theme settings as shared static state. A few values are kept in properties
 * that windows read back: the banner object and image, the font family, the corner radii and the
 * title height. Most methods take a color string, convert it with AidedBase.GetStrColor or
 * AidedBase.GetColorBrush, and pass the result under a fixed resource key to
 * AidedBase.ResetResource or AidedBase.SetResource. Every window sees the same state, and each
 * call overwrites what an earlier call stored. SetAccentcolor derives several accent, border and
 * scroll resources from one color, and some setters share a key, so the later call decides.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxdeNia.Helpers.Context;

namespace IxdeNia.Helpers
{
    /// <summary>
    /// Every member is static, so callers use the class name and no instance carries any state.
    /// </summary>
    public class PriveDex
    {

        /// <summary>
        /// Stores the value in AidedBase.ProductMinPid before calling AidedBase.InitData, so
        /// anything InitData reads from ProductMinPid already sees the new value; swapping the two
        /// lines would run it with the old one.
        /// </summary>
        public static void SetProductMinPid(int minpid)
        {
            AidedBase.ProductMinPid = minpid;
            AidedBase.InitData();
        }

        #region WindowTop
        /// <summary>
        /// Typed as object, so any value can be stored; the private setter means only
        /// SetOrderPriceWinBanner changes it, and it stays null until that method is called.
        /// </summary>
        internal static object OrderPriceWinBanner { get; private set; }
        public static void SetOrderPriceWinBanner(object banner)
        {
            // Stores the reference as given, null included; nothing else in this class reads it.
            OrderPriceWinBanner = banner;
        }

        /// <summary>
        /// Null until SetWinBannerIoc is called; internal, so code in this assembly reads it while
        /// outside code can only change it through the public setter.
        /// </summary>
        internal static ImageSource WinBannerIoc { get; private set; }
        public static void SetWinBannerIoc(ImageSource banner)
        {
            WinBannerIoc = banner;
        }
        #endregion

        #region All
        /// <summary>
        /// Starts as a FontFamily built from the name string shown here; SetFontFamily may replace
        /// it with any value, null included.
        /// </summary>
        internal static FontFamily WinFontFamily { get; private set; } = new FontFamily("DefaultFontFamily");
        /// <summary>
        /// Accepts null, which makes SetWinFontFamily leave windows alone instead of clearing their
        /// font.
        /// </summary>
        public static void SetFontFamily(FontFamily family)
        {
            WinFontFamily = family;
        }

        /// <summary>
        /// Copies the shared font onto the given window only when WinFontFamily is not null, so
        /// after SetFontFamily(null) windows keep the font they already have. The window argument
        /// itself is not checked and must not be null when a font is set.
        /// </summary>
        internal static void SetWinFontFamily(Window win)
        {
            if (WinFontFamily != null)
            {
                win.FontFamily = WinFontFamily;
            }
        }
        #endregion

        #region Corner

        /// <summary>
        /// CornerRadius(5) gives all four corners a radius of 5; this and the two radius properties
        /// below start equal but are set independently.
        /// </summary>
        internal static CornerRadius WinCornerRadius { get; private set; } = new CornerRadius(5);
        /// <summary>
        /// Internal, unlike SetFontFamily, so only code in this assembly can change the radius; the
        /// value is stored without any range check.
        /// </summary>
        internal static void SetWinCornerRadius(CornerRadius radius)
        {
            WinCornerRadius = radius;
        }

        internal static CornerRadius TextboBoxCornerRadius { get; private set; } = new CornerRadius(5);
        internal static void SetTextboBoxCornerRadius(CornerRadius radius)
        {
            TextboBoxCornerRadius = radius;
        }
        internal static CornerRadius ButtonCornerRadius { get; private set; } = new CornerRadius(5);
        internal static void SetButtonCornerRadius(CornerRadius radius)
        {
            ButtonCornerRadius = radius;
        }
        #endregion

        #region FontSzie
        /// <summary>
        /// Starts at 44 and changes only through SetTitleHeight, which stores the value as given
        /// with no check for zero or negative heights.
        /// </summary>
        internal static double TitleHeight { get; private set; } = 44;
        internal static void SetTitleHeight(double height)
        {
            TitleHeight = height;
        }
        #endregion


        /// <summary>
        /// Calling it with no argument stores the default name declared in the signature under
        /// ProProductName; any passed string, null or empty included, is handed on unchanged.
        /// </summary>
        internal static void SetProProductName(string name = "Peldabex")
        {
            AidedBase.ResetResource("ProProductName", name);
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case, with surrounding whitespace
        /// allowed; any other text, null or empty leaves AidedBase.ComboIsCheckedType as it was
        /// instead of throwing.
        /// </summary>
        internal static void SetComboCheckedStye(string text)
        {
            if (bool.TryParse(text, out bool value))
            {
                AidedBase.ComboIsCheckedType = value;
            }
        }

        /// <summary>
        /// Same parsing rule as SetComboCheckedStye: only text that parses as a bool changes
        /// AidedBase.AcceptTerms, and everything else is ignored.
        /// </summary>
        internal static void SetIsAcceptTerms(string text)
        {
            if (bool.TryParse(text, out bool value))
            {
                AidedBase.AcceptTerms =value;
            }
        }

        #region Window
        /// <summary>
        /// Null or empty input restores fixed fallback colors. Otherwise the parsed color feeds the
        /// border and accent keys, and a copy with clamped channels feeds ExitWindowHightColor and
        /// ColorAccentOne. The Scroll resource is picked from two fixed colors by a channel
        /// threshold test.
        /// </summary>
        internal static void SetAccentcolor(string color)
        {
            // Starts as the default Color, with every channel zero; the empty-input branch stores
            // it unchanged under several keys, and the other branch replaces it with the parsed
            // color.
            var BorderColor = new Color();
            if (string.IsNullOrEmpty(color))
            {
                // Only the empty-input path uses these literal channel values:
                // AccentcolorOpacityFaintColor, ExitWindowHightColor and Scroll get fixed colors,
                // while the remaining keys get BorderColor.
                AidedBase.ResetResource("AccentcolorOpacityFaintColor", new Color
                {
                    A = 0,
                    R = 245,
                    G = 247,
                    B = 250
                });
                AidedBase.ResetResource("AccentcolorOpacityFaint", BorderColor);
                AidedBase.ResetResource("BorderColorOne", BorderColor);
                AidedBase.ResetResource("BorderColorThree", BorderColor);
                AidedBase.ResetResource("BorderColorTwo", BorderColor);
                AidedBase.ResetResource("ExitWindowHightColor", new Color
                {
                    A = 255,
                    R = 242,
                    G = 11,
                    B = 11
                });

                AidedBase.ResetResource("Scroll", new Color
                {
                    A = 20,
                    R = 97,
                    G = 97,
                    B = 97
                });
                AidedBase.ResetResource("ColorAccentOne", BorderColor);
            }

            else
            {
                // The keys set next receive the color exactly as parsed. Color is a struct, so the
                // values passed here are copies, and the channel changes made further down do not
                // reach them.
                BorderColor = AidedBase.GetStrColor(color);
                // ColorAddTransparency is given the parsed color and a two-character string; the
                // two calls pass different strings, for AccentcolorOpacityFaintColor and for
                // BorderColorTwo.
                AidedBase.ResetResource("AccentcolorOpacityFaintColor", AidedBase.ColorAddTransparency(BorderColor, "05"));
                AidedBase.ResetResource("AccentcolorOpacityFaint", BorderColor);
                AidedBase.ResetResource("BorderColorOne", BorderColor);
                AidedBase.ResetResource("BorderColorThree", BorderColor);
                AidedBase.ResetResource("BorderColorTwo", AidedBase.ColorAddTransparency(BorderColor, "22"));
                // This first value is the unclamped color; each clamp block below writes
                // ExitWindowHightColor again, so the stored value ends up as the color after
                // whatever clamps apply.
                AidedBase.ResetResource("ExitWindowHightColor", BorderColor);

                // red and Green are the channels lowered by 20, while Blue is the blue channel
                // unchanged. These int copies drive the tests, but the tests change BorderColor
                // itself. Because channels are bytes, red and Green go negative for any channel
                // below 20, which puts them outside the tested range.
                int red = BorderColor.R - 20;
                int Green = BorderColor.G - 20;
                int Blue = BorderColor.B;

                var colortwo = AidedBase.GetStrColor("#D1D5D9");
                var colorthree = AidedBase.GetStrColor("#F4F6FD");


                // Applies when the original green is 20 to 64: green 30 gives Green 10, so
                // BorderColor.G becomes 45; green 10 gives -10 and green 70 gives 50, and both are
                // left unchanged.
                if (Green < 45 && Green >= 0)
                {
                    BorderColor.G = 45;
                    AidedBase.ResetResource("ExitWindowHightColor", BorderColor);
                    AidedBase.ResetResource("Scroll", colortwo);

                }

                // Blue is the unshifted byte, so it is never negative and every blue value below
                // 81 is raised to 81; blue 200 is left alone.
                if (Blue < 81 && Blue >= 0)
                {
                    BorderColor.B = 81;
                    AidedBase.ResetResource("ExitWindowHightColor", BorderColor);
                    AidedBase.ResetResource("Scroll", colortwo);
                }

                // Same rule as for green: an original red of 20 to 64 becomes 45, and any other
                // red stays.
                if (red < 45 && red >= 0)
                {
                    BorderColor.R = 45;
                    AidedBase.ResetResource("ExitWindowHightColor", BorderColor);
                    AidedBase.ResetResource("Scroll", colortwo);
                }

                // Tests the color after the clamps and decides Scroll on every non-empty call,
                // replacing any value the clamp blocks stored. Example: channels R=30, G=60, B=200
                // give red 10 and Green 40, so R and G become 45 and blue stays 200. No channel
                // passes 222, 231 or 234 respectively, so Scroll gets colortwo.
                // ExitWindowHightColor and ColorAccentOne get (45, 45, 200) with the original
                // alpha.
                if (BorderColor.R > 242.0 - 20 ||
                    BorderColor.G > 251.0 - 20 ||
                    BorderColor.B > 254.0 - 20)
                {
                    AidedBase.ResetResource("Scroll", colorthree);
                }

                else
                {
                    AidedBase.ResetResource("Scroll", colortwo);
                }

                // Receives the clamped color, unlike the border keys above, which received the
                // parsed color before any clamping.
                AidedBase.ResetResource("ColorAccentOne", BorderColor);
            }
        }

        /// <summary>
        /// Like most setters below, the string is converted and passed straight on. Nothing here
        /// checks for null, empty or unparsable text, so that case behaves however GetStrColor
        /// handles it.
        /// </summary>
        internal static void SetAccentBackcolor(string color)
        {
            AidedBase.ResetResource("ColorAccentTwo", AidedBase.GetStrColor(color));
        }
        internal static void SetAccentcolorTwo(string color)
        {
            AidedBase.ResetResource("ColorAccentThree", AidedBase.GetStrColor(color));
        }

        /// <summary>
        /// Uses AidedBase.SetResource rather than ResetResource. So do the text-level setters, the
        /// window background and close-button setters, and SetOrderNewPriceTextColor; moving a key
        /// to the other call changes which AidedBase method handles it.
        /// </summary>
        internal static void SetErrorPrompt(string color)
        {
            AidedBase.SetResource("BoderErrorColor", AidedBase.GetStrColor(color));
        }

        internal static void SetSuccesPrompt(string color)
        {
            AidedBase.SetResource("MyActivationKeysSucceedColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOneLevelText(string color)
        {
            AidedBase.SetResource("FontFillFouseColor", AidedBase.GetStrColor(color));
        }
        internal static void SetTwoLevelText(string color)
        {
            AidedBase.SetResource("FontFillGreyColor", AidedBase.GetStrColor(color));
        }
        internal static void SetPromptAndIocn(string color)
        {
            AidedBase.ResetResource("PromptAndIocnColor", AidedBase.GetStrColor(color));
        }

        internal static void SetBackgroundGreyVital(string color)
        {
            AidedBase.ResetResource("BackgroundGreyVital", AidedBase.GetStrColor(color));
        }

        internal static void SetBackgroundGrey(string color)
        {
            AidedBase.ResetResource("BackgroundColor", AidedBase.GetStrColor(color));
        }

        /// <summary>
        /// Uses GetColorBrush where the setters above use GetStrColor. Each key is filled through
        /// one helper throughout this class, so a new setter for an existing key should use the
        /// same one.
        /// </summary>
        internal static void SetWinTilteColor(string color)
        {
            AidedBase.ResetResource("MintGreenColorTwo", AidedBase.GetColorBrush(color));
        }

        internal static void SetWinBorderBrush(string color)
        {
            AidedBase.ResetResource("MintGreenColorOne", AidedBase.GetColorBrush(color));
        }

        internal static void SetWinBackGround(string color)
        {
            AidedBase.SetResource("WindowBackgroundColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetCloseColor(string color)
        {
            AidedBase.SetResource("ClosePath", AidedBase.GetColorBrush(color));
        }

        internal static void SetCloseFouscColor(string color)
        {
            AidedBase.SetResource("CloseOnMouseEnterFillColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetCloseDisableColor(string color)
        {
            AidedBase.SetResource("CloseOnMouseDisableFillColor", AidedBase.GetColorBrush(color));
        }
        #endregion

        #region Put on an order
        /// <summary>
        /// Writes the key BorderColor, which is separate from the BorderColorOne, BorderColorTwo
        /// and BorderColorThree keys that SetAccentcolor fills.
        /// </summary>
        internal static void SetOrderBorderColor(string color)
        {
            AidedBase.ResetResource("BorderColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderBorderCheckedColor(string color)
        {
            AidedBase.ResetResource("LineBorderColor", AidedBase.GetColorBrush(color));
        }

        /// <summary>
        /// CheckedColorBackStart is also written by SetOrderBorderBackCheckedColorOne,
        /// SetComboSubmitBtnTextBackColorStart and SetMassageBackRightBtnColorStart, so whichever
        /// of the four runs last decides the stored color.
        /// </summary>
        internal static void SetOrderContentBackColorStart(string color)
        {
            AidedBase.ResetResource("CheckedColorBackStart", AidedBase.GetStrColor(color));
        }

        /// <summary>
        /// CheckedColorBackEnd is shared with SetComboSubmitBtnTextBackColorEnd and
        /// SetMassageBackRightBtnColorEnd; the last of the three calls wins.
        /// </summary>
        internal static void SetOrderContentBackColorEnd(string color)
        {
            AidedBase.ResetResource("CheckedColorBackEnd", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderContentBackCheckedColorStart(string color)
        {
            AidedBase.ResetResource("CheckedFontBackStart", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderContentBackCheckedColorEnd(string color)
        {
            AidedBase.ResetResource("CheckedFontBackEnd", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderRecommendLabelMinRadiuColor(string color)
        {
            AidedBase.ResetResource("TipTailBrushToBack", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderRecommendLabelMinRadiuIsCheckedColor(string color)
        {
            AidedBase.ResetResource("TipTailBrushToBackCheck", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderCheckBoxBackColor(string color)
        {
            AidedBase.ResetResource("CheckBoxBackgroundBrush", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderBorderBackColorOne(string color)
        {
            AidedBase.ResetResource("OrderBorderBackColorOne", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderBorderBackColorTwo(string color)
        {
            AidedBase.ResetResource("OrderBorderBackColorTwo", AidedBase.GetStrColor(color));
        }

        /// <summary>
        /// Writes CheckedColorBackStart, not a key named after this method; see
        /// SetOrderContentBackColorStart for the other setters of that key.
        /// </summary>
        internal static void SetOrderBorderBackCheckedColorOne(string color)
        {
            AidedBase.ResetResource("CheckedColorBackStart", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderBorderBackCheckedColorTwo(string color)
        {
            // The key is OrderBorderBackChCheckColorTwo, spelled differently from the method name;
            // resource lookups need this exact string.
            AidedBase.ResetResource("OrderBorderBackChCheckColorTwo", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderBorderBackColorThree(string color)
        {
            AidedBase.ResetResource("OrderBorderBackColorThree", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderBorderBackCheckedColorThree(string color)
        {
            AidedBase.ResetResource("OrderBorderBackCheckedColorThree", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderProjectionColor(string color)
        {
            // The resource key is ShadowColor, so a search for a key containing Projection will
            // not find it.
            AidedBase.ResetResource("ShadowColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderCheckedIocColor(string color)
        {
            AidedBase.ResetResource("CheckedFouseColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderCheckedIocColorTwo(string color)
        {
            AidedBase.ResetResource("CheckedFouseNoColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderCheckedIocBackColor(string color)
        {
            AidedBase.ResetResource("CheckColorCircleIocOne", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderCheckedIocBackColorTwo(string color)
        {
            AidedBase.ResetResource("CheckColorCircleIocTwo", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderRecommendLabelColor(string color)
        {
            AidedBase.ResetResource("TipTailBrushLabel", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderRecommendLabelTitleColor(string color)
        {
            AidedBase.ResetResource("RecommendLabelTitleColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderRecommendTextColor(string color)
        {
            AidedBase.ResetResource("RecommendLabelTextColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderRecommendTextCheckedColor(string color)
        {
            AidedBase.ResetResource("RecommendLabelTextCheckedColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderNewPriceTextColor(string color)
        {
            // One of the few order setters that calls SetResource; its checked counterpart below
            // uses ResetResource.
            AidedBase.SetResource("NewPrice", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderNewPriceTextCheckedColor(string color)
        {
            AidedBase.ResetResource("NewPriceCheckedColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderFollowMonthTextColor(string color)
        {
            AidedBase.ResetResource("FollowingMonthPriceTextColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderFollowMonthTextCheckedColor(string color)
        {
            AidedBase.ResetResource("FollowingMonthPriceTextCheckedColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderDetailBackColor(string color)
        {
            AidedBase.ResetResource("DetailBackgroundColor", AidedBase.GetStrColor(color));
        }
        internal static void SetOrderDetailBackCheckedColor(string color)
        {
            AidedBase.ResetResource("DetailBackgroundCheckedColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderDetailLeftRightColor(string color)
        {
            AidedBase.ResetResource("DetailLineColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetOrderDetailLeftRightIocColor(string color)
        {
            AidedBase.ResetResource("DetailLeftRightIocColor", AidedBase.GetStrColor(color));
        }

        internal static void SetComboLeftRightMaskColor(string color)
        {
            AidedBase.ResetResource("ComboLeftRightMaskColor", AidedBase.GetStrColor(color));
        }


        /// <summary>
        /// The plain and checked page colors pass values from different helpers: GetStrColor here
        /// and GetColorBrush in SetOrderDetailPageCheckedColor.
        /// </summary>
        internal static void SetOrderDetailPageColor(string color)
        {
            AidedBase.ResetResource("OrderHomeBorderColor", AidedBase.GetStrColor(color));
        }

        internal static void SetOrderDetailPageCheckedColor(string color)
        {
            AidedBase.ResetResource("OrderHomeBorderCheckedColor", AidedBase.GetColorBrush(color));
        }

        #endregion

        #region WriteIn
        /// <summary>
        /// Keys in this group match their setter names minus the Set prefix. The exceptions are the
        /// two submit-button background setters, which write the shared CheckedColorBackStart and
        /// CheckedColorBackEnd keys.
        /// </summary>
        internal static void SetComboTextBoxPhoneBackColor(string color)
        {
            AidedBase.ResetResource("ComboTextBoxPhoneBackColor", AidedBase.GetStrColor(color));
        }
        internal static void SetComboTextBoxPhoneBrushColor(string color)
        {
            AidedBase.ResetResource("ComboTextBoxPhoneBrushColor", AidedBase.GetColorBrush(color));
        }
        internal static void SetComboTextBoxPhoneTextColor(string color)
        {
            AidedBase.ResetResource("ComboTextBoxPhoneTextColor", AidedBase.GetColorBrush(color));
        }
        internal static void SetComboTextBoxPhoneFouseColor(string color)
        {
            AidedBase.ResetResource("ComboTextBoxPhoneFouseColor", AidedBase.GetStrColor(color));
        }
        internal static void SetComboTextBoxPhoneErrorColor(string color)
        {
            AidedBase.ResetResource("ComboTextBoxPhoneErrorColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetComboVerifyCodeColor(string color)
        {
            AidedBase.ResetResource("ComboVerifyCodeColor", AidedBase.GetStrColor(color));
        }
        internal static void SetComboSubmitBtnTextColor(string color)
        {
            AidedBase.ResetResource("ComboSubmitBtnTextColor", AidedBase.GetStrColor(color));
        }

        /// <summary>
        /// Stores into the same key as SetOrderContentBackColorStart, so only the value from the
        /// later of the two calls survives.
        /// </summary>
        internal static void SetComboSubmitBtnTextBackColorStart(string color)
        {
            AidedBase.ResetResource("CheckedColorBackStart", AidedBase.GetStrColor(color));

        }

        internal static void SetComboSubmitBtnTextBackColorEnd(string color)
        {
            AidedBase.ResetResource("CheckedColorBackEnd", AidedBase.GetStrColor(color));
        }

        internal static void SetComboSubmitBtnTextFouseColor(string color)
        {
            AidedBase.ResetResource("ComboSubmitBtnTextFouseColor", AidedBase.GetColorBrush(color));
        }
        internal static void SetComboSubmitBtnTextIocColor(string color)
        {
            AidedBase.ResetResource("ComboSubmitBtnTextIocColor", AidedBase.GetStrColor(color));
        }
        internal static void SetComboHyperlinkColor(string color)
        {
            AidedBase.ResetResource("ComboHyperlinkColor", AidedBase.GetStrColor(color));
        }

        #endregion


        #region Button
        /// <summary>
        /// As in the write-in group, each key matches its setter name minus Set, apart from the
        /// right message button background pair.
        /// </summary>
        internal static void SetWinButtomAidedTextColor(string color)
        {
            AidedBase.ResetResource("WinButtomAidedTextColor", AidedBase.GetStrColor(color));
        }

        internal static void SetWinToastErrorIocBackColor(string color)
        {
            AidedBase.ResetResource("WinToastErrorIocBackColor", AidedBase.GetStrColor(color));
        }

        internal static void SetMassageTextLeftBtnColor(string color)
        {
            AidedBase.ResetResource("MassageTextLeftBtnColor", AidedBase.GetColorBrush(color));
        }
        internal static void SetMassageTextRightBtnColor(string color)
        {
            AidedBase.ResetResource("MassageTextRightBtnColor", AidedBase.GetStrColor(color));
        }
        internal static void SetMassageBackLeftBtnColorStart(string color)
        {
            AidedBase.ResetResource("MassageBackLeftBtnColorStart", AidedBase.GetStrColor(color));
        }
        internal static void SetMassageBackLeftBtnColorEnd(string color)
        {
            AidedBase.ResetResource("MassageBackLeftBtnColorEnd", AidedBase.GetStrColor(color));
        }
        /// <summary>
        /// Writes CheckedColorBackStart, which three other setters share; the last call wins.
        /// </summary>
        internal static void SetMassageBackRightBtnColorStart(string color)
        {
            AidedBase.ResetResource("CheckedColorBackStart", AidedBase.GetStrColor(color));
        }
        /// <summary>
        /// Writes CheckedColorBackEnd, shared with SetOrderContentBackColorEnd and
        /// SetComboSubmitBtnTextBackColorEnd.
        /// </summary>
        internal static void SetMassageBackRightBtnColorEnd(string color)
        {
            AidedBase.ResetResource("CheckedColorBackEnd", AidedBase.GetStrColor(color));
        }
        internal static void SetMassageTextFouseLeftBtnColor(string color)
        {
            AidedBase.ResetResource("MassageTextFouseLeftBtnColor", AidedBase.GetStrColor(color));
        }
        internal static void SetMassageBackFouseRightBtnColor(string color)
        {
            AidedBase.ResetResource("MassageBackFouseRightBtnColor", AidedBase.GetColorBrush(color));
        }
        internal static void SetMassageBackIsOutBuyIocnColor(string color)
        {
            AidedBase.ResetResource("MassageBackIsOutBuyIocnColor", AidedBase.GetStrColor(color));
        }
        #endregion

        #region Pay

        /// <summary>
        /// Every setter in this group writes a key equal to its own name minus Set. All convert
        /// with GetStrColor except SetPayComboQRcodeMaskColor and
        /// SetPayComboQRcodeMaskBackIocColor, which use GetColorBrush.
        /// </summary>
        internal static void SetPayComboDataBackColor(string color)
        {
            AidedBase.ResetResource("PayComboDataBackColor", AidedBase.GetStrColor(color));
        }

        internal static void SetPayComboReturnIocColor(string color)
        {
            AidedBase.ResetResource("PayComboReturnIocColor", AidedBase.GetStrColor(color));
        }

        internal static void SetPayComboReturnIocFouseColor(string color)
        {
            AidedBase.ResetResource("PayComboReturnIocFouseColor", AidedBase.GetStrColor(color));
        }

        internal static void SetPayComboWinMaskColor(string color)
        {
            AidedBase.ResetResource("PayComboWinMaskColor", AidedBase.GetStrColor(color));
        }

        internal static void SetPayComboQRcodeIocColor(string color)
        {
            AidedBase.ResetResource("PayComboQRcodeIocColor", AidedBase.GetStrColor(color));
        }

        internal static void SetPayComboQRcodeMaskColor(string color)
        {
            AidedBase.ResetResource("PayComboQRcodeMaskColor", AidedBase.GetColorBrush(color));

        }

        internal static void SetPayComboQRcodeMaskBackIocColor(string color)
        {
            AidedBase.ResetResource("PayComboQRcodeMaskBackIocColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetPayComboQRcodeMaskIocColor(string color)
        {
            AidedBase.ResetResource("PayComboQRcodeMaskIocColor", AidedBase.GetStrColor(color));
        }



        #endregion

        #region ActivationPage

        /// <summary>
        /// Keys here also match the setter names minus Set. GetColorBrush serves the loading,
        /// success and failed text, the success icon, the order background and the two register
        /// text colors; the others use GetStrColor.
        /// </summary>
        internal static void SetActivationLoadingIocColor(string color)
        {
            AidedBase.ResetResource("ActivationLoadingIocColor", AidedBase.GetStrColor(color));
        }

        internal static void SetActivationLoadingTextColor(string color)
        {
            AidedBase.ResetResource("ActivationLoadingTextColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetActivationSuccesIocColor(string color)
        {
            AidedBase.ResetResource("ActivationSuccesIocColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetActivationSuccesTextColor(string color)
        {
            AidedBase.ResetResource("ActivationSuccesTextColor", AidedBase.GetColorBrush(color));
        }

        internal static void SetActivationFailedIocColor(string color)
        {
            AidedBase.ResetResource("ActivationFailedIocColor", AidedBase.GetStrColor(color));
        }

        internal static void SetActivationFailedTextColor(string color)
        {
            AidedBase.ResetResource("ActivationFailedTextColor", AidedBase.GetColorBrush(color));
        }

        /// <summary>
        /// All four copy-success setters pass GetStrColor values, including the text color, unlike
        /// the activation text setters above.
        /// </summary>
        internal static void SetCopySuccesIocColor(string color)
        {
            AidedBase.ResetResource("CopySuccesIocColor", AidedBase.GetStrColor(color));
        }

        internal static void SetCopySuccesBackGroundColor(string color)
        {
            AidedBase.ResetResource("CopySuccesBackGroundColor", AidedBase.GetStrColor(color));
        }

        internal static void SetCopySuccesBorderInnyColor(string color)
        {
            AidedBase.ResetResource("CopySuccesBorderInnyColor", AidedBase.GetStrColor(color));
        }

        internal static void SetCopySuccesTextColor(string color)
        {
            AidedBase.ResetResource("CopySuccesTextColor", AidedBase.GetStrColor(color));
        }

        internal static void SetActivationPageOrderBorderColor(string color)
        {
            AidedBase.ResetResource("ActivationPageOrderBorderColor", AidedBase.GetStrColor(color));
        }

        internal static void SetActivationPageOrderBackColor(string color)
        {
            AidedBase.ResetResource("ActivationPageOrderBackColor", AidedBase.GetColorBrush(color));
        }
        internal static void SetActivationPageRegisterEmailTextColor(string color)
        {
            AidedBase.ResetResource("ActivationPageRegisterEmailTextColor", AidedBase.GetColorBrush(color));
        }

        /// <summary>
        /// The key keeps the spelling ActivationPageRegisterCodeTexColor, without the final t of
        /// Text; lookups must match it exactly.
        /// </summary>
        internal static void SetActivationPageRegisterCodeTexColor(string color)
        {
            AidedBase.ResetResource("ActivationPageRegisterCodeTexColor", AidedBase.GetColorBrush(color));
        }
        #endregion
    }
}
