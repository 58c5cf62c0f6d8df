/*
 * Holds the logon response: user identity, access token and licence data in auth. It also holds
 * Password and RegisterPCID, which use PascalCase unlike the other fields.
 */
namespace CommonRegister.Models.HttpJsons
{
    public class LogonResponseData
    {
        /// <summary>
        /// 用户id
        /// </summary>
        public string uid { get; set; }
        public ulong login_time { get; set; }
        /// <summary>
        /// 用户授权token
        /// </summary>
        public string access_token { get; set; }

        public string email { get; set; }
        public string phone { get; set; }
        /// <summary>
        /// 授权信息
        /// </summary>
        public LogonAuthData auth { get; set; }
        public string Password { get; set; }
        public string RegisterPCID { get; set; }

        /// <summary>
        /// Creating an empty auth keeps the property non-null on a new instance until something
        /// assigns null.
        /// </summary>
        public LogonResponseData()
        {
            auth = new LogonAuthData();
        }
    }
}
