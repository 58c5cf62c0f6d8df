/*
 * Generic view model tied to one ViewDataBase subtype that runs operations through a notify, run,
 * notify pipeline. SyncRunWithEvents raises the shared started delegate, whose handlers can refuse
 * the start. It then runs the work, turns exceptions into a nonzero code, stores the code in
 * Model.ResultValue and raises the ended delegate. RunSingleStepMethod wraps that pipeline in
 * SingleThreadRun, which uses Model.IsRunning to allow one background run at a time.
 * SingleThreadRun then applies any stop request from StopInTask and raises the result delegate. A
 * code of zero means success.
 */
using System;
using System.Threading.Tasks;

using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.Models;

namespace CommonRegister.ViewModels
{
    /// <summary>
    /// 注册界面相关公共ViewModelBase类别
    /// </summary>
    internal class ViewModelBase<T> : ViewModelBase where T : ViewDataBase
    {
        /// <summary>
        /// 关联对应的ViewData类型
        /// </summary>
        public T Model
        {
            // Model is created per instance by Activator with T's parameterless constructor; a T
            // without one makes construction throw.
            get;
            protected set;
        } = Activator.CreateInstance<T>();
        /// <summary>
        /// 开始方法反馈
        /// </summary>
        /// <returns></returns>
        private int OnVMProcessStarted(EnumCommonRegisterOperateType obj, object arg = null)
        {
            // ReturnObj starts true, so with no handlers, or handlers that leave it alone, the
            // start is accepted.
            var result = new VMArg<object, bool>(arg) { ReturnObj = true };

            LogHelper.WriteLog(string.Format(ObfusStrUtils.DecryptForString(@"SOg4T7OWXrEZlEir01YPVeuWd6x4Hy9UvB85f/edjT1+EAL/LK/dWThCK+WThUqS1BgsScQALfB2tbq3yGCLMlnI1SVZPxeIvXiJnS1Nzk1HRTRY2e4Y8DdR"), obj, this.GetType()));
            // Set before the handlers run so they can read which operation is starting.
            this.Model.CurrentOperate = obj;
            VMActionProcessStartedWithArg?.Invoke(obj, result, this.Model);

            // For example, a handler sets ReturnObj to false, so this returns 200005 and
            // SyncRunWithEvents skips the work.
            return result.ReturnObj ? 0 : 200005;
        }
        /// <summary>
        /// 完成方法反馈
        /// </summary>
        /// <returns></returns>
        private void OnVMProcessComplete(EnumCommonRegisterOperateType obj, int res)
        {
            // Written before the ended delegate fires, so its handlers see the final code.
            this.Model.ResultValue = res;
            LogHelper.WriteLog(string.Format(ObfusStrUtils.DecryptForString(@"QV8dfXNsn1jYmPJQnUQ6ajLYJBvlCeE78h2/T88+XVU7IOMcM3SENu2ntUEXfVmpqxzPy7DWw84L9NuGHr7qSTHZUQ0hWplgLs4ji/Tfwm3cEN6v"), obj, res, this.Model.ResultType, this.GetType()));
            VMActionProcessEnded?.Invoke(obj, this.Model);
        }
        /// <summary>
        /// 返回结果反馈
        /// </summary>
        /// <returns></returns>
        private void OnVMReturnResult()
        {
            VMActionResult?.Invoke(this.Model.ResultType, this.Model);
        }
        /// <summary>
        /// 收到停止信号，停止执行；设置相应的停止反馈
        /// </summary>
        /// <returns></returns>
        protected bool OnVMNeedStop()
        {
            // Meant to be polled between stages of a step method. Once IsStopping is set, the code
            // becomes 200001 and true is returned. Otherwise it returns true only if an earlier
            // stage left a nonzero code.
            if (this.Model.IsStopping)
            {
                this.Model.ResultValue = 200001;
            }
            return this.Model.ResultValue != 0;
        }
        /// <summary>
        /// 反馈状态；带异常处理捕获
        /// </summary>
        /// <returns></returns>
        protected int SyncRunWithEvents(EnumCommonRegisterOperateType oper, Func<int> func, object arg = null, bool isMultiThread = false)
        {
            int res;
            try
            {
                // A refused start yields a nonzero res, so func is skipped. The ended notification
                // below still fires with that code.
                res = this.OnVMProcessStarted(oper, arg);
                if (res == 0 && func != null)
                {
                    // A null func leaves res at 0.
                    res = func();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(string.Format(ObfusStrUtils.DecryptForString(@"hYwKTpXtENUJPdv8zlhhwvlzqBJJIQq0Gkp7lX9N/eQmM9CKgDzSobTpYqK7zWL/bMGqH76+pWmhmZ5MQZqR1PgrWxrt6Lhtc9JvZPCKjI3BJ0Rz"), oper, ex.Message, this.GetType()));
                // The exception is logged and replaced by 200003, not rethrown.
                res = 200003;
            }

            // Reached whether func succeeded, was refused or threw, so the ended delegate always
            // reports this call's code.
            this.OnVMProcessComplete(oper, res);

            return res;
        }
        /// <summary>
        /// 任务多线程执行
        /// </summary>
        /// <returns></returns>
        protected void MultiThreadRun(EnumCommonRegisterOperateType oper, Func<int> func, object arg = null)
        {
            // Unlike SingleThreadRun, there is no IsRunning check and no result delegate; the code
            // is discarded.
            Task.Factory.StartNew(() =>
            {
                SyncRunWithEvents(oper, func, arg, true);
            });
        }
        /// <summary>
        /// 任务同一时间只执行一步
        /// </summary>
        /// <returns></returns>
        private void SingleThreadRun(Func<int> func)
        {
            // A second call while a run is active is logged and dropped, not queued.
            if (this.Model.IsRunning)
            {
                LogHelper.WriteLog(ObfusStrUtils.DecryptForString(@"ae/M2AFpR8bNENskm/ES1acB0c2WRQj6A3CPSWYQtCRE") + func.Method.Name + ObfusStrUtils.DecryptForString(@"OXbCxiA2Cn1H") + this.GetType().Name + ObfusStrUtils.DecryptForString(@"p2NuafQDMDVa+k2Hql7kMPl0E98iRRIj2eGpwCLx2F2PqYTsU"));
                return;
            }
            // Both are reset before IsRunning is set, so a stop left over from the previous run
            // does not cancel this one.
            this.Model.IsStopping = false;
            this.Model.ResultValue = 0;

            // IsRunning is set before the task is queued, so a second call made before the task
            // starts is turned away by the check above.
            this.Model.IsRunning = true;
            Task.Factory.StartNew(() =>
            {
                // Starts at 0 so that, if func throws, the catch supplies the code.
                int res = 0;
                try
                {
                    res = func();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog(ObfusStrUtils.DecryptForString(@"aEdpcbI9JywlxvvEcy1X5iCUKl+T7yOseO0B7gtV/841IE56zymfL8E82xSfIlbZ7iBF8AYv2zuI9Vk8fBfXch6wqOuX") + func.Method.Name + ObfusStrUtils.DecryptForString(@"X5h4rLkH5mmPpTwMAnVqjl1yuzcrskOw4PXK7HF57CA=") + ex.Message + ObfusStrUtils.DecryptForString(@"2a9E3YSn4jXM6o7KiA0goP7mOILJYwPHO/UpjeTSjvY=") + this.GetType().Name);
                    res = 200003;
                }
                // IsRunning is cleared before the result delegate fires, so a result handler can
                // start the next run.
                this.Model.IsRunning = false;

                // A stop requested during the run overrides func's own code. For example, func
                // returns 0 but IsStopping was set, so ResultValue becomes 200001.
                if (this.Model.IsStopping)
                {
                    res = 200001;
                }
                // IsStopping is cleared so the request does not carry into the next run.
                this.Model.IsStopping = false;
                this.Model.ResultValue = res;
                OnVMReturnResult();
            });
        }
        /// <summary>
        /// 运行单步开发的方法
        /// </summary>
        /// <param name="operateType">反射方法中的操作类型</param>
        /// <param name="method">单步开发的方法</param>
        protected void RunSingleStepMethod(EnumCommonRegisterOperateType operateType, Func<int> method)
        {
            // Composes both layers: SyncRunWithEvents raises started and ended, while
            // SingleThreadRun adds the one-at-a-time guard, the background task and the result
            // delegate.
            SingleThreadRun(() => SyncRunWithEvents(operateType, method));
        }

        /// <summary>
        /// 异步等待终止 (根据情况设置是否需要提示，已经执行中的完成后不会开始后续步骤)
        /// </summary>
        protected void StopInTask(Action act, bool isShowCancel)
        {
            // With isShowCancel false, IsStopping is untouched and the running operation ends with
            // its own code rather than 200001.
            if (isShowCancel)
            {
                this.Model.IsStopping = true;
            }
            // act runs on a pool thread without being awaited; its exceptions are logged and never
            // reach the caller.
            Task.Factory.StartNew(()=> {
                try
                {
                    act?.Invoke();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteExceptionLog("StopInTask", ex);
                }
            });
        }
    }
}
