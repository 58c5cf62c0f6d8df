namespace CommonRegister.Web
{
    #region using

    using System;

    #endregion

    /// <summary>Document complete event arguments.</summary>
    public class DocumentCompleteEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="DocumentCompleteEventArgs"/> class.</summary>
        /// <param name="ppDisp">The frame or window whose document completed.</param>
        /// <param name="url">The URL, as the browser supplied it.</param>
        public DocumentCompleteEventArgs(object ppDisp, object url)
        {
            PPDisp = ppDisp;
            Url = url;
        }

        /// <summary>Gets the PP disp.</summary>
        public object PPDisp { get; }

        /// <summary>Gets the URL.</summary>
        public object Url { get; }
    }
}
