/*
 * Groups design-time styling data. FeedBackData keeps the feedback window's colors and text size
 * as strings, and DesignData pairs it with a RegisterData instance as public fields.
 */
namespace CommonRegister.ViewModels
{
    struct FeedBackData
    {
        public string TitleBackColor { get; set; }
        public string TextForeColor { get; set; }
        public string CloseForeColor { get; set; }
        public string SubmitBtnBackColor { get; set; }
        public string LinkForeColor { get; set; }
        public string MsgButtonBackColor { get; set; }
        public string TextFontSize { get; set; }
        public string SuccessIconColor { get; set; }
        public string FailedIconColor { get; set; }
    }
    class DesignData
    {
        public RegisterData registerData;
        public FeedBackData feedBackData;
    }
}
