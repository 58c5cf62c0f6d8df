/*
 * Holds licence authorization data whose snake_case property names match the JSON fields. It works
 * out expiry from a Unix-seconds timestamp and compares instances field by field.
 */
using System;

namespace CommonRegister.Models.HttpJsons
{
    public class LogonAuthData
    {
        /// <summary>
        /// 过期时间
        /// </summary>
        public ulong expire_time { get; set; }
        /// <summary>
        /// 序列?
        /// </summary>
        public int pcs { get; set; }

        public int used_pcs { get; set; }

        public int total_pcs { get; set; }

        /// <summary>
        /// 设备数量?
        /// </summary>
        public int devices { get; set; }

        public int used_devices { get; set; }

        public int total_devices { get; set; }
        /// <summary>
        /// 注册码密钥
        /// </summary>
        public string kit_reg_code { get; set; }

        public string parent_pid { get; set; }
        /// <summary>
        /// expire_time is read as seconds after 1970-01-01, and zero means no expiry, so the result
        /// is false. For example, 86400 gives the epoch plus one day, and the result turns true
        /// once the local clock passes that moment.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                DateTime time = DateTime.Now, date = DateTime.Now;
                if (expire_time == 0) return false;
                // The epoch is shifted into local time, so the computed limit can be compared
                // directly with DateTime.Now.
                date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                time = date.AddSeconds(expire_time);
                return DateTime.Now > time;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Only an object of exactly this runtime type can match, so a derived-class instance
            // is never equal.
            if (this.GetType() != obj.GetType()) return false;
            LogonAuthData auth;
            if ((auth = obj as LogonAuthData) == null)
                return false;
            // Equality needs all nine data fields to match. The two strings are compared by
            // ordinal value, and two nulls count as equal.
            if (expire_time != auth.expire_time)
                return false;
            if (pcs != auth.pcs)
                return false;
            if (total_pcs != auth.total_pcs)
                return false;
            if (used_pcs != auth.used_pcs)
                return false;
            if (devices != auth.devices)
                return false;
            if (total_devices != auth.total_devices)
                return false;
            if (used_devices != auth.used_devices)
                return false;
            if (parent_pid != auth.parent_pid)
                return false;
            return kit_reg_code == auth.kit_reg_code;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
