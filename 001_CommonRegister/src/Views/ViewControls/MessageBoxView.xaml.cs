using CommonRegister.Views;
using System.Windows;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// MessageBoxView.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxView : ViewControlBase
    {
        /// <summary>
        /// Calls the base first so the view model's load command still runs, then hides the host
        /// dialog's own close control.
        /// </summary>
        protected override void OnViewLoad(object sender)
        {
            base.OnViewLoad(sender);
            this.ParentWindow.ShowCloseWindow = false;
        }
        /// <summary>
        /// Stays null until a button is pressed; button one sets false and button two sets true.
        /// </summary>
        public bool? DialogResult
        {
            get;
            private set;
        }
        private void Btn1_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            CloseParentWindow();
        }

        private void Btn2_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            CloseParentWindow();
        }
    }
}
