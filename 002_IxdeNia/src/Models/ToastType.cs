/*
 * Lists the prompts a window can show and the activation states. ToastType defaults to None (0),
 * while ActivationType has no None member, so its default is Loading.
 */
namespace IxdeNia.Models
{
    /// <summary>
    /// 窗口上显示的提示（toast）
    /// </summary>
    public enum ToastType
    {
        None = 0,
        Loading,
        Refresh,
        Networkerror,
        InternetError,
        OrderFailedFeedBack,
        PayDelayFeedBack,
        Activation
    }

    /// <summary>
    /// 激活的状态
    /// </summary>
    public enum ActivationType
    {
        Loading,
        Succes,
        Failed
    }
}
