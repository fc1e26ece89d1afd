using System.Windows.Controls;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Licence text overlay; the markdown is shown as plain text.
    /// </summary>
    public partial class MarkdownView : UserControl
    {
        public MarkdownView(MarkdownViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
