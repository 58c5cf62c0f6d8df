/*
 * Hosts a web page inside the view, showing a loading panel until the document completes and an
 * error panel if navigation fails. OpenUrl resets the browser and records the start time.
 * Whichever completion or error event comes first reports the load time in whole seconds, guarded
 * by a shared flag. Script calls go through the document of the same browser control.
 */
using CommonRegister.Helpers;
using CommonRegister.ViewModels;
using CommonRegister.Web;
using CommonRegister.Web.JSObj;
using System;
using System.Windows;
using System.Windows.Threading;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// BrowerView.xaml 的交互逻辑
    /// </summary>
    public partial class BrowserView : BrowserViewBase
  {
    protected DateTime _beginLoad;
    /// <summary>
    /// Set by whichever load event fires first; OpenUrl does not clear it, so this instance sends
    /// one timing report.
    /// </summary>
    protected bool _gaUploadFlag = false;

    /// <summary>
    /// The page's script reaches scriptObject as window.external; the page area is webHeight
    /// high.
    /// </summary>
    public BrowserView(BuyObjForScript scriptObject, double webHeight)
    {
      InitializeComponent();
      this.browser.ObjectForScripting = scriptObject;
      this.gridWeb.Height = webHeight;
      this.browser.DocumentComplete += Browser_NavigateSuccess;
      this.browser.NavigateError += Browser_NavigateError;
    }

    public override void OpenUrl(string url)
    {
      _url = url;
      _beginLoad = DateTime.Now;
      this.browserHost.Visibility = Visibility.Collapsed;
      gridNavigating.Visibility = Visibility.Visible;
      gridNavigateError.Visibility = Visibility.Collapsed;
      this.browser.Reset();
      // Setting Url starts navigation; the completion or error handler then swaps the visible
      // panel.
      this.browser.Url = new Uri(url, UriKind.RelativeOrAbsolute);
    }

    protected override void BrowserInvokeScript(string scriptName, object[] param)
    {
      this.browser.Document.InvokeScript(scriptName, param);
    }

    private void Browser_NavigateSuccess(object sender, DocumentCompleteEventArgs e)
    {
      try
      {
        if (!_gaUploadFlag)
        {
          _gaUploadFlag = true;
          // Example: a start 3.7 s ago gives (int)3.7 = 3, sent as "l=3".
          int loadSeconds = (int)(DateTime.Now - _beginLoad).TotalSeconds;
          CommonUrlAction.OnGACollect("H5_loadsuccess", "a=CommonBrowser_Success", string.Format("l={0}", loadSeconds));
        }
      }
      catch
      { }

      // Any reporting failure was swallowed above, so the page is still shown; the dispatcher runs
      // the visibility change on the UI thread.
      this.Dispatcher.Invoke(new Action(() =>
      {
        ShowBrowserHost();
      }));
    }

    private void Browser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
    {
      int loadSeconds = 0;
      TimeSpan ts;
      try
      {
        if (!_gaUploadFlag)
        {
          _gaUploadFlag = true;
          ts = DateTime.Now - _beginLoad;
          loadSeconds = (int)ts.TotalSeconds;
          CommonUrlAction.OnGACollect("H5_loadsuccess", "a=CommonBrowser_Error", string.Format("l={0}", loadSeconds));
        }
      }
      catch
      { }

      // Unlike the success path, these panels are changed directly, without the dispatcher.
      browserHost.Visibility = Visibility.Collapsed;
      imgError.Visibility = Visibility.Visible;
      this.gridNavigating.Visibility = Visibility.Collapsed;
      this.gridNavigateError.Visibility = Visibility.Visible;
    }

    private void ShowBrowserHost()
    {
      this.browserHost.Visibility = Visibility.Visible;
    }
  }
}
