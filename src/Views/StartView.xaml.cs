/*
 * Loads the start view's XAML, selects the whole license key when its box gets focus, and passes
 * the Loaded event on to the StartViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }

        private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
        {
            LicenseKeyBox.SelectAll();
        }

        /// <summary>
        /// Assumes DataContext is a StartViewModel; any other type throws on the cast, and null
        /// throws on the call.
        /// </summary>
        private void StartView_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((StartViewModel)DataContext).StartView_OnLoaded();
        }
    }
}
