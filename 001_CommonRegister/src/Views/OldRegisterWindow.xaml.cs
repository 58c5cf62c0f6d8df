/*
 * Code-behind for a registration dialog whose data context is a MainViewModel. On construction it
 * stores itself in NewRegisterBuyHelper.CurrentRegisterWin and applies the window font. On load it
 * syncs the view model with the WebLog registration status, and on unload it detaches the view
 * model's handler from the registration-check event. Closing re-enables the owner and resets the
 * shared view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CommonRegister.ViewModels;
using CommonRegister.Helpers;
using DllWrapper.Weblog;


namespace CommonRegister.Views
{
    /// <summary>
    /// OldRegisterWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OldRegisterWindow : Window
    {
        public OldRegisterWindow()
        {
            InitializeComponent();
            NewRegisterBuyHelper.CurrentRegisterWin = this;
            ResourceDictionaryHelper.SetFontFamilyForWindow(this);
        }

        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left button is down, which
                // is why the call is wrapped.
                DragMove();
            }
            catch (Exception ex)
            { }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (this.Owner != null)
            {
                this.Owner.IsHitTestVisible = true;
            }
            MainViewModel.Instance.Reset();
        }

        private void Win_Loaded(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as MainViewModel;
            // When the program is unregistered, this hides the error, reverts to the unregistered
            // state only if a register click happened, clears that flag and restores the initial
            // email and code.
            if (!WebLog.Instance().IsRegsitered())
            {
                model.RgErrorVisible = System.Windows.Visibility.Collapsed;
                if (model.IsHasClickRegister)
                {
                    model.SetUnRegisterState();
                }
                model.IsHasClickRegister = false;
                model.EmailAddress = model.InitEmailAddress;
                model.RegisterCode = model.InitRegisterCode;
            }
            else
            {
                if (model.IsHasClickRegister)
                {
                    model.SetRegisterState();
                }
            }
        }

        private void Win_Unloaded(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as MainViewModel;
            // A new delegate for the same target and method compares equal, so this removes the
            // handler that was added earlier.
            WebLog.Instance().CheckRegisterValidEvent -= new DllWrapper.Register.CheckRegisterValidEventHandler(model.RegisterEvent);
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            var model = (this.DataContext as MainViewModel);
            // In the out-of-network state, the close button returns to the register state instead
            // of closing.
            if (model.RgState != HelpersInternal.RegisterState.RegisterOutOffNetWork)
            {
                Close();
            }
            else
            {
                model.RgState = HelpersInternal.RegisterState.CanRegister;
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        private void Win_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This keeps the centre fixed: for example, a width change from 400 to 600 moves Left
            // by 100 to the left.
            this.Left = this.Left - (e.NewSize.Width - e.PreviousSize.Width) / 2;
            this.Top = this.Top - (e.NewSize.Height - e.PreviousSize.Height) / 2;
            if (this.Top < 0)
            {
                this.Top = 0;
            }
        }
    }
}
