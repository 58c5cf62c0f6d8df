using TS.MvvmLight;

namespace CommonRegister
{
    /// <summary>
    /// This class contains references to the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator : BindBase
    {
        static ViewModelLocator _instance ;
        CommonRegister.ViewModels.NewRegister.AccountInfoViewModel _accountInfoViewModel;
        CommonRegister.ViewModels.NewRegister.LogonViewModel _logonViewModel;
        /// <summary>
        /// Initializes the <see cref="ViewModelLocator"/> class.
        /// </summary>
        static ViewModelLocator()
        {
            // Nothing is configured when the application is 
            // running in a designer.
            if (!ViewModelBase.IsInDesignModeStatic)
            {
                ConfigPage();
            }
            // Created after the design-mode check, so Instance is set even in a designer, where
            // only ConfigPage is skipped.
            _instance = new ViewModelLocator();
        }

        /// <summary>
        /// Gets the single instance of the viewmodellocator.
        /// </summary>
        public static ViewModelLocator Instance { get { return _instance; } }

        static void ConfigPage()
        {
            
        }
        /// <summary>
        /// Reading this creates the logon view model if it does not exist yet, so it never returns
        /// null for lack of one.
        /// </summary>
        internal Models.LogonModel LoginModel
        {
            get
            {
                return LogonViewModel.Model;
            }
        }
        internal CommonRegister.ViewModels.NewRegister.AccountInfoViewModel AccountInfoViewModel
        {
            get
            {
                // The null check and assignment are not locked, so two threads reading this at
                // once could each create a view model.
                if (this._accountInfoViewModel == null)
                {
                    this._accountInfoViewModel = new CommonRegister.ViewModels.NewRegister.AccountInfoViewModel();
                }
                return this._accountInfoViewModel;
            }
        }
        internal CommonRegister.ViewModels.NewRegister.LogonViewModel LogonViewModel
        {
            get
            {
                if (this._logonViewModel == null)
                {
                    this._logonViewModel = new CommonRegister.ViewModels.NewRegister.LogonViewModel();
                }
                return this._logonViewModel;
            }
        }
        /// <summary>
        /// Leaves both cached view models in place; later reads return the same instances.
        /// </summary>
        public void Clear()
        {
        }
    }
}
