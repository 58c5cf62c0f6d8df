namespace CommonRegister.Web
{
    #region using

    using System;

    #endregion

    /// <summary>Command state change event arguments.</summary>
    public class CommandStateChangeEventArgs : EventArgs
    {
        #region public properties

        /// <summary>Gets or sets the command.</summary>
        /// <value>The command.</value>
        public long Command { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }

        /// <summary>Gets or sets a value indicating whether enable.</summary>
        /// <value>The enable.</value>
        public bool Enable { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }

        #endregion
    }
}
