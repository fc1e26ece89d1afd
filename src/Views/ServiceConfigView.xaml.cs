/*
 * Code-behind for the service configuration view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ServiceConfigView : UserControl
    {
        public ServiceConfigView()
        {
            InitializeComponent();
        }
    }
}
