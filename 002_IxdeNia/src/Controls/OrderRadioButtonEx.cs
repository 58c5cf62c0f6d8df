/*
 * Adds display data to a WPF RadioButton so that a style or template can show an order option with
 * its title, prices, label, license text and chosen corner rounding. The class has no logic of its
 * own. Each CLR property only wraps GetValue and SetValue on a dependency property registered
 * here, so values set in XAML, by bindings or by styles go through the WPF property system and
 * raise change notification. Prices are kept as plain strings, so nothing here parses, compares or
 * checks them.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxdeNia.Controls
{
    public class OrderRadioButtonEx : RadioButton
    {
        /// <summary>
        /// The default is a CornerRadius with all four radii zero, which gives square corners until
        /// a style or caller sets one.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(OrderRadioButtonEx),
                new PropertyMetadata(new CornerRadius()));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// The default is Collapsed, so the title takes no layout space until it is made Visible.
        /// </summary>
        public static readonly DependencyProperty VisibilityTitleProperty =
           DependencyProperty.Register("VisibilityTitle", typeof(Visibility), typeof(OrderRadioButtonEx),
               new PropertyMetadata(Visibility.Collapsed));


        public Visibility VisibilityTitle
        {
            get { return (Visibility)GetValue(VisibilityTitleProperty); }
            set { SetValue(VisibilityTitleProperty, value); }
        }

        public static readonly DependencyProperty ComboTitleProperty =
            DependencyProperty.Register("ComboTitle", typeof(string), typeof(OrderRadioButtonEx),
                new PropertyMetadata("标题"));

        public string ComboTitle
        {
            // The default caption is a fixed non-empty text, so the getter returns text even when
            // nothing has been set.
            get { return GetValue(ComboTitleProperty).ToString(); }
            set { SetValue(ComboTitleProperty, value); }
        }

        /// <summary>
        /// 折扣价
        /// </summary>
        public static readonly DependencyProperty NewPriceProperty =
            DependencyProperty.Register("NewPrice", typeof(string), typeof(OrderRadioButtonEx),
                new PropertyMetadata("0"));

        /// <summary>
        /// The discount price is stored as text with default "0" and is never converted to a number
        /// here, so a value such as "99.00" passes through unchanged.
        /// </summary>
        public string NewPrice
        {
            get { return GetValue(NewPriceProperty).ToString(); }
            set { SetValue(NewPriceProperty, value); }
        }

        /// <summary>
        /// 价格标签(如 技师版)
        /// </summary>
        public static readonly DependencyProperty PriceLabelProperty =
            DependencyProperty.Register("PriceLabel", typeof(string), typeof(OrderRadioButtonEx),
                new PropertyMetadata("价格标签"));

        public string PriceLabel
        {
            get { return GetValue(PriceLabelProperty).ToString(); }
            set { SetValue(PriceLabelProperty, value); }
        }

        /// <summary>
        /// 原价
        /// </summary>
        public static readonly DependencyProperty OldPriceProperty =
            DependencyProperty.Register("OldPrice", typeof(string), typeof(OrderRadioButtonEx),
                new PropertyMetadata("0"));

        /// <summary>
        /// The original price is stored apart from NewPrice, so nothing here keeps the two
        /// consistent or works out a discount from them.
        /// </summary>
        public string OldPrice
        {
            get { return GetValue(OldPriceProperty).ToString(); }
            set { SetValue(OldPriceProperty, value); }
        }

        /// <summary>
        /// 月费价格是否可见
        /// </summary>
        public static readonly DependencyProperty VisibilityMonthlyProperty =
            DependencyProperty.Register("VisibilityMonthly", typeof(Visibility), typeof(OrderRadioButtonEx),
                new PropertyMetadata(Visibility.Hidden));


        /// <summary>
        /// The default is Hidden rather than Collapsed. Hidden keeps the element's layout space
        /// reserved, so making the monthly price Visible later does not shift the content around
        /// it.
        /// </summary>
        public Visibility VisibilityMonthly
        {
            get { return (Visibility)GetValue(VisibilityMonthlyProperty); }
            set { SetValue(VisibilityMonthlyProperty, value); }
        }


        /// <summary>
        /// 包月价格
        /// </summary>
        public static readonly DependencyProperty MonthlyPriceProperty =
            DependencyProperty.Register("MonthlyPrice", typeof(string), typeof(OrderRadioButtonEx),
                new PropertyMetadata("0"));

        /// <summary>
        /// This has the same default "0" as the other prices and holds only text. Whether it shows
        /// depends on VisibilityMonthly being changed from its default.
        /// </summary>
        public string MonthlyPrice
        {
            get { return GetValue(MonthlyPriceProperty).ToString(); }
            set { SetValue(MonthlyPriceProperty, value); }
        }

        public static readonly DependencyProperty LicenseTextProperty =
            DependencyProperty.Register("LicenseText", typeof(string), typeof(OrderRadioButtonEx),
                new PropertyMetadata("密钥"));

        /// <summary>
        /// The default is a fixed non-empty text, like ComboTitle.
        /// </summary>
        public string LicenseText
        {
            get { return GetValue(LicenseTextProperty).ToString(); }
            set { SetValue(LicenseTextProperty, value); }
        }

        /// <summary>
        /// 模板的选择
        /// </summary>
        public static readonly DependencyProperty TemplateChooseProperty =
           DependencyProperty.Register("TemplateChoose", typeof(bool), typeof(OrderRadioButtonEx),
               new PropertyMetadata(false));

        /// <summary>
        /// This is a plain bool flag with default false. The class only stores it and runs no code
        /// when it changes.
        /// </summary>
        public bool TemplateChoose
        {
            get { return (bool)GetValue(TemplateChooseProperty); }
            set { SetValue(TemplateChooseProperty, value); }
        }
    }
}
