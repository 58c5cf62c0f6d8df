namespace CommonRegister.Configs
{
    internal static class ConstConfigs
    {
        /// <summary>
        /// The application resource that holds the product name shown in the dialogs.
        /// </summary>
        internal const string ProductName = "ProductName";
    }
}
