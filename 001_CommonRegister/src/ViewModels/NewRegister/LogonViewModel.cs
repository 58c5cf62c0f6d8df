/*
 * Logs a user into an account with an e-mail and code, keeps the login reply in the registry under
 * the product info path, and keeps the registry's device ids in step with the account service.
 * LogonOn does the work; LogonOnByEmail, LogonOnBuyCN and AutoLogon wrap it, and the results reach
 * the UI through VMResult and VMProcessEnded. Model.UserInfo is the shared state: a good login
 * fills it, many failures clear it, and NewRegisterCodeKey takes the device key from its uid. For
 * that reason, device saving, syncing and querying only make sense once a login has set it.
 * ViewLoaded records the loaded view and its text boxes, which the result handling later focuses,
 * flags or closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using CommonRegister.Converters;
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.Models.HttpJsons;
using CommonRegister.Views;
using CommonRegister.Views.ViewControls;
using DllWrapper.Register;
using TS.MvvmLight;

namespace CommonRegister.ViewModels.NewRegister
{
    /// <summary>
    /// One view model serves both LogonView and AccountView; ViewLoaded tells them apart by the
    /// runtime type of the control it is given.
    /// </summary>
    class LogonViewModel : ViewModelBase<LogonModel>
    {

        #region PrivateFields

        private bool _isAccountCheck;
        private Visibility _loadingVisible;
        private Visibility _isTestVisible;
        private Visibility _bannerVisibility;
        private string _email;
        private string _code;

        /// <summary>
        /// 是否自动补充账户信息.
        /// </summary>
        private bool _isAutoFill;

        /// <summary>
        /// 注册成功可见
        /// </summary>
        private Visibility _registerSuccessVisible;

        /// <summary>
        /// 登录独立页时，表示邮箱文本框是否可编辑
        /// </summary>
        private bool _emailEnable;
        /// <summary>
        /// 登录独立页时，表示验证码文本框是否可编辑
        /// </summary>
        private bool _codeEnable;
        /// <summary>
        /// 登录独立页时，表示登录按钮是否可点击
        /// </summary>
        private bool _submitBuyBtnEnable;
        /// <summary>
        /// Set only when a LogonView loads. VMResult focuses and flags these boxes after an e-mail
        /// or code error, and Register clears the flags at the start of each attempt.
        /// </summary>
        private TextBox _emailBox;
        private TextBox _codeBox;
        /// <summary>
        /// The last loaded view control; CloseWindow uses it to find the hosting dialog, and it
        /// stays null until the first ViewLoaded.
        /// </summary>
        private ViewControlBase _view;

        #endregion

        #region Constructor

        /// <summary>
        /// Every input starts enabled and the loading, banner, test and success markers start
        /// hidden, so a fresh login page is ready for typing.
        /// </summary>
        public LogonViewModel()
        {
            _isAccountCheck = true;
            _registerSuccessVisible = Visibility.Collapsed;
            _emailEnable = true;
            _codeEnable = true;
            _submitBuyBtnEnable = true;
            _loadingVisible = Visibility.Collapsed;
            _bannerVisibility = Visibility.Collapsed;
            _isTestVisible = Visibility.Collapsed;
        }

        #endregion

        #region PublicProperty

        /// <summary>
        /// 使用新注册信息的共享机器码
        /// </summary>
        private string NewRegisterCodeKey => ConvertHelper.ToBase64String(Model?.UserInfo?.uid);

        public bool IsAccountCheck
        {
            get
            {
                return _isAccountCheck;
            }
            set
            {
                _isAccountCheck = value;
                RaisePropertyChanged(nameof(IsAccountCheck));
            }
        }

        public Visibility LoadingVisible
        {
            get
            {
                return _loadingVisible;
            }
            set
            {
                _loadingVisible = value;
                RaisePropertyChanged(() => LoadingVisible);
            }
        }

        public Visibility IsTestVisible
        {
            get
            {
                return _isTestVisible;
            }
            set
            {
                _isTestVisible = value;
                RaisePropertyChanged(() => IsTestVisible);
            }
        }

        public Visibility BannerVisibility
        {
            get
            {
                return this._bannerVisibility;
            }
            set
            {
                this._bannerVisibility = value;
                RaisePropertyChanged(nameof(BannerVisibility));
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                RaisePropertyChanged(nameof(Email));
            }
        }

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
                RaisePropertyChanged(() => Code);
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter raises no change notification; ViewLoaded is
        /// the only place that reads it, and it sets and clears it there.
        /// </summary>
        public bool IsAutoFill
        {
            get
            {
                return _isAutoFill;
            }
            set
            {
                _isAutoFill = value;
            }
        }

        public Visibility RegisterSuccessVisible
        {
            get
            {
                return _registerSuccessVisible;
            }
            set
            {
                _registerSuccessVisible = value;
                RaisePropertyChanged(() => RegisterSuccessVisible);
            }
        }

        /// <summary>
        /// 登录独立页时，表示邮箱文本框是否可编辑
        /// </summary>
        public bool EmailEnable
        {
            get { return _emailEnable; }
            set
            {
                _emailEnable = value;
                RaisePropertyChanged(() => EmailEnable);
            }
        }
        /// <summary>
        /// 登录独立页时，表示验证码文本框是否可编辑
        /// </summary>
        public bool CodeEnable
        {
            get { return _codeEnable; }
            set
            {
                _codeEnable = value;
                RaisePropertyChanged(() => CodeEnable);
            }
        }

        /// <summary>
        /// 登录独立页时，表示登录按钮是否可点击
        /// </summary>
        public bool SubmitBuyBtnEnable
        {
            get { return _submitBuyBtnEnable; }
            set
            {
                _submitBuyBtnEnable = value;
                RaisePropertyChanged(nameof(SubmitBuyBtnEnable));
            }
        }

        /// <summary>
        /// 可以购买
        /// </summary>
        public VMCommand BuyCommand
        {
            get
            {
                // A new command is built on each get. The parameter is cast straight to string, so
                // a non-string argument throws, and values other than "login" and "buy" do
                // nothing.
                return new VMCommand((p) =>
                {
                    var str = (string)p;
                    if (str == "login")
                    {
                        CommonUrlAction.OnGACollect("LogonNavi", "BuyDialoglogin", "");
                        CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.AccountCenter);
                    }
                    else if (str == "buy")
                    {
                        CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.Logon);
                        CommonUrlAction.OnGACollect("Logon", "BuyDialogbuy", "");
                    }
                });
            }
        }

        /// <summary>
        /// 更换账户
        /// </summary>
        public VMCommand ChangeAccountCommand
        {
            get
            {
                // Logs the event and reopens the logon view so a different account can be entered.
                return new VMCommand((p) =>
                {
                    CommonUrlAction.OnGACollect("LogonNavi", "ChangeAccount", "");
                    NewRegisterBuyHelper.ShowLogonView();
                });
            }
        }

        /// <summary>
        /// 检测账户
        /// </summary>
        public VMCommand CheckCommand
        {
            get
            {
                // This command only records an analytics event chosen by its string parameter;
                // unknown values are ignored.
                return new VMCommand((p) =>
                {
                    var str = (string)p;
                    if (str == "login")
                    {
                        CommonUrlAction.OnGACollect("LogonNavi", "DialogNoAccountClick", "");
                    }
                    else if (str == "register")
                    {
                        CommonUrlAction.OnGACollect("Logon", "BuyDialogregister", "");
                    }
                    else if (str == "experience")
                    {
                        CommonUrlAction.OnGACollect("LogonNavi", "DialogExperienceClick", "");
                    }
                });
            }
        }
        /// <summary>
        /// 登录注册
        /// </summary>
        public VMCommand RegisterOkCommand => new VMCommand(Register_ok);

        /// <summary>
        /// 登录按钮
        /// </summary>
        public VMCommand RegisterCommand => new VMCommand(Register);

        /// <summary>
        /// 查询信息
        /// </summary>
        public VMCommand SearchCommand
        {
            get
            {
                return new VMCommand((p) =>
                {
                    CommonUrlAction.OnRegisterQuery();
                    CommonUrlAction.OnGACollect("MainNaviLiu", "RegisgerQuery", "");
                });
            }
        }

        /// <summary>
        /// 联系客服
        /// </summary>
        public VMCommand ContactUsCommand
        {
            get
            {
                return new VMCommand((p) =>
                {
                    CommonUrlAction.OnSupport();
                    CommonUrlAction.OnGACollect("MainNaviLiu", "RegisgerQuery", "OnlineChat");
                });
            }
        }

        #endregion

        #region PrivateMethod

        /// <summary>
        /// 登录独立页时，设置输入框和登录按钮的可编辑状态
        /// </summary>
        private void EnableUI(bool value)
        {
            // The two text boxes and the login button always switch together. Register turns them
            // off while a login runs, and VMResult turns them back on.
            EmailEnable = value;
            CodeEnable = value;
            SubmitBuyBtnEnable = value;
        }

        /// <summary>
        /// Each id is written under NewRegisterCodeKey, which comes from the current UserInfo uid,
        /// so this must run after a login has set UserInfo. A null or empty array writes nothing.
        /// </summary>
        private void SaveDevices(string[] devices)
        {
            if (devices != null && devices.Length != 0)
            {
                for (int i = 0; i < devices.Length; i++)
                {
                    RegEditHelper.AddRegisteryDevice(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, devices[i]);
                }
            }
        }

        /// <summary>
        /// 查询所有设备
        /// </summary>
        /// <returns></returns>
        private string[] QueryDevicesFromService()
        {
            // Needs a logged-in UserInfo for the bearer token. query.devices starts as an empty
            // array and is replaced only by the callback with the service's list.
            string token = Model.UserInfo.access_token;
            var query = new DeviceQueryRequestData
            {
                devices = new string[] { }
            };
            var dic = new Dictionary<string, string>();
            dic.Add("CommunicationEnvironment", HttpClientHelper.CommunicationEnvironment);
            dic.Add("Authorization", "Bearer " + token);
            var sw = new Stopwatch();
            sw.Start();
            var result = HttpClientHelper.Get<DeviceQueryRequestData>(AccountApi.DeviceQueryApi, null, (responseData) =>
            {
                query.devices = responseData.devices;
            }, dic, false);
            sw.Stop();
            // A failed query gives null, not an empty list.
            return result == 0 ? query.devices : null;
        }

        /// <summary>
        /// 用密文登录
        /// </summary>
        /// <param name="email"></param>
        /// <param name="code"></param>
        private int LogonOn(string email, string code)
        {
            // Returns 0 on success, otherwise an error code from a local check or from the
            // service. Codes that CodeHelper sees as old-format go through the local
            // RegisterWrapper only until the "Uploaded" flag for that code is set in the registry;
            // after that, they log in like new codes. Other codes must pass both the new-format
            // check and the quick serial check.
            var postjson = new LogonRequestJson();
            if (!Regex.IsMatch(email, "[0-9a-zA-Z-]*", RegexOptions.IgnoreCase))
            {
                return 200011;
            }
            var oldcodeVerify = CodeHelper.IsOldVertifyCode(code);
            var codeKey = ConvertHelper.ToBase64String(code);
            // The flag key is the code's Base64 form plus "Uploaded". It is written as "1" after a
            // successful login, so the wrapper registration and device upload below happen once
            // for each old code.
            var uploadedRegKey = codeKey + "Uploaded";
            // This flag is only true when the old code's licence and devices were attached to this
            // request; after the call it only picks the analytics label.
            var devicesLoaded = false;
            if (oldcodeVerify)
            {
                var registryValue = RegEditHelper.GetRegistryData(RegEditHelper.ProductInfoPath, uploadedRegKey);
                if (string.IsNullOrWhiteSpace(registryValue))
                {
                    // The wrapper registers the e-mail and code locally. Its licence key, plus the
                    // device ids already stored under the code's Base64 key, are sent with the
                    // login request.
                    var registerWrapper = (RegisterWrapper)DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance();
                    if (!registerWrapper.RegisterForNewModel(email, code))
                    {
                        return 200008;
                    }
                    var nr = registerWrapper.GetLicenceInfo();
                    postjson.license_id = nr.Key;
                    postjson.devices = RegEditHelper.GetRegistryDevices(RegEditHelper.ProductInfoPath, codeKey, false);
                    devicesLoaded = true;
                }
            }
            else
            {
                if (!CodeHelper.IsNewVertifyCode(code))
                {
                    // Both rejections wait one second before returning, which blocks the calling
                    // thread for that time.
                    Thread.Sleep(1000);
                    return 200007;
                }
                if (!CodeHelper.QuickCheckSN(code))
                {
                    Thread.Sleep(1000);
                    return 200008;
                }
            }

            // The machine UUID is sent as uuid and is also kept in the reply as RegisterPCID.
            // AutoLogon later discards a saved login whose RegisterPCID differs from this
            // machine's UUID.
            var pcid = ConvertHelper.GetComputerUUID();
            postjson.username = email;
            // The service gets the code in upper case, but the reply stores the code as typed in
            // Password, and AutoLogon reuses that value for its next login.
            postjson.password = code.ToUpper();
            postjson.pid = ResourceDictionaryHelper.ProductInfo.ProductID;
            postjson.uuid = pcid;
            postjson.equipment = GetSystemInfo();
            var dic = new Dictionary<string, string>();
            dic.Add("CommunicationEnvironment", HttpClientHelper.CommunicationEnvironment);
            var sw = new Stopwatch();
            sw.Start();
            // The callback sets Model.UserInfo before anything else because the later steps read
            // it. The old devices and the sync are keyed by the new uid, and UpdateRegisterInfo
            // encrypts UserInfo into the registry. For an old code, the callback also sets the
            // Uploaded flag, copies the old devices to the new key, and deletes the old password
            // and lt values.
            var logonresult = HttpClientHelper.Post<LogonResponseData>(AccountApi.LoginApi, postjson, (responseData) =>
            {
                if (responseData == null)
                {
                    LogHelper.WriteLog("Logon response is null");
                }
                responseData.Password = code;
                responseData.RegisterPCID = pcid;
                // A reply without an e-mail keeps the one the user typed, which the 200006 check
                // below compares against.
                if (string.IsNullOrWhiteSpace(responseData.email))
                {
                    responseData.email = email;
                }
                Model.UserInfo = responseData;
                if (oldcodeVerify)
                {
                    RegEditHelper.SetRegistryData(RegEditHelper.ProductInfoPath, uploadedRegKey, "1");
                    SaveDevices(postjson.devices);
                    CleanOldRegisterInfo();
                }
                UpdateRegisterInfo();
                SyncDevicesInfoRemoteAndLocal();
            }, dic, true);
            sw.Stop();
            CommonUrlAction.OnGACollect("MainNaviLiu", "LogonTime", sw.Elapsed.TotalMilliseconds.ToString());
            LogHelper.WriteLog(string.Format("Logon result: {0} ({1})", logonresult, (EnumResultType)logonresult));
            // KM is logged whenever the old-code upload did not run, whatever the result; YJPC and
            // YJPCFail split the upload path by success or failure.
            if (!devicesLoaded)
            {
                CommonUrlAction.OnGACollect("MainNaviLiu", "Logon", "KM");
            }
            else if (logonresult != 0)
            {
                CommonUrlAction.OnGACollect("MainNaviLiu", "Logon", "YJPCFail");
            }
            else
            {
                CommonUrlAction.OnGACollect("MainNaviLiu", "Logon", "YJPC");
            }

            // For 200013 and 200014, the saved login under ReginfoKey is deleted as well as
            // cleared from memory, so AutoLogon will not try it again.
            if (logonresult == 200013 || logonresult == 200014)
            {
                Model.UserInfo = null;
                RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, new List<string>
                {
                    RegEditHelper.ReginfoKey
                });
                return logonresult;
            }
            // A 200006 result is remapped only when UserInfo holds the same e-mail that was typed.
            // For example, 200006 with a matching e-mail and an auth that has not expired returns
            // 0; the same case with an expired auth returns 200017.
            if (logonresult == 200006 && Model.UserInfo != null && Model.UserInfo.email == email)
            {
                if (Model.UserInfo.auth.IsExpired)
                {
                    LogHelper.WriteLog("车云PC登录时发现过期到软加密PC登录");
                    logonresult = 200017;
                }
                else
                {
                    LogHelper.WriteLog("用正常的车云PC登录");
                    logonresult = 0;
                }
            }
            // Every other failure leaves UserInfo null, and the callers read that as the signal to
            // report RegisterResult.Error.
            if (logonresult != 0)
            {
                Model.UserInfo = null;
            }
            return logonresult;
        }

        /// <summary>
        /// Refreshes only the auth block, on a worker started by MultiThreadRun. A null reply logs
        /// the user out in memory, and a changed auth is copied in and reformatted for display.
        /// </summary>
        private void GetAuth(string token)
        {
            // This flag, set before the worker is queued, makes a refresh that is still running turn
            // away a second one.
            if (Model.IsGettingAuth)
            {
                return;
            }
            Model.IsGettingAuth = true;
            MultiThreadRun(EnumCommonRegisterOperateType.GetAuth, delegate
            {
                var result = HttpClientHelper.GetInfo<LogonResponseData>(token, AccountApi.RefreshAuthApi, null, delegate (LogonResponseData responsejson)
                {
                    if (responsejson == null)
                    {
                        Model.UserInfo = null;
                        return;
                    }
                    // FormatInfos runs only when the auth differs from the current one; an equal
                    // auth leaves the display fields untouched.
                    if (!Model.UserInfo.auth.Equals(responsejson.auth))
                    {
                        Model.UserInfo.auth = responsejson.auth;
                        FormatInfos();
                    }
                });
                // The flag is cleared inside the worker after the request returns, so another
                // GetAuth can start once this one has finished.
                Model.IsGettingAuth = false;
                return result;
            }, null);
        }

        private void UpdateRegisterInfo()
        {
            try
            {
                // The display fields are refreshed first. The whole UserInfo is then encrypted
                // under ReginfoKey, and AutoLogon reads it back. A failure is only logged, so the
                // login result does not depend on the save.
                FormatInfos();
                var info = ConvertHelper.EncryptObject(Model.UserInfo);
                RegEditHelper.SetRegistryData(RegEditHelper.ProductInfoPath, RegEditHelper.ReginfoKey, info);
            }
            catch (Exception e)
            {
                LogHelper.WriteExceptionLog("Set login info in register error", e);
            }
        }

        private void CleanOldRegisterInfo()
        {
            // Removes the password and lt values from the product info key once an old code has
            // moved to the account login.
            var valuenames = new List<string>();
            valuenames.Add("password");
            valuenames.Add("lt");
            RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, valuenames);
        }

        private string GetSystemInfo()
        {
            // Builds the equipment string sent with the login, for example
            // "cpuid:X,system:ws6,harddiskmodel:Y" on a 64-bit system and "ws" on a 32-bit one.
            // Only the first processor and the first disk are used. A missing one gives null from
            // FirstOrDefault, which string.Format writes as empty. Any WMI exception gives
            // "getInfoError" instead.
            string res = string.Empty;
            try
            {
                #region Computer CPU
                var cUId = new ManagementObjectSearcher("select * from Win32_Processor").Get()
                    .Cast<ManagementObject>()
                    .Select(mo => mo.GetPropertyValue("ProcessorId"))
                    .FirstOrDefault();
                #endregion

                #region get HardDisk
                var Hard_Model = new ManagementObjectSearcher("select * from Win32_DiskDrive").Get()
                    .Cast<ManagementObject>()
                    .Select(mo => mo.GetPropertyValue("Model"))
                    .FirstOrDefault();
                #endregion

                var system = Environment.Is64BitOperatingSystem ? "ws6" : "ws";
                res = string.Format("cpuid:{0},system:{1},harddiskmodel:{2}", cUId, system, Hard_Model);
            }
            catch
            {
                res = "getInfoError";
            }
            return res;
        }

        /// <summary>
        /// SyncDevicesInfoRemoteAndLocal
        /// </summary>
        /// <returns></returns>
        private bool SyncDevicesInfoRemoteAndLocal()
        {
            // Works as a two-way set difference on NewRegisterCodeKey. Ids found only on the
            // service are saved locally, and ids found only in the registry are removed. For
            // example, service {A,B} and local {B,C} writes A and removes C. The method returns
            // true once both steps have run.
            var serviceDevices = QueryDevicesFromService();
            // If the device query fails or gives no list, the local devices are left as they are.
            if (serviceDevices == null)
            {
                return false;
            }
            var localDevices = RegEditHelper.GetRegistryDevices(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, true);
            var onlyInServiceDevices = serviceDevices.Except(localDevices).ToArray();
            var onlyInLocalDevices = localDevices.Except(serviceDevices).ToArray();
            if (onlyInServiceDevices.Count() > 0)
            {
                SaveDevices(onlyInServiceDevices);
            }

            foreach (var item in onlyInLocalDevices)
            {
                RegEditHelper.RemoveRegistryDevices(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, item);
            }
            return true;
        }

        private void FormatInfos()
        {
            var response = Model.UserInfo;
            if (response != null)
            {
                try
                {
                    var ac = response.email;
                    if (string.IsNullOrWhiteSpace(ac))
                    {
                        ac = response.phone;
                    }

                    ac = ac.Split('@')[0];
                    Model.Account = ac.Length >= 3 ? ac.Substring(0, 3) : ac;

                    var auth = response.auth;
                    if (auth.total_devices == -1)
                    {
                        Model.UsedDeviceInfo = ViewHelper.GetResource("无限制");
                    }
                    else
                    {
                        Model.UsedDeviceInfo = string.Format(ViewHelper.GetResource("{0} / {1}"), auth.used_devices, auth.total_devices);
                    }
                    if (auth.total_pcs == -1)
                    {
                        Model.UsedPCInfo = ViewHelper.GetResource("无限制");
                    }
                    else
                    {
                        Model.UsedPCInfo = string.Format(ViewHelper.GetResource("{0} / {1}"), auth.used_pcs, auth.total_pcs);
                    }
                    Model.ExpireTime = new ExpiredTimeConverter().Convert(auth.expire_time, null, null, null).ToString();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("Format get account infos error", ex);
                }
            }
        }

        private static void ShowLogonInvalidDialog()
        {
            // The cancel text is empty. RegisterDevices calls this through the dispatcher, because
            // the dialog has to be created on the UI thread.
            var cancelText = "";
            var message = ViewHelper.GetResource("登录信息已失效，请重新登录");
            DialogHelper.ShowSingtonDialog(new MessageBoxView(message, ViewHelper.GetResource("提示"), cancelText), 422d, "", null);
        }

        #endregion

        #region PublicMethod

        /// <summary>
        /// 获取账户信息
        /// </summary>
        internal void GetAccountInfos()
        {
            // Formats the data already in UserInfo, then starts the auth refresh and asks
            // AccountInfoViewModel for orders and permissions. All three use the token from
            // NewRegisterBuyHelper.UserInfo.
            _ = ViewModelLocator.Instance.LogonViewModel;
            FormatInfos();
            var token = NewRegisterBuyHelper.UserInfo.access_token;
            CommonUrlAction.OnGACollect("BuySuccess", "GetAccount", "");
            GetAuth(token);
            CommonUrlAction.OnGACollect("MainNaviLiu", "Subscriptions_001", "");
            var accountInfoViewModel = ViewModelLocator.Instance.AccountInfoViewModel;
            accountInfoViewModel.GetAccountOrders(token);
            CommonUrlAction.OnGACollect("MainNaviLiu", "Devices_001", "");
            accountInfoViewModel.GetAccountPermissions(token);
        }

        internal void AutoLogon()
        {
            // Restores a saved login and, when one is found, logs in again on a worker. A missing
            // account domain throws before anything else, and an empty registry value returns
            // quietly.
            if (string.IsNullOrEmpty(NewRegisterBuyHelper.AccountDomain))
            {
                throw new Exception("The AccountDomain url is null!");
            }
            try
            {
                var registryValue = RegEditHelper.GetRegistryData(RegEditHelper.ProductInfoPath, RegEditHelper.ReginfoKey);
                if (string.IsNullOrEmpty(registryValue))
                {
                    return;
                }
                // If Decrypt returns the value unchanged, it is not in the encrypted form that
                // UpdateRegisterInfo writes. In that case, the e-mail, code and expiry are taken
                // from the local RegisterWrapper instead.
                if (ConvertHelper.Decrypt(registryValue) == registryValue)
                {
                    var registerWrapper = (RegisterWrapper)DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance();
                    Model.UserInfo = new LogonResponseData();
                    Model.UserInfo.email = registerWrapper.GetRegEmail();
                    Model.UserInfo.Password = registerWrapper.GetRegCode();
                    Model.UserInfo.auth.expire_time = registerWrapper.GetExpiresTime();
                }
                else
                {
                    var info = ConvertHelper.DecrypteObject<LogonResponseData>(registryValue);
                    // A saved login whose RegisterPCID is not this machine's UUID is deleted from
                    // the registry and treated as no login.
                    if (info != null && info.RegisterPCID != ConvertHelper.GetComputerUUID())
                    {
                        RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, new List<string> { RegEditHelper.ReginfoKey });
                        info = null;
                    }
                    Model.UserInfo = info;
                }
                FormatInfos();
                if (Model.UserInfo == null)
                {
                    return;
                }
                CommonUrlAction.OnGACollect("MainNaviLiu", "Logon", "RE");
                var email = Model.UserInfo.email;
                var code = Model.UserInfo.Password;
                // The e-mail and code are read into locals before the worker starts, because
                // LogonOn replaces or clears Model.UserInfo while it runs. Any exception raised
                // during the restore above clears UserInfo.
                MultiThreadRun(EnumCommonRegisterOperateType.LogOnBackground, delegate
                {
                    var result = LogonOn(email, code);
                    if (result == 0)
                    {
                        CommonUrlAction.OnRegisterStateChanged(RegisterResult.Success, null);
                        return result;
                    }
                    if (Model.UserInfo == null)
                    {
                        CommonUrlAction.OnRegisterStateChanged(RegisterResult.Error, null);
                    }
                    return result;
                }, null);
            }
            catch (Exception)
            {
                Model.UserInfo = null;
            }
        }

        internal void LogonOnByEmail(string email, string code)
        {
            // Runs LogonOn under the LogOn operation. On success it opens the post-registration
            // web page and then reports success. On failure it reports an error only when LogonOn
            // left UserInfo null.
            RunSingleStepMethod(EnumCommonRegisterOperateType.LogOn, delegate
            {
                var result = LogonOn(email, code);
                if (result == 0)
                {
                    // 注册
                    CommonUrlAction.OnRegisterSuccessNaviWebUrl();
                    CommonUrlAction.OnRegisterStateChanged(RegisterResult.Success, null);
                    return result;
                }
                if (Model.UserInfo == null)
                {
                    CommonUrlAction.OnRegisterStateChanged(RegisterResult.Error, null);
                }
                return result;
            });
        }

        internal int LogonOnBuyCN(string email, string code)
        {
            // Unlike LogonOnByEmail, the login runs on the calling thread and its code is returned
            // directly. RunSingleStepMethod is then used only to report that already known result.
            var result = LogonOn(email, code);
            RunSingleStepMethod(EnumCommonRegisterOperateType.LogOn, delegate
            {
                if (result == 0)
                {
                    CommonUrlAction.OnRegisterStateChanged(RegisterResult.Success, null);
                }
                else
                {
                    if (Model.UserInfo == null)
                    {
                        CommonUrlAction.OnRegisterStateChanged(RegisterResult.Error, null);
                    }
                }
                return result;
            });
            return result;
        }

        /// <summary>
        /// 注册设备码
        /// </summary>
        /// <param name="deviceids"></param>
        /// <returns></returns>
        internal int RegisterDevices(string[] deviceids)
        {
            // An empty array returns 0 without contacting the service. Otherwise a logged-in
            // UserInfo is needed for the bearer token.
            if (deviceids.Length == 0)
            {
                return 0;
            }
            int registerResult = 0;

            var token = Model.UserInfo.access_token;
            var json = new DeviceRegisterRequestJson();
            json.devices = deviceids;
            var dic = new Dictionary<string, string>();
            dic.Add("CommunicationEnvironment", HttpClientHelper.CommunicationEnvironment);
            dic.Add("Authorization", "Bearer " + token);
            CommonUrlAction.OnGACollect("MainNaviLiu", "RegisterDevices", "");
            var sw = new Stopwatch();
            sw.Start();
            // On success, the callback copies the service's updated auth into UserInfo and saves
            // the encrypted login again, so the stored counts match the service.
            registerResult = HttpClientHelper.Post<DeviceRegisterResponseData>(AccountApi.DeviceRegisterApi, json, (responseData) =>
            {
                Model.UserInfo.auth = responseData.auth;
                UpdateRegisterInfo();
            }, dic, false);
            sw.Stop();
            CommonUrlAction.OnGACollect("MainNaviLiu", "RegisterDevicesTime", sw.Elapsed.TotalMilliseconds.ToString());
            if (registerResult == 0)
            {
                CommonUrlAction.OnGACollect("MainNaviLiu", "RegisterDevicesResult", "Success");
                SaveDevices(deviceids);
            }
            else
            {
                CommonUrlAction.OnGACollect("MainNaviLiu", "RegisterDevicesResult", "Fail");
                // 200006 and 200016 only log their reason and keep the user logged in. Any other
                // failure clears UserInfo.
                if (registerResult == 200006)
                {
                    CommonUrlAction.OnGACollect("MainNaviLiu", "RegisterDevicesError", "DeviceLimit");
                }
                else if (registerResult == 200016)
                {
                    CommonUrlAction.OnGACollect("MainNaviLiu", "RegisterDevicesError", "DeviceIDExisted");
                }
                else
                {
                    Model.UserInfo = null;
                    // 200013 and 200014 also delete the saved login. They report the code through
                    // RunSingleStepMethod and show the expired-login dialog through the
                    // dispatcher.
                    if (registerResult == 200013 || registerResult == 200014)
                    {
                        _ = ViewModelLocator.Instance.LogonViewModel;
                        RegEditHelper.DeleteRegistryData(RegEditHelper.ProductInfoPath, new List<string> { RegEditHelper.ReginfoKey });
                        RunSingleStepMethod(EnumCommonRegisterOperateType.None, delegate
                        {
                            return registerResult;
                        });
                        Application.Current?.Dispatcher?.Invoke(new Action(ShowLogonInvalidDialog));
                    }
                }
            }
            // Every path that makes the request records its code here; only the empty-array early
            // return skips this.
            Model.RegisterDeviceResult = registerResult;
            return registerResult;

        }

        /// <summary>
        /// 获取明文设备码.
        /// </summary>
        /// <returns></returns>
        internal string[] QueryDevices()
        {
            // Reads the ids stored under the key taken from the current UserInfo uid, so the list
            // belongs to whichever account is loaded.
            return RegEditHelper.GetRegistryDevices(RegEditHelper.ProductInfoPath, NewRegisterCodeKey, true);
        }

        #endregion

        protected override void VMOperateStarted(EnumCommonRegisterOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata)
        {
            base.VMOperateStarted(operatetype, arg, viewdata);
        }

        protected override void VMProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            // Only GetAuth is handled: it hides the loading marker and logs success or failure
            // from the view data's result type. Other operations get only the base handling.
            base.VMProcessEnded(operatetype, viewData);
            switch (operatetype)
            {
                case EnumCommonRegisterOperateType.GetAuth:
                    LoadingVisible = Visibility.Collapsed;
                    if (viewData.ResultType == EnumResultType.Successful)
                    {
                        CommonUrlAction.OnGACollect("MainNaviLiu", "Logon", "Success");
                    }
                    else
                    {
                        CommonUrlAction.OnGACollect("MainNaviLiu", "Logon", "FailByResult");
                    }
                    break;
                default:
                    return;
            }
        }

        private void CloseWindow()
        {
            // Closes the dialog hosting the last loaded view, but only if that window is a
            // DialogBase. Before any view has loaded, nothing happens.
            if (_view != null)
            {
                if (Window.GetWindow(_view) is DialogBase window)
                {
                    window.Close();
                }
            }
        }

        protected override void VMResult(EnumResultType resultType, ViewDataBase viewData)
        {
            base.VMResult(resultType, viewData);
            // The inputs are re-enabled before anything else, whatever the result. The rest goes
            // through the dispatcher because it touches the view, and a dispatcher failure logs
            // only the exception source.
            EnableUI(true);
            LogHelper.WriteLog($"登录结果-{resultType}");
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    if (resultType == EnumResultType.Successful)
                    {
                        // On success, either the built-in success panel is shown or the configured
                        // LogonSuccessAction runs, never both. E-mail and code errors focus the
                        // matching box and set its flag.
                        if (ResourceDictionaryHelper.IsShowDefaultViewAtLogonSuccess)
                        {
                            RegisterSuccessVisible = Visibility.Visible;
                            CommonUrlAction.OnGACollect("Logon", "AfterLogon", "");
                            return;
                        }
                        var action = ResourceDictionaryHelper.LogonSuccessAction;
                        if (action != null)
                        {
                            action();
                        }
                    }
                    else if (resultType == EnumResultType.EmailError)
                    {
                        _emailBox?.Focus();
                        CommonAttachedHelper.SetBoolValue(_emailBox, true);
                    }
                    else if (resultType == EnumResultType.VertifyCodeError)
                    {
                        _codeBox?.Focus();
                        CommonAttachedHelper.SetBoolValue(_codeBox, true);
                    }
                }));
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("Dispatcher exception -", ex.Source);
            }
        }

        protected override void Refresh(object para)
        {
            base.Refresh(para);
        }

        protected override void ViewLoaded(object para)
        {
            base.ViewLoaded(para);
            // The parameter is cast straight to ViewControlBase. An AccountView hides the window's
            // close button, loads the account data and returns before the logon branch.
            ViewControlBase viewControlBase = (ViewControlBase)para;
            this._view = viewControlBase;
            if (viewControlBase is AccountView)
            {
                IsAccountCheck = true;
                if (Window.GetWindow(viewControlBase) is DialogBase window)
                {
                    window.ShowCloseWindow = false;
                }
                GetAccountInfos();
                if (NewRegisterBuyHelper.IsTestEnv || NewRegisterBuyHelper.IsStageEnv)
                {
                    IsTestVisible = Visibility.Visible;
                }
                CommonUrlAction.OnGACollect("BuyDialogAccount", "AccountView", "");
                return;
            }
            if (viewControlBase is LogonView logonView)
            {
                // For a LogonView, its window becomes CurrentRegisterWin with the close button
                // shown, ResultValue is reset to 0, and the banner area is shown only when a
                // banner is configured.
                _emailBox = logonView.txtEmail;
                _codeBox = logonView.txtCode;
                var vw = Window.GetWindow(logonView) as DialogBase;
                NewRegisterBuyHelper.CurrentRegisterWin = vw;
                vw.ShowCloseWindow = true;
                Model.ResultValue = 0;
                LogHelper.WriteLog("Logon view loaded");
                BannerVisibility = ResourceDictionaryHelper.LogonBanner == null ? Visibility.Collapsed : Visibility.Visible;
                logonView.contentPrensent.Content = ResourceDictionaryHelper.LogonBanner;
                // If an operation is still running when the page loads, the inputs stay disabled.
                // IsAutoFill is set and then cleared just below, so it does not outlive this call.
                if (Model.IsRunning)
                {
                    IsAutoFill = true;
                    EnableUI(false);
                }
                if (IsAutoFill)
                {
                    IsAutoFill = false;
                }
                CommonUrlAction.OnGACollect("BuyDialogAccount", "LogonView", "");
                if (NewRegisterBuyHelper.IsTestEnv || NewRegisterBuyHelper.IsStageEnv)
                {
                    IsTestVisible = Visibility.Visible;
                }
            }
        }

        protected override void ViewUnLoaded(object para)
        {
            base.ViewUnLoaded(para);
            // The parameter is cast straight to string. Only "logon" and "register" log a
            // stay-time event.
            var page = (string)para;
            if (page == "logon")
            {
                CommonUrlAction.OnGACollect("BuyDialogAccount", "LOGON_PAGE " + "STAY_TIME :", "");
            }
            else if (page == "register")
            {
                CommonUrlAction.OnGACollect("BuyDialogAccount", "REGISTER_PAGE " + "STAY_TIME :", "");
            }
        }

        #region PrivateCommandMethods

        private void Register_ok(object p)
        {
            CloseWindow();
        }
        private void Register(object p)
        {
            // The inputs are disabled and both error flags cleared before the attempt, so an old
            // error mark does not stay visible. VMResult re-enables the inputs and sets flags
            // again as needed.
            EnableUI(false);
            CommonAttachedHelper.SetBoolValue(_emailBox, false);
            CommonAttachedHelper.SetBoolValue(_codeBox, false);
            CommonUrlAction.OnGACollect("Logon", "LogonClick", "");
            // The code and e-mail are trimmed before the format checks and the login, so stray
            // spaces from pasting do not change the result. A box never typed in counts as empty.
            var code = (Code ?? string.Empty).Trim();
            // These code-type events are analytics only; LogonOn checks the code again and chooses
            // the login path itself.
            if (CodeHelper.IsOldVertifyCode(code))
            {
                CommonUrlAction.OnGACollect("Logon", "BuyDialogCode", "OldCode");
            }
            else if (CodeHelper.IsNewVertifyCode(code))
            {
                CommonUrlAction.OnGACollect("Logon", "BuyDialogCode", "NewCode");
            }
            CommonUrlAction.OnGACollect("Logon", "FirstLogon", "LogonClickLogonAgreement");
            var email = (Email ?? string.Empty).Trim();
            LogonOnByEmail(email, code);
        }

        #endregion


    }
}
