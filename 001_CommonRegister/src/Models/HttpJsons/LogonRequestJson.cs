/*
 * Carries the logon request body, and the property names are the serialized keys, so renaming one
 * changes the JSON field name.
 */
namespace CommonRegister.Models.HttpJsons
{
    public class LogonRequestJson
    {
        /// <summary>
        /// LICENCE_TYPE
        /// </summary>
        public int pid { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string username { get; set; }
        public string sms_code { get; set; }
        /// <summary>
        /// 注册码password  
        /// </summary>
        public string password { get; set; }
        public string uuid { get; set; }
        /// <summary>
        /// This is left null unless it is set, like every other reference-typed member here.
        /// </summary>
        public string[] devices { get; set; }
        public string license_id { get; set; }
        /// <summary>
        /// 秘钥
        /// </summary>
        public ThirdVertifyInfo third_verify_info { get; set; }
        public int platform { get; set; }
        public string ip { get; set; }
        public string equipment { get; set; }
    }
}
