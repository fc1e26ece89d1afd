/*
 * Code-behind that binds the offline activation view to its view model and selects a text box's
 * content when triggered.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class OfflineActivationView : UserControl
    {
        public OfflineActivationView(OfflineActivationViewModel viewModel)
        {
            // Setting DataContext before InitializeComponent lets the bindings resolve against the
            // view model from the start.
            DataContext = viewModel;

            InitializeComponent();
        }

        private void SelectAll(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Queued on the dispatcher, so the selection runs after the current input event has
            // been handled.
            textBox.Dispatcher.BeginInvoke(
                new System.Action(delegate { textBox.SelectAll(); }));
        }
    }
}
