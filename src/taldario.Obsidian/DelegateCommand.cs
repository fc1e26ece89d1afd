/*
 * Adapts a delegate pair to ICommand; the one-argument constructor makes the command executable
 * for every parameter. CanExecuteChanged fires only when RaiseCanExecuteChanged is called, so
 * callers must call it whenever the canExecute result may have changed.
 */
using System;
using System.Windows.Input;

namespace taldario.Obsidian
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand(Action<object> execute) : this(execute, _ => true)
        {
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute(parameter);

        public void Execute(object parameter) => _execute(parameter);

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
