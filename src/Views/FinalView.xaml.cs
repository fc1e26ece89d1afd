/*
 * Code-behind of the final page; it only loads its markup.
 */
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class FinalView : UserControl
    {
        public FinalView()
        {
            InitializeComponent();
        }
    }
}
