using CommonRegister.Helpers;

namespace CommonRegister.Configs
{
    /// <summary>
    /// The account settings in force for this run.
    /// </summary>
    internal class AccountConfigContext
    {
        internal static AccountConfigContext Instance { get; } = new AccountConfigContext();

        /// <summary>
        /// True when the test or stage account service is used instead of the live one.
        /// </summary>
        internal bool Using_TestAccount
        {
            get { return NewRegisterBuyHelper.IsTestEnv || NewRegisterBuyHelper.IsStageEnv; }
        }
    }
}
