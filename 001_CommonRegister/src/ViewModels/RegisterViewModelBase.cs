/*
 * Base for the register view models. It creates the bound data object of type T and runs work
 * through started, progress, completed and result events raised to the view. SyncRunWithEvents
 * wraps one step with the started and completed events. SingleThreadRun guards a background run
 * with ViewData.IsRunning and ends with the result event, SyncRunList spreads items over tasks
 * under a semaphore, and GetInfo sends authorized GET queries. ViewData's CurrentOperate,
 * IsRunning, IsStopping and ResultValue carry the current operation, stop requests and failure
 * codes between these steps.
 */
using CommonRegister.HelpersInternal;
using CommonRegister.Models;
using CommonRegister.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonRegister.Helpers;
using CommonRegister;

namespace CommonRegister.ViewModels
{
    /// <summary>
    /// The base ViewModel class
    /// </summary>
    /// <typeparam name="T">the bound Data type</typeparam>
    internal class RegisterViewModelBase<T> : RegisterViewModelBase
        where T : ViewDataBase
    {
        /// <summary>
        /// Builds T through its parameterless constructor. If that throws, the error is logged and
        /// ViewData stays null until SetViewData is called.
        /// </summary>
        internal RegisterViewModelBase()
        {
            try
            {
                T vData = Activator.CreateInstance<T>();
                if (vData != null)
                {
                    SetViewData(vData);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("Create viewModel Instance exception:{0},type={1}", ex.Message, GetType());
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public T ViewData { get; protected set; }
        /// <summary>
        /// 设置绑定数据
        /// </summary>
        internal void SetViewData(T viewdata)
        {
            ViewData = viewdata;
        }

        #region 带参数的ViewModel和View事件通讯
        /// <summary>
        /// View和ViewModel通讯
        /// </summary>
        /// <typeparam name="T1">参数类型</typeparam>
        /// <typeparam name="T2">返回值类型</typeparam>
        /// <param name="para">参数</param>
        /// <returns>返回值</returns>
        protected T2 OnVMCommunicate<T1, T2>(T1 para)
        {
            // Handlers receive the current operation, the wrapper and the data, and answer by
            // setting ReturnObj, which is what the caller gets back.
            VMArg<T1, T2> vmCommunicate = new VMArg<T1, T2>(para);
            VMActonCommunicate?.Invoke(ViewData.CurrentOperate, vmCommunicate, ViewData);
            return vmCommunicate.ReturnObj;
        }
        #endregion

        #region 带返回值的事件

        /// <summary>
        /// 开始流程
        /// </summary>
        /// <param name="obj">当前执行的操作</param>
        protected int OnVMProcessStarted(EnumCommonRegisterOperateType obj, object arg = null)
        {
            // CurrentOperate is set before the event, so handlers and later OnVMCommunicate calls
            // see this operation.
            ViewData.CurrentOperate = obj;
            // ReturnObj starts as true, so with no handler the step goes ahead. Any handler that
            // sets it to false vetoes the step with TaskFailBySelfCustom.
            VMArg<object, bool> e = new VMArg<object, bool>(arg) { ReturnObj = true };
            LogHelper.WriteLog(string.Format("ViewModel Process Started: operate={0},type={1}", obj, GetType()));
            VMActionProcessStartedWithArg?.Invoke(obj, e, ViewData);
            if (!e.ReturnObj)
            {
                return (int)EnumCommonRegisterResultCode.TaskFailBySelfCustom;
            }
            return (int)EnumCommonRegisterResultCode.Succeed;
        }
        /// <summary>
        /// 更新进度
        /// </summary>
        protected void OnVMProgressUpdated(EnumCommonRegisterOperateType obj, RunInfo arg)
        {
            // In this class only SingleThreadRun sets IsRunning, so progress from a MultiThreadRun
            // outside such a run is dropped.
            if (!ViewData.IsRunning) { return; }
            VMActionProgressUpdated?.Invoke(obj, arg, ViewData);
        }
        /// <summary>
        /// 执行完成
        /// </summary>
        protected void OnVMProcessComplete(EnumCommonRegisterOperateType obj, int res)
        {
            // ResultValue is stored before the event, so handlers and OnVMNeedStop see this step's
            // code.
            ViewData.ResultValue = res;
            LogHelper.WriteLog(string.Format("ViewModel Process Completed: operate={0},Result Code={1},Result Type={2},Class type={3}", obj, res, ViewData.ResultType, GetType()));
            VMActionProcessEnded?.Invoke(obj, ViewData);
        }
        /// <summary>
        /// 完全完成，软件结束使用前的最后一个事件
        /// </summary>
        protected void OnVMFinished()
        {
            // The veto from the started event is ignored here; the completed event for Completed
            // follows with code 0 either way.
            OnVMProcessStarted(EnumCommonRegisterOperateType.Completed);
            OnVMProcessComplete(EnumCommonRegisterOperateType.Completed, 0);
        }
        /// <summary>
        /// 返回成功或失败任务的结果
        /// </summary>
        protected virtual void OnVMReturnResult()
        {
            // Virtual, so a subclass may override the final result report.
            VMActionResult?.Invoke(ViewData.ResultType, ViewData);
        }
        /// <summary>
        /// 检查是否需要停止当前操作
        /// </summary>
        protected bool OnVMNeedStop()
        {
            // A pending stop becomes CancelledByManual. Any other non-success code already in
            // ResultValue, such as a failed earlier step, also makes this return true.
            if (ViewData.IsStopping)
            {
                ViewData.ResultValue = (int)EnumCommonRegisterResultCode.CancelledByManual;
            }
            return ViewData.ResultValue != (int)EnumCommonRegisterResultCode.Succeed;
        }
        #endregion

        #region 执行方法


        /// <summary>
        /// 单线程同步（主线程执行）执行事件
        /// </summary>
        /// <param name="oper">执行的操作</param>
        /// <param name="func">执行方法</param>
        /// <returns>执行结果</returns>
        protected int SyncRunWithEvents(EnumCommonRegisterOperateType oper, Func<int> func, object arg = null, bool isMultiThread = false)
        {
            int res = 0;
            try
            {
                // func runs only when the started event returns 0. After a veto, func is skipped
                // and the veto code goes to the completed event.
                res = OnVMProcessStarted(oper, arg);
                if (res == 0)
                {
                    if (func != null)
                    {
                        res = func();
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog(string.Format("RunAction {0} Exception:{1},type={2}", oper, ex.Message, GetType()));
                res = (int)EnumCommonRegisterResultCode.ExceptionInTask;
            }
            // The completed event is raised whether func succeeded, was skipped or threw.
            OnVMProcessComplete(oper, res);
            return res;
        }

        /// <summary>
        /// 多线程异步执行事件，每个操作之间相互独立
        /// </summary>
        /// <param name="oper">执行的操作类型</param>
        /// <param name="func">执行方法</param>
        protected void MultiThreadRun(EnumCommonRegisterOperateType oper, Func<int> func, object arg = null)
        {
            // Fire-and-forget: nothing checks IsRunning, so calls may overlap. The result reaches
            // callers only through the completed event.
            Task.Factory.StartNew(() =>
            {
                SyncRunWithEvents(oper, func, arg, true);
            });
        }

        /// <summary>
        /// 运行指定方法
        /// </summary>
        void SingleThreadRun(Func<int> func)
        {
            // IsRunning is set below before the task is queued, so a second call made before the
            // task starts is turned away here.
            if (ViewData.IsRunning)
            {
                LogHelper.WriteLog("the method " + func.Method.Name + " of " + GetType().Name + " will not run.Because this is running now.");
                return;
            }
            // Resets the flags before the work, so OnVMNeedStop does not see a stale cancel or
            // failure from the previous run.
            ViewData.IsRunning = true;
            ViewData.IsStopping = false;
            ViewData.ResultValue = (int)EnumCommonRegisterResultCode.Succeed;
            Task.Factory.StartNew(() =>
            {
                int res = 0;
                try
                {
                    res = func();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("RunAction " + func.Method.Name + " Exception:" + ex.Message + ",type=" + GetType().Name);
                    res = (int)EnumCommonRegisterResultCode.ExceptionInTask;
                }

                // A stop request made while func ran replaces its result, even a success, with
                // CancelledByManual before the result event.
                ViewData.IsRunning = false;
                if (ViewData.IsStopping)
                {
                    res = (int)EnumCommonRegisterResultCode.CancelledByManual;
                }
                ViewData.IsStopping = false;
                ViewData.ResultValue = res;
                OnVMReturnResult();
            });
        }


        /// <summary>
        ///异步执行单线程同步事件——运行单步控件方法
        /// </summary>
        /// <param name="operateType">该方法当前执行的操作类型</param>
        /// <param name="method">执行方法</param>
        protected void RunSingleStepMethod(EnumCommonRegisterOperateType operateType, Func<int> method)
        {
            // Combines both layers: the IsRunning guard and result event from SingleThreadRun wrap
            // the started and completed events of one step.
            SingleThreadRun(() =>
            {
                return SyncRunWithEvents(operateType, () =>
                {
                    return method();
                });
            });
        }
        /// <summary>
        ///异步执行单线程同步事件——运行多步控件方法
        /// </summary>
        /// <param name="method">包含该方法实例</param>
        protected void RunMultiStepMethod(Func<int> method)
        {
            // Adds only the IsRunning guard and the final result event. Started and completed
            // events come from whatever steps the method itself runs.
            SingleThreadRun(() =>
            {
                return method();
            });
        }

        /// <summary>
        /// 单线程同步（主线程执行）执行
        /// </summary>
        /// <param name="opertype">执行任务的类型</param>
        /// <param name="totalCount">总数量</param>
        /// <param name="funcRuni">执行方法</param>
        /// <param name="semaporeCount">线程数</param>
        /// <returns>执行结果</returns>
        protected int SyncRunList(EnumCommonRegisterOperateType opertype, int totalCount, Func<int, int> funcRuni, int semaporeCount = 1, int beforeDoneCount = 0)
        {
            // The whole list counts as one step, so a veto from the started event skips every
            // item.
            return SyncRunWithEvents(opertype, () =>
            {
                int result = (int)EnumCommonRegisterResultCode.Succeed;
                int iSucceed = 0;
                if (totalCount > 0)
                {
                    int runCount = 0;
                    System.Threading.AutoResetEvent resetEvent = new System.Threading.AutoResetEvent(false);
                    // The semaphore starts with 0 free slots and is then given semaporeCount, so
                    // that many items run at once. A semaporeCount below 1 makes the constructor
                    // throw, and SyncRunWithEvents turns that into ExceptionInTask.
                    System.Threading.Semaphore s = new System.Threading.Semaphore(0, semaporeCount);
                    s.Release(semaporeCount);
                    // Items start from the last index down to 0. For example, totalCount 5 with
                    // semaporeCount 2 starts items 4 and 3 together, and item 2 waits for a free
                    // slot.
                    for (int i = totalCount - 1; i >= 0; i--)
                    {
                        // Copied so each task captures its own index rather than the loop
                        // variable.
                        int index = i;
                        s.WaitOne();
                        // Checked after taking a slot, so a stop request or an earlier item's
                        // failure is seen before the next item starts.
                        if (OnVMNeedStop())
                        {
                            result = ViewData.ResultValue;
                        }
                        // On stop or failure no further items start; the slots of the items
                        // already running are taken back first, so the wait ends after they finish.
                        if (result != (int)EnumCommonRegisterResultCode.Succeed)
                        {
                            // This iteration already holds one slot, so semaporeCount minus 1 more
                            // waits collect all of them.
                            for (int k = 1; k < semaporeCount; k++)
                            {
                                s.WaitOne();
                            }
                            // 全部线程结束
                            resetEvent.Set();
                            break;
                        }
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                var res= funcRuni(index);
                                // Failed or throwing items still count toward runCount but never
                                // toward iSucceed or progress; their code becomes the result.
                                if (res == (int)EnumCommonRegisterResultCode.Succeed)
                                {
                                    System.Threading.Interlocked.Increment(ref iSucceed);
                                    // beforeDoneCount offsets progress for items finished in
                                    // earlier calls. For example, with 10 done before and 5 now,
                                    // the third success reports 13 of 15.
                                    var runTotalCount = totalCount + beforeDoneCount;
                                    var runSucceedCount=iSucceed + beforeDoneCount;
                                    RunInfo progressInfo = new RunInfo(res, this, runSucceedCount, runTotalCount);
                                    OnVMProgressUpdated(opertype, progressInfo);
                                }
                                else
                                {
                                    result = res;
                                }
                               
                            }
                            catch (Exception ex)
                            {
                                LogHelper.WriteErrorLog("RunList item " + index + " Exception:" + ex.Message + ",type=" + GetType().Name);
                                result = (int)EnumCommonRegisterResultCode.ExceptionInTask;
                            }
                            finally
                            {
                                // 执行数+1
                               var doneCount = System.Threading.Interlocked.Increment(ref runCount);
                                // 释放一个线程
                                s.Release();
                                // Only the last item to finish sets the event, and only when the
                                // loop was not broken. That item's worker pauses one second before
                                // releasing the waiting loop.
                                if (doneCount == totalCount)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    // 全部线程结束
                                    resetEvent.Set();
                                }
                            }
                        });
                    }
                    // Blocks until every item has finished or the stop path has collected every
                    // slot.
                    resetEvent.WaitOne();
                    s.Dispose();
                    resetEvent.Dispose();
                }
                // ResultInfo counts only this call, without beforeDoneCount. With totalCount 0
                // nothing runs, and it records Succeed with 0 of 0.
                ViewData.ResultInfo = new RunInfo(result, this, iSucceed, totalCount);
                return result;
            });
        }

        /// <summary>
        /// 异步执行，如果方法执行需要输入UI对象，使用此方法。
        /// </summary>
        protected void StopInTask(Action act, bool isShowCancel)
        {
            // Only isShowCancel marks the run as stopping, which turns its result into
            // CancelledByManual. Otherwise act runs without flagging a cancel.
            if (isShowCancel)
            {
                ViewData.IsStopping = true;
            }

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // act runs on a task, and any exception from it is discarded without logging.
                    act?.Invoke();
                }
                catch { }
            });
        }
        #endregion
        #region GetAuthInfo
        protected int GetInfo<TData>(string token, string linksite, Object jsonobj, Action<TData> setData)
        {
            try
            {
                // A null, empty or whitespace token returns NotLogon without sending a request.
                if (string.IsNullOrWhiteSpace(token))
                    return (int)EnumCommonRegisterResultCode.NotLogon;

                Dictionary<string, string> dicHeader = new Dictionary<string, string>();
                // The token travels in the Access-Token header. linksite is a relative path such
                // as AccountOrdersRequestJson.LINKSITE.
                dicHeader.Add("Access-Token", token);

              // Returns HttpClientHelper's result code unchanged. Only exceptions thrown here are
              // logged and become ExceptionInTask.
              return  HttpClientHelper.Get(linksite, jsonobj, setData, dicHeader, false);
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("GetInfo Exception", ex);
                return (int)EnumCommonRegisterResultCode.ExceptionInTask;
            }
        }

        #endregion

    }
}
