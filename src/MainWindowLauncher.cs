/*
 * Shows the setup main window modally for the given user input, then returns the exit reason that
 * the shared view model holds once the dialog closes.
 */
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public class MainWindowLauncher : IMainWindowLauncher
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly IWindowHandleProvider _windowHandleProvider;

        public MainWindowLauncher(MainWindowViewModel viewModel, IWindowHandleProvider windowHandleProvider)
        {
            _viewModel = viewModel;
            _windowHandleProvider = windowHandleProvider;
        }

        public ExitReason LaunchMainWindow(UserInput userInput)
        {
            var mainWindow = new MainWindow(_viewModel, _windowHandleProvider);
            mainWindow.ShowDialog(userInput);

            // The exit reason is read only after ShowDialog returns, so it reflects how the window
            // was left.
            return _viewModel.ExitReason;
        }
    }
}
