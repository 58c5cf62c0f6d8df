namespace CommonRegister.ViewModels
{
    /// <summary>
    /// Colour, font-size and layout values of the registration dialogs, read from the design file
    /// "Settings.设计" as JSON and kept as strings; an empty value keeps the default.
    /// </summary>
    class RegisterData
    {
        public string TitleBackColor { get; set; }
        public string LinkForeColor { get; set; }
        public string BuyButtonBackColor { get; set; }
        public string TextFontSize { get; set; }
        public string TextForeColor { get; set; }
        public string ButtonBackColor { get; set; }
        public string CheckBoxAndAddImageColor { get; set; }
        /// <summary>
        /// Shown by default, as ResourceDictionaryHelper.IsShowDeviceLimit promises.
        /// </summary>
        public bool IsShowDeviceLimit { get; set; } = true;
        public string IconPath { get; set; }
        public string TitleHeightPx { get; set; }
    }
}
