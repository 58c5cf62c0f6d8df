namespace CommonRegister.Enums
{
    /// <summary>
    /// The result of an operation, in the same int space as the codes the view models return: 0 is
    /// success, EnumType.HttpResult's transport failures keep their values, and the server's
    /// statuses (ConvertHelper.ConvertHttpCodeToResultType) and the sign-in checks share the
    /// 2000xx codes that LogonViewModel tests.
    /// </summary>
    public enum EnumResultType
    {
        Success = 0,
        Successful = 0,
        OK = 0,
        /// <summary>EnumType.HttpResult.网络繁忙</summary>
        NetworkError = 1,
        /// <summary>EnumType.HttpResult.服务器错误</summary>
        UnkownException = 2,
        /// <summary>EnumType.HttpResult.请求未授权拒绝</summary>
        NotRegister = 3,
        Default,
        Cracked,
        StatusError,
        NotLegal,
        PCLimited,
        /// <summary>The PCs the licence covers are used up: the limit ShowDeviceLimitDialog
        /// offers to renew.</summary>
        ExceedLimit = PCLimited,
        DeviceLimit = 200006,
        DeviceLimited = DeviceLimit,
        VertifyCodeError = 200007,
        VertifyFailed = 200008,
        EmailError = 200011,
        BlackList = 200013,
        AccountBlackList = 200014,
        DeviceIDExisted = 200016,
        Expired = 200017
    }
}
