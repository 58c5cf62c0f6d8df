namespace CommonRegister.Web
{
    #region using

    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Win32;

    #endregion

    /// <summary>
    /// The WinForms web browser, with the control's own DWebBrowserEvents2 connected so that a
    /// completed document and a failed navigation are reported.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        /// <summary>The connection of the events sink to the control.</summary>
        private AxHost.ConnectionPointCookie _cookie;

        /// <summary>The events sink.</summary>
        private WebBrowserExtendedEvents _events;

        /// <summary>A document, of the page or of one of its frames, has completed.</summary>
        public event EventHandler<DocumentCompleteEventArgs> DocumentComplete;

        /// <summary>A navigation has failed.</summary>
        public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;

        /// <summary>The control's commands (back, forward) have become enabled or disabled.</summary>
        public event EventHandler<CommandStateChangeEventArgs> CommandStateChange;

        /// <summary>The page asks for a new window; a handler may cancel it or supply one.</summary>
        public event EventHandler<NewWindow2EventArgs> NewWindow2;

        /// <summary>The page's script asks to close the window.</summary>
        public event EventHandler<WindowClosingEventArgs> WindowClosing;

        /// <summary>
        /// The control shows pages as the oldest Internet Explorer does unless the program is
        /// listed under FEATURE_BROWSER_EMULATION; this lists it for Internet Explorer 11. A
        /// failure leaves the default mode.
        /// </summary>
        public static void SetBrowserEmulation()
        {
            try
            {
                string exeName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
                {
                    key?.SetValue(exeName, 11001, RegistryValueKind.DWord);
                }
            }
            catch
            {
            }
        }

        /// <summary>Stops the page in progress, so the next URL starts afresh.</summary>
        public void Reset()
        {
            Stop();
        }

        /// <summary>Connects the events sink when the control is created.</summary>
        protected override void CreateSink()
        {
            base.CreateSink();
            _events = new WebBrowserExtendedEvents(this);
            _cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, _events, typeof(DWebBrowserEvents2));
        }

        /// <summary>Disconnects the events sink when the control goes away.</summary>
        protected override void DetachSink()
        {
            _cookie?.Disconnect();
            _cookie = null;
            _events = null;
            base.DetachSink();
        }

        internal void OnCommandStateChange(long command, ref bool enable)
        {
            CommandStateChange?.Invoke(this, new CommandStateChangeEventArgs { Command = command, Enable = enable });
        }

        internal void OnDocumentComplete(object ppDisp, object url)
        {
            DocumentComplete?.Invoke(this, new DocumentCompleteEventArgs(ppDisp, url));
        }

        internal void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            NavigateError?.Invoke(this, e);
        }

        internal void OnNewWindow2(ref object ppDisp, ref bool cancel)
        {
            var e = new NewWindow2EventArgs { PPDisp = ppDisp, Cancel = cancel };
            NewWindow2?.Invoke(this, e);
            ppDisp = e.PPDisp;
            cancel = e.Cancel;
        }

        internal void OnNewWindow3(ref object ppDisp, ref bool cancel, uint flags, string urlContext, string url)
        {
            OnNewWindow2(ref ppDisp, ref cancel);
        }

        internal void OnWindowClosing(bool isChildWindow, ref bool cancel)
        {
            var e = new WindowClosingEventArgs { IsChildWindow = isChildWindow, Cancel = cancel };
            WindowClosing?.Invoke(this, e);
            cancel = e.Cancel;
        }
    }
}
