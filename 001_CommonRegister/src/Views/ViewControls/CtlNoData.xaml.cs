/*
 * Control with no logic of its own; it only loads its XAML-defined content.
 */
namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// CtlNoData.xaml 的交互逻辑
    /// </summary>
    public partial class CtlNoData : ViewControlBase
    {
        public CtlNoData()
        {
            InitializeComponent();
        }
    }
}
