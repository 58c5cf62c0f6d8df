namespace CommonRegister.Localization.Resources
{
    /// <summary>
    /// Fixed strings of the purchase page and of the environment flag file.
    /// </summary>
    internal static class StringResui
    {
        /// <summary>
        /// The flag file beside the DLL that switches to the test (or, with TrueFlag, the stage)
        /// account service. It holds the DLL's file version encrypted with Key and Vi.
        /// </summary>
        internal const string TestFlag = "CommonRegister.flag";
        internal const string DllFileName = "CommonRegister.dll";
        internal const string Key = "YOUR_AES_KEY_16B";
        internal const string Vi = "YOUR_AES_IV_16BY";
        internal const string TrueFlag = "true";

        internal const string GAHelperCategory = "CommonBuyDialog";
        internal const string GAHelperActionDialogShow = "dialog_show";
        internal const string GAHelperActionDialogClose = "dialog_close";
        internal const string GaHelperActionDialogCloseLabelCode = "";
        internal const string GAConstHelperActionDialogSupport = "dialog_support";
        internal const string GAHelperActionProcessorId = "processor_id";

        /// <summary>
        /// Log line of a device registration result: {0} its name, {1} its code.
        /// </summary>
        internal const string GAHelperActionActivate = "Device register result: {0} ({1})";
    }
}
