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
        /// Shows message with an OK button (button two, answering true) labelled okText and a
        /// cancel button (button one, answering false) labelled cancelText; a button with no text
        /// is hidden.
        /// </summary>
        public MessageBoxView(string message, string okText, string cancelText)
        {
            InitializeComponent();
            txtmsg.Text = message;
            btn2.Content = okText;
            btn2.Visibility = string.IsNullOrEmpty(okText) ? Visibility.Collapsed : Visibility.Visible;
            btn1.Content = cancelText;
            btn1.Visibility = string.IsNullOrEmpty(cancelText) ? Visibility.Collapsed : Visibility.Visible;
        }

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
