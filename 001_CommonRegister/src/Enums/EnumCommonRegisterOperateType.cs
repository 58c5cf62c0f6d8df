namespace CommonRegister.Enums
{
    /// <summary>
    /// The operation a view model runs, as passed to the started and ended events.
    /// </summary>
    public enum EnumCommonRegisterOperateType
    {
        None = 0,
        LogOn,
        LogOnBackground,
        GetAuth,
        GetOrders,
        GetPermissions,
        Completed
    }
}
