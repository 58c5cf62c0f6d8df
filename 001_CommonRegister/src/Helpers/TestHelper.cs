using CommonRegister.HelpersInternal;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// 解密 测试方法
    /// </summary>
    public class TestHelper
    {
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="orginstr"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDecryptString(string orginstr)
        {
            // Passes the string straight to ConvertHelper.Decrypt, so it follows that method's
            // handling of null and bad input.
            return ConvertHelper.Decrypt(orginstr);
        }
    }
}
