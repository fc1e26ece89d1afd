/*
 * Edits a ProxySettingsInteraction in an overlay. The boxes start from its address, user name and
 * password. OK copies them back and sets Success, while Cancel leaves the interaction untouched.
 * Answered completes on either button, so the caller reads Success to tell them apart.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using taldario.PDFCreator.Setup.GUI.Interactions;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Proxy settings overlay; the labels come from the window's translation. Only OK writes the
    /// entries back.
    /// </summary>
    public partial class ProxySettingsView : UserControl
    {
        private readonly ProxySettingsInteraction _interaction;
        private readonly TaskCompletionSource<object> _answered = new TaskCompletionSource<object>();

        public ProxySettingsView(ProxySettingsInteraction interaction)
        {
            _interaction = interaction;
            InitializeComponent();
            AddressBox.Text = interaction.Address;
            UsernameBox.Text = interaction.Username;
            // PasswordBox.Password cannot be bound, so the values are copied by hand here and in
            // Ok_OnClick.
            PasswordBox.Password = interaction.Password;
        }

        public Task Answered => _answered.Task;

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            _interaction.Address = AddressBox.Text;
            _interaction.Username = UsernameBox.Text;
            _interaction.Password = PasswordBox.Password;
            _interaction.Success = true;
            // Success is set before the task completes, so code awaiting Answered already sees the
            // new values.
            _answered.TrySetResult(null);
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            _answered.TrySetResult(null);
        }
    }
}
