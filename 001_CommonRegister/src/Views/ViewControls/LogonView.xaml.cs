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

            // All bindings in this view resolve against the shared locator instance.
            DataContext = ViewModelLocator.Instance;
        }

    }
}
