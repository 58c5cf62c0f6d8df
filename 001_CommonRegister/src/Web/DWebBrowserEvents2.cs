/*
 * Declares the control's event interface for COM interop so ExtendedWebBrowser can connect its
 * sink. Being dispatch-only, calls are matched by DispId rather than member order, so events left
 * out need no slot.
 */
namespace CommonRegister.Web
{
    #region using

    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// The WebBrowser control's event interface, with the events that WebBrowserExtendedEvents
    /// handles; the dispatch ids are those the control raises them under.
    /// </summary>
    [ComImport]
    [Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface DWebBrowserEvents2
    {
        [DispId(105)]
        void CommandStateChange([In] long command, [In] bool enable);

        [DispId(259)]
        void DocumentComplete([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL);

        /// <summary>
        /// Of these parameters only cancel goes back to the control; URL, frame and status code
        /// arrive boxed.
        /// </summary>
        [DispId(271)]
        void NavigateError(
            [In, MarshalAs(UnmanagedType.IDispatch)] object pDisp,
            [In] ref object URL,
            [In] ref object frame,
            [In] ref object statusCode,
            [In, Out] ref bool cancel);

        /// <summary>
        /// Both parameters are in/out. ExtendedWebBrowser.OnNewWindow2 copies whatever its handlers
        /// leave in the event args back into them, and the control then reads them.
        /// </summary>
        [DispId(251)]
        void NewWindow2([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object pDisp, [In, Out] ref bool cancel);

        [DispId(273)]
        void NewWindow3(
            [In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp,
            [In, Out] ref bool Cancel,
            [In] uint dwFlags,
            [In, MarshalAs(UnmanagedType.BStr)] string bstrUrlContext,
            [In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);

        /// <summary>
        /// cancel is in/out, so a handler can keep the window from closing.
        /// </summary>
        [DispId(263)]
        void WindowClosing([In] bool isChildWindow, [In, Out] ref bool cancel);
    }
}
