/*
 * Code-behind for a modal dialog window that applies the shared font setup after building its
 * XAML. Each button handler sets DialogResult and closes, so a caller using ShowDialog gets true
 * from two handlers and false from the other three.
 */
using System.Windows;

using System.Windows.Controls;

namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// WinMessageForm.xaml 的交互逻辑
    /// </summary>
    public partial class WinMessageForm : Window
    {
        public WinMessageForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the window's loaded content already exists.
            IxdeNia.Helpers.PriveDex.SetWinFontFamily(this);
        }

        private void CloseWin_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult works only when the window was opened with ShowDialog.
            // Otherwise WPF throws InvalidOperationException.
            DialogResult = false;
            this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        private void ReturnFalse_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void ReturnTrue_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
    }
}
