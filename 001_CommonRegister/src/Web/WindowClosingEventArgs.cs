namespace CommonRegister.Web
{
    #region using

    using System;

    #endregion

    /// <summary>Window closing event arguments.</summary>
    public class WindowClosingEventArgs : EventArgs
    {
        /// <summary>The is child window.</summary>
        private bool _isChildWindow;

        /// <summary>The cancel.</summary>
        private bool _cancel;

        /// <summary>Gets or sets a value indicating whether is child window.</summary>
        /// <value>The is child window.</value>
        public bool IsChildWindow { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._isChildWindow; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { if (value != this._isChildWindow) this._isChildWindow = value; } }

        /// <summary>Gets or sets a value indicating whether cancel.</summary>
        /// <value>The cancel.</value>
        public bool Cancel { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._cancel; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { if (value != this._cancel) this._cancel = value; } }
    }
}
