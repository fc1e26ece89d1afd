/*
 * Shows a MessageInteraction as an overlay page and hides every button that its option set does
 * not include. Answered completes when a button is clicked, after the chosen response has been
 * written to the interaction. This fits the answer task that MainWindow.ShowOverlay waits on.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using taldario.PDFCreator.Setup.GUI.Interactions;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Message overlay; the button labels come from the window's translation.
    /// </summary>
    public partial class MessageView : UserControl
    {
        private readonly MessageInteraction _interaction;
        private readonly TaskCompletionSource<object> _answered = new TaskCompletionSource<object>();

        public MessageView(MessageInteraction interaction)
        {
            _interaction = interaction;
            InitializeComponent();
            // Only the message part is bound to the interaction; the buttons are matched against
            // it in code instead.
            Message.DataContext = interaction;

            // Each option set is named after its buttons, e.g. YesNoCancel.
            foreach (Button button in Buttons.Children)
                if (!interaction.Options.ToString().Contains(button.Tag.ToString()))
                    button.Visibility = Visibility.Collapsed;
        }

        public Task Answered => _answered.Task;

        private void Button_OnClick(object sender, RoutedEventArgs e)
        {
            // Each button's Tag holds its MessageResponse, and the same Tag is matched by name in
            // the constructor. For example, Tag No stays visible for YesNoCancel.
            _interaction.Response = (MessageResponse)((Button)sender).Tag;
            // TrySetResult lets a later click pass without throwing; Answered completes on the
            // first click.
            _answered.TrySetResult(null);
        }
    }
}
