/*
 * Base view model that exposes load, unload and refresh commands routed to virtual hooks. It also
 * hosts three static delegates that every view model type shares. Each constructed instance adds
 * its own handlers to those delegates. As a result, invoking one delegate from anywhere calls the
 * matching virtual method on every instance created so far, passing the operation type and the
 * caller's ViewDataBase.
 */
using System;
using CommonRegister.Enums;
using CommonRegister.Models;
using TS.MvvmLight;

namespace CommonRegister.ViewModels
{
    class ViewModelBase : BindBase
    {
        /// <summary>
        /// 注册viewmodel操作事件action
        /// </summary>
        public VMCommand RefreshCommand => new VMCommand(Refresh);
        /// <summary>
        /// 注册统一的界面查看句柄
        /// </summary>
        public VMCommand ViewLoadedCommand => new VMCommand(ViewLoaded);
        /// <summary>
        /// 注销统一的界面查看句柄
        /// </summary>
        public VMCommand ViewUnLoadedCommand => new VMCommand(ViewUnLoaded);
        /// <summary>
        /// 为viewmodel中定义的全局静态变量进行初始化赋值，并采用try-catch，防止异常出现
        /// </summary>
        internal ViewModelBase()
        {
            // Runs once per construction, so each new instance appends a further handler to every
            // shared delegate.
            InitEventActions();
        }

        /// <summary>
        /// A caller passes a VMArg whose ReturnObj any handler may set to false. The generic
        /// subclass turns that into a refused start.
        /// </summary>
        public static Action<EnumCommonRegisterOperateType, VMArg<object, bool>, ViewDataBase> VMActionProcessStartedWithArg { get; set; }
        public static Action<EnumCommonRegisterOperateType, ViewDataBase> VMActionProcessEnded { get; set; }
        public static Action<EnumResultType, ViewDataBase> VMActionResult { get; set; }
        /// <summary>
        /// 初始化viewmodel全局静态变量(用于界面传递值的逻辑处理句柄)
        /// </summary>
        private void InitEventActions()
        {
            try
            {
                // The lambdas call the virtual methods, so overrides in derived classes are what
                // actually receive each notification.
                VMActionProcessStartedWithArg += (o, b, d) => VMOperateStarted(o, b, d);
                VMActionProcessEnded += (o, d) => VMProcessEnded(o, d);
                VMActionResult += (r, d) => VMResult(r, d);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 开始操作的请求方法
        /// </summary>
        protected virtual void VMOperateStarted(EnumCommonRegisterOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewdata)
        {
        }
        /// <summary>
        /// 结束操作的请求方法
        /// </summary>
        protected virtual void VMProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
        }
        protected virtual void VMResult(EnumResultType resultType, ViewDataBase viewData)
        {
        }
        /// <summary>
        /// Empty by default. RefreshCommand, ViewLoadedCommand and ViewUnLoadedCommand call these
        /// three hooks, and each read of those properties builds a new VMCommand.
        /// </summary>
        protected virtual void Refresh(object para)
        {
        }
        protected virtual void ViewLoaded(object para)
        {
        }
        protected virtual void ViewUnLoaded(object para)
        {

        }
    }
}
