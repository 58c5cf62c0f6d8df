/*
 * Code-behind for a WPF window whose constructor loads the XAML and applies the PriveDex font
 * family, and whose left-button press starts a window drag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TS.Base;
using IxdeNia.Services;

namespace IxdeNia.Views
{
    /// <summary>
    /// BuyProductComboPayView.xaml 的交互逻辑
    /// </summary>
    public partial class BuyProductComboPayView : Window
    {
        public BuyProductComboPayView()
        {
            InitializeComponent();
            Helpers.PriveDex.SetWinFontFamily(this);
        }

        private void ProductComboPay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
