/*
 * Code-behind for a user control that loads its XAML and binds it to a new instance of its own
 * view model.
 */
using System.Windows;
using System.Windows.Controls;


using Newtonsoft.Json.Linq;





namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// WinButtomLinkText.xaml 的交互逻辑
    /// </summary>
    public partial class WinButtomLinkText : UserControl
    {
        public WinButtomLinkText()
        {
            InitializeComponent();
            this.DataContext = new IxdeNia.ViewModels.LinkText.WinButtomLinkTextModel();
        }
    }
}
