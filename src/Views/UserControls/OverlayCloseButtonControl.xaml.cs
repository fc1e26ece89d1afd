/*
 * A user control exposing two bindable dependency properties for its XAML to use: a cancel command
 * and the content to wrap. Both default to null until set or bound.
 */
using taldario.Obsidian;
using System.Windows;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views.UserControls
{
    public partial class OverlayCloseButtonControl : UserControl
    {
        /// <summary>
        /// Registered with this control as owner. A binding that sets it goes straight through the
        /// property system and bypasses the CLR wrapper below.
        /// </summary>
        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.Register(nameof(CancelCommand), typeof(DelegateCommand), typeof(OverlayCloseButtonControl), new PropertyMetadata(null));

        /// <summary>
        /// The wrapper only reads and writes through GetValue and SetValue, so it should not gain
        /// extra logic.
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get { return (DelegateCommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }

        /// <summary>
        /// Typed as FrameworkElement, so the property system rejects values of any other type.
        /// </summary>
        public static readonly DependencyProperty ControlContentProperty =
            DependencyProperty.Register(nameof(ControlContent), typeof(FrameworkElement), typeof(OverlayCloseButtonControl), new PropertyMetadata(null));

        public FrameworkElement ControlContent
        {
            get { return (FrameworkElement)GetValue(ControlContentProperty); }
            set { SetValue(ControlContentProperty, value); }
        }

        public OverlayCloseButtonControl()
        {
            InitializeComponent();
        }
    }
}
