/*
 * Code-behind for a WPF window that sends input-box focus changes to commands on its view model
 * and sizes itself when loaded. The view model is read from DataContext on each event, so it must
 * be a PriceAndOrderCreationViewModel before any box gets or loses focus. On Loaded, the window
 * checks the shared PriveDex.OrderPriceWinBanner and either keeps a narrow layout or widens the
 * mask and window and shows that banner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IxdeNia.Helpers;

namespace IxdeNia.Views
{
    public partial class PriceAndOrderCreationView : Window
    {
        public PriceAndOrderCreationView()
        {
            this.InitializeComponent();
            PriveDex.SetWinFontFamily(this);
        }
        private void PriceAndOrderCreation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        /// <summary>
        /// 输入框得到或失去焦点时交给视图模型的对应命令：离开时检查输入，进入优惠码时收起提交错误。
        /// 验证码框里“获取验证码”链接的 LostFocus 也冒泡到这里，只有输入框自己失去焦点才检查
        /// </summary>
        private ViewModels.PriceAndOrderCreationViewModel Model => (ViewModels.PriceAndOrderCreationViewModel)DataContext;
        /// <summary>
        /// Each handler passes null as the command parameter, and the cast in Model throws if
        /// DataContext holds another type.
        /// </summary>
        private void PhoneText_LostFocus(object sender, RoutedEventArgs e) => Model.PhoneBoxLostFocus.Execute(null);
        private void VerifyCodeText_LostFocus(object sender, RoutedEventArgs e) { if (e.OriginalSource == sender) Model.VerifyCodeBoxLostFocus.Execute(null); }
        private void DiscountCode_GotFocus(object sender, RoutedEventArgs e) => Model.DiscountCodeBoxGotFocus.Execute(null);
        private void DiscountCode_LostFocus(object sender, RoutedEventArgs e) => Model.DiscountCodeBoxLostFocus.Execute(null);
        private void PriceAndOrderCreation_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a banner the mask is 882 wide and the window is held between 890 and 891.
            // With a banner every value is 240 larger (1122, 1130 and 1131) to make room for it.
            // MinWidth and MaxWidth differ by one, so the width is in effect fixed.
            if (PriveDex.OrderPriceWinBanner == null)
            {
                this.WinMask.Width = 882;
                this.MinWidth = 890;
                this.MaxWidth = 891;
                return;
            }
            this.WinMask.Width = 1122;
            this.MinWidth = 1130;
            this.MaxWidth = 1131;
            this.contentPresenter.Content = PriveDex.OrderPriceWinBanner;
            return;
        }
    }
}
