/*
 * Holds the state and commands of a registration window and drives the licence check behind it,
 * through one lazily created shared instance. Register checks the typed account line and code,
 * passes them to RegisterWrapper, marks the view as registering and starts StartRegisterCheck on a
 * background task. That task either reports success at once in local mode or attaches
 * RegisterEvent and asks the wrapper to validate. RegisterEvent reloads licence details through
 * GetRegisterInfo, then switches to the UI dispatcher to set RgState and the error text, but only
 * when IsHasClickRegister shows that a click started the check. SetRegisterState and
 * SetUnRegisterState switch the inputs and buttons between the registered and unregistered
 * layouts. The remaining commands open help, purchase or query actions, close the window or detach
 * the handler.
 */
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using DllWrapper.Register;
using DllWrapper.Weblog;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TS.MvvmLight;

namespace CommonRegister.ViewModels
{
    partial class MainViewModel : BindBase
    {

        #region 单例模式内部实现

        /// <summary>
        /// An explicit static constructor, even an empty one, makes C# initialize the static fields
        /// just before the type is first used, rather than at a time the runtime picks.
        /// </summary>
        static MainViewModel()
        {

        }

        /// <summary>
        /// Guards the creation of _instance so that concurrent first reads of Instance still
        /// produce a single object.
        /// </summary>
        private static object _lockObj = new object();
        private static MainViewModel _instance;

        /// <summary>
        /// 获取应用程序实例
        /// </summary>
        public static MainViewModel Instance
        {
            get
            {
                // The first check skips the lock once the instance exists. The second check,
                // inside the lock, stops two threads that both saw null from each creating an
                // object.
                if (_instance == null)
                {
                    lock (_lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new MainViewModel();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// 挂接注册验证事件并开始验证注册信息。
        /// </summary>
        private void StartRegisterCheck()
        {
            // In local mode the wrapper is never asked. RegisterEvent is called directly with
            // IsCan on the calling thread, which is the StartRegisterCheck task when Register
            // started it.
            if (LocalModel)
            {
                RegisterEvent(this, DllWrapper.Register.RegisterResult.IsCan);
                return;
            }

            // Removing before adding keeps this handler attached at most once, even when several
            // Register clicks each start StartRegisterCheck. UnRegisterEvent detaches it again
            // when the window unloads.
            RegisterWrapper.Instance().CheckRegisterValidEvent -= new CheckRegisterValidEventHandler(RegisterEvent);
            RegisterWrapper.Instance().CheckRegisterValidEvent += new CheckRegisterValidEventHandler(RegisterEvent);

            // Anything this call returns is ignored. The outcome is handled by RegisterEvent when
            // the event fires.
            RegisterWrapper.Instance().CheckRegisterInfoValid(true);
        }

        #endregion

        #region 属性和字段

        #region 图片资源

        private ImageSource _imgSource;

        /// <summary>
        /// 程序头部图标
        /// </summary>
        public ImageSource ImgSource
        {
            get { return _imgSource; }
            set
            {
                _imgSource = value;
                RaisePropertyChanged("ImgSource");
            }
        }

        /// <summary>
        /// Read by StartRegisterCheck, which skips the wrapper check when this is true, and by
        /// RegisterEvent, which skips the web navigation after success when this is true.
        /// </summary>
        private bool _localModel = false;

        /// <summary>
        /// 本地/已授权模式，不检验授权信件。
        /// true--本地/已授权模式；false--web部署或有授权文件模式。
        /// </summary>
        public bool LocalModel
        {
            get { return _localModel; }
            set
            {
                _localModel = value;
                RaisePropertyChanged("LocalModel");
            }
        }

        /// <summary>
        /// 重置重新注册状态，相关介面元素。
        /// </summary>
        internal void Reset()
        {
            // Clears both input error flags and makes the text boxes editable again, leaving
            // RgErrorVisible and the field contents as they are. With IsHasClickRegister false,
            // any later RegisterEvent result leaves RgState and RegisterErrorInfo untouched until
            // Register sets the flag again.
            IsEmailAddressError = false;
            IsRegisterCodeError = false;
            IsEmailAddressEnable = true;
            IsRgCodeEnable = true;
            //清空注册成功标志。
            IsHasClickRegister = false;
        }

        private ImageSource _imgErrorSource;

        /// <summary>
        /// 错误汉章图标
        /// </summary>
        public ImageSource ImgErrorSource
        {
            get { return _imgErrorSource; }
            set
            {
                _imgErrorSource = value;
                RaisePropertyChanged("ImgErrorSource");
            }
        }

        private ImageSource _imgSmallErrorSource;

        /// <summary>
        /// 错误小图标
        /// </summary>
        public ImageSource ImgSmallErrorSource
        {
            get { return _imgSmallErrorSource; }
            set
            {
                _imgSmallErrorSource = value;
                RaisePropertyChanged("ImgSmallErrorSource");
            }
        }

        private ImageSource _imgSuccessSource;

        /// <summary>
        /// 成功汉章图标
        /// </summary>
        public ImageSource ImgSuccessSource
        {
            get { return _imgSuccessSource; }
            set
            {
                _imgSuccessSource = value;
                RaisePropertyChanged("ImgSuccessSource");
            }
        }

        private string _productName;

        /// <summary>
        /// 产品名称 
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set
            {
                _productName = value;
                RaisePropertyChanged("ProductName");
            }
        }

        #endregion

        #region 注册信息

        private string _emailAddress;

        /// <summary>
        /// 注册邮箱 
        /// </summary>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                _emailAddress = value;
                RaisePropertyChanged("EmailAddress");
            }
        }

        private string _registerCode;

        /// <summary>
        /// 注册码 
        /// </summary>
        public string RegisterCode
        {
            get { return _registerCode; }
            set
            {
                _registerCode = value;
                RaisePropertyChanged("RegisterCode");
            }
        }

        #endregion

        #region UI根绝注册状态显示不同的值

        /// <summary>
        /// Register shows this panel when the account line or the code fails its pattern, or when
        /// RegisterWrapper.Register returns false. It hides the panel as each pattern passes.
        /// </summary>
        private Visibility _rgErrorVisible;

        /// <summary>
        /// 注册错误信息显示面板可见性
        /// </summary>
        public Visibility RgErrorVisible
        {
            get { return _rgErrorVisible; }
            set
            {
                _rgErrorVisible = value;
                RaisePropertyChanged("RgErrorVisible");
            }
        }

        /// <summary>
        /// Set by Register from the account-line pattern and cleared by Reset. Register sets it
        /// false before checking the code, so a click where only the code fails shows only the code
        /// error.
        /// </summary>
        private bool _isEmailAddressError;

        /// <summary>
        /// 是否注册邮箱失败【注册文本框会变成红色框】
        /// </summary>
        public bool IsEmailAddressError
        {
            get { return _isEmailAddressError; }
            set
            {
                _isEmailAddressError = value;
                RaisePropertyChanged("IsEmailAddressError");
            }
        }

        /// <summary>
        /// Register sets this only after the account line has passed, so a click that fails on the
        /// account line leaves this flag at its previous value.
        /// </summary>
        private bool _isRegisterCodeError;

        /// <summary>
        /// 是否注册码错误【注册码文本框会变成红色框】
        /// </summary>
        public bool IsRegisterCodeError
        {
            get { return _isRegisterCodeError; }
            set
            {
                _isRegisterCodeError = value;
                RaisePropertyChanged("IsRegisterCodeError");
            }
        }

        private Visibility _isUnRgVisible;

        /// <summary>
        /// 是否显示注销按钮
        /// </summary>
        public Visibility IsUnRgVisible
        {
            get { return _isUnRgVisible; }
            set
            {
                _isUnRgVisible = value;
                RaisePropertyChanged("IsUnRgVisible");
            }
        }

        private Visibility _isRgBtnVisible;

        /// <summary>
        /// 是否显示注册按钮
        /// </summary>
        public Visibility IsRgBtnVisible
        {
            get { return _isRgBtnVisible; }
            set
            {
                _isRgBtnVisible = value;
                RaisePropertyChanged("IsRgBtnVisible");
            }
        }

        private System.Globalization.CultureInfo _currentLanguage;

        /// <summary>
        /// 当前语言
        /// </summary>
        public System.Globalization.CultureInfo CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                _currentLanguage = value;
                RaisePropertyChanged("CurrentLanguage");
            }
        }

        private RegisterState _rgState;

        /// <summary>
        /// 注册状态
        /// </summary>
        public RegisterState RgState
        {
            get { return _rgState; }
            set
            {
                _rgState = value;
                RaisePropertyChanged("RgState");
                // CloseBtnVisibility is computed from RgState and has no setter, so its change is
                // announced here. If it comes to depend on another property, that property's
                // setter must raise it too.
                RaisePropertyChanged("CloseBtnVisibility");
            }
        }

        private AutoCheckRgState _autoRgState;

        /// <summary>
        /// 自动检验注册状态
        /// </summary>
        public AutoCheckRgState AutoRgState
        {
            get { return _autoRgState; }
            set
            {
                _autoRgState = value;
                RaisePropertyChanged("AutoRgState");
            }
        }

        /// <summary>
        /// Starts true so the inputs are editable before any state method runs. SetRegisterState
        /// turns it off; SetUnRegisterState and Reset turn it back on.
        /// </summary>
        private bool _isEmailAddressEnable = true;

        /// <summary>
        /// 邮箱地址文本框是否可用
        /// </summary>
        public bool IsEmailAddressEnable
        {
            get { return _isEmailAddressEnable; }
            set
            {
                _isEmailAddressEnable = value;
                RaisePropertyChanged("IsEmailAddressEnable");
            }
        }

        private bool _isRgCodeEnable = true;

        /// <summary>
        /// 注册码文本框是否可用
        /// </summary>
        public bool IsRgCodeEnable
        {
            get { return _isRgCodeEnable; }
            set
            {
                _isRgCodeEnable = value;
                RaisePropertyChanged("IsRgCodeEnable");
            }
        }

        #endregion

        #region 成功或过期情况下注册信息

        /// <summary>
        /// Created up front so that GetRegisterInfo and RegisterEvent can write its members
        /// directly. Those writes go to the object itself and do not pass through this setter.
        /// </summary>
        private RegisterInfoModel _infoModel = new RegisterInfoModel();

        /// <summary>
        /// 注册相关信息
        /// </summary>
        public RegisterInfoModel InfoModel
        {
            get { return _infoModel; }
            set
            {
                _infoModel = value;
                RaisePropertyChanged("InfoModel");
            }
        }

        private string _registerErrorInfo;

        /// <summary>
        /// 注册错误信息
        /// </summary>
        public string RegisterErrorInfo
        {
            get { return _registerErrorInfo; }
            set
            {
                _registerErrorInfo = value;
                RaisePropertyChanged("RegisterErrorInfo");
            }
        }

        private string _welcomeString;

        /// <summary>
        /// 注册欢迎信息
        /// </summary>
        public string WelcomeString
        {
            get { return _welcomeString; }
            set
            {
                _welcomeString = value;
                RaisePropertyChanged("WelcomeString");
            }
        }

        #region  是否隐藏关闭按钮（非注册成功可关闭）

        /// <summary>
        /// 决定是否隐藏关闭Button【注册中状态下关闭按钮隐藏】
        /// </summary>
        public Visibility CloseBtnVisibility
        {
            get
            {
                // Hidden only while RgState is IsRegisting, so this button can't close the window
                // between a successful Register call and the state RegisterEvent sets afterwards.
                if(this.RgState == RegisterState.IsRegisting)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        #endregion

        #endregion

        #region 是否有注册行为
        /// <summary>
        /// Marks that the current check was started by the Register command. RegisterEvent changes
        /// RgState and the messages only while this is true, then clears it. A check started
        /// another way, or a second result for the same click, therefore leaves the view unchanged.
        /// Like the two Init values below, its setter raises no change notification.
        /// </summary>
        private bool _isHasClickRegister = false;

        /// <summary>
        /// 是否有注册行为
        /// </summary>
        public bool IsHasClickRegister
        {
            get { return _isHasClickRegister; }
            set { _isHasClickRegister = value; }
        }

        /// <summary>
        /// Register copies the accepted account line here, and RegisterEvent puts it into InfoModel
        /// as the registered email when the result is Expired.
        /// </summary>
        private string _initEmailAddress;

        /// <summary>
        /// 启动时读取注册邮箱。
        /// </summary>
        public string InitEmailAddress
        {
            get { return _initEmailAddress; }
            set { _initEmailAddress = value; }
        }

        private string _initRegisterCode;

        /// <summary>
        /// 启动时读取注册码。
        /// </summary>
        public string InitRegisterCode
        {
            get { return _initRegisterCode; }
            set { _initRegisterCode = value; }
        }

        #endregion

        #endregion

        #region 注册、注销、关闭、帮助。

        #region 杂项命令

        #region 注册命令,注销命令，购买命令，窗口加载卸载，帮助命令


        /// <summary>
        /// Each command property builds its VMCommand on first read and returns that same object on
        /// later reads.
        /// </summary>
        private VMCommand _registerCommand;

        /// <summary>
        /// 注册命令
        /// </summary>
        public VMCommand RegisterCommand
        {
            get
            {
                if (_registerCommand == null)
                {
                    _registerCommand = new VMCommand(Register);
                }
                return _registerCommand;
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="para"></param>
        private void Register(Object para)
        {
            ///用户名邮箱地址空格[1-9999]邮箱地址
            string gx = @"^[a-zA-Z]+[a-zA-Z0-9 ]+( ){1}[1-9]{1}[0-9]{0,3}( ){1}[a-zA-Z0-9]+([-_.][a-zA-Z0-9]+)*@[a-zA-Z0-9]+[-a-zA-Z0-9]*(.[a-zA-Z0-9]+[-a-zA-Z0-9]*)*.[a-zA-Z0-9]+[-a-zA-Z0-9]*$";
            // Matched ignoring case, the pattern wants a letter-led name of letters, digits and
            // spaces, then one space, then a number from 1 to 9999 with no leading zero, then one
            // space, then a mail-style part containing an @. A line whose only number is 12 can
            // pass, but one whose only number is 0 or 10000 fails.
            Regex re = new Regex(gx, RegexOptions.IgnoreCase);
            // Only carriage-return and line-feed characters are stripped from the ends, not
            // spaces. EmailAddress and RegisterCode must be non-null here, because the trims are
            // called on them directly.
            string a = this.EmailAddress.TrimStart("\r\n".ToCharArray()).TrimEnd("\r\n".ToCharArray());
            //去掉编辑人员可能输入的回车换行
            string b = this.RegisterCode.TrimStart("\r\n".ToCharArray()).TrimEnd("\r\n".ToCharArray());

            // Computed before the account-line check but read only after that check passes. The
            // code must be one or more digits or hyphens: 1234-5678 passes, while an empty code or
            // 12a4 fails.
            bool ismatc = Regex.IsMatch(b, @"^[0-9\-]+$", RegexOptions.IgnoreCase);

            // An account-line failure returns before the code is judged, so each click flags at
            // most one error.
            if (!re.IsMatch(a))
            {
                this.IsEmailAddressError = true;
                this.RgErrorVisible = Visibility.Visible;
                return;
            }
            else
            {
                this.IsEmailAddressError = false;
                this.RgErrorVisible = Visibility.Collapsed;
            }

            //注册码只能由数字和连字符组成
            if (ismatc == false)
            {
                this.IsRegisterCodeError = true;
                this.RgErrorVisible = Visibility.Visible;
                return;
            }
            else
            {
                this.IsRegisterCodeError = false;
                //重置错误信息。
                this.RgErrorVisible = Visibility.Collapsed;
            }

            // State changes only if the wrapper accepts the pair. On false, only the error panel
            // is shown and RgState keeps its previous value.
            if (RegisterWrapper.Instance().Register(a, b))
            {
                //初始化运行自动验证状态
                this.InitEmailAddress = a;
                this.InitRegisterCode = b;
                //设置当前状态为注册中
                this.RgState = RegisterState.IsRegisting;
                // The flag must be set before the task starts. RegisterEvent ignores results while
                // it is false, so otherwise the outcome of this check would never reach RgState.
                this.IsHasClickRegister = true;
                // StartRegisterCheck runs on a pool thread, and RegisterEvent later sends its view
                // updates back through the application dispatcher.
                Task.Factory.StartNew(StartRegisterCheck);
            }
            else
            {
                this.RgErrorVisible = Visibility.Visible;
            }
        }

        #endregion

        private VMCommand _unRgCommand;

        /// <summary>
        /// 注销命令
        /// </summary>
        public VMCommand UnRgCommand
        {
            get
            {
                if (_unRgCommand == null)
                {
                    _unRgCommand = new VMCommand(UnRegister);
                }
                return _unRgCommand;
            }
        }

        /// <summary>
        /// 注销
        /// </summary>
        /// <param name="para"></param>
        private void UnRegister(Object para)
        {
            //不再弹出是否注销的提醒对话框，直接注销允许用户放弃当前授权进行注销操作
            RegisterWrapper.Instance().RemoveRegisterInfo();
            // After the wrapper drops the stored registration, the inputs are emptied and made
            // editable, and the register button replaces the unregister button. RgState is not
            // changed here.
            this.SetUnRegisterState();

            //统计商品发布【状态值：注销名称：发布】
            CommonRegister.Helpers.CommonUrlAction.OnUnRegisterSuccess();
        }

        private VMCommand _purchaseCommand;

        /// <summary>
        /// 购买命令
        /// </summary>
        public VMCommand PurchaseCommand
        {
            get
            {
                if (_purchaseCommand == null)
                {
                    _purchaseCommand = new VMCommand(PurChase);
                }
                return _purchaseCommand;
            }
        }

        /// <summary>
        /// 购买商品
        /// </summary>
        /// <param name="para"></param>
        private void PurChase(Object para)
        {
            CommonRegister.Helpers.CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.Logon);
        }

        private VMCommand _winUnLoadedCommand;

        /// <summary>
        /// 窗口卸载事件，注销注册验证回调事件
        /// </summary>
        public VMCommand WinUnLoadedCommand
        {
            get
            {
                if (_winUnLoadedCommand == null)
                {
                    _winUnLoadedCommand = new VMCommand(UnRegisterEvent);
                }
                return _winUnLoadedCommand;
            }
        }

        /// <summary>
        /// Pairs with the += in StartRegisterCheck. Removing a delegate that was never attached
        /// does nothing, so this can run even when no check was started.
        /// </summary>
        private void UnRegisterEvent(object para)
        {
            RegisterWrapper.Instance().CheckRegisterValidEvent -= this.RegisterEvent;
        }

        private VMCommand _closeCommand;

        /// <summary>
        /// 关闭命令
        /// </summary>
        public VMCommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                    _closeCommand = new VMCommand(CloseWin);
                return _closeCommand;
            }
        }

        /// <summary>
        /// 关闭本软件
        /// </summary>
        /// <param name="para"></param>
        private void CloseWin(Object para)
        {
            // The command parameter is expected to be the window itself. Any other value, or a
            // window without an Owner, leaves the window open.
            System.Windows.Window currWin = para as System.Windows.Window;

            if (currWin != null)
            {
                if (currWin.Owner != null)
                {
                    // Setting the owner topmost and straight back brings it in front of other
                    // windows before this one closes, without leaving it pinned on top.
                    currWin.Owner.Topmost = true;
                    currWin.Owner.Topmost = false;
                    currWin.Close();
                }
            }

        }

        private VMCommand _helpCommand;

        /// <summary>
        /// 帮助命令
        /// </summary>
        public VMCommand HelpCommand
        {
            get
            {
                if (_helpCommand == null)
                    _helpCommand = new VMCommand(OpenHelpUrl);
                return _helpCommand;
            }
        }

        /// <summary>
        /// 帮助
        /// </summary>
        /// <param name="para"></param>
        private void OpenHelpUrl(Object para)
        {
            CommonRegister.Helpers.CommonUrlAction.OnSupport();
        }

        private VMCommand _queryAccountCommand;

        /// <summary>
        /// 查询注册帐号命令
        /// </summary>
        public VMCommand QueryAccountCommand
        {
            get
            {
                if (_queryAccountCommand == null)
                    _queryAccountCommand = new VMCommand(QueryAccount);
                return _queryAccountCommand;
            }
        }

        /// <summary>
        /// 查询注册帐号
        /// </summary>
        /// <param name="para"></param>
        private void QueryAccount(Object para)
        {
            CommonRegister.Helpers.CommonUrlAction.OnRegisterQuery();
        }

        private VMCommand _ProductSupportCommand;

        /// <summary>
        /// 产品支援命令
        /// </summary>
        public VMCommand ProductSupportCommand
        {
            get
            {
                if (_ProductSupportCommand == null)
                    _ProductSupportCommand = new VMCommand(ProductSupport);
                return _ProductSupportCommand;
            }
        }

        /// <summary>
        /// 电邮客服命令
        /// </summary>
        /// <param name="para"></param>
        private void ProductSupport(Object para)
        {
            // Runs the same OnSupport action as the help command.
            CommonRegister.Helpers.CommonUrlAction.OnSupport();
        }

        private VMCommand _OrderProblemCommand;

        /// <summary>
        /// 订单问题命令
        /// </summary>
        public VMCommand OrderProblemCommand
        {
            get
            {
                if (_OrderProblemCommand == null)
                    _OrderProblemCommand = new VMCommand(OrderProblem);
                return _OrderProblemCommand;
            }
        }

        /// <summary>
        /// 订单问题
        /// </summary>
        /// <param name="para"></param>
        private void OrderProblem(Object para)
        {
            CommonRegister.Helpers.CommonUrlAction.OnOrderProblem();
        }

        private VMCommand _changeAccountCommand;

        /// <summary>
        /// 改变注册帐号命令
        /// </summary>
        public VMCommand ChangeAccountCommand
        {
            get
            {
                if (_changeAccountCommand == null)
                    _changeAccountCommand = new VMCommand(ChangeAccount);
                return _changeAccountCommand;
            }
        }

        /// <summary>
        /// 改变注册帐号
        /// </summary>
        /// <param name="para"></param>
        private void ChangeAccount(Object para)
        {
            // Puts the view back to the register form: RgState becomes CanRegister, a new welcome
            // text is set and the inputs are cleared. Unlike UnRegister, this does not remove the
            // registration stored in RegisterWrapper.
            this.RgState = RegisterState.CanRegister;
            // The Rg_String12 resource is formatted with the defaulterrrorinfo_ resource.
            // TryFindResource returns null for a missing key, and calling ToString on that null
            // would then throw from inside the command.
            this.WelcomeString = string.Format(System.Windows.Application.Current.TryFindResource("Rg_String12").ToString(), System.Windows.Application.Current.TryFindResource("defaulterrrorinfo_").ToString());
            this.SetUnRegisterState();
        }

        #endregion

        #region 状态处理

        /// <summary>
        /// 重置成注册状态
        /// </summary>
        internal void SetRegisterState()
        {
            // Reads the code and email back from the wrapper instead of using what was typed. It
            // then locks both inputs and swaps the register button for the unregister button.
            RegisterCode = RegisterWrapper.Instance().GetRegCode();
            this.IsUnRgVisible = Visibility.Visible;
            this.IsRgCodeEnable = false;

            this.IsRgBtnVisible = Visibility.Collapsed;
            EmailAddress = RegisterWrapper.Instance().GetRegEmail();
            this.IsEmailAddressEnable = false;

            // The log records the email but shows the code only as *** when it is non-empty, or as
            // nothing when it is empty.
            CommonRegister.Helpers.RegisterHelper.WriteLog(
                        "RegisterEmail=" + this.EmailAddress + "@RegisterClientID=" + (string.IsNullOrEmpty(this.RegisterCode) ? string.Empty : "***"));
        }

        /// <summary>
        /// 重置成没有注册状态
        /// </summary>
        internal void SetUnRegisterState()
        {
            // The reverse of SetRegisterState: shows the register button and empties both inputs
            // and makes them editable. The error flags and RgState are left alone.
            this.IsUnRgVisible = Visibility.Collapsed;
            this.IsRgBtnVisible = Visibility.Visible;
            RegisterCode = string.Empty;
            EmailAddress = string.Empty;
            this.IsEmailAddressEnable = true;
            this.IsRgCodeEnable = true;
        }

        #endregion

        #region 获取注册信息

        /// <summary>
        /// 根据 RegisterWrapper.Instance().GetLicenceInfo(); 结果得到本软件如下信息：企业版本序列，使用期限，设备数限制。
        /// </summary>
        internal void GetRegisterInfo()
        {
            // Everything runs inside one try. If a wrapper call or resource lookup throws, the
            // message is logged; InfoModel members written before that point keep their new values
            // and the rest keep their old ones.
            try
            {
                LicenceInfo dllInfo = RegisterWrapper.Instance().GetLicenceInfo();

                int usedDeviceCount = RegisterWrapper.Instance().GetUsedDeviceCount();
                int usedPCCount = RegisterWrapper.Instance().GetRecordPCCount();

                InfoModel.RegisterEmail = RegisterWrapper.Instance().GetRegEmail();

                // The licence Key becomes the version shown to the user.
                InfoModel.RegisterVersion = dllInfo.Key;

                StringBuilder r = new StringBuilder("GetRegisterInfo:");
                string clientid = RegisterWrapper.Instance().GetRegCode();
                r.Append("RegisterEmail=");
                r.Append(InfoModel.RegisterEmail);
                r.Append("@RegisterClientID=");
                // As in SetRegisterState, the client id reaches the log only as *** or as an empty
                // string.
                r.Append(string.IsNullOrEmpty(clientid) ? string.Empty : "***");
                r.Append(string.Format("@DeviceUsed={0}@PCUsed={1}", usedDeviceCount, usedPCCount));
                r.Append(string.Format("@PCLimit={0}@ExpireTime={1}@DeviceLimit={2}@TimeLimit=?", dllInfo.DeviceLimit, dllInfo.ExpireTime, dllInfo.PCLimit, dllInfo.TimeLimit));
                CommonRegister.Helpers.RegisterHelper.WriteLog(r.ToString());

                // The used PC count is clamped for display: above the limit it becomes the limit,
                // and zero becomes one. With a limit of 3, a count of 5 shows 3 and a count of 0
                // shows 1. With a limit of 0 and a count of 2 the count becomes 0, but the
                // zero-limit branch below never uses it.
                if (usedPCCount > dllInfo.PCLimit)
                {
                    usedPCCount = dllInfo.PCLimit;
                }
                else if (usedPCCount == 0)
                {
                    usedPCCount = 1;
                }
                // A zero device limit selects the Rg_DeviceUnlimited text and sets the visibility
                // flag false. RegisterDeviceUsedInfo is then not rewritten and keeps its previous
                // value. The device count is shown as the wrapper reports it, with no clamping.
                if (dllInfo.DeviceLimit == 0)
                {
                    InfoModel.RegisterDeviceLimitInfo = System.Windows.Application.Current.TryFindResource("Rg_DeviceUnlimited").ToString();
                    InfoModel.IsRegisterDeviceUnlimitedVisible = false;
                }
                else
                {
                    InfoModel.RegisterDeviceLimitInfo = string.Format(System.Windows.Application.Current.TryFindResource("Rg_DeviceLimit12345").ToString(), dllInfo.DeviceLimit);
                    InfoModel.RegisterDeviceUsedInfo = string.Format(System.Windows.Application.Current.TryFindResource("Rg_DeviceUsed").ToString(), usedDeviceCount);
                    InfoModel.IsRegisterDeviceUnlimitedVisible = true;
                }
                // The PC limit follows the same rule and uses the clamped count. A zero PC limit
                // also shows the Rg_DeviceUnlimited text.
                if (dllInfo.PCLimit == 0)
                {
                    InfoModel.RegisterPCLimitInfo = System.Windows.Application.Current.TryFindResource("Rg_DeviceUnlimited").ToString();
                    InfoModel.IsRegisterPCUnlimitedVisible = false;
                }
                else
                {
                    InfoModel.RegisterPCLimitInfo = string.Format(System.Windows.Application.Current.TryFindResource("Rg_PCLimit").ToString(), dllInfo.PCLimit);
                    InfoModel.RegisterPCUsedInfo = string.Format(System.Windows.Application.Current.TryFindResource("Rg_PCUsed12345").ToString(), usedPCCount);
                    InfoModel.IsRegisterPCUnlimitedVisible = true;
                }

                // The expiry is treated as a number of seconds added to a 1970-01-01 base, and
                // zero selects the Rg_TimeUnlimited text instead.
                ulong expire = (ulong)RegisterWrapper.Instance().GetExpiresTime();
                if (expire == 0)
                {
                    InfoModel.RegisterExpDate = (System.Windows.Application.Current.TryFindResource("Rg_TimeUnlimited")).ToString();
                }
                else
                {
                    // The base passes through the current time zone's ToLocalTime before the
                    // seconds are added, and only the date part is formatted. For example, an
                    // expire of 86400 lands exactly one day after that base.
                    DateTime utcTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 01, 01));
                    InfoModel.RegisterExpDate = (utcTime.AddSeconds(expire)).ToString("yyyy-MM-dd");
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is written, not the stack trace.
                CommonRegister.Helpers.RegisterHelper.WriteLog("GetRegisterInfo" + ex.Message + "\r\n");
            }
        }

        #endregion

        #region 验证回调

        /// <summary>
        /// 注册验证。
        /// </summary>
        /// <param name="p"></param>
        /// <param name="q"></param>
        internal void RegisterEvent(Object p, RegisterResult q)
        {
            // Runs on whichever thread raises the wrapper event, or on the StartRegisterCheck task
            // in local mode. Work on the wrapper and InfoModel happens first on that thread;
            // changes to bound view properties go through the dispatcher below.
            CommonRegister.Helpers.RegisterHelper.WriteLog("注册事件验证结果：" + q);

            // Any result other than IsCan removes the local registration and reports an
            // unregister. This happens before GetRegisterInfo runs, so the info is reloaded after
            // the removal.
            if (q != RegisterResult.IsCan)
            {
                //验证未通过时清除本地注册信息
                RegisterWrapper.Instance().RemoveRegisterInfo();
                CommonRegister.Helpers.CommonUrlAction.OnUnRegisterSuccess();
            }

            //更新注册信息
            this.GetRegisterInfo();

            //统计注册状态
            CommonRegister.Helpers.CommonUrlAction.OnRegisterStateChanged(q, this.InfoModel);

            // Invoke blocks this thread until the lambda has finished on the UI thread, so the
            // flag is reset before RegisterEvent returns.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    switch (q)
                    {
                        case RegisterResult.IsCan:
                            {
                                CommonRegister.Helpers.LogHelper.WriteLog(string.Format("RegisterEvent IsHasClickRegister:{0}", this.IsHasClickRegister));
                                // Success changes the view only for a check started by a click. At
                                // other times it is only logged, leaving the InfoModel that was
                                // reloaded above.
                                if (this.IsHasClickRegister)
                                {
                                    this.WelcomeString = System.Windows.Application.Current.TryFindResource("Rg_Welcome").ToString();

                                    if (!this.LocalModel)
                                    {
                                        //非本地模式注册成功后跳转网页
                                        CommonRegister.Helpers.CommonUrlAction.OnRegisterSuccessNaviWebUrl();
                                    }

                                    //注册成功后更新注册信息
                                    this.GetRegisterInfo();
                                    // GetRegisterInfo already ran before the dispatcher call. This
                                    // second call reloads the info on the UI thread just before
                                    // RgState becomes RegisterSuccess.
                                    this.RgState = RegisterState.RegisterSuccess;
                                }
                            }
                            break;
                        // Failed and Error share one branch and one message, with no help line
                        // appended.
                        case RegisterResult.Failed:
                        case RegisterResult.Error:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.RegisterFailed;
                                    this.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("Rg_Error_Failed").ToString();
                                }
                            }
                            break;
                        // The Black, NoExist, Invalid, Memory and Expired branches all set
                        // BlackOrWithOutAccount and append a line built from Rg_Error_SomeHelp and
                        // the defaulterrrorinfo_ resource. They differ in the first message and in
                        // which email, if any, they put into InfoModel.
                        case RegisterResult.Black:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.BlackOrWithOutAccount;

                                    this.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("Rg_Error_Black").ToString();
                                    this.RegisterErrorInfo += "\r\n" + string.Format(System.Windows.Application.Current.TryFindResource("Rg_Error_SomeHelp").ToString()
                                    , System.Windows.Application.Current.Resources["defaulterrrorinfo_"]);
                                }
                            }
                            break;
                        case RegisterResult.NoExist:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.BlackOrWithOutAccount;

                                    // Reads EmailAddress through the shared Instance rather than
                                    // through this object.
                                    this.InfoModel.RegisterEmail = MainViewModel.Instance.EmailAddress;

                                    this.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("Rg_Error_NotExist").ToString();
                                    this.RegisterErrorInfo +=
                                        "\r\n" + string.Format(System.Windows.Application.Current.TryFindResource("Rg_Error_SomeHelp").ToString(), System.Windows.Application.Current.Resources["defaulterrrorinfo_"]);
                                }
                            }
                            break;
                        case RegisterResult.Invalid:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.BlackOrWithOutAccount;

                                    this.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("Rg_Error_Failed").ToString();
                                    this.RegisterErrorInfo += "\r\n" + string.Format(System.Windows.Application.Current.TryFindResource("Rg_Error_SomeHelp").ToString()
                                    , System.Windows.Application.Current.Resources["defaulterrrorinfo_"]);
                                }
                            }
                            break;
                        case RegisterResult.Memory:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.BlackOrWithOutAccount;
                                    this.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("Rg_Error_FailedBadMemory").ToString();
                                    this.RegisterErrorInfo += "\r\n" + string.Format(System.Windows.Application.Current.TryFindResource("Rg_Error_SomeHelp").ToString()
                                    , System.Windows.Application.Current.Resources["defaulterrrorinfo_"]);
                                }
                            }
                            break;
                        case RegisterResult.Expired:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.BlackOrWithOutAccount;

                                    // Uses the value Register saved rather than the current text
                                    // box value.
                                    this.InfoModel.RegisterEmail = MainViewModel.Instance.InitEmailAddress;

                                    this.RegisterErrorInfo = System.Windows.Application.Current.TryFindResource("Rg_Error_Expired").ToString();
                                    this.RegisterErrorInfo += "\r\n" + string.Format(System.Windows.Application.Current.TryFindResource("Rg_Error_SomeHelp").ToString()
                                    , System.Windows.Application.Current.Resources["defaulterrrorinfo_"]);
                                }
                            }
                            break;
                        // NetworkError sets only RgState, so RegisterErrorInfo keeps whatever it
                        // held before.
                        case RegisterResult.NetworkError:
                            {
                                if (this.IsHasClickRegister)
                                {
                                    this.RgState = RegisterState.RegisterOutOffNetWork;
                                }
                            }
                            break;
                    }

                    // Cleared after every result, including values with no case, so further
                    // results are ignored until Register sets it again. If the switch throws
                    // first, the catch logs the error and the flag stays true.
                    this.IsHasClickRegister = false;
                }
                catch (Exception ex)
                {
                    CommonRegister.Helpers.RegisterHelper.WriteLog("RegisterEvent-注册验证" + ex.Message + "\r\n");
                }
            }));
        }

        #endregion

        #region 初始化图标

        /// <summary>
        /// 初始化图片。
        /// </summary>
        internal void InitImages()
        {
            //初始化注册正常状态图标
            this.ImgSource = NewBitmapImage(ResourceDictionaryHelper.IconPath);

            //初始化注册错误状态图标
            this.ImgErrorSource = NewBitmapImage(ResourceDictionaryHelper.ErrorImagePath);

            //初始化注册错误状态小图标
            this.ImgSmallErrorSource = NewBitmapImage(ResourceDictionaryHelper.SmallErrorImagePath);

            //初始化重新注册成功状态图标
            this.ImgSuccessSource = NewBitmapImage(ResourceDictionaryHelper.SuccessImagePath);
        }

        private ImageSource NewBitmapImage(string iconPath)
        {
            string fullpath = null;

            BitmapImage bitImg = null;
            try
            {
                //有些资源以pack://开头
                if (iconPath.StartsWith("pack://"))
                {
                    bitImg = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
                    return bitImg;
                }

                // Path.Combine returns iconPath unchanged when it is already rooted, so absolute
                // paths pass through this step as they are.
                fullpath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), iconPath);

                if (File.Exists(fullpath))
                {
                    bitImg = new BitmapImage(new Uri(fullpath, UriKind.RelativeOrAbsolute));
                    return bitImg;
                }
                else
                {
                    bitImg = new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
                    return bitImg;
                }
            }
            catch (Exception ex)
            {

                // A failed load is written only to the console. The method then returns null,
                // because bitImg is assigned only after a BitmapImage has been built, and each
                // successful build returns at once.
                System.Console.WriteLine("RegisterWin_NewBitmapImage" + ex);
            }
            return bitImg;
        }

        #endregion

        #endregion

    }
}
