using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// AccountOrders.xaml 的交互逻辑
    /// </summary>
    public partial class AccountOrders : ViewControlBase
    {
        public AccountOrders()
        {
            InitializeComponent();
            // Takes the view model from the shared locator so nested views share the top-level data
            // context.
            this.DataContext = ViewModelLocator.Instance.AccountInfoViewModel;//对于多层嵌套页面 这样设置datacontext为顶层

        }
    }
}
