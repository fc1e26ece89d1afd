/*
 * Wraps an asynchronous delegate as a command that is not executable while a run is in progress.
 * ExecuteAsync sets the running flag and notifies listeners before awaiting the delegate. Then, in
 * a finally block, it clears the flag and notifies again, so a throwing delegate still re-enables
 * the command.
 */
using System;
using System.Threading.Tasks;

namespace taldario.Obsidian
{
    /// <summary>
    /// Runs an asynchronous action; it cannot be executed from the UI again while it is running.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<object, Task> _execute;
        private bool _isRunning;

        public AsyncCommand(Func<object, Task> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => !_isRunning;

        /// <summary>
        /// async void lets ICommand.Execute start a run without returning its task.
        /// </summary>
        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter)
        {
            _isRunning = true;
            RaiseCanExecuteChanged();
            try
            {
                await _execute(parameter);
            }
            finally
            {
                _isRunning = false;
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
