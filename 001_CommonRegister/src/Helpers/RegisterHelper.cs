/*
 * Static helper over the RegisterWrapper singleton and the shared MainViewModel that checks
 * license state, counts licensed devices and shows the registration window. Each window path first
 * calls SetInfos to load the culture's resources and product name. It then builds an
 * OldRegisterWindow bound to MainViewModel.Instance on the application dispatcher and stores it in
 * _registerWindow so CloseRegisterWin can close it. AutoCheckRegisterState subscribes a handler to
 * the wrapper's validity event and starts a check; the handler maps the result to view-model state
 * and shows a non-modal prompt only while IsAutoCheck is still true. The static fields
 * _languageTP, _owner and IsAutoCheck carry the auto-check arguments to that later handler, and
 * showing a window by hand clears IsAutoCheck so a pending check result no longer opens a prompt.
 */
using CommonRegister.Configs;
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.ViewModels;
using CommonRegister.Views;
using DllWrapper.Register;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;

namespace CommonRegister.Helpers
{
    public class RegisterHelper
    {
        #region 常量/变量

        /// <summary>
        /// Runs once, before any member of the class is first used, giving the auto-check fields
        /// their starting values and initializing the resource dictionaries before SetInfos ever
        /// loads a language.
        /// </summary>
        static RegisterHelper()
        {
            _languageTP = new CultureInfo("zh-CN");  
            _owner = null;
            IsAutoCheck = false;
            _registerWindow = null;
            ResourceDictionaryHelper.Init();
        }

        /// <summary>
        /// 获取或者设置 是否是本地化版本的属性
        /// </summary>
        public static bool LocalModel
        {
            get
            {
                // Forwards to the view-model singleton, so the value is the one every window bound
                // to MainViewModel.Instance sees.
                return MainViewModel.Instance.LocalModel;
            }
            set
            {
                MainViewModel.Instance.LocalModel = value;
            }
        }

        #endregion

        #region 日志记录

        /// <summary>
        /// 写log
        /// </summary>
        /// <param name="log"></param>
        internal static void WriteLog(string log)
        {
            // All logging in this class goes through here with a fixed prefix.
            LogHelper.WriteLog("CommonRegister, " + log);
        }

        #endregion

        #region 授权部分

        /// <summary>
        /// 弹出授权数量超过授权数量的Dialog
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="owner"></param>
        public static void ShowDeviceLimitDialog(string[] deviceids, string productName, CultureInfo culture, Window owner)
        {
            //产品的语言
            //根据传入进来的culture初始化资源字典
            SetInfos(culture, productName);
            //拼接最后错误提示信息
            MainViewModel.Instance.RegisterErrorInfo = Application.Current.TryFindResource("expired_reqister_license_credeterror").ToString() + " " + string.Format(Application.Current.TryFindResource("LicenceCountErrorMsg").ToString(), Application.Current.Resources[ConstConfigs.ProductName]);

            // Opens the modal window in BlackOrWithOutAccount state with the error text just
            // stored in the view model; the call blocks until the window closes, because
            // ShowRegisterWin runs ShowDialog inside Dispatcher.Invoke.
            ShowRegisterWin(culture, productName, owner, CommonRegister.HelpersInternal.RegisterState.BlackOrWithOutAccount);
        }

        /// <summary>
        /// 弹出错误提示Dialog
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="errorMsg"></param>
        public static void ShowErrorDialog(Window owner, string errorMsg = "")
        {
            //这里需要根据错误信息来判断里面需要显示什么内容
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                // Caller text is used as given; null, empty or whitespace-only text falls back to
                // the composed default message below.
                MainViewModel.Instance.RegisterErrorInfo = errorMsg;
            }
            else
            {
                //拼接最后错误提示信息
                MainViewModel.Instance.RegisterErrorInfo = Application.Current.TryFindResource("expired_reqister_license_credeterror").ToString() + " " + string.Format(Application.Current.TryFindResource("LicenceCountErrorMsg").ToString(), Application.Current.Resources[ConstConfigs.ProductName]);
            }

                // Passes the culture and product name already held by ResourceDictionaryHelper, so
                // SetInfos reapplies the current language instead of switching it; the default
                // message above is built from the resources loaded before that call.
                ShowRegisterWin(ResourceDictionaryHelper.CurrentCulture, ResourceDictionaryHelper.ProductInfo.ProductName, owner, CommonRegister.HelpersInternal.RegisterState.BlackOrWithOutAccount);
        }

        /// <summary>
        /// 检查授权设备数量是否超过授权个数
        /// </summary>
        /// <param name="deviceids">设备ID</param>
        /// <returns></returns>
        public static bool IsExceedDeviceLimit(string[] deviceids)
        {
            //通过注册第三方组件用于授权限制
            RegisterWrapper rw = RegisterWrapper.Instance();
            // A limit of 0 means no limit, so the method returns false before any device count is
            // read.
            int tempLimit = rw.GetLicenceInfo().DeviceLimit;
            if (tempLimit == 0)
                return false;
            // Usage already recorded in the wrapper; only ids the wrapper does not know are added
            // on top of it.
            int nowUsedNum = rw.GetUsedDeviceCount();
            WriteLog(string.Format("RegisterHelper IsExceedDeviceLimitFromWeblog RegisteLimitNumber={0},NowUsedNumber={1}", tempLimit, nowUsedNum));
            //在处于可生辰状态下的列表中有几个设备中没有存储的
            int nowAddUsedNumber = 0;
            // Example: limit 5, used 3, ids {A new, B known, C new, D new}: A gives 3+1=4, B is
            // skipped, C gives 5, D gives 6 > 5 and returns true. Nothing is stored here, so a new
            // id repeated in the array is counted each time it appears.
            foreach (string id in deviceids)
            {
                if (rw.ExistDeviceID(id) == false)
                {
                    nowAddUsedNumber++;
                    WriteLog(string.Format("RegisterHelper IsExceedDeviceLimitFromWeblog the {0} id={1}", id, nowAddUsedNumber));

                    // Returns at the first id that pushes the total past the limit; later ids are
                    // neither checked nor logged.
                    if ((nowUsedNum + nowAddUsedNumber) > tempLimit)
                        return true;
                }
            }
            // Reached when the total never exceeded the limit, which includes an empty array.
            return false;
        }

        /// <summary>
        /// 是否已经注册过
        /// </summary>
        /// <returns></returns>
        public static bool IsRegsitered()
        {
            // Same wrapper query that ShowReigster uses to choose between the info window and the
            // registration window.
            return RegisterWrapper.Instance().IsRegsitered();
        }

        /// <summary>
        /// 获取授权信息：邮箱，以及授权号
        /// </summary>
        /// <param name="email"></param>
        /// <param name="code"></param>
        public static void GetRegisterInfo(out string email, out string code)
        {
            // Both values are read from the wrapper's stored registration; the out parameters are
            // always assigned.
            RegisterWrapper rw = RegisterWrapper.Instance();
            email = rw.GetRegEmail();
            code = rw.GetRegCode();
        }

        /// <summary>
        /// 注册正版授权数目
        /// </summary>
        /// <param name="deviceid"></param>
        public static void AddRegisterDevice(string deviceid)
        {
            //通过注册第三方组件用于授权限制
            RegisterWrapper rw = RegisterWrapper.Instance();
            // Adds only unknown ids, so calling this again for a device already stored leaves the
            // list as is and does not raise the used count seen by IsExceedDeviceLimit.
            if (rw.ExistDeviceID(deviceid) == false)
                rw.AddDeviceID(deviceid);
        }
        #endregion

        #region 注册窗口的显示

        /// <summary>
        /// 根据语言初始化加载资源字典
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        internal static void SetInfos(CultureInfo culture, string productName)
        {
            // Loaded first so that every later TryFindResource lookup returns text in this
            // culture.
            ResourceDictionaryHelper.InitLanguageResource(culture);

            // A blank product name keeps the ProductName resource set by an earlier call, which
            // the error and welcome messages format with.
            if (!string.IsNullOrWhiteSpace(productName))
            {
                Application.Current.Resources[ConstConfigs.ProductName] = productName;
            }

            // Stored on the view model so the window's bindings use the same culture as the loaded
            // resources.
            MainViewModel.Instance.CurrentLanguage = culture;
        }

        /// <summary>
        /// 无参显示注册窗口
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="owner"></param>
        public static void ShowReigster(CultureInfo culture, string productName, Window owner)
        {
                // Registered installs get the info window; otherwise the registration window opens
                // in CanRegister state with empty email and code fields.
                if (RegisterWrapper.Instance().IsRegsitered())
                {
                    //注册信息已经存在，显示详细的注册信息  
                    ShowRegisterInfoWin(culture, productName, owner);
                    return;
                }
                else
                {
                    ShowRegisterWin(culture, productName, owner);
                    return;
                }
        }

        /// <summary>
        /// 带参显示注册窗口
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="owner"></param>
        public static void ShowReigster(CultureInfo culture, string productName, string mail, string code, Window owner)
        {
                // The mail and code prefill is used only when not yet registered; for a registered
                // install they are ignored and the info window opens.
                if (RegisterWrapper.Instance().IsRegsitered())
                {
                    ShowRegisterInfoWin(culture, productName, owner);
                }
                else
                {
                    ShowRegisterWin(culture, productName, mail, code, owner, CommonRegister.HelpersInternal.RegisterState.CanRegister);
                    return;
                }
        }

        /// <summary>
        /// 显示注册窗口，获取授权模式和暗码模式窗口
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        private static void ShowRegisterWin(CultureInfo culture, string productName, Window owner, RegisterState state = RegisterState.CanRegister)
        {
            // Empty strings overwrite any email or code left in the shared view model by an
            // earlier call.
            ShowRegisterWin(culture, productName, string.Empty, string.Empty, owner, state);
        }

        /// <summary>
        /// 显示注册窗口，授权模式带账户邮箱和暗码
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="owner"></param>
        /// <param name="state">注册状态</param>
        private static void ShowRegisterWin(CultureInfo culture, string productName, string mail, string code, Window owner, RegisterState state = RegisterState.CanRegister)
        {
            // Runs on the calling thread before dispatching, so the resources are in place before
            // the window is created.
            SetInfos(culture, productName);
            // Cancels a pending auto-check prompt: the event handler returns without opening a
            // window once this flag is false.
            IsAutoCheck = false;

            // Invoke is synchronous, and ShowDialog runs inside it, so the caller blocks until the
            // dialog is closed.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // A new window is created on each call but shares the singleton view model, so
                    // the state set below is what it displays.
                    OldRegisterWindow registerWindow = new OldRegisterWindow { DataContext = MainViewModel.Instance };

                    MainViewModel.Instance.RgState = state;

                    //初始化加载界面前先加载一次背景图片，注意此种情况比较特别
                    MainViewModel.Instance.InitImages();
                    MainViewModel.Instance.EmailAddress = mail;
                    MainViewModel.Instance.RegisterCode = code;
                    // The window restores these on loading while unregistered.
                    MainViewModel.Instance.InitEmailAddress = mail;
                    MainViewModel.Instance.InitRegisterCode = code;

                    //阿拉伯语界面从右向左显示
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        registerWindow.FlowDirection = FlowDirection.RightToLeft;
                    }
                    
                    // With no owner the window opens unowned and is not tied to any parent window.
                    if (owner != null)
                    {
                        registerWindow.Owner = owner;
                    }

                    // Stored before ShowDialog blocks, so CloseRegisterWin called from elsewhere
                    // can close this dialog while it is open; the reference is kept after the
                    // window closes.
                    RegisterHelper._registerWindow = registerWindow;
                    registerWindow.ShowDialog();
                }
                catch (Exception)
                {
                }
            }));
        }

        /// <summary>
        /// 自动检测注册状态
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="winOwner"></param>
        public static void AutoCheckRegisterState(CultureInfo culture, string productName, Window winOwner)
        {            
            // Loads the language and product name now so the handler's resource lookups return
            // text in this culture.
            SetInfos(culture, productName);

            //在RegSDK_Weblog.DLL里声明了一个CheckRegisterValidEvent事件，用以通知更改界面 
            RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent); 
            // Removing before adding means repeated calls do not stack a second copy of this
            // handler on the event.
            RegisterWrapper.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            RegisterWrapper.Instance().CheckRegisterInfoValid(false);
            
            // The handler reads these three fields later to decide whether to show the prompt, in
            // which language and over which owner.
            IsAutoCheck = true;
            _languageTP = culture;
            _owner = winOwner;
        }

        /// <summary>
        /// 显示已注册的授权信息窗口
        /// </summary>
        /// <param name="culture"></param>
        /// <param name="productName"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        private static void ShowRegisterInfoWin(CultureInfo culture, string productName, Window owner)
        {
            try
            {
                SetInfos(culture, productName);
                // As in ShowRegisterWin, clears the auto-check flag so a later check result does
                // not open a second window over this one.
                IsAutoCheck = false;

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        OldRegisterWindow registerWindow = new OldRegisterWindow { DataContext = MainViewModel.Instance };

                        // RegisterSuccess state makes the shared window show registration details
                        // instead of the input form.
                        MainViewModel.Instance.RgState = RegisterState.RegisterSuccess;
                        MainViewModel.Instance.InitImages();
                        // Welcome text is formatted with the ProductName resource that SetInfos
                        // may have just replaced.
                        MainViewModel.Instance.WelcomeString = string.Format(Application.Current.TryFindResource("expired_reqister_title_found_message").ToString(), Application.Current.TryFindResource(ConstConfigs.ProductName).ToString());
                        // Fills the view model with the stored registration details the info
                        // window displays.
                        MainViewModel.Instance.GetRegisterInfo();

                        if (culture.TwoLetterISOLanguageName == "ar")
                        {
                            registerWindow.FlowDirection = FlowDirection.RightToLeft;
                        }

                        if (owner != null)
                        {
                            registerWindow.Owner = owner;
                        }

                        RegisterHelper._registerWindow = registerWindow;
                        registerWindow.ShowDialog();
                    }
                    catch (Exception)
                    {
                    }
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 处理注册状态检查的结果
        /// </summary>
        private static void RegisterHelper_CheckRegisterValidEvent(object sender, RegisterResult state)
        {
            try
            { 
                // Refreshes the view model's registration details before any state change is
                // applied on the UI thread.
                MainViewModel.Instance.GetRegisterInfo();

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        string message = string.Empty;
                        switch (state)
                        {
                            // Returns only from the dispatched lambda; the code after Invoke still
                            // runs and unsubscribes the handler.
                            case RegisterResult.REGISTER_VALID:
                                return;

                            // These two results set only AutoRgState and leave RgState unchanged,
                            // unlike the cases below.
                            case RegisterResult.REGISTER_NOT_VALID:
                            case RegisterResult.REGISTER_NOT_EXIST:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                message = Application.Current.TryFindResource("expired_reqister_license_expired").ToString();
                                break;

                            case RegisterResult.NETWORK_ERROR:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                message = Application.Current.TryFindResource("expired_reqister_license_path_create_error").ToString();
                                break;

                            case RegisterResult.REGISTER_BLACK:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                message = Application.Current.TryFindResource("expired_reqister_license_black").ToString();
                                break;

                            case RegisterResult.REGISTER_EXPIRED:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                message = Application.Current.TryFindResource("expired_reqister_license_expired").ToString();
                                break;

                            case RegisterResult.DEVICE_LIMIT:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                message = Application.Current.TryFindResource("expired_reqister_license_device_limit").ToString();
                                break;

                            case RegisterResult.REGISTER_CODE_ERROR:
                                MainViewModel.Instance.AutoRgState = AutoCheckRgState.ShowPrompt;
                                MainViewModel.Instance.RgState = RegisterState.BlackOrWithOutAccount;
                                message = Application.Current.TryFindResource("expired_reqister_license_credeterror").ToString();
                                break;

                            // No prompt for this result, but state is still not REGISTER_VALID, so
                            // the stored registration is removed after Invoke returns.
                            case RegisterResult.URL_ERROR:
                                MainViewModel.Instance.RgState = RegisterState.RegisterOutOffNetWork;
                                return;
                        }

                        // Final text is the case message, a space, then the count message
                        // formatted with the product name; a result that matched no case leaves
                        // the case message empty.
                        message = message + " " + string.Format(Application.Current.TryFindResource("LicenceCountErrorMsg").ToString(), Application.Current.Resources[ConstConfigs.ProductName]);

                        // A prompt appears only when the result asked for one and no window was
                        // opened by hand since AutoCheckRegisterState set the flag.
                        if (MainViewModel.Instance.AutoRgState != AutoCheckRgState.ShowPrompt || !RegisterHelper.IsAutoCheck)
                        {
                            return;
                        }

                        MainViewModel.Instance.RegisterErrorInfo = message;

                        // Shown with Show, not ShowDialog, so Invoke returns and the cleanup and
                        // unsubscribe steps below run while the prompt stays open.
                        OldRegisterWindow registerWindow = new OldRegisterWindow { DataContext = MainViewModel.Instance };
                        MainViewModel.Instance.InitImages();
                        // Restores the culture saved by AutoCheckRegisterState, since another call
                        // may have changed the view model's language in between.
                        MainViewModel.Instance.CurrentLanguage = RegisterHelper._languageTP;

                        if (RegisterHelper._languageTP.TwoLetterISOLanguageName == "ar")
                        {
                            registerWindow.FlowDirection = FlowDirection.RightToLeft;
                        }

                        if (RegisterHelper._owner != null)
                        {
                            registerWindow.Owner = RegisterHelper._owner;
                            // Stops mouse input to the owner while the non-modal prompt is open.
                            RegisterHelper._owner.IsHitTestVisible = false;
                        }

                        RegisterHelper._registerWindow = registerWindow;
                        registerWindow.Show();
                    }
                    catch (Exception ex)
                    {
                        WriteLog("RegisterHelper CheckRegisterValidEvent error: " + ex.Message + " ");
                    }
                }));

                // Runs after Invoke has returned; every result except REGISTER_VALID, including
                // NETWORK_ERROR and URL_ERROR, removes the stored registration and raises the
                // unregister and state-change callbacks.
                if (state != RegisterResult.REGISTER_VALID)
                {
                    RegisterWrapper.Instance().RemoveRegisterInfo();
                    CommonUrlAction.OnUnRegisterSuccess();
                    CommonUrlAction.OnRegisterStateChanged(state, null);
                }

                //授权验证完成之后，如果是自动授权的验证，那么授权跳转到授权界面之后清楚这个事件，以免另外两个产品弹出授权界面
                RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterHelper_CheckRegisterValidEvent);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 调用成功检查直接获取需要访问的URL
        /// </summary>
        /// <returns></returns>
        public static WebPage CheckWebPageUrlOnStart()
        {
            // Pass-through to the wrapper; the result comes straight from its start-up check.
            return RegisterWrapper.Instance().CheckWebPageUrlOnStart();
        }

        /// <summary>
        /// 自动授权
        /// </summary>
        /// <param name="email"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool AutoRegister(string email, string code)
        {
            // The result of Register is returned at once; the follow-up validity check runs on a
            // background task and reports to the view model later.
            bool IsOK = RegisterWrapper.Instance().Register(email, code);
            if(IsOK)
            {
                Task.Factory.StartNew(() =>
                {
                    // Remove then add keeps the view model's handler from being subscribed twice
                    // across repeated registrations.
                    RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(MainViewModel.Instance.RegisterEvent);
                    RegisterWrapper.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(MainViewModel.Instance.RegisterEvent);
                    // Started after the subscription so the view model's RegisterEvent receives
                    // the result of this check.
                    RegisterWrapper.Instance().CheckRegisterInfoValid(true);
                });
            }

            return IsOK;
        }
        #endregion


        /// <summary>
        /// 关闭注册窗口
        /// </summary>
        public static void CloseRegisterWin()
        {
            try
            {
                // Holds the last window shown by any of the display methods; it is null if none
                // has been shown yet.
                var window = RegisterHelper._registerWindow;
                if (window == null) return;
                window.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Culture saved by AutoCheckRegisterState for the prompt the event handler may open later.
        /// </summary>
        private static CultureInfo _languageTP;
        /// <summary>
        /// Owner saved by AutoCheckRegisterState; the handler sets it as the prompt's owner and
        /// disables its hit testing.
        /// </summary>
        private static Window _owner;
        /// <summary>
        /// Set true by AutoCheckRegisterState and false by each manual window display; the handler
        /// opens a prompt only while it is true.
        /// </summary>
        private static bool IsAutoCheck;
        /// <summary>
        /// Last registration window created here; protected, so derived classes can reach it as
        /// well as CloseRegisterWin.
        /// </summary>
        protected static Window _registerWindow;
    }
}
