namespace CommonRegister.Web
{
    #region using

    using System;

    #endregion

    /// <summary>Navigate error event arguments.</summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        #region fields

        /// <summary>The URL value.</summary>
        private string urlValue;

        /// <summary>The frame value.</summary>
        private string frameValue;

        /// <summary>The status code value.</summary>
        private int statusCodeValue;

        /// <summary>The cancel value.</summary>
        private bool cancelValue;

        #endregion

        #region constructors and destructors

        /// <summary>Initializes a new instance of the <see cref="WebBrowserNavigateErrorEventArgs"/> class.</summary>
        /// <param name="url">The URL.</param>
        /// <param name="frame">The frame.</param>
        /// <param name="statusCode">The status code.</param>
        /// <param name="cancel">The cancel.</param>
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            // Values are stored exactly as received: a null url or frame stays null, and the
            // status code is not range-checked, so negative or unusual codes reach handlers
            // unchanged.
            urlValue = url;
            frameValue = frame;
            // Handlers can overwrite every value through the setters. The cancel flag starts as
            // the browser's value at the time of the error.
            statusCodeValue = statusCode;
            cancelValue = cancel;
        }

        #endregion

        #region public properties

        /// <summary>Gets or sets the URL.</summary>
        /// <value>The URL.</value>
        public string Url { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.urlValue; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.urlValue = value; } }

        /// <summary>Gets or sets the frame.</summary>
        /// <value>The frame.</value>
        public string Frame { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.frameValue; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.frameValue = value; } }

        /// <summary>Gets or sets the status code.</summary>
        /// <value>The status code.</value>
        public int StatusCode { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.statusCodeValue; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.statusCodeValue = value; } }

        /// <summary>Gets or sets a value indicating whether cancel.</summary>
        /// <value>The cancel.</value>
        public bool Cancel { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.cancelValue; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.cancelValue = value; } }

        #endregion
    }
}
