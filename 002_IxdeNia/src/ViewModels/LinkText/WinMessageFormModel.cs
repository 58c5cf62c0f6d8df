using System.Windows;

namespace IxdeNia.ViewModels.LinkText
{
    /// <summary>
    /// 消息对话框
    /// </summary>
    public class WinMessageFormModel : ContextBase
    {
        /// <param name="select">消息的资源键，或消息文字本身</param>
        public WinMessageFormModel(string select)
        {
            // "GIVEUPBUYDEVICE" asks whether to leave the payment and takes the ReturnButtons;
            // every other message asks to accept the terms and takes the ConfirmButtons.
            IsGiveUpBuy = select == "GIVEUPBUYDEVICE";
            MessageText = Application.Current?.TryFindResource(select) as string ?? select;
        }

        /// <summary>
        /// 是否放弃支付的确认
        /// </summary>
        public bool IsGiveUpBuy { get; }

        /// <summary>
        /// 消息文字
        /// </summary>
        public string MessageText { get; }
    }
}
