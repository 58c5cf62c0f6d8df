namespace CommonRegister.Web
{
    #region using

    using System.ComponentModel;

    #endregion

    /// <summary>New window 2 event arguments.</summary>
    public class NewWindow2EventArgs : CancelEventArgs
    {
        #region public properties

        /// <summary>
        /// Starts null until a handler assigns it. Cancel comes from CancelEventArgs and defaults
        /// to false.
        /// </summary>
        private object ppDisp;

        /// <summary>Gets or sets the PP disp.</summary>
        /// <value>The PP disp.</value>
        public object PPDisp { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.ppDisp; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.ppDisp = value; } }

        #endregion
    }
}
