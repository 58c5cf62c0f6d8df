namespace IxdeNia.Helpers
{
    /// <summary>
    /// 注册器：宿主程序实现，通过 TSChinesePurchaseInitHelper.InitRegisters 传入
    /// </summary>
    public interface IRegisters
    {
        /// <summary>
        /// 用订单的邮箱和激活码注册，成功返回 true
        /// </summary>
        bool IEmailAndCodeRegister(string email, string code);

        /// <summary>
        /// 把邮箱和激活码填到宿主的注册窗口
        /// </summary>
        void SetEmailAndCodeOnRegisterWin(string email, string code);
    }
}
