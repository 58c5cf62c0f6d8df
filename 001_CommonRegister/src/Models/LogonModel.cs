/*
 * Holds the logged-on user's view state: the server logon response, display strings for the
 * account, expiry and PC/device usage, a progress flag and the device registration result. It also
 * derives values for the view. The two brushes colour the usage text from the counts in
 * UserInfo.auth, and IsRegisted checks the stored credentials. Setters also raise notifications
 * for these derived properties, so bound views re-read them.
 */
using CommonRegister.Models.HttpJsons;
using System.Windows.Media;
using TS.MvvmLight;

namespace CommonRegister.Models
{
    class LogonModel:ViewDataBase
    {
        private LogonResponseData _userInfo;

        /// <summary>
        /// The setter also notifies IsRegisted, because that property is computed from UserInfo and
        /// has no setter of its own.
        /// </summary>
        public LogonResponseData UserInfo
        {
            get { return _userInfo; }
            set
            {
                _userInfo = value;
                RaisePropertyChanged("UserInfo");
                RaisePropertyChanged("IsRegisted");
            }
        }

        private string _account;
        /// <summary>
        /// 显示的用户名
        /// </summary>
        public string Account
        {
            get { return _account; }
            set
            {
                _account = value;
                this.RaisePropertyChanged("Account");
            }
        }

        private string _ExpireTime;
        public string ExpireTime
        {
            get { return _ExpireTime; }
            set {
                _ExpireTime = value;
                RaisePropertyChanged("ExpireTime");
            }
        }

        private string _UsedPCInfo;
        public string UsedPCInfo
        {
            get
                {
                 return    _UsedPCInfo; 
                }
            // This also notifies UsedpcInfoBrush so the colour is re-read when the text changes.
            // The brush reads UserInfo.auth, not this string.
            set
            {
                    _UsedPCInfo = value;
                    RaisePropertyChanged("UsedPCInfo");
                    RaisePropertyChanged("UsedpcInfoBrush");
            }
        }

        private string _UsedDeviceInfo;

        public string UsedDeviceInfo
        {
            get
            {
                    return _UsedDeviceInfo; 
            }
            set
            {
                    _UsedDeviceInfo = value;
                    RaisePropertyChanged("UsedDeviceInfo");
                    RaisePropertyChanged("UsedDeviceInfoBrush");
            }
        }

        /// <summary>
        /// The brush is built again on every get. A total_pcs of -1 gives black whatever the usage
        /// is. If used_pcs reaches or passes the total, the brush is red (255,47,47). For example,
        /// used 3 of total 3 gives red, and used 2 of total 3 gives black.
        /// </summary>
        public Brush UsedpcInfoBrush
        {
            get {
                Brush brush = null;
                try
                {
                    if (UserInfo.auth.total_pcs == -1)
                    {
                        brush = new SolidColorBrush(Colors.Black);
                    }
                    else if (UserInfo.auth.used_pcs >= UserInfo.auth.total_pcs)
                    {
                        brush = new SolidColorBrush(Color.FromRgb(255, 47, 47));
                    }
                    else
                        brush = new SolidColorBrush(Colors.Black);
                }
                catch {
                    // Any exception while reading the counts, such as a null UserInfo or auth,
                    // falls back to black instead of failing the binding.
                    brush = new SolidColorBrush(Colors.Black);
                }
                return brush;
            }
        }


        /// <summary>
        /// This follows the same rules as UsedpcInfoBrush, using the device counts. A total_devices
        /// of -1 gives black, used &gt;= total gives red, and everything else gives black.
        /// </summary>
        public Brush UsedDeviceInfoBrush
        {
            get {
                Brush brush = null;
                try
                {
                    if (UserInfo.auth.total_devices == -1)
                    {
                        brush = new SolidColorBrush(Colors.Black);
                    }
                else    if (UserInfo.auth.used_devices >= UserInfo.auth.total_devices)
                    {
                        brush = new SolidColorBrush(Color.FromRgb(255,47,47));
                    }
                    else
                        brush = new SolidColorBrush(Colors.Black);

                }
                catch
                {
                    // A null UserInfo or auth lands here and gives black.
                    brush = new SolidColorBrush(Colors.Black);
                }
                return brush;
            }
        }

        private bool _isGettingAuth;
        /// <summary>
        /// 是否正在获取权限
        /// </summary>
        public bool IsGettingAuth
        {
            get { return _isGettingAuth; }
            set { _isGettingAuth = value;
                RaisePropertyChanged("IsGettingAuth");
            }
        }

        private int _registerDeviceResult;
        /// <summary>
        /// 1:成功，2:失败，3 PC已达上限，4 设备ID已达上限
        /// </summary>
        public int RegisterDeviceResult
        {
            get { return _registerDeviceResult; }
            set {
                _registerDeviceResult = value;
                RaisePropertyChanged("RegisterDeviceResult");
            }
        }

        /// <summary>
        /// This is false if UserInfo is null or if Password, email or access_token is null or
        /// empty. Otherwise the result depends on the password check and the token.
        /// </summary>
        public bool IsRegisted
        {
            get {
                if (UserInfo == null||string.IsNullOrEmpty(UserInfo.Password)||string.IsNullOrEmpty(UserInfo.email)
                    ||string.IsNullOrEmpty(UserInfo.access_token))
                    return false;
                // A password that CodeHelper.IsOldVertifyCode accepts returns true right away,
                // before the token whitespace check below.
                if (CommonRegister.Helpers.CodeHelper.IsOldVertifyCode(UserInfo.Password))
                    return true;
                // This is reached only for other passwords. A token such as " " passed the
                // IsNullOrEmpty test above but fails here.
                if (string.IsNullOrWhiteSpace(UserInfo.access_token))
                    return false;
                return true;
            }
        }
    }
}
