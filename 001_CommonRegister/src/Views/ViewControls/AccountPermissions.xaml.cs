/*
 * Binds the view control to the locator's shared account-info view model.
 */
using CommonRegister.ViewModels.NewRegister;
using System.Windows;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// AccountPermissions.xaml 的交互逻辑
    /// </summary>
    public partial class AccountPermissions : ViewControlBase
  {
    public AccountPermissions()
    {
      InitializeComponent();
      // The field initializer runs before this constructor body, so the field is already assigned
      // here.
      DataContext = accountViewModel;
    }

    AccountInfoViewModel accountViewModel = (ViewModelLocator.Instance).AccountInfoViewModel;
  }
}
