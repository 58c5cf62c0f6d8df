/*
 * Code-behind for a WPF window that only loads its XAML, applies a shared font family through
 * PriveDex, and lets the user drag the window by holding the left mouse button.
 */
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TS.Base;
using IxdeNia.Controls;
using IxdeNia.Helpers;
using IxdeNia.ViewModels;

namespace IxdeNia.Views
{
    /// <summary>
    /// ActivationAndOrderDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class ActivationAndOrderDetailView : Window
    {
        public ActivationAndOrderDetailView()
        {
            InitializeComponent();
            PriveDex.SetWinFontFamily(this);
        }

        private void ActivationAndOrderDetail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is pressed, which holds here because this
            // handler runs on MouseLeftButtonDown.
            DragMove();
        }
    }
}
