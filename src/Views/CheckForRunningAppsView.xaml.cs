/*
 * Code-behind of the running-apps page; it only loads its markup.
 */
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class CheckForRunningAppsView : UserControl
    {
        public CheckForRunningAppsView()
        {
            InitializeComponent();
        }
    }
}
