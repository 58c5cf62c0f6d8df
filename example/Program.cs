/*
 * Hosts the registration library and the purchase module in one WPF program. The setup calls run
 * before any window opens: product information and language first, then the static callback hooks
 * that both libraries call back through. One Host object serves both libraries as logger, GA
 * reporter, HTTP client and registration service, and it writes everything to a single log file.
 * The native wrappers live for the whole Run call and are disposed once it returns.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using CommonRegister.Helpers;
using CommonRegister.Models;
using IosManager;
using IxdeNia.Helpers;
using SignerManger;
using TS.Base;

namespace Example
{
    /// <summary>
    /// A host program: sets up the registration dialogs (001) and the purchase module (002), shows
    /// one button per dialog, and makes and disposes the native wrappers (003, 004).
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Host.Log writes into this folder, and CompressLog zips its contents for the feedback
        /// window.
        /// </summary>
        private static readonly string LogFolder = Path.Combine(Path.GetTempPath(), "Example", "Logs");
        /// <summary>
        /// The same culture goes to the language resources, the old registration window and the
        /// feedback window.
        /// </summary>
        private static readonly CultureInfo Culture = new CultureInfo("en-US");
        /// <summary>
        /// A single instance is handed to every Init call, so all log and GA output ends up in one
        /// file.
        /// </summary>
        private static readonly Host TheHost = new Host();

        /// <summary>
        /// This reads from ResourceDictionaryHelper, so it holds a value only after InitProductInfo
        /// has run in SetUpRegisterDialogs.
        /// </summary>
        private static string ProductName => ResourceDictionaryHelper.ProductInfo.ProductName;

        /// <summary>
        /// WPF needs the main thread to be STA before it can create windows.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The Application is created before the setup calls, so Application.Current already
            // exists while they run.
            var app = new Application();
            SetUpRegisterDialogs();
            SetUpPurchaseModule();

            // Both wrappers are disposed in reverse order once Run returns, which happens after
            // the application shuts down.
            using (new DeviceAppServerManger())
            using (new SignerMangerWrapper())
            {
                // Run blocks until the application shuts down.
                app.Run(CreateMainWindow());
            }
        }

        private static void SetUpRegisterDialogs()
        {
            // This must come first, because ProductName and anything else that reads ProductInfo
            // depend on it.
            ResourceDictionaryHelper.InitProductInfo(new ProductInfo { Brand = "Example", Product = "example", ProductID = 1, ProductName = "Example" });
            ResourceDictionaryHelper.InitLogger(TheHost);
            ResourceDictionaryHelper.InitLanguageResource(Culture);
            // ConfigurationManager.AppSettings returns null when a key is missing from App.config,
            // and the same holds for every other setting read here.
            NewRegisterBuyHelper.AccountDomain = ConfigurationManager.AppSettings["AccountDomain"];

            // Each hook either opens a configured page or only logs the request; the result and
            // info arguments passed in are not looked at beyond the result.
            CommonUrlAction.OpenBrowserAction = OpenUrl;
            CommonUrlAction.GACollectAction = (category, action, label) => TheHost.Info("GA {0} {1} {2}", category, action, label);
            CommonUrlAction.OfficalBuyProductAction = buyType => OpenUrl(ConfigurationManager.AppSettings["BuyPageUrl"]);
            CommonUrlAction.RegisterStateChangedAction = (result, info) => TheHost.Info("Register state: {0}", result);
            CommonUrlAction.SupportAction = () => TheHost.Info("Support asked for");
            CommonUrlAction.RegisterQueryAction = () => TheHost.Info("Registration query asked for");
            CommonUrlAction.OrderProblemAction = () => TheHost.Info("Order problem reported");
            // The pid becomes part of the zip's file name, and the text argument is ignored. For
            // example, pid 42 makes Example_42.zip in the temp folder from the Logs folder.
            CommonUrlAction.CompressLog = (pid, text) =>
                FeedBackHelper.CreateZipFile(LogFolder, true, Path.GetTempPath(), "Example_" + pid + ".zip");
        }

        private static void SetUpPurchaseModule()
        {
            // All four Init calls receive the same Host instance.
            TSChinesePurchaseInitHelper.InitLogger(TheHost);
            TSChinesePurchaseInitHelper.InitGABase(TheHost);
            TSChinesePurchaseInitHelper.InitRegisters(TheHost);
            TSChinesePurchaseInitHelper.InitNetworkRequests(TheHost);
            // These hooks are multicast with +=, so calling this method twice would make each of
            // them run twice.
            TSChinesePurchaseInitHelper.FeedBackFunc += () => FeedBackHelper.ShowFeedBackWin(Culture);
            TSChinesePurchaseInitHelper.JumpWebBuyFunc += () => OpenUrl(ConfigurationManager.AppSettings["BuyPageUrl"]);
            TSChinesePurchaseInitHelper.PrivacyPolicyFunc += () => OpenUrl(ConfigurationManager.AppSettings["PrivacyPolicyUrl"]);
            TSChinesePurchaseInitHelper.UserAgreementFunc += () => OpenUrl(ConfigurationManager.AppSettings["UserAgreementUrl"]);
            TSChinesePurchaseInitHelper.UserRegisterSuccesFunc += () => TheHost.Info("Registered from the purchase module");
        }

        private static Window CreateMainWindow()
        {
            // SizeToContent sizes the window to fit the stack of buttons.
            var window = new Window { Title = "Example host", SizeToContent = SizeToContent.WidthAndHeight };
            var buttons = new StackPanel { Margin = new Thickness(12) };
            // Builds a button, connects its click to the given action, and appends it to the
            // panel.
            void Add(string text, Action click)
            {
                var button = new Button { Content = text, Margin = new Thickness(4), Padding = new Thickness(8, 4, 8, 4) };
                button.Click += (s, e) => click();
                buttons.Children.Add(button);
            }

            // Dialogs that receive the window are opened with it as their owner; the method groups
            // passed below take no owner.
            Add("Old registration", () => RegisterHelper.ShowReigster(Culture, ProductName, window));
            Add("Account logon and centre", NewRegisterBuyHelper.ShowRegister);
            Add("Purchase page", () => NewRegisterBuyHelper.ShowCNBuy(ConfigurationManager.AppSettings["BuyPageUrl"], window));
            Add("Device limit", NewRegisterBuyHelper.ShowDeviceLimitDialog);
            Add("Feedback", () => FeedBackHelper.ShowFeedBackWin(Culture, 0, "", window));
            Add("Purchase module", TSChinesePurchaseBaseHelper.ShowPurchaseDialog);
            window.Content = buttons;
            return window;
        }

        private static void OpenUrl(string url)
        {
            // The URL is handed to the shell's default handler; a null URL, for example from a
            // missing appSettings key, makes Process.Start throw.
            Process.Start(url);
        }

        /// <summary>The host's services that the libraries call: log, GA, HTTP and registration.</summary>
        private sealed class Host : ILogBase, IGABase, IHttpRequestBase, IRegisters
        {
            /// <summary>
            /// A single static HttpClient is shared by every Get call.
            /// </summary>
            private static readonly HttpClient Client = new HttpClient();

            public void Log(string message)
            {
                // CreateDirectory does nothing if the folder already exists, so calling it on
                // every write is harmless.
                Directory.CreateDirectory(LogFolder);
                // Each line starts with the local time in the sortable "s" format.
                File.AppendAllText(Path.Combine(LogFolder, "example.log"), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
            }

            public void Info(string format, params object[] args)
            {
                // With no arguments the text is written as it stands, so braces in a plain message
                // are never parsed as format placeholders.
                Log(args == null || args.Length == 0 ? format : string.Format(format, args));
            }

            public void Error(string message, Exception exception)
            {
                Log(message + " " + exception);
            }

            /// <summary>
            /// Only category, action and label are recorded; type, ga3, ga4 and isAsync are
            /// ignored.
            /// </summary>
            public void SendGAReport(int type, string ga3, string ga4, string category, string action, string label, bool isAsync)
            {
                Info("GA {0} {1} {2}", category, action, label);
            }

            public HttpResponseInfo Get(string url, Dictionary<string, string> headers, int connectTimeout, int readTimeout)
            {
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                // A null header dictionary is treated as empty.
                foreach (var header in headers ?? new Dictionary<string, string>())
                {
                    // A header that HttpRequestHeaders refuses, such as a content header, is
                    // skipped without an error.
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                try
                {
                    var send = Client.SendAsync(request);
                    // Both timeouts are added into one wait in milliseconds, so 5000 and 10000
                    // allow 15 seconds in total.
                    if (!send.Wait(connectTimeout + readTimeout))
                    {
                        return new HttpResponseInfo { Status = HttpStatus.Timeout };
                    }
                    var response = send.Result;
                    // A 2xx reply maps to Success and 429 maps to RequestLimit; any other code,
                    // such as 404 or 500, maps to Failed.
                    var status = response.IsSuccessStatusCode ? HttpStatus.Success
                        : (int)response.StatusCode == 429 ? HttpStatus.RequestLimit : HttpStatus.Failed;
                    return new HttpResponseInfo
                    {
                        Status = status,
                        Headers = response.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value)),
                        Content = response.Content.ReadAsStringAsync().Result
                    };
                }
                catch (Exception ex)
                {
                    // Any exception, including one wrapped in an AggregateException by Wait or
                    // Result, is logged and reported as Failed.
                    Error("GET " + url, ex);
                    return new HttpResponseInfo { Status = HttpStatus.Failed };
                }
            }

            public bool IEmailAndCodeRegister(string email, string code)
            {
                // The purchase module's email-and-code registration goes through the old
                // registration helper.
                return RegisterHelper.AutoRegister(email, code);
            }

            public void SetEmailAndCodeOnRegisterWin(string email, string code)
            {
                // Opens the old registration window prefilled with the email and code, owned by
                // the main window.
                RegisterHelper.ShowReigster(Culture, ProductName, email, code, Application.Current.MainWindow);
            }
        }
    }
}
