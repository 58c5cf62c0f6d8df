// Stand-in for the maker's native licence SDK (RegSDK_Weblog.DLL and its managed wrapper
// DllWrapper, not served by any registry). It is a licence server's stand-in and ALWAYS REFUSES:
// no registration is ever accepted, none is ever stored, and every validity check reports that no
// registration exists. The list of device IDs that the SDK keeps for a licence does its real work.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DllWrapper.Register
{
    /// <summary>What a registration or a validity check came to. Both spellings the callers use
    /// name the same outcomes.</summary>
    public enum RegisterResult
    {
        IsCan,
        Failed,
        Error,
        Black,
        NoExist,
        Invalid,
        Memory,
        Expired,
        NetworkError,
        DEVICE_LIMIT,
        URL_ERROR,
        NewRegisteSuccess,
        Success = IsCan,
        REGISTER_VALID = IsCan,
        REGISTER_NOT_VALID = Invalid,
        REGISTER_NOT_EXIST = NoExist,
        REGISTER_BLACK = Black,
        REGISTER_EXPIRED = Expired,
        REGISTER_CODE_ERROR = Error,
        NETWORK_ERROR = NetworkError
    }

    public delegate void CheckRegisterValidEventHandler(object sender, RegisterResult result);

    /// <summary>The terms of a licence: its key, how many devices and PCs it covers and until
    /// when. Zero means none was granted.</summary>
    public class LicenceInfo
    {
        public string Key { get; set; } = string.Empty;

        public int DeviceLimit { get; set; }

        public int PCLimit { get; set; }

        public uint ExpireTime { get; set; }

        public int TimeLimit { get; set; }
    }

    /// <summary>A page the licence server asks the program to open when it starts.</summary>
    public class WebPage
    {
    }

    /// <summary>The SDK's single entry point.</summary>
    public class RegisterWrapper
    {
        private static readonly RegisterWrapper _instance = new RegisterWrapper();
        private readonly HashSet<string> _deviceIds = new HashSet<string>();

        public static RegisterWrapper Instance()
        {
            return _instance;
        }

        /// <summary>Raised with the outcome of CheckRegisterInfoValid, from a worker thread, as
        /// the server's answer arrives.</summary>
        public event CheckRegisterValidEventHandler CheckRegisterValidEvent;

        public bool Register(string email, string code)
        {
            return false;
        }

        public bool RegisterForNewModel(string email, string code)
        {
            return false;
        }

        public bool IsRegsitered()
        {
            return false;
        }

        public string GetRegEmail()
        {
            return string.Empty;
        }

        public string GetRegCode()
        {
            return string.Empty;
        }

        public LicenceInfo GetLicenceInfo()
        {
            return new LicenceInfo();
        }

        public uint GetExpiresTime()
        {
            return 0;
        }

        public int GetRecordPCCount()
        {
            return 0;
        }

        public int GetUsedDeviceCount()
        {
            lock (_deviceIds) return _deviceIds.Count;
        }

        public bool ExistDeviceID(string deviceId)
        {
            lock (_deviceIds) return _deviceIds.Contains(deviceId);
        }

        public void AddDeviceID(string deviceId)
        {
            lock (_deviceIds) _deviceIds.Add(deviceId);
        }

        /// <summary>Forgets the stored registration, and with it the devices recorded under
        /// it.</summary>
        public void RemoveRegisterInfo()
        {
            lock (_deviceIds) _deviceIds.Clear();
        }

        public void CheckRegisterInfoValid(bool isManual)
        {
            Task.Run(() => CheckRegisterValidEvent?.Invoke(this, RegisterResult.REGISTER_NOT_EXIST));
        }

        /// <summary>No page is asked for: the server has no registration to answer for.</summary>
        public WebPage CheckWebPageUrlOnStart()
        {
            return null;
        }
    }
}

namespace DllWrapper.Weblog
{
    using DllWrapper.Register;

    /// <summary>The SDK's entry point under the name the purchase page uses.</summary>
    public static class Weblog
    {
        public static RegisterWrapper Instance()
        {
            return RegisterWrapper.Instance();
        }
    }

    /// <summary>The SDK's entry point under the name the old registration window uses.</summary>
    public static class WebLog
    {
        public static RegisterWrapper Instance()
        {
            return RegisterWrapper.Instance();
        }
    }

    /// <summary>The SDK's entry point under its hidden name.</summary>
    public static class __nabaa111dbbab812e2ffa3ab7
    {
        public static RegisterWrapper Instance()
        {
            return RegisterWrapper.Instance();
        }
    }
}
