/*
 * Code-behind of the PDF Architect second-chance page; it only loads its markup.
 */
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ArchitectSecondChanceView : UserControl
    {
        public ArchitectSecondChanceView()
        {
            InitializeComponent();
        }
    }
}
