/*
 * Bindable state for the logon screen. It holds the logon response, the account name, display
 * strings for expiry and seat usage, a busy flag and a device registration result code. The plain
 * setters store the value and raise a change under a literal name. The two brush properties are
 * computed on every read from UserInfo.auth and have no notification of their own.
 */
using System.Windows.Media;
using CommonRegister.HelpersInternal;
using CommonRegister.Models.HttpJsons;

namespace CommonRegister.Models
{
   internal class LogonViewData : ViewDataBase
    {
        LogonResponseData _data;
        string _account;
        string _ExpireTime;
        string _UsedPCInfo;
        string _UsedDeviceInfo;

        bool _isGettingAuth;    
        int _registerDeviceResult;

        #region 注册界面数据绑定
        /// <summary>
        /// 用户信息集合
        /// </summary>
        public LogonResponseData UserInfo
        {
            // Setting UserInfo notifies only "UserInfo"; no change is raised here for the brush
            // properties derived from it.
            get { return _data; }
            set
            {
                _data = value;
                OnPropertyChanged("UserInfo");
            }
        }
        public string Account
        {
            get { return _account; }
            set
            {
                _account = value;
                OnPropertyChanged("Account");
            }
        }
       public string ExpireTime
        {
            get { return _ExpireTime; }
            set
            {
                _ExpireTime = value;
                OnPropertyChanged("ExpireTime");
            }
        }
       public string UsedPCInfo
        {
            get { return _UsedPCInfo; }
            set
            {
                _UsedPCInfo = value;
                OnPropertyChanged("UsedPCInfo");
            }
        }
       public string UsedDeviceInfo
        {
            get { return _UsedDeviceInfo; }
            set
            {
                _UsedDeviceInfo = value;
                OnPropertyChanged("UsedDeviceInfo");
            }
        }
        /// <summary>
        /// Red once the number of used PCs reaches the total, black otherwise. For example, 3 used
        /// of 3 is red and 2 of 3 is black. Reading this property requires UserInfo and its auth to
        /// be set, or it throws.
        /// </summary>
        public Brush UsedpcInfoBrush
        {
            get 
            {
                if (UserInfo.auth.used_pcs >= UserInfo.auth.total_pcs)
                    return new SolidColorBrush(Color.FromRgb(255, 47, 47));
                else
                    return new SolidColorBrush(Colors.Black);
            }
        }
        /// <summary>
        /// Uses the same rule for devices: used_devices at or above total_devices turns the brush
        /// red.
        /// </summary>
        public Brush UsedDeviceInfoBrush
        {
            get
            {
                if (UserInfo.auth.used_devices >= UserInfo.auth.total_devices)
                    return new SolidColorBrush(Color.FromRgb(255, 47, 47));
                else
                    return new SolidColorBrush(Colors.Black);
            }
        }
        public bool IsGettingAuth
        {
            get { return _isGettingAuth; }
            set
            {
                _isGettingAuth = value;
                OnPropertyChanged("IsGettingAuth");
            }
        }
        public int  RegisterDeviceResult
        {
            get { return _registerDeviceResult; }
            set
            {
                _registerDeviceResult = value;
                OnPropertyChanged("RegisterDeviceResult");
            }
        }
        #endregion
    }

   
}
