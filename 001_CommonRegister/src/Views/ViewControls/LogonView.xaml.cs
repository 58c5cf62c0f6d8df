namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// LogonView.xaml 的交互逻辑
    /// </summary>
    public partial class LogonView : ViewControlBase
    {

        public LogonView()
        {
            InitializeComponent();

            // All bindings in this view, and its load hook, reach the shared logon view model.
            DataContext = ViewModelLocator.Instance.LogonViewModel;
        }

    }
}
