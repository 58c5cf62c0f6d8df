namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// Where the old registration window stands; its layout follows it.
    /// </summary>
    public enum RegisterState
    {
        None = 0,
        CanRegister,
        IsRegisting,
        RegisterSuccess,
        RegisterOutOffNetWork,
        RegisterFailed,
        BlackOrWithOutAccount
    }

    /// <summary>
    /// Whether the automatic licence check has found something to prompt about.
    /// </summary>
    public enum AutoCheckRgState
    {
        None = 0,
        ShowPrompt
    }
}
