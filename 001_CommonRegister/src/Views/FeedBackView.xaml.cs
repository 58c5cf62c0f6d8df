using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using CommonRegister.Helpers;

namespace CommonRegister.Views
{
    /// <summary>
    /// The feedback window: the user describes the problem, and on submit the host packs its logs
    /// and sends them with the product id and that text (CommonUrlAction.CompressLog).
    /// </summary>
    public partial class FeedBackView : Window
    {
        private readonly int _pid;

        /// <param name="culture">The language of the window.</param>
        /// <param name="pid">The product the feedback is about.</param>
        /// <param name="info">The error text the feedback starts from; the user may edit it.</param>
        public FeedBackView(CultureInfo culture, int pid, string info)
        {
            InitializeComponent();
            _pid = pid;
            Language = XmlLanguage.GetLanguage(culture.IetfLanguageTag);
            txtInfo.Text = info;
            ResourceDictionaryHelper.SetFontFamilyForWindow(this);
        }

        private void BtnSubmit_Click(object sender, RoutedEventArgs e)
        {
            CommonUrlAction.CompressLog?.Invoke(_pid, txtInfo.Text);
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
