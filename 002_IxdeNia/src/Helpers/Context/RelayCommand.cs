/*
 * Implements the WPF ICommand interface by wrapping delegates. The generic command casts the bound
 * parameter to T and passes it to its action. The non-generic command wraps a parameterless action
 * in a RelayCommand<object> and forwards every member to it. Change notification is tied to
 * CommandManager.RequerySuggested, so bindings re-check CanExecute whenever WPF suggests a
 * requery.
 */
using System;
using System.Windows.Input;

namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// 委托命令
    /// </summary>
    /// <typeparam name="T">命令类型</typeparam>
    public sealed class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute = null;
        private readonly Func<bool> _canExecute = null;

        /// <summary>
        /// 注册
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers go straight to the global CommandManager event, and the class has no
                // raise method of its own; CommandManager.InvalidateRequerySuggested requeries all
                // commands at once.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
        /// <summary>
        /// 委托命令
        /// </summary>
        /// <param name="execute">命令</param>
        /// <param name="canExecute">可以执行</param>
        public RelayCommand(Action<T> execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException("execute");
            _canExecute = canExecute;
        }

        /// <summary>
        /// 判断可以执行
        /// </summary>
        /// <param name="parameter">参数</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // The parameter is ignored; with no predicate the command is always enabled.
            return _canExecute == null ? true : _canExecute();
        }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="parameter">参数</param>
        public void Execute(object parameter)
        {
            // A parameter of another type throws InvalidCastException, and a null parameter throws
            // when T is a non-nullable value type.
            _execute((T)parameter);
        }
    }

    /// <summary>
    /// 无参数的委托命令: a RelayCommand<object> that ignores its parameter.
    /// </summary>
    public sealed class RelayCommand : ICommand
    {
        private readonly RelayCommand<object> _command;

        public event EventHandler CanExecuteChanged
        {
            add
            {
                _command.CanExecuteChanged += value;
            }
            remove
            {
                _command.CanExecuteChanged -= value;
            }
        }

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            // Checked here because the wrapping lambda below is never null, so the inner
            // constructor's own check could not catch a null action.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _command = new RelayCommand<object>(parameter => execute(), canExecute);
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _command.Execute(parameter);
        }
    }
}
