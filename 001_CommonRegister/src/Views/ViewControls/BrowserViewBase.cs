/*
 * Base view for browser-hosting controls. Derived views fill in OpenUrl and BrowserInvokeScript,
 * which are empty here. This class runs script calls on the control's dispatcher thread, reloads
 * the stored _url on refresh, and sends buy/support clicks to the shared URL actions before the
 * optional callbacks run.
 */
using System;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using System.Windows;
using System.Windows.Input;

namespace CommonRegister.Views.ViewControls
{
    public class BrowserViewBase : ViewControlBase
    {
        public Action ActionGABuy { get; set; }
        public Action ActionGASupport { get; set; }

        protected override void OnViewLoad(object sender)
        {
            base.OnViewLoad(sender);
            ParentWindow.ShowCloseWindow = false;

        }
        /// <summary>
        /// This does nothing by default, so refresh only reloads if a derived view overrides it.
        /// </summary>
        public virtual void OpenUrl(string url)
        {
        }
        public void InvokeScript(string scriptName, params object[] param)
        {
            // Dispatcher.Invoke blocks the caller until the script call completes on the control's
            // thread, so any thread can call this method.
            Dispatcher.Invoke(() =>
            {
                BrowserInvokeScript(scriptName, param);
            });
        }

        protected virtual void BrowserInvokeScript(string scriptName, object[] param)
        {

        }
        /// <summary>
        /// Nothing here assigns this, so refresh passes null until a derived view sets it.
        /// </summary>
        protected string _url;
        protected void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            OpenUrl(_url);
        }

        protected void TextBlock_Buy_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.WebBrowser);
            // The callbacks are optional and run after the purchase action.
            ActionGABuy?.Invoke();
        }

        protected void TextBlock_Support_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CommonUrlAction.OnSupport();
            ActionGASupport?.Invoke();
        }
    }
}
