/*
 * Groups four string values that LogonRequestJson sends nested under third_verify_info.
 */
namespace CommonRegister.Models.HttpJsons
{
    public class ThirdVertifyInfo
    {
        public string code { get; set; }
        public string userId { get; set; }
        public string fullName { get; set; }
        public string identityToken { get; set; }
    }
}
