using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel _viewModel;
        private bool _closeRequested;

        public MainWindow(MainWindowViewModel viewModel, IWindowHandleProvider windowHandleProvider)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            windowHandleProvider.Window = this;
            InitializeComponent();
            viewModel.ClosingRequest += (sender, e) => CloseWindow();
        }

        /// <summary>
        /// Runs the steps once the window is loaded and closes when they are done.
        /// </summary>
        public bool? ShowDialog(UserInput userInput)
        {
            Loaded += async (sender, e) =>
            {
                await _viewModel.Run(userInput);
                CloseWindow();
            };
            return ShowDialog();
        }

        /// <summary>
        /// Shows the page over the wizard until the answer task ends. An overlay raised meanwhile
        /// covers it, and it comes back when that one ends.
        /// </summary>
        public async Task ShowOverlay(UserControl page, Task answered)
        {
            var previous = OverlayContent.Content;
            OverlayContent.Content = page;
            Overlay.Visibility = Visibility.Visible;
            try
            {
                await answered;
            }
            finally
            {
                OverlayContent.Content = previous;
                if (previous == null)
                    Overlay.Visibility = Visibility.Collapsed;
            }
        }

        private void CloseWindow()
        {
            _closeRequested = true;
            Close();
        }

        /// <summary>
        /// The title bar's close button acts like the page's one: it asks the view model, and does
        /// nothing while the step hides the close button.
        /// </summary>
        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            if (_closeRequested)
                return;

            e.Cancel = true;
            // Deferred: the window cannot be closed again from inside Closing.
            if (_viewModel.ShowCloseButton)
                Dispatcher.BeginInvoke(new Action(() => _viewModel.CloseWindowCommand.Execute(null)));
        }
    }
}
