/*
 * Adapts a delegate and an optional predicate to WPF's ICommand so view models can bind actions to
 * controls. CanExecute gates Execute.
 */
using System;
using System.Windows.Input;

namespace CommonRegister.ViewModels
{
    class VMCommand : ICommand
    {
        private Func<object, bool> _canExecute;
        private Action<object> _execute;

        public VMCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public VMCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
            {
                return true;
            }
            return _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Only commands with a predicate subscribe to CommandManager.RequerySuggested, so
                // WPF re-asks CanExecute for them. Commands built without a predicate always
                // report true and have nothing to requery.
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (_canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        public void Execute(object parameter)
        {
            // Execute rechecks CanExecute, so an invocation that bypasses the UI still does
            // nothing while the predicate returns false. A null action is ignored.
            if ((_execute == null) ||
                (!CanExecute(parameter)))
            {
                return;
            }
            _execute(parameter);
        }
    }
}
