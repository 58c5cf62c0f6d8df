/*
 * Prepares the application-wide WPF resources and static settings for a registration UI. The
 * static constructor runs Init once. Init loads language strings for the thread culture, reads
 * product info from Settings.conf, merges a browser resource dictionary, and applies colors and
 * sizes from a design file. The public setters then let the host override these. Brush, size and
 * style setters write into Application.Current.Resources through ChangeResource. Image paths,
 * window chrome, banners, font family and the logon callback stay in static properties for other
 * code to read. Most loading steps catch or log their own exceptions, so a missing or bad file
 * leaves the defaults in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Xml;
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.Properties;
using CommonRegister.ViewModels;
using CommonRegister.Web;
using TS.Base;

// ReSharper disable once CheckNamespace

namespace CommonRegister.Helpers
{
    /// <summary>
    ///     资源辅助类
    /// </summary>
    public class ResourceDictionaryHelper
    {
        /// <summary>
        /// Set only after every step of Init has returned, so the whole loading sequence runs at
        /// most once per AppDomain.
        /// </summary>
        private static bool _isInit;

        /// <summary>
        /// Static field initializers such as the default ProductInfo run before this body. Any
        /// member access, including a host's first call to InitProductInfo, therefore triggers Init
        /// first, and the host's values replace whatever Settings.conf supplied.
        /// </summary>
        static ResourceDictionaryHelper()
        {
            Init();
        }

        /// <summary>
        ///     使用注册提示工具包所应用的产品信息
        /// </summary>
        public static ProductInfo ProductInfo { get; private set; } = new ProductInfo();

        /// <summary>
        ///     初始化注册提示所应用的产品信息
        /// </summary>
        /// <param name="info">要初始化的产品信息</param>
        /// <exception cref="Exception"></exception>
        public static void InitProductInfo(ProductInfo info)
        {
            // A null info or an empty ProductName throws a plain Exception with a localized
            // message and leaves the current ProductInfo untouched.
            if (info == null)
                throw new Exception(Resources.ResourceDictionaryHelper_ProductInfoIsNull);
            if (string.IsNullOrEmpty(info.ProductName))
                throw new Exception(Resources.ResourceDictionaryHelper_ProductNameIsNull);

            ProductInfo = info;
        }

        /// <summary>
        /// 初始化日志
        /// </summary>
        /// <param name="logger">日志组件</param>
        /// <param name="isLogTest">是否写测试日志</param>
        public static void InitLogger(TS.Base.ILogBase logger, bool isLogTest = false)
        {
            // Both settings are forwarded to LogHelper, which every WriteLog call in this class
            // goes through.
            LogHelper.InitLogger(logger);
            LogHelper.IsLogTest = isLogTest;
        }

        /// <summary>
        ///     来自 Windows 中的用户界面语言。
        ///     例如：当 Windows 安装的是中文简体时，且用户设置的界面语言是中文繁体时，则获取是中文繁体。
        ///     该语言就是 用户界面 时将调用的语言界面。
        /// </summary>
        public static CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        ///     初始化当前语言资源
        /// </summary>
        /// <param name="culture">当前语言</param>
        public static void InitLanguageResource(CultureInfo culture)
        {
            //如果之前已经初始化过
            if (culture == CurrentCulture)
                return;

            // The early return above compares CultureInfo by reference, so a different instance of
            // the same culture still reloads. Passing null before any culture is set also returns
            // immediately.
            try
            {
                // Assigned before loading because both loaders read it through
                // GetCurrentLangugeFlag. It stays assigned even if a loader throws and the error
                // is only logged.
                CurrentCulture = culture;
                WriteLog(string.Format("InitLanguageResource...{0}", culture));

                // XML strings are loaded first, and the XAML dictionary then overwrites any key
                // they share, so XAML text wins on conflicts.
                LoadXmlLanguageResource();
                LoadXamlLanguageResource();
            }
            catch (Exception ex)
            {
                WriteLog("初始化当前语言资源异常" + ex.Message + "\r\n");
            }
        }

        /// <summary>
        ///     加载xml格式的语言资源
        /// </summary>
        private static void LoadXmlLanguageResource()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The resource name comes from the language flag, for example
            // "CommonRegister.Resources.zh-cn.xml" for zh-CN or "CommonRegister.Resources.fr.xml"
            // for fr-FR. A missing resource falls back to the en-us file.
            Stream stream = assembly.GetManifestResourceStream(string.Format("CommonRegister.Resources.{0}.xml", GetCurrentLangugeFlag()));
            if (stream == null)
            {
                stream = assembly.GetManifestResourceStream(string.Format("CommonRegister.Resources.{0}.xml", "en-us"));
            }
            if (stream == null)
            {
                return;
            }
            // Without a running Application there is no dictionary to fill, so the stream is
            // released and nothing is loaded.
            if (System.Windows.Application.Current == null)
            {
                stream.Dispose();
                return;
            }
            XmlReader xmlReader = XmlReader.Create(stream);
            try
            {
                // Each "add" element supplies a key attribute and trimmed inner text. An exception
                // on any element ends the loop silently, and the entries added before it remain.
                while (xmlReader.Read())
                {
                    if (XmlNodeType.Element == xmlReader.NodeType && xmlReader.Name.Equals("add"))
                    {
                        string strKey = xmlReader.GetAttribute("key");
                        string strValue = xmlReader.ReadElementString().Trim();

                        // Unknown keys are added and existing keys are overwritten, so strings
                        // loaded for an earlier culture are replaced rather than duplicated.
                        if (!System.Windows.Application.Current.Resources.Contains(strKey))
                        {
                            System.Windows.Application.Current.Resources.Add(strKey, strValue);
                            continue;
                        }

                        System.Windows.Application.Current.Resources[strKey] = strValue;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The reader is disposed first, and then the stream is disposed explicitly, since
                // XmlReader.Create does not close its input by default.
                if (xmlReader != null)
                {
                    xmlReader.Dispose();
                    xmlReader = null;
                }
                stream.Dispose();
            }
        }

        /// <summary>
        ///     加载xaml格式的语言资源
        /// </summary>
        private static void LoadXamlLanguageResource()
        {
            // Loads "Resources/{flag}.xaml", for example "Resources/de.xaml". If that dictionary
            // cannot be loaded, the exception leaves this method and is logged by
            // InitLanguageResource. Each value is stored as its ToString text, and an entry that
            // fails, such as one with a null value, is skipped alone.
            foreach (var item in new ResourceDictionary { Source = new System.Uri(String.Format("Resources/{0}.xaml", GetCurrentLangugeFlag()), System.UriKind.Relative) })
            {
                try
                {
                    if (item is DictionaryEntry)
                    {
                        var kvp = (DictionaryEntry)item;
                        string key = kvp.Key.ToString();
                        string value = kvp.Value.ToString();

                        if (System.Windows.Application.Current.Resources.Contains(key))
                        {
                            System.Windows.Application.Current.Resources[key] = value;
                        }
                        else
                        {
                            System.Windows.Application.Current.Resources.Add(key, value);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns "" when no culture is set. A culture whose three-letter Windows language name
        /// matches zh-cn or zh-tw maps to that full tag. Every other culture maps to its lower-case
        /// two-letter ISO code, for example "ar" for ar-SA or "en" for en-GB. The result selects
        /// both resource file names.
        /// </summary>
        internal static string GetCurrentLangugeFlag()
        {
            string strLanguageFlag = string.Empty;
            if (CurrentCulture == null)
            {
                return strLanguageFlag;
            }

            CultureInfo cultureZHCN = new CultureInfo("zh-cn");
            CultureInfo cultureZHTW = new CultureInfo("zh-tw");
            if (CurrentCulture.ThreeLetterWindowsLanguageName == cultureZHCN.ThreeLetterWindowsLanguageName)
            {
                strLanguageFlag = "zh-cn";
            }
            else if (CurrentCulture.ThreeLetterWindowsLanguageName == cultureZHTW.ThreeLetterWindowsLanguageName)
            {
                strLanguageFlag = "zh-tw";
            }
            else
            {
                strLanguageFlag = CurrentCulture.TwoLetterISOLanguageName;
            }
            return strLanguageFlag;
        }

        /// <summary>
        /// Unlike GetCurrentLangugeFlag, this keys on the two-letter code "zh" and returns the
        /// culture's own name. For example, zh-HK gives "zh-hk" here, whatever flag the
        /// Windows-name comparison produces.
        /// </summary>
        internal static string GetCurrentCultureName()
        {
            string name = string.Empty;

            if (CurrentCulture == null)
            {
                return (name.ToLower());
            }

            // This returns the full culture name only for Chinese ("zh-cn", "zh-tw"); otherwise
            // it returns the two-letter code, for example "fr" for fr-FR. The result is always
            // lower case, and it is empty when no culture is set.
            if (CurrentCulture.TwoLetterISOLanguageName.Equals("zh", StringComparison.InvariantCultureIgnoreCase))
            {
                name = CurrentCulture.Name;
            }
            else
            {
                name=CurrentCulture.TwoLetterISOLanguageName;
            }
            return (name.ToLower());
        }

        /// <summary>
        /// True for any Arabic culture, such as ar-EG, because all of them yield the flag "ar". It
        /// is false when no culture is set.
        /// </summary>
        internal static bool IsArabel
        {
            get
            {
                return (CurrentCulture != null) && (GetCurrentLangugeFlag() == "ar");
            }
        }

        /// <summary>
        /// A blank color uses the default. Text the converter cannot parse, such as "blue-ish" with
        /// default "#eeeeee", also falls back to the default brush. The default itself is converted
        /// outside any further catch, so it must be a valid color string.
        /// </summary>
        private static SolidColorBrush GetColorBrush(BrushConverter converter, string color, string colorDefault = "#000000")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(color))
                {
                    color = colorDefault;
                }

                return (SolidColorBrush)converter.ConvertFromString(color);
            }
            catch
            {
                return (SolidColorBrush)converter.ConvertFromString(colorDefault);
            }
        }

        /// <summary>
        /// 初始化资源辅助类
        /// </summary>
        internal static void Init()
        {
            // The guard also covers repeated explicit calls after the static constructor has
            // already run Init.
            if (_isInit) return;

            // Uses the thread's CurrentCulture, not CurrentUICulture, and goes through the same
            // reference check as a host call would.
            InitLanguageResource(System.Globalization.CultureInfo.CurrentCulture);

            try
            {
                // Settings.conf is read from the application base directory. When it has no
                // ProductName, Product is copied into it, so ProductName is filled whenever the
                // file provides a Product.
                string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.conf");

                if (File.Exists(strPath))
                {
                    ProductInfo = ConvertHelper.DeserializeObject<ProductInfo>(File.ReadAllText(strPath));
                    if (string.IsNullOrEmpty(ProductInfo.ProductName))
                        ProductInfo.ProductName = ProductInfo.Product;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("读取配置文件(Settings.conf)失败：" + ex.Message + "\r\n");
            }

            try
            {
                // This pack URI points at BrowserHelper.xaml inside the CommonRegister assembly.
                // The _isInit guard keeps it from being merged more than once.
                Uri uri = new Uri("/CommonRegister;component/BrowserHelper/BrowserHelper.xaml", UriKind.RelativeOrAbsolute);

                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = uri });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("加载BrowserHelper.xaml资源失败" + ex.Message + "\r\n");
            }

            // Design colors are applied after the language and browser dictionaries, so the keys
            // set there replace any of the same name in the merged dictionary at lookup.
            DesignColorOrFont();

            ExtendedWebBrowser.SetBrowserEmulation();

            // Reached only if every step above returns. Those steps catch their own exceptions,
            // apart from SetBrowserEmulation.
            _isInit = true;
        }

        /// <summary>
        /// Reads "Settings.设计" beside the entry assembly. Any failure to locate, read or
        /// deserialize it falls back to a fresh RegisterData, so every resource below still gets a
        /// value.
        /// </summary>
        private static void DesignColorOrFont()
        {
            try
            {
                RegisterData registerData = null;

                try
                {
                    string registerPath = Path.Combine(
    Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Settings.设计");

                    if (File.Exists(registerPath))
                    {
                        using (var fs = new FileStream(registerPath, FileMode.Open, FileAccess.Read))
                        {
                            using (var streamReader = new StreamReader(fs))
                            {
                                string str = streamReader.ReadToEnd();
                                if (!string.IsNullOrEmpty(str))
                                    registerData = ConvertHelper.DeserializeObject<RegisterData>(str);
                            }
                        }
                    }
                }
                catch
                {
                }

                if (registerData == null)
                {
                    registerData = new RegisterData();
                }

                #region Color设置项
                try
                {
                    BrushConverter converter = new BrushConverter();
                    // Each color falls back to its own default when missing or invalid, for
                    // example TitleBackColor to #eeeeee and TextForeColor to #ff0000.
                    SetResource("TitleBackgroundBrush", GetColorBrush(converter, registerData.TitleBackColor, "#eeeeee"));
                    SetResource("LinkForegroundBrush", GetColorBrush(converter, registerData.LinkForeColor, "#eeeeee"));
                    SetResource("ButtonBackground", GetColorBrush(converter, registerData.BuyButtonBackColor, "#eeeeee"));
                    double size = 14;
                    // The parse uses the current culture's number format. Non-numeric or missing
                    // text gives 14.
                    if (!double.TryParse(registerData.TextFontSize, out size))
                    {
                        size = 14;
                    }
                    SetResource("FontSize", size);
                    SetResource("TextForegroundBrush", GetColorBrush(converter, registerData.TextForeColor, "#ff0000"));
                    SetResource("FocusBorderBrush", GetColorBrush(converter, registerData.ButtonBackColor, "#eeeeee"));
                    // Passing null forces the default, so the design file cannot set
                    // ErrorBorderBrush; only SetErrorBrush can change it.
                    SetResource("ErrorBorderBrush", GetColorBrush(converter, null, "#888888"));
                    SetResource("CheckBoxAndAddImageForegroundBrush", GetColorBrush(converter, registerData.CheckBoxAndAddImageColor, "#eeeeee"));

                    IsShowDeviceLimit = registerData.IsShowDeviceLimit;
                    // A blank IconPath in the file keeps any path already set.
                    if (!string.IsNullOrWhiteSpace(registerData.IconPath))
                    {
                        IconPath = registerData.IconPath;
                    }
                    double dHeightPx = 0;
                    // A missing or non-numeric title height becomes 28.
                    if (!double.TryParse(registerData.TitleHeightPx, out dHeightPx))
                    {
                        dHeightPx = 28;
                    }
                    SetResource("TitleHeight", dHeightPx);
                }
                catch (Exception exCom)
                {
                    WriteLog("初始化Color资源失败" + exCom.Message + "\r\n");
                }

                #endregion
            }
            catch (Exception ex)
            {
                WriteLog("初始化Color资源失败" + ex.Message + "\r\n");
            }
        }

        /// <summary>
        /// Uses the indexer, which adds or replaces the key. Any failure, such as no running
        /// Application, is ignored and the resource stays unset.
        /// </summary>
        private static void SetResource(string resourceKey, object resourceValue)
        {
            try
            {
                System.Windows.Application.Current.Resources[resourceKey] = resourceValue;
            }
            catch
            {
                ;
            }
        }

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("ResourceDictionaryHelper." + log);
        }
        /// <summary>
        /// Unlike SetResource, this does not catch, so calling it without a running Application
        /// throws to the caller. The BeginInit/EndInit pair brackets the remove-and-set as one
        /// change to the dictionary.
        /// </summary>
        private static void ChangeResource(string resourceName, object resourceValue)
        {
            ResourceDictionary resources = System.Windows.Application.Current.Resources;
            resources.BeginInit();
            if (resources.Contains(resourceName))
            {
                resources.Remove(resourceName);
            }
            resources[resourceName] = resourceValue;
            resources.EndInit();
        }

        /// <summary>
        ///     是否显示设备连接限制，默认显示
        /// </summary>
        internal static bool IsShowDeviceLimit { get; private set; }

        /// <summary>
        ///     设置是否显示设备连接限制，默认显示
        /// </summary>
        /// <param name="value">值</param>
        public static void SetIsShowDeviceLimit(bool value)
        {
            // Overrides the value that DesignColorOrFont read from the design file.
            IsShowDeviceLimit = value;
        }

        /// <summary>
        ///     设置CheckBox和AddImage的前景颜色
        /// </summary>
        /// <param name="value">值</param>
        public static void SetCheckBoxAndAddImageColor(System.Windows.Media.Brush value)
        {
            // Like the other brush, size and style setters below, this replaces the application
            // resource, so it takes precedence over the design-file value set during Init.
            ChangeResource("CheckBoxAndAddImageForegroundBrush", value);
        }

        /// <summary>
        ///     设置注册按钮的样式
        /// </summary>
        /// <param name="value">值</param>
        public static void SetRegisterButtonStyle(System.Windows.Style value)
        {
            // The style keys set here and below are not written by Init, so they exist in
            // application resources only after these setters are called.
            ChangeResource("RegisterButtonStyle", value);
        }

        /// <summary>
        ///     设置购买按钮的样式
        /// </summary>
        /// <param name="value">值</param>
        public static void SetBuyButtonStyle(System.Windows.Style value)
        {
            ChangeResource("BuyButtonStyle", value);
        }

        /// <summary>
        ///     设置购买按钮的背景颜色
        /// </summary>
        /// <param name="value">值</param>
        public static void SetBuyButtonBrush(System.Windows.Media.Brush value)
        {
            ChangeResource("ButtonBackground", value);
        }

        /// <summary>
        ///     设置边界按钮的样式
        /// </summary>
        /// <param name="value">值</param>
        public static void SetBorderButtonStyle(System.Windows.Style value)
        {
            ChangeResource("BorderButtonStyle", value);
        }

        /// <summary>
        ///     设置对话框的样式
        /// </summary>
        /// <param name="value">值</param>
        public static void SetMsgBoxStyle(System.Windows.Style value)
        {
            ChangeResource("MsgBoxStyle", value);
        }

        /// <summary>
        ///     设置错误颜色
        /// </summary>
        /// <param name="value">值</param>
        public static void SetErrorBrush(System.Windows.Media.Brush value)
        {
            ChangeResource("ErrorBorderBrush", value);
        }

        /// <summary>
        ///     设置焦点颜色（原始默认为:#eeeeee）
        /// </summary>
        /// <param name="value">值</param>
        public static void SetFocusBorderBrush(System.Windows.Media.Brush value)
        {
            ChangeResource("FocusBorderBrush", value);
        }

        /// <summary>
        ///     设置链接颜色
        /// </summary>
        /// <param name="value">值</param>
        public static void SetLinkBrush(System.Windows.Media.Brush value)
        {
            ChangeResource("LinkForegroundBrush", value);
        }

        /// <summary>
        ///     设置文字前景颜色（原始默认为:Red）
        /// </summary>
        /// <param name="value">值</param>
        public static void SetTextBrush(System.Windows.Media.Brush value)
        {
            ChangeResource("TextForegroundBrush", value);
        }

        /// <summary>
        ///     设置标题背景颜色
        /// </summary>
        /// <param name="value">值</param>
        public static void SetTitleBackgroundBrush(System.Windows.Media.Brush value)
        {
            ChangeResource("TitleBackgroundBrush", value);
        }

        /// <summary>
        ///     设置全局字体大小
        /// </summary>
        /// <param name="value">全局字体大小</param>
        public static void SetFontSize(double value)
        {
            // Replaces the FontSize resource that Init sets to 14 or to the design file's
            // TextFontSize.
            ChangeResource("FontSize", value);
        }

        /// <summary>
        ///     设置标题高度
        /// </summary>
        /// <param name="value">标题高度</param>
        public static void SetTitleHeight(double value)
        {
            // Replaces the TitleHeight resource that Init sets to 28 or to the design file's
            // TitleHeightPx.
            ChangeResource("TitleHeight", value);
        }

        /// <summary>
        ///     标题中显示的小图标的路径
        /// </summary>
        internal static string IconPath { get; private set; }

        /// <summary>
        ///     设置标题中显示的小图标的路径
        /// </summary>
        /// <param name="imagePath">小图标的路径</param>
        public static void SetIconPath(string imagePath)
        {
            // Stored only in the static property; no resource is updated, so readers pick up the
            // change the next time they read IconPath.
            IconPath = imagePath;
        }

        /// <summary>
        ///     显示错误的图片的路径
        /// </summary>
        internal static string ErrorImagePath { get; private set; }

        /// <summary>
        ///     设置显示错误的图片的路径
        /// </summary>
        /// <param name="imagePath">图片的路径</param>
        public static void SetErrorImagePath(string imagePath)
        {
            // Only stored; nothing in this class sets a default, so the property stays null until
            // this is called.
            ErrorImagePath = imagePath;
        }

        /// <summary>
        ///     显示小错误的图片的路径
        /// </summary>
        internal static string SmallErrorImagePath { get; private set; }

        /// <summary>
        ///     设置显示小错误的图片的路径
        /// </summary>
        /// <param name="imagePath">图片的路径</param>
        public static void SetSmallErrorImagePath(string imagePath)
        {
            SmallErrorImagePath = imagePath;
        }

        /// <summary>
        ///     显示成功的图片的路径
        /// </summary>
        internal static string SuccessImagePath { get; private set; }

        /// <summary>
        ///     设置显示成功的图片的路径
        /// </summary>
        /// <param name="imagePath">图片的路径</param>
        public static void SetSuccessImagePath(string imagePath)
        {
            SuccessImagePath = imagePath;
        }

        /// <summary>
        ///     窗口圆角
        /// </summary>
        internal static CornerRadius WindowCorner { get; private set; } = new CornerRadius(10);

        /// <summary>
        ///     设置窗口圆角
        /// </summary>
        /// <param name="corner"></param>
        public static void SetWindowCorner(CornerRadius corner)
        {
            // Defaults to a uniform radius of 10 until overridden.
            WindowCorner = corner;
        }

        /// <summary>
        ///     窗口阴影
        /// </summary>
        internal static Effect WindowShadow { get; private set; }

        /// <summary>
        ///     设置窗口阴影
        /// </summary>
        /// <param name="effect"></param>
        public static void SetWindowShadow(Effect effect)
        {
            // Stays null unless set.
            WindowShadow = effect;
        }

        /// <summary>
        ///     窗口边框笔刷
        /// </summary>
        internal static Brush WindowBorderBrush { get; private set; } = new SolidColorBrush(Color.FromRgb(238, 238, 238));

        /// <summary>
        ///     设置窗口边框笔刷
        /// </summary>
        /// <param name="brush"></param>
        public static void SetWindowBorderBrush(Brush brush)
        {
            // The default RGB(238, 238, 238) equals #eeeeee, the same fallback used for most
            // design colors.
            WindowBorderBrush = brush;
        }

        /// <summary>
        ///     登录之前的横幅
        /// </summary>
        internal static object LogonBanner { get; private set; }

        /// <summary>
        ///     设置登录之前的横幅
        /// </summary>
        /// <param name="banner"></param>
        public static void SetLogonBanner(object banner)
        {
            // Stored as object, so the host may pass any content.
            LogonBanner = banner;
        }

        /// <summary>
        ///     使用协议许可证时未登录页面顶部的区域
        /// </summary>
        internal static object NoLogonHeader { get; private set; }

        /// <summary>
        ///     设置使用协议许可证时未登录页面顶部的区域
        /// </summary>
        /// <param name="obj"></param>
        public static void SetNoLogonHeader(object obj)
        {
            // Stored as object and stays null until this is called.
            NoLogonHeader = obj;
        }

        /// <summary>
        ///     使用协议许可证时登录成功页面顶部的区域
        /// </summary>
        internal static object LogonHeader { get; private set; }

        /// <summary>
        ///     设置使用协议许可证时登录成功页面顶部的区域
        /// </summary>
        /// <param name="obj"></param>
        public static void SetLogonHeader(object obj)
        {
            // Stored as object and stays null until this is called.
            LogonHeader = obj;
        }

        /// <summary>
        /// Null means no override: SetFontFamilyForWindow leaves the window's font as it is until
        /// SetFontFamily supplies one.
        /// </summary>
        protected static System.Windows.Media.FontFamily _fontFamily = null;
        public static void SetFontFamily(System.Windows.Media.FontFamily obj)
        {
            _fontFamily = obj;
        }

        /// <summary>
        /// Takes effect only for windows passed here, and only after SetFontFamily has been called.
        /// </summary>
        internal static void SetFontFamilyForWindow(Window win)
        {
            if (_fontFamily != null)
            {
                win.FontFamily = _fontFamily;
            }
        }

        /// <summary>
        ///     是否成功登录时显示默认界面
        /// </summary>
        public static bool IsShowDefaultViewAtLogonSuccess { get; protected set; } = true;

        /// <summary>
        /// Set together with IsShowDefaultViewAtLogonSuccess through SetLogonSuccess, and may be
        /// null.
        /// </summary>
        public static Action LogonSuccessAction { get; protected set; }

        /// <summary>
        ///     设置是否成功登录时显示默认界面
        /// </summary>
        /// <param name="isShowDefaultView">Boolean</param>
        /// <param name="logonSuccessAction">成功后的回调Action</param>
        public static void SetLogonSuccess(bool isShowDefaultView, Action logonSuccessAction)
        {
            // Both values are replaced together, so passing a null action clears any earlier
            // callback.
            IsShowDefaultViewAtLogonSuccess = isShowDefaultView;
            LogonSuccessAction = logonSuccessAction;
        }
    }
}
