/*
 * A command whose run can also be awaited through ExecuteAsync.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.Obsidian
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
    }
}
