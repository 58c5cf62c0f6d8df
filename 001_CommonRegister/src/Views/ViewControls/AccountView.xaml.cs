/*
 * Binds the account view's root to the shared logon view model and a grid to product info, then
 * picks which panels show.
 */
using CommonRegister.Helpers;
using CommonRegister.Configs;
using System.Windows;
using System.Windows.Controls;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// AccountView.xaml 的交互逻辑
    /// </summary>
    public partial class AccountView : ViewControlBase
  {
    public AccountView()
    {
      InitializeComponent();

      this.accountRoot.DataContext = ViewModelLocator.Instance.LogonViewModel;

      gdinfo.DataContext = ResourceDictionaryHelper.ProductInfo;

      // The test-environment marker is shown only when the config uses the test account; otherwise
      // its visibility is left as it was.
      if (AccountConfigContext.Instance.Using_TestAccount)
      {
        tb_testenv.Visibility = Visibility.Visible;
      }
      this.gdPemissions.Visibility = Visibility.Visible;
      this.gdOrders.Visibility = Visibility.Collapsed;
    }

  }
}
