/*
 * A singleton hooks itself to static events on ViewModelBase when the type is first used, and then
 * reacts whenever a register operation ends. For logon operations it sends analytics events that
 * sort the outcome into success or a server-side failure reason. For blacklist results from a
 * permission check, or a failed background logon in a standalone program, it clears or keeps the
 * account state and shows an account-error message box on the UI thread, which can lead on to the
 * logon view. The start and result events are also subscribed, but their handlers do nothing.
 */
using System;
using System.Runtime.CompilerServices;
using CommonRegister;
using CommonRegister.Enums;
using CommonRegister.Configs;
using CommonRegister.Models;
using CommonRegister.HelpersInternal;
using CommonRegister.ViewModels;
using System.Windows;
using CommonRegister.Views.ViewControls;
namespace CommonRegister.Helpers
{
    class RegisterInteractivHelper
    {
        #region 单例
        /// <summary>
        /// Filled by the static constructor, so the event subscriptions are made when the type is
        /// first touched.
        /// </summary>
        private static RegisterInteractivHelper _instance;

        public static RegisterInteractivHelper Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _instance;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RegisterInteractivHelper()
        {
            _instance = new RegisterInteractivHelper();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RegisterInteractivHelper()
        {
            // Each new instance adds its own set of handlers, so a second instance would fire
            // every analytics event and prompt twice.
            InitViewModelEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void InitViewModelEvents()
        {
            // The empty catch keeps the constructor from failing, but any handlers attached before
            // a throwing line stay attached.
            try
            {
                CommonRegister.ViewModels.ViewModelBase.VMActionProcessStartedWithArg += FunStarted;
                CommonRegister.ViewModels.ViewModelBase.VMActionProcessEnded += OnVMActionProcessEndedForGA;
                CommonRegister.ViewModels.ViewModelBase.VMActionProcessEnded += OnVMActionProcessEndedForTipsAtUnloginSucces;

                CommonRegister.ViewModels.ViewModelBase.VMActionResult += FunResult;
            }
            catch
            { }

        }
        /// <summary>
        /// Subscribed so the event has a listener, but it does nothing, and neither does FunResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FunStarted(EnumCommonRegisterOperateType type, VMArg<object, bool> args, ViewDataBase database)
        {
        }
        #region GA统计
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnVMActionProcessEndedForGA(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {

            // Only LogOn and LogOnBackground are reported, and any other operation type sends
            // nothing.
            if (operatetype == EnumCommonRegisterOperateType.LogOn || operatetype == EnumCommonRegisterOperateType.LogOnBackground)
            {
                // A success sends one event, while a failure sends a generic failure event plus
                // one event naming the server-side reason.
                if (viewData.ResultType == EnumResultType.Success)
                    CommonUrlAction.OnGACollect("License注册", "注册结果", "注册成功");
                else
                {
                    CommonUrlAction.OnGACollect("License注册", "注册结果", "注册失败");
                    // Several result types share a label: BlackList and AccountBlackList count as
                    // a verify failure, and DeviceLimited counts as an illegal serial. Any type
                    // not listed here falls back to the illegal-serial label too.
                    if (viewData.ResultType == EnumResultType.NetworkError)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "网络异常");
                    else if (viewData.ResultType == EnumResultType.VertifyCodeError)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "校验码错误");
                    else if (viewData.ResultType == EnumResultType.VertifyFailed || viewData.ResultType == EnumResultType.BlackList || viewData.ResultType == EnumResultType.AccountBlackList)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "校验失败");
                    else if (viewData.ResultType == EnumResultType.StatusError || viewData.ResultType == EnumResultType.NotLegal || viewData.ResultType == EnumResultType.NotRegister || viewData.ResultType == EnumResultType.DeviceLimited)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "序列号不合法");
                    else if (viewData.ResultType == EnumResultType.PCLimited)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "计算机数已达上限");
                    else if (viewData.ResultType == EnumResultType.Expired)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "License过期");
                    else if (viewData.ResultType == EnumResultType.Cracked)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "已经破解");
                    else if (viewData.ResultType == EnumResultType.EmailError)
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "邮箱不合法");
                    else
                        CommonUrlAction.OnGACollect("License注册", "授权服务器", "序列号不合法");
                }

                return;
            }
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnVMActionProcessEndedForTipsAtUnloginSucces(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            #region 协同盗版处理
            // True means the account-error prompt should be shown.
            bool IsLogon = false;
            // Success is checked first, so a successful background logon never prompts, even
            // outside the toolkit.
            if (viewData.ResultType == EnumResultType.Success)
            {
                IsLogon = false;
            }
            else if (operatetype == EnumCommonRegisterOperateType.GetPermissions && (viewData.ResultType == EnumResultType.BlackList || viewData.ResultType == EnumResultType.AccountBlackList))
            {
                // The stored user info is dropped so that the blacklisted account no longer counts
                // as logged in.
                IsLogon = true;
                ViewModelLocator.Instance.LogonViewModel.Model.UserInfo = null;//清空账户状态
            }
            else if (operatetype == EnumCommonRegisterOperateType.LogOnBackground && ToolKitSupport.IsToolkitSubProgram == false)
            {
                // Any non-success background logon in a standalone program prompts, whatever its
                // result type; a NetworkError prompts as well, for example.
                IsLogon = true;
            }

            if (!IsLogon)
                return;

            // If the logon view is already open, ResultValue is set to 0 and no second dialog is
            // stacked over it.
            if (CommonRegister.HelpersInternal.DialogHelper.IsShowing(typeof(CommonRegister.Views.ViewControls.LogonView)))
            {
                viewData.ResultValue = 0;
                return;
            }
            // Invoke blocks the calling thread until the dialog closes, because the event may be
            // raised off the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                string contentResourceKey = "License_AccountError_Msg", titleResourceKey = "License_AccountError_Title";
                var view = new MessageBoxView(ViewHelper.GetResource(contentResourceKey), ViewHelper.GetResource(titleResourceKey), "");
                DialogHelper.ShowSingtonDialog(view, 422, "");
                // The close event is recorded whatever the user chose, and the buy event is added
                // only when the dialog returns true.
                CommonUrlAction.OnGACollect("注册&购买界面", ("关闭"), "");
                if (view.DialogResult == true)
                {
                    CommonUrlAction.OnGACollect("注册&购买界面", ("购买"), "");
                    NewRegisterBuyHelper.ShowLogonView();
                }
            }));
            #endregion
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FunResult(EnumResultType type, ViewDataBase database)
        {
        }
        #endregion
    }

}
