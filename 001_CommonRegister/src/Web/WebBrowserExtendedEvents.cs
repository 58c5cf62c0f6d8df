namespace CommonRegister.Web
{
    #region using

    using System.Runtime.InteropServices;

    #endregion

    /// <summary>The web browser extended events.</summary>
    public class WebBrowserExtendedEvents : StandardOleMarshalObject, DWebBrowserEvents2
    {
        /// <summary>The _browser.</summary>
        private readonly ExtendedWebBrowser _Browser;

        /// <summary>Initializes a new instance of the <see cref="WebBrowserExtendedEvents"/> class.</summary>
        /// <param name="browser">The browser the events are passed to.</param>
        public WebBrowserExtendedEvents(ExtendedWebBrowser browser)
        {
            this._Browser = browser;
        }

        /// <summary>The command state change.</summary>
        /// <param name="command">The command.</param>
        /// <param name="enable">The enable.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CommandStateChange([In] long command, [In] bool enable)
        {
            // The by-ref argument is a local copy of an [In] parameter, so nothing the host writes
            // to it reaches the browser.
            this._Browser.OnCommandStateChange(command, ref enable);
        }

        /// <summary>The document complete.</summary>
        /// <param name="pDisp">The p disp.</param>
        /// <param name="URL">The url.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DocumentComplete([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL)
        {
            // URL is forwarded as the raw object with no cast, so the host receives whatever type
            // the browser supplied.
            this._Browser.OnDocumentComplete(pDisp, URL);
        }

        /// <summary>The navigate error.</summary>
        /// <param name="pDisp">The p disp.</param>
        /// <param name="URL">The url.</param>
        /// <param name="frame">The frame.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="cancel">The cancel.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void NavigateError(
            [In, MarshalAs(UnmanagedType.IDispatch)] object pDisp,
            [In] ref object URL,
            [In] ref object frame,
            [In] ref object statusCode,
            [In, Out] ref bool cancel)
        {
            // These are unboxing casts. statusCode must arrive boxed as an int, or it throws
            // InvalidCastException, or NullReferenceException if null. A null URL or frame stays
            // null. A Cancel that a handler sets is passed back to the browser.
            var e = new WebBrowserNavigateErrorEventArgs((string)URL, (string)frame, (int)statusCode, cancel);
            this._Browser.OnNavigateError(e);
            cancel = e.Cancel;
        }

        /// <summary>The new window 2.</summary>
        /// <param name="pDisp">The p disp.</param>
        /// <param name="cancel">The cancel.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void NewWindow2(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object pDisp,
            [In, Out] ref bool cancel)
        {
            // Both arguments are [In, Out] by ref. A dispatch object or cancel flag that the host
            // assigns is marshalled back to the browser.
            this._Browser.OnNewWindow2(ref pDisp, ref cancel);
        }

        /// <summary>The new window 3.</summary>
        /// <param name="ppDisp">The pp disp.</param>
        /// <param name="Cancel">The cancel.</param>
        /// <param name="dwFlags">The dw flags.</param>
        /// <param name="bstrUrlContext">The bstr url context.</param>
        /// <param name="bstrUrl">The bstr url.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void NewWindow3(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp,
            [In, Out] ref bool Cancel,
            [In] uint dwFlags,
            [In, MarshalAs(UnmanagedType.BStr)] string bstrUrlContext,
            [In, MarshalAs(UnmanagedType.BStr)] string bstrUrl)
        {
            // Same by-ref pass-through as NewWindow2, plus the flags and the source and target
            // URLs for the new window.
            this._Browser.OnNewWindow3(ref ppDisp, ref Cancel, dwFlags, bstrUrlContext, bstrUrl);
        }

        /// <summary>The window closing.</summary>
        /// <param name="isChildWindow">The is child window.</param>
        /// <param name="cancel">The cancel.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WindowClosing([In] bool isChildWindow, [In, Out] ref bool cancel)
        {
            // Cancel is passed by ref, so a handler that sets it keeps the window open.
            _Browser.OnWindowClosing(isChildWindow, ref cancel);
        }
    }
}
