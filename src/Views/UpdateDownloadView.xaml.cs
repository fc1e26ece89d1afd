/*
 * Code-behind that sets the update download view model as DataContext, then loads the XAML.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class UpdateDownloadView : UserControl
    {
        public UpdateDownloadView(UpdateDownloadViewModel viewModel)
        {
            DataContext = viewModel;

            InitializeComponent();
        }
    }
}
