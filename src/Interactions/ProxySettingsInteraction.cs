/*
 * Carries a proxy address and credentials to a proxy dialog. All of them are settable so edited
 * values can come back, and Success is a flag the receiver sets.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class ProxySettingsInteraction : IInteraction
    {
        public ProxySettingsInteraction(string address, string username, string password)
        {
            Address = address;
            Username = username;
            Password = password;
        }

        public string Address { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Success { get; set; }
    }
}
