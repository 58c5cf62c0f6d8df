/*
 * Base user control that subscribes to its own Loaded and Unloaded events, finds its hosting
 * window as a DialogBase and routes lifecycle and operation callbacks to overridable hooks. On
 * load it records the parent window, runs OnViewLoad, which by default executes the view model's
 * ViewLoadedCommand, then sets right-to-left or left-to-right flow from
 * ResourceDictionaryHelper.IsArabel. The operation-start callback runs the hook on the calling
 * thread, while the end and result callbacks queue their hooks on the dispatcher. Exceptions from
 * every hook are logged and not rethrown.
 */
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// 视图控件基类
    /// </summary>
    public class ViewControlBase : UserControl
    {
        /// <summary>
        /// Stays null until Loaded fires, and also when the host window is not a DialogBase,
        /// because the "as" cast yields null rather than throwing.
        /// </summary>
        private DialogBase parentWindow;//只有window
        public DialogBase ParentWindow { get => parentWindow;private  set => parentWindow = value; }
        public ViewControlBase()
        {
            Loaded += ViewsBase_Loaded;
            Unloaded += ViewsBase_Unloaded;
        }

        private void ViewsBase_Loaded(object sender, RoutedEventArgs e)
        {
            LogHelper.WriteLog(string.Format("*********在{0}上调用了CreateView,{0}需要继承自DialogBase*********", this.GetType()));
            // Assigned before OnViewLoad so that overrides, such as one that sets ShowCloseWindow
            // on the parent, can already reach the window.
            this.ParentWindow = Window.GetWindow(this) as DialogBase;
            try
            {
                try
                {
                    // If OnViewLoad throws, the flow-direction step below is skipped and the
                    // control keeps whatever flow direction it inherited.
                    OnViewLoad(sender);
                    if (ResourceDictionaryHelper.IsArabel)
                    {
                        ViewHelper.SetFlowDirection(this, FlowDirection.RightToLeft);
                    }
                    else
                    {
                        ViewHelper.SetFlowDirection(this, FlowDirection.LeftToRight);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("DialogBase_Loaded出错:@@{0},类型为{1}", new object[] { ex.Message, this.GetType() });
                }
            }
            catch (Exception exp)
            {
                LogHelper.WriteErrorLog("DialogBase_Loaded出错ViewWindowBase-->ViewControlBase:@@{0},类型为{1}", new object[] { exp.Message, this.GetType() });
            }
        }

        private void ViewsBase_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The unloaded hook runs before the log line, so a hook that throws leaves only
                // the error log entry.
                this.OnviewUnloaded();
                LogHelper.WriteLog(string.Format("*********在{0}中调用了DisposeView********", this.GetType()));
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("DialogBase_Unloaded-->ViewWindowBase出错:@@{0},类型为{1}", new object[] { ex.Message, this.GetType() });
            }
        }
        /// <summary>
        /// 在UI线程上关闭所在的窗口
        /// </summary>
        protected void CloseParentWindow()
        {
            // Invoke is synchronous, so the window is closed before this method returns, even when
            // it is called from a worker thread; it needs ParentWindow to be set, which only
            // happens once the control has loaded inside a DialogBase window.
            this.Dispatcher.Invoke(new Action(CloseParentWindowCore));
        }
        /// <summary>
        /// view的加载完成事件
        /// </summary>
        protected virtual void OnViewLoad(object sender)
        {
            // For the Loaded event, sender is this control, so the view model comes from its
            // DataContext; any DataContext that is not a ViewModelBase, or a null command, means
            // nothing runs. Overrides must call base to keep this command firing.
            var vm = (sender as FrameworkElement)?.DataContext as ViewModelBase;
            if (null != vm)
            {
                vm.ViewLoadedCommand?.Execute(sender);
            }
        }
        /// <summary>
        /// view的关闭完成事件
        /// </summary>
        protected virtual void OnviewUnloaded()
        {

        }
        /// <summary>
        /// 当操作开始
        /// </summary>
        /// <param name="operatetype"></param>
        /// <param name="arg"></param>
        internal virtual void OnViewStartOperate(EnumCommonRegisterOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata)
        {

        }
        /// <summary>
        /// 当操作更新进度
        /// </summary>
        /// <param name="operateType"></param>
        /// <param name="percent"></param>
        /// <param name="viewdata"></param>
        internal virtual void OnViewUpdateProgress(EnumCommonRegisterOperateType operateType, double percent, RunInfo progressInfo, ViewDataBase viewdata)
        {

        }
        /// <summary>
        /// 当某个操作结束
        /// </summary>
        /// <param name="operatetype"></param>
        /// <param name="viewData"></param>
        internal virtual void OnViewProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {

        }

        /// <summary>
        /// 当某个操作显示结果
        /// </summary>
        /// <param name="iresult"></param>
        /// <param name="operateResultInfo"></param>
        internal virtual void OnViewShowResult(EnumResultType iresult, ViewDataBase operateResultInfo)
        {

        }
        /// <summary>
        /// vm开始操作
        /// </summary>
        /// <param name="operatetype"></param>
        /// <param name="arg"></param>
        private void VMOperateStarted(EnumCommonRegisterOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata)
        {
            try
            {
                LogHelper.WriteLog(string.Format("{0}:类型{1}开始操作", operatetype, this.GetType()));
                // Runs synchronously on the caller's thread so the hook can write its answer into
                // arg before the caller reads it.
                this.OnViewStartOperate(operatetype, arg, viewdata);
            }
            catch (Exception ex)
            {
                // A failing hook answers false through arg, so the operation is reported as not
                // allowed to start instead of the exception reaching the caller.
                arg.ReturnObj = false;
                LogHelper.WriteErrorLog("VMOperateStarted出错:原因-{0},类型为{1}", new object[] { ex.Message, this.GetType() });
            }
        }

        /// <summary>
        /// viewmodel 操作完成
        /// </summary>
        /// <param name="operatetype"></param>
        /// <param name="viewData"></param>
        private void VMProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            // BeginInvoke queues the hook on the UI thread and returns at once, so the caller
            // never waits for it; exceptions therefore have to be caught inside the lambda, since
            // they cannot reach the caller.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    this.OnViewProcessEnded(operatetype, viewData);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("VMOperateEnded出错::原因{0},类型为{1}", new object[] { ex.Message, this.GetType() });
                }
            }));
        }
        /// <summary>
        /// viewmodel 操作完成并且有返回结果
        /// </summary>
        /// <param name="resultType"></param>
        /// <param name="viewData"></param>
        private void VMResult(EnumResultType resultType, ViewDataBase viewData)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    // viewData may be null, so the operation name is read with a null-conditional and
                    // logs empty in that case.
                    LogHelper.WriteLog(string.Format("{0}:VMResult 回调 OnViewShowResult:resulttype={1},类型为{2}", viewData?.CurrentOperate, resultType, this.GetType()));
                    this.OnViewShowResult(resultType, viewData);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("VMResult出错原因{0},类型为{1}", new object[] { ex.Message, this.GetType() });
                }
            }));
        }
        private void CloseParentWindowCore()
        {
            // Throws if ParentWindow is still null, so it must only run after the control has
            // loaded inside a DialogBase window.
            ParentWindow.Close();
        }
    }
}
