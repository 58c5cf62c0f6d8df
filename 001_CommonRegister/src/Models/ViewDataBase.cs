/*
 * Bindable base for view data that tracks the running and stopping flags, a numeric result with
 * its enum form, the run info and the current operation. Each public setter stores the value and
 * raises a change notice, even when the value is unchanged.
 */
using CommonRegister.Enums;
using TS.MvvmLight;

namespace CommonRegister.Models
{
    class ViewDataBase : BindBase
    {
        /// <summary>
        /// 处理中
        /// </summary>
        private bool _isStopping;
        
        /// <summary>
        /// 是否运行
        /// </summary>
        private bool _isRunning;

        /// <summary>
        /// 结果
        /// </summary>
        private int _resultValue;

        /// <summary>
        /// 运行信息
        /// </summary>
        private RunInfo _resultInfo;

        private EnumCommonRegisterOperateType currentOperate;

        #region property

        public bool IsStopping
        {
            get => _isStopping;
            set
            {
                _isStopping = value;
                RaisePropertyChanged(nameof(IsStopping));
            }
        }

        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                _isRunning = value;
                RaisePropertyChanged(nameof(IsRunning));
            }
        }

        public int ResultValue
        {
            get => _resultValue;
            set
            {
                _resultValue = value;
                RaisePropertyChanged(nameof(ResultValue));
                // ResultType has no setter, so its change must be announced here, or bound views
                // would keep a stale enum.
                RaisePropertyChanged(nameof(ResultType));
            }
        }
        public EnumResultType ResultType
        {
            // This is a plain cast, so an int with no matching member still yields that number and
            // raises no error.
            get => (EnumResultType)_resultValue;
        }

        public RunInfo ResultInfo
        {
            get => _resultInfo;
            set
            {
                _resultInfo = value;
                RaisePropertyChanged(nameof(ResultInfo));
            }
        }

        public EnumCommonRegisterOperateType CurrentOperate
        {
            get => currentOperate;
            // Unlike the other properties, this raises no change notice, so bindings do not
            // refresh when it changes.
            internal set => currentOperate = value;
        }

        #endregion

        public ViewDataBase() : base()
        {
        }
    }
}
