/*
 * Code-behind for a user control that, when it loads, shows a 17-by-17 icon taken from a shared
 * static image. If that image is null, it hides the icon and shrinks it to zero size.
 */
using System.Windows;
using System.Windows.Controls;


using Newtonsoft.Json.Linq;





namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// ProductNmaeIocView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductNmaeIocView : UserControl
    {
        public ProductNmaeIocView()
        {
            InitializeComponent();
        }

        private void ProductNmaeIoc_Loaded(object sender, RoutedEventArgs e)
        {
            if (IxdeNia.Helpers.PriveDex.WinBannerIoc != null)
            {
                WinIoc.Visibility = Visibility.Visible;
                WinIoc.Width = 17;
                WinIoc.Height = 17;
                WinIoc.Source = Helpers.PriveDex.WinBannerIoc;
            }
            else
            {
                // Hidden still reserves layout space, so the width and height are also zeroed to
                // keep the empty image from taking room.
                WinIoc.Visibility = Visibility.Hidden;
                WinIoc.Height = 0;
                WinIoc.Width = 0;
            }


        }
    }
}
