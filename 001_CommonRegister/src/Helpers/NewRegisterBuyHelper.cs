/*
 * Drives the sign-in, purchase and device-registration flows through static members that share the
 * single LogonViewModel from ViewModelLocator. ShowCNBuy builds a purchase URL and hands it to
 * ShowBrowser, which shows an embedded page whose order callback registers with an email and code,
 * then reports the outcome to the page and to analytics. If the embedded browser throws, the same
 * URL opens externally instead. ShowRegister, ShowLogonView and ShowAccountCenterView choose a
 * dialog from the registration state, and the device methods compare device IDs with those the
 * view model reports. The environment flags are read once and cached in static fields, and
 * AccountDomain depends on them.
 */
using CommonRegister.Enums;
using CommonRegister.HelpersInternal;
using CommonRegister.Localization;
using CommonRegister.Localization.Resources;
using CommonRegister.Models;
using CommonRegister.Models.HttpJsons;
using CommonRegister.ViewModels;
using CommonRegister.ViewModels.NewRegister;
using CommonRegister.Views.ViewControls;
using CommonRegister.Web;
using CommonRegister.Web.JSObj;
using DllWrapper.Register;
using DllWrapper.Weblog;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace CommonRegister.Helpers
{
    /// <summary>
    /// Helper class for the registration and purchase of Product
    /// </summary>
    public class NewRegisterBuyHelper
    {
        /// <summary>
        /// Runs once before any static member is first used, so resources are initialised and
        /// RegisterInteractivHelper.Instance has been read before any flow starts; the local
        /// variable exists only to touch that instance.
        /// </summary>
        static NewRegisterBuyHelper()
        {
            ResourceDictionaryHelper.Init();
            var interactivHelper = RegisterInteractivHelper.Instance;
        }

        /// <summary>
        /// Gets or sets the current register win.
        /// </summary>
        /// <value>
        /// The current register win.
        /// </value>
        internal static Window CurrentRegisterWin { get; set; }

        #region Properties
        /// <summary>
        /// Gets a value indicating whether this instance is registed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is registed; otherwise, <c>false</c>.
        /// </value>
        public static bool IsRegisted
        {
            // Read live from the shared logon model on every access, so it reflects any logon or
            // logout done elsewhere.
            get
            {
                return ViewModelLocator.Instance.LogonViewModel.Model.IsRegisted;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="NewRegisterBuyHelper"/> is test env.
        /// </summary>
        /// <value>
        ///   <c>true</c> if test env; otherwise, <c>false</c>.
        /// </value>
        public static bool IsTestEnv
        {
            get
            {
                // The result is cached for the process lifetime after the first read, so later
                // changes to the flag file have no effect.
                if (_isTestEnv != null)
                {
                    return _isTestEnv.Value;
                }
                // Stores false before the file checks, so a missing file, an unreadable version or
                // an exception in the try still leaves a cached false.
                _isTestEnv = false;
                try
                {
                    string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringResui.TestFlag);
                    if (File.Exists(filePath))
                    {
                        string fileContent = File.ReadAllText(filePath);
                        // The expected content is the AES-encrypted file version of the DLL, so a
                        // flag file only matches when it was made for that exact build.
                        string dataInFile = ConvertHelper.AesEncrypt(FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringResui.DllFileName)).FileVersion, StringResui.Key, StringResui.Vi);
                        if (fileContent == dataInFile)
                        {
                            _isTestEnv = true;
                        }
                    }
                }
                catch { }
                return _isTestEnv.Value;
            }
        }
        #endregion
        /// <summary>
        /// Gets a value indicating whether this <see cref="NewRegisterBuyHelper"/> is stage env.
        /// </summary>
        /// <value>
        ///   <c>true</c> if is stage env; otherwise, <c>false</c>.
        /// </value>
        internal static bool IsStageEnv
        {
            // Reads the same flag file as IsTestEnv and is cached the same way, but it matches
            // only when the file holds the encrypted DLL version followed by StringResui.TrueFlag.
            get
            {
                if (_isStageEnv != null)
                {
                    return _isStageEnv.Value;
                }
                _isStageEnv = false;
                try
                {
                    string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringResui.TestFlag);
                    if (File.Exists(filePath))
                    {
                        string fileContent = File.ReadAllText(filePath);
                        string dataInFile = ConvertHelper.AesEncrypt(FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringResui.DllFileName)).FileVersion, StringResui.Key, StringResui.Vi) + StringResui.TrueFlag;
                        if (fileContent == dataInFile)
                        {
                            _isStageEnv = true;
                        }
                    }
                }
                catch { }
                return _isStageEnv.Value;
            }
        }

        #region Properties
        /// <summary>
        /// Gets or sets the account domain.
        /// </summary>
        /// <value>
        /// The account domain.
        /// </value>
        public static string AccountDomain
        {
            get
            {
                // Test is checked before stage, and the value set through the setter is returned
                // only when neither flag matched.
                if (IsTestEnv)
                {
                    return "http://58.215.83.12/";
                }
                else if (IsStageEnv)
                {
                    return "http://test.bribefen.com.cn/dashboard/";
                }
                return _accountDomain;
            }
            set
            {
                _accountDomain = value;
            }
        }

        /// <summary>
        /// Gets the domain used out site.
        /// </summary>
        /// <value>
        /// The outside domain.
        /// </value>
        public static readonly string OutsideDomain;

        /// <summary>
        /// Gets the domian used in cn.
        /// </summary>
        /// <value>
        /// The cm domain.
        /// </value>
        public static readonly string CnDomain;

        /// <summary>
        /// The _isTestEnv
        /// </summary>
        protected static bool? _isTestEnv = null;

        /// <summary>
        /// The _isStageEnv
        /// </summary>
        protected static bool? _isStageEnv = null;

        /// <summary>
        /// The _account domain
        /// </summary>
        protected static string _accountDomain = string.Empty;
        #endregion

        #region Public methods

        /// <summary>
        /// Users the info.
        /// </summary>
        /// <value>
        /// The user info.
        /// </value>
        public static LogonResponseData UserInfo
        {
            // Returns the model's current user info without a copy; IsExceedDeviceLimit treats
            // null here as not logged on.
            get
            {
                return ViewModelLocator.Instance.LogonViewModel.Model.UserInfo;
            }
        }

        /// <summary>
        /// Auto logon if the user has registed.
        /// </summary>
        public static void AutoLogon()
        {
            // Delegates to the shared logon view model; this helper only forwards the call.
            ViewModelLocator.Instance.LogonViewModel.AutoLogon();
        }

        /// <summary>
        /// Shorthand used by the device and account methods further down; it is resolved again from
        /// ViewModelLocator on each access.
        /// </summary>
        private static LogonViewModel LogonViewModel
        {
            get
            {
                return ViewModelLocator.Instance.LogonViewModel;
            }
        }

        /// <summary>
        /// Shows the browser.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="webHeight">Height of the web.</param>
        /// <param name="registerFun">The register fun.</param>
        /// <param name="checkRegister">The check register.</param>
        private static void ShowBrowser(string url, Window owner, double webHeight, Func<string, string, bool> registerFun, Action<Window> checkRegister = null)
        {
            // Stays true unless the embedded-browser block throws; false sends the flow to the
            // external-browser fallback below.
            bool isCatched = true;
            try
            {
                ExtendedWebBrowser.SetBrowserEmulation();
                LogHelper.WriteLog("open:" + url);
                BrowserViewBase win;
                var jsobj = new BuyObjForScript();
                win = new BrowserView(jsobj, webHeight);
                // Called by page script with order JSON. The registration runs on a background
                // task so the dialog is not blocked, and its exceptions are only logged.
                jsobj.ActionGetOrderInfo = (s) =>
                    {
                        var orderinfo = ConvertHelper.DeserializeObject<OrderInfoJson>(s);
                        Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    LogHelper.WriteLog("get order info");
                                    // registerFun comes from ShowCNBuy: either the account-system
                                    // logon or the Weblog registration, each taking the order's
                                    // email and code.
                                    var r=registerFun(orderinfo.Email, orderinfo.Code);
                                    LogHelper.WriteLog("register:"+r);
                                    if (r)
                                    {
                                        CommonUrlAction.OnRegisterStateChanged(RegisterResult.NewRegisteSuccess, null);
                                        CommonUrlAction.OnRegisterSuccessNaviWebUrl();
                                        CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, "register_success", "");
                                        if (checkRegister != null)
                                        {
                                            // Runs only after a successful registration, and is
                                            // passed the owner window given to ShowBrowser.
                                            checkRegister(owner);
                                        }
                                    }
                                    else
                                    {
                                        CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, "register_failed", "order_info");
                                    }
                                    // Sends the boolean result back to the page so its script can
                                    // react; this runs on both success and failure, after the
                                    // analytics events.
                                    win.InvokeScript("OnHandleGetOrderInfoResult", new object[] { r });
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteExceptionLog("Error", ex);
                                }
                            });
                    };

                jsobj.ActionGetAgreementUrl = (agreementUrl) =>
                    {
                        CommonUrlAction.OnOpenBrowser(agreementUrl);
                    };

                win.ActionGABuy = () =>
                    {
                        CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, "order_data_info", "");
                    };

                win.ActionGASupport = () =>
                    {
                        CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, StringResui.GAConstHelperActionDialogSupport, "");
                    };

                win.OpenUrl(url);

                CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, StringResui.GAHelperActionDialogShow, "");
                // Modal call: the dialog-close event below is recorded only after the user closes
                // the window.
                DialogHelper.ShowNoTransparencyDialog(win, 675, StringResui.GaHelperActionDialogCloseLabelCode, null);
                CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, StringResui.GAHelperActionDialogClose, "");
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("ShowBrowser call Local CefSharp failed - ", ex);
                isCatched = false;
            }

            if (!isCatched)
            {
                try
                {
                    // Reports a processor identifier with the OS bitness to analytics before the
                    // fallback. When several processors exist, the loop keeps the last one's
                    // ProcessorId.
                    ManagementClass processorClass = new ManagementClass("Win32_Processor");
                    ManagementObjectCollection processors = processorClass.GetInstances();
                    string baoardCode = string.Empty;
                    foreach (ManagementObject mo in processors)
                    {
                        // The null-conditional makes a missing ProcessorId null; appending then
                        // yields just the suffix, for example "| x64| web".
                        baoardCode = mo["ProcessorId"]?.ToString();
                    }
                    if (Environment.Is64BitOperatingSystem)
                    {
                        baoardCode += "| x64| web";
                    }
                    else
                    {
                        baoardCode = baoardCode + "| x86| web";
                    }
                    CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, StringResui.GAHelperActionProcessorId, baoardCode);
                }
                catch
                {
                    // Any WMI failure is still reported, with an empty label, so the fallback
                    // proceeds either way.
                    CommonUrlAction.OnGACollect(StringResui.GAHelperCategory, StringResui.GAHelperActionProcessorId, "");
                }

                // Opens the same URL, with any product_param already added, through the
                // external-browser action.
                CommonUrlAction.OnOpenBrowser(url);
            }
        }

        /// <summary>
        /// Aotoes the register account system.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public static bool AotoRegisterAccountSystem(string email, string code)
        {
            // Succeeds only when LogonOnBuyCN returns 0; any other code counts as a failed
            // registration.
            return ViewModelLocator.Instance.LogonViewModel.LogonOnBuyCN(email, code) == 0;
        }

        /// <summary>
        /// Buys the cn.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="isNewAccountSystem">if set to <c>true</c> [is new account system].</param>
        /// <param name="webHeight">Height of the web.</param>
        public static void ShowCNBuy(string url, Window owner, bool isNewAccountSystem = false, double webHeight = 477)
        {
            // An optional file beside the executable; without it the URL is used unchanged.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReferralAndDiscount");

            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path, Encoding.UTF8);
                for (int index = 0; index < lines.Length; ++index)
                {
                    string line = lines[index];
                    // A line qualifies only when it has an underscore and a semicolon after the
                    // last underscore. Text between the last underscore and the last semicolon
                    // becomes the parameter: for "x_y_42;" it is "42".
                    int underscoreIndex = line.LastIndexOf("_");
                    int semicolonIndex = line.LastIndexOf(";");
                    if (underscoreIndex == -1 || semicolonIndex == -1 || semicolonIndex <= underscoreIndex)
                    {
                        continue;
                    }
                    string productParam = line.Substring(underscoreIndex + 1, semicolonIndex - underscoreIndex - 1);
                    if (string.IsNullOrWhiteSpace(productParam))
                    {
                        continue;
                    }
                    // Without a query string, the parameter is added as a query
                    // ("page?product_param=42"); otherwise it goes after a "#" so the existing
                    // query stays as it is.
                    if (url.IndexOf("?") == -1)
                    {
                        url = url + "?product_param=" + productParam;
                    }
                    else
                    {
                        url = url + "#product_param=" + productParam;
                    }
                    // Only the first line that yields a non-blank parameter is used; later lines
                    // are ignored.
                    break;
                }
            }
            // The new account system registers through the logon view model with no follow-up
            // check. The other path registers through Weblog and then runs the automatic
            // register-state check with the owner window.
            if (isNewAccountSystem)
            {
                ShowBrowser(url, owner, webHeight, (s, o) =>
                    {
                        return AotoRegisterAccountSystem(s, o);
                    }, null);
            }
            else
            {
                ShowBrowser(url, owner, webHeight, (s, o) =>
                    {
                        return Weblog.Instance().Register(s, o);
                    }, (o) =>
                    {
                        ProductInfo productInfo = ResourceDictionaryHelper.ProductInfo;
                        RegisterHelper.AutoCheckRegisterState(ResourceDictionaryHelper.CurrentCulture, productInfo.ProductName, o);
                    });
            }
        }

        /// <summary>
        /// Show the register window.
        /// </summary>

        public static void ShowRegister()
        {
            // Unregistered users get the logon dialog. Registered users get the custom account
            // center when one is set; it receives a callback that opens the logon dialog.
            if (!IsRegisted)
            {
                ShowLogonView();
            }
            else if (CustomAccountCenter != null)
            {
                CustomAccountCenter(() => 
                {
                    ShowLogonView();
                });
            }
            else
            {
                ShowAccountCenterView();
            }
        }

        /// <summary>
        /// Show the register window.
        /// </summary>
        /// <param name="mail">The mail.</param>
        /// <param name="code">The code.</param>
        public static void ShowRegister(string mail, string code)
        {
            // Already registered users see the account center, and the supplied mail and code are
            // then ignored.
            if (IsRegisted)
            {
                ShowAccountCenterView();
            }
            else
            {
                double height;
                if (ResourceDictionaryHelper.LogonBanner != null)
                {
                    // The taller dialog makes room for the logon banner when one is configured.
                    height = 700;
                }
                else
                {
                    height = 500;
                }
                ViewModelLocator.Instance.LogonViewModel.Email = mail;
                ViewModelLocator.Instance.LogonViewModel.Code = code;
                // Unlike ShowLogonView, this prefills the fields and marks them as auto-filled in
                // the shared view model before the dialog opens.
                ViewModelLocator.Instance.LogonViewModel.IsAutoFill = true;
                DialogHelper.ShowSingtonDialog(new LogonView(), height);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Show the logon view.
        /// </summary>
        internal static void ShowLogonView()
        {
            // Hides any earlier success message and clears the fields, because the view model is
            // shared and may still hold values from an earlier dialog.
            LogonViewModel.RegisterSuccessVisible = Visibility.Collapsed;
            double height;
            if (ResourceDictionaryHelper.LogonBanner != null)
            {
                height = 700;
            }
            else
            {
                height = 500;
            }
            ViewModelLocator.Instance.LogonViewModel.Email = string.Empty;
            ViewModelLocator.Instance.LogonViewModel.Code = string.Empty;
            DialogHelper.ShowSingtonDialog(new LogonView(), height);
        }

        /// <summary>
        /// Show the account view.
        /// </summary>
        internal static void ShowAccountCenterView()
        {
            DialogHelper.ShowSingtonDialog(new AccountView(), 700);
        }
        #endregion

        /// <summary>
        /// Close the registerwin
        /// </summary>
        public static void CloseRegisterWin()
        {
            try
            {
                // Read once into a local so the null check and Close use the same window; any
                // exception from Close is discarded.
                var win = CurrentRegisterWin;
                if (win == null)
                {
                    return;
                }

                win.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Determines whether [is exceed device limit] [the specified deviceids].
        /// </summary>
        /// <param name="deviceids">The deviceids.</param>
        /// <returns></returns>
        public static bool IsExceedDeviceLimit(string[] deviceids)
        {
            // With no logged-on user this reports the limit as exceeded without querying devices.
            if (UserInfo == null)
            {
                return true;
            }
            var current = LogonViewModel.QueryDevices();
            // Only IDs not yet registered are sent, with duplicates dropped by Except. For
            // example, deviceids {A, B} against current {A} registers only {B}.
            var r = deviceids.Except(current).ToArray();
            if (r.Length == 0)
            {
                return false;
            }
            // A nonzero code from RegisterDevices means the limit was hit or registration failed;
            // that code is what ShowDeviceLimitDialog later reads from the model.
            return ViewModelLocator.Instance.LogonViewModel.RegisterDevices(r) != 0;
        }

        /// <summary>
        /// Determines whether [exist device ID] [the specified device].
        /// </summary>
        /// <param name="deviceid">The device.</param>
        /// <returns></returns>
        public static bool ExistDeviceID(string deviceid)
        {
            // Queries the registered devices on each call and checks for the exact ID.
            var DeviceIDs = ViewModelLocator.Instance.LogonViewModel.QueryDevices();
            bool isExist = false;
            if (DeviceIDs.Contains(deviceid))
            {
                isExist = true;
            }
            return isExist;
        }
        /// <summary>
        /// Determines whether [exist devices ID] [the specified devices].
        /// </summary>
        /// <param name="devices">The devices.</param>
        /// <returns></returns>
        public static bool ExistDevicesID(string[] devices)
        {
            bool isExistCount;
            var current = LogonViewModel.QueryDevices();
            // An empty device list gives false even when devices is empty.
            if (current.Count() == 0)
            {
                isExistCount = false;
            }
            else if (current.Except(devices).ToArray().Count() != 0)
            {
                isExistCount = false;
            }
            else
            {
                isExistCount = true;
            }
            return isExistCount;
        }
        /// <summary>
        /// Shows the device limit dialog.
        /// </summary>
        public static void ShowDeviceLimitDialog()
        {
            // Reads the result code stored by the last device registration on the shared model.
            var code = ViewModelLocator.Instance.LogonViewModel.Model.RegisterDeviceResult;
            string message;
            string label1;
            string label2;

            LogHelper.WriteLog(string.Format(StringResui.GAHelperActionActivate, (EnumResultType)code, code));
            // An OK code is shown as the exceed-limit dialog, so it gets the renewal and logout
            // buttons.
            if (code == (int)EnumResultType.OK)
            {
                code = (int)EnumResultType.ExceedLimit;
            }

            message = "";
            // Default button label for the device-limit and unknown-error cases; only the
            // exceed-limit branch adds a second button.
            label1 = CommonRegister.HelpersInternal.ViewHelper.GetResource("IDC_BUTTON_Renewal_REGISTER");
            label2 = "";

            if (code == (int)EnumResultType.ExceedLimit)
            {
                message = CommonRegister.HelpersInternal.ViewHelper.GetResource("IDC_BUTTON_EXCEED_LIMIT_MESSAGE");
                label1 = CommonRegister.HelpersInternal.ViewHelper.GetResource("IDC_BUTTON_Renewal_MESSAGE");
                label2 = CommonRegister.HelpersInternal.ViewHelper.GetResource("IDC_BUTTON_LOGOUT");
            }
            else if (code == (int)EnumResultType.DeviceLimit)
            {
                message = CommonRegister.HelpersInternal.ViewHelper.GetResource("IDC_BUTTON_DEVICE_LIMIT_MESSAGE");
            }
            else
            {
                //error message
                message = CommonRegister.HelpersInternal.ViewHelper.GetResource("IDS_ACCOUNT_LOGON_ERROR_UNKNOWN");
            }

            var view = new CommonRegister.Views.ViewControls.MessageBoxView(message, label1, label2);
            CommonRegister.HelpersInternal.DialogHelper.ShowDialog(view, width: 522);

            // Branches use the same code value, so OK falls into the exceed-limit handling. There,
            // the second button (DialogResult false) records the logout event and reopens the
            // logon dialog, and the first button opens the purchase page.
            if (code == (int)EnumResultType.ExceedLimit)
            {
                CommonUrlAction.OnGACollect("Bribefen-Alvotec-Device-Registration-View", "Device-limit-notice-pop", "");
                if (view.DialogResult == false)
                {
                    CommonUrlAction.OnGACollect("Bribefen-Alvotec-Device-Registration-View", "Device-reduction-account-pop", "");
                    ShowLogonView();
                    return;
                }
                else if (view.DialogResult == true)
                {
                    CommonUrlAction.OnGACollect("Bribefen-Alvotec-Device-Registration-View", "go-subscription-center-pop", "");
                    CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.Logon);
                }
            }
            else if (code == (int)EnumResultType.DeviceLimit)
            {
                // In the device-limit case the choice is only reported to analytics, with no
                // further action.
                CommonUrlAction.OnGACollect("Device-Limit-View", "Device-reduction-pop", "");
                if (view.DialogResult == true)
                {
                    CommonUrlAction.OnGACollect("Device-Limit-View", "Device-reduction-confirm-pop", "");
                }
            }
            else if (view.DialogResult == true)
            {
                ShowLogonView();
            }
        }

        /// <summary>
        /// Checks the web page URL on start.
        /// </summary>
        /// <returns></returns>
        public static WebPage CheckWebPageUrlOnStart()
        {
            // Delegates the start-up page check to the Weblog singleton.
            return Weblog.Instance().CheckWebPageUrlOnStart();
        }

        /// <summary>
        /// When set, ShowRegister calls this for registered users instead of the built-in account
        /// view, passing an action that opens the logon dialog.
        /// </summary>
        private static Action<Action> _customAccountCenter;
        /// <summary>
        /// Gets or sets the custom account center.
        /// </summary>
        /// <value>
        /// The custom account center.
        /// </value>
        public static Action<Action> CustomAccountCenter
        {
            get
            {
                return _customAccountCenter;
            }
            set
            {
                _customAccountCenter = value;
            }
        }

        /// <summary>
        /// Refreshes the authentication.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public static LogonResponseData RefreshAuth(string token)
        {
            // Each step can return null: a missing view model, a missing model or no logged-on
            // user stops the request.
            LogonResponseData res = null;
            if (LogonViewModel == null)
            {
                return null;
            }
            var model = LogonViewModel.Model;
            if (model == null)
            {
                return null;
            }
            if (model.UserInfo == null)
            {
                return null;
            }
            // The callback also updates the stored auth value when it differs from the response;
            // failures in that update are swallowed.
            HttpClientHelper.GetInfo<LogonResponseData>(token, AccountApi.RefreshAuthApi, null, (responsejson) =>
            {
                res = responsejson;
                if (responsejson == null)
                {
                    return;
                }
                try
                {
                    if (!LogonViewModel.Model.UserInfo.auth.Equals(responsejson.auth))
                    {
                        LogonViewModel.Model.UserInfo.auth = responsejson.auth;
                    }
                }
                catch { }
            });
            // res is read after GetInfo returns, so it holds the response only if the callback has
            // run by then, and it is null when the response was null.
            return res;
        }
        /// <summary>
        /// Gets the orders of the logged on user.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>null if not logged on; otherwise the orders.</returns>
        public static AccountOrdersResponseData Orders(string token)
        {
            // Same guard sequence as RefreshAuth: no view model, model or user info returns null
            // without a request.
            AccountOrdersResponseData res = null;
            if (LogonViewModel == null)
            {
                return null;
            }
            var model = LogonViewModel.Model;
            if (model == null)
            {
                return null;
            }
            var userInfo = model.UserInfo;

            if (userInfo == null)
            {
                return null;
            }
            //create request
            HttpClientHelper.GetInfo<AccountOrdersResponseData>(token, AccountApi.OrdersApi, null,
                (responsejson) =>
                {
                    res = responsejson;
                }
                );

            // Returns whatever the callback assigned before GetInfo returned, otherwise null.
            return res;
        }

        /// <summary>
        /// Fetches product permissions for a token using the same null guards and
        /// callback-assignment pattern as Orders.
        /// </summary>
        public static AccountPermissionsResponseData ProductsPermissions(string token)
        {
            AccountPermissionsResponseData res = null;
            var viewModel = LogonViewModel;
            if (viewModel == null)
            {
                return null;
            }
            var model = viewModel.Model;
            if (model == null)
            {
                return null;
            }
            var userInfo = model.UserInfo;

            if (userInfo == null)
            {
                return null;
            }
            HttpClientHelper.GetInfo<AccountPermissionsResponseData>(token, AccountApi.ProductsPermissionsApi, null,
                (responsejson) =>
                {
                    res = responsejson;
                }
                );
            // As with Orders, res carries the response only if the callback has already assigned
            // it.
            return res;
        }
    }
}
