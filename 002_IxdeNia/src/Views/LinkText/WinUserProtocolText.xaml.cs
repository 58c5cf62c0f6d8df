/*
 * Code-behind for a user control that loads its XAML and binds it to a new instance of its own
 * view model.
 */
using System.Windows;

using System.Windows.Controls;

namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// WinUserProtocolText.xaml 的交互逻辑
    /// </summary>
    public partial class WinUserProtocolText : UserControl
    {
        public WinUserProtocolText()
        {
            InitializeComponent();
            this.DataContext = new IxdeNia.ViewModels.LinkText.WinUserProtocolTextModel();
        }
    }
}
