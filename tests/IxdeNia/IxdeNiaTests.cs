/*
 * Tests the IxdeNia module's activation, SMS code, plan list, order submit and order status jobs
 * against a fake host that scripts HTTP replies and registration results and records every call.
 * Each test calls StartHost, which puts a new Host into AidedBase's three ports before InitData.
 * Tests then read what the host recorded and the module's static fields. Activation runs in the
 * background, so those tests poll with WaitFor instead of asserting right away.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;
using IxdeNia.ViewModels;
using TS.Base;
using Xunit;

namespace Tests.IxdeNia
{
    /// <summary>
    /// 002_IxdeNia's jobs that run without WPF, with the test standing in for the host program's
    /// HTTP client, GA reporter and register. The module's state is static, so these run in order.
    /// </summary>
    public class IxdeNiaTests
    {
        /// <summary>
        /// One object stands in for all three ports. Its public fields script the replies and
        /// collect the calls, so a test can change a reply between steps.
        /// </summary>
        private sealed class Host : IHttpRequestBase, IGABase, IRegisters
        {
            /// <summary>
            /// Every Get returns this Status with Content, which starts as null.
            /// </summary>
            public HttpStatus Status = HttpStatus.Success;
            public string Content;
            /// <summary>
            /// Starts false, so each registration fails until a test sets it.
            /// </summary>
            public bool RegisterResult;
            public readonly List<string> Urls = new List<string>();
            public readonly List<Dictionary<string, string>> Headers = new List<Dictionary<string, string>>();
            public readonly List<string> Registered = new List<string>();

            /// <summary>
            /// Records the URL and header map in call order and ignores both timeouts.
            /// </summary>
            public HttpResponseInfo Get(string url, Dictionary<string, string> headers, int connectTimeout, int readTimeout)
            {
                Urls.Add(url);
                Headers.Add(headers);
                return new HttpResponseInfo { Status = Status, Content = Content };
            }

            public void SendGAReport(int type, string ga3, string ga4, string category, string action, string label, bool isAsync)
            {
            }

            public bool IEmailAndCodeRegister(string email, string code)
            {
                // The lock keeps the list intact when the view model registers from another
                // thread.
                lock (Registered) Registered.Add(email + " " + code);
                return RegisterResult;
            }

            public void SetEmailAndCodeOnRegisterWin(string email, string code)
            {
            }
        }

        /// <summary>
        /// A new Host per test means URLs, headers and registrations from earlier tests never show
        /// up in later asserts.
        /// </summary>
        private static Host StartHost()
        {
            var host = new Host();
            AidedBase.NetworkRequestsPort = host;
            AidedBase.GABasePort = host;
            AidedBase.RegistersPort = host;
            AidedBase.InitData();
            return host;
        }

        /// <summary>
        /// Polls every 20 ms for at most 10 s, then asserts once more, so a job that never finishes
        /// fails the test instead of hanging it.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000) Thread.Sleep(20);
            Assert.True(done());
        }

        [Fact]
        public void ActivationRegistersTheOrderCodeTwiceThenRetriesToSuccess()
        {
            var host = StartHost();
            var order = new OrderInformation
            {
                CustomOid = "A1",
                Email = "user@mail.example",
                Items = new List<ItemPro> { new ItemPro { GoodsName = "Year", Quantity = 1, RegCode = "CODE-1", Amount = 99 } }
            };

            // The constructor starts activation by itself. While RegisterResult is false, the test
            // expects two register attempts with the order's email and code before the state
            // becomes Failed.
            var model = new ActivationAndOrderDetailViewModel(order);
            WaitFor(() => model.ActivationModeType == ActivationType.Failed);

            Assert.Equal(new[] { "user@mail.example CODE-1", "user@mail.example CODE-1" }, host.Registered);
            // The copy text joins order number, goods name, quantity, amount with the yuan sign,
            // email and code into one bracketed line.
            Assert.Equal("<订单号:A1><商品名称:Year><数量:1><支付金额:99¥><邮箱:user@mail.example><激活码:CODE-1>", model.CopyContent());

            // After RegisterResult is flipped, the retry command makes a third attempt, which
            // succeeds and clears the toast.
            host.RegisterResult = true;
            model.ActivationFailedRetry.Execute(null);
            WaitFor(() => model.ActivationModeType == ActivationType.Succes);
            Assert.Equal(ToastType.None, model.CurrentModeType);
            Assert.Equal(3, host.Registered.Count);
        }

        [Fact]
        public void ActivationWithoutARegistrationCodeFailsWithoutCallingTheHost()
        {
            var host = StartHost();
            host.RegisterResult = true;

            // With no items there is no registration code, so activation fails without reaching
            // the host, and Amount shows the text "null".
            var model = new ActivationAndOrderDetailViewModel(new OrderInformation { Email = "user@mail.example" });
            WaitFor(() => model.ActivationModeType == ActivationType.Failed);

            Assert.Empty(host.Registered);
            Assert.Equal("null", model.Amount);
        }

        [Theory]
        [InlineData(HttpStatus.Success, "403", "用户调用频率过高,同一个手机号请求间隔60s.")]
        [InlineData(HttpStatus.Failed, null, "无返回数据")]
        public void VerifyCodeRequestReportsTheHostsRefusal(HttpStatus status, string content, string message)
        {
            var host = StartHost();
            host.Status = status;
            host.Content = content;

            // The request runs inside GetInstance. A "403" body and a failed reply both leave the
            // status field at "403", each with its own message.
            var server = PhoneVerifyCodeServer.GetInstance("13800000000");

            Assert.False(server._getVerifyCodeSuccess);
            Assert.Equal("403", PhoneVerifyCodeServer._serverStatusCode);
            Assert.Equal(message, PhoneVerifyCodeServer._massage);
            Assert.StartsWith("http://api.example/personal_center/v1/sms_code/", host.Urls[0]);
            Assert.Contains("13800000000", host.Urls[0]);
        }

        [Fact]
        public void PlansLoadForTheProductIdOrComeBackEmptyForTheRefreshToast()
        {
            var host = StartHost();
            host.Status = HttpStatus.Failed;
            AidedBase.ProductMinPid = 12;

            // A failed load yields an empty list, and the test expects two requests to the package
            // URL with the product id in it.
            Assert.Empty(ProductComboServer.GetInstance()._getCombos);
            Assert.Equal(2, host.Urls.Count);
            Assert.StartsWith(PurchaseApi.HttpUrl + "product/package", host.Urls[0]);
            Assert.Contains("12", host.Urls[0]);

            host.Status = HttpStatus.Success;
            host.Content = "[{\"id\":3,\"name\":\"Year\",\"price\":99,\"recommend\":1,\"payment_methods\":[{\"type\":1,\"name\":\"WeChat\"}]}]";
            // Calling GetInstance again fetches anew, and the one-element JSON array becomes a
            // single combo with its payment methods.
            var combo = Assert.Single(ProductComboServer.GetInstance()._getCombos);
            Assert.Equal("Year", combo.Name);
            Assert.Equal(1, combo.PaymentMethods[0].Type);
        }

        [Theory]
        [InlineData(null, "请求服务器异常")]
        [InlineData("{}", "服务器返回数据为空")]
        public void OrderSubmitSendsThePlanAndARefreshResendsItWithoutTheCode(string content, string message)
        {
            var host = StartHost();
            host.Content = content;
            var combo = new Combo { Id = 7, SiteId = 2, Cart = 1, Currency = "CNY", Language = "zh" };

            // OldParamenter keeps the submitted fields, with the plan stored under "combo[" + Id +
            // "]" and the code under "verify".
            var server = BuyProductcComboServer.GetInstance(combo, "13800000000", "123456", "", true);

            Assert.False(server._isBuyComboSuccess);
            Assert.Equal(message, BuyProductcComboServer._massage);
            Assert.StartsWith(PurchaseApi.HttpUrlCommon + "/order/create", host.Urls[0]);
            Assert.Equal("1", AidedBase.OldParamenter["combo[7]"]);
            Assert.Equal("123456", AidedBase.OldParamenter["verify"]);

            // With the flag false, the empty arguments are ignored and the stored fields are sent
            // again: the phone is kept and "verify" is removed.
            BuyProductcComboServer.GetInstance(new Combo(), "", "", "", false);

            Assert.Equal(2, host.Urls.Count);
            Assert.Equal("13800000000", AidedBase.OldParamenter["phone"]);
            Assert.False(AidedBase.OldParamenter.ContainsKey("verify"));
        }

        [Fact]
        public void OrderStatusWithNoReplyIsTheNetworkErrorThePollerWaitsOut()
        {
            var host = StartHost();
            host.Status = HttpStatus.Failed;

            // With no reply, the status code becomes "-1" and no order is set. The token goes out
            // unchanged as the Authorization header.
            var server = PayYesOrderDetailSever.GetInstance("token-1");

            Assert.Equal("-1", server.StatusCode);
            Assert.Null(PayYesOrderDetailSever.OrderInformation);
            Assert.Equal("token-1", host.Headers[0]["Authorization"]);
        }
    }
}
