/*
 * Describes a message to show with its options and icon. Text, options and icon are fixed, while
 * Response is settable so that the answer can be written back for the raiser.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class MessageInteraction : IInteraction
    {
        public MessageInteraction(string text, MessageOptions options, MessageIcon icon)
        {
            Text = text;
            Options = options;
            Icon = icon;
        }

        public string Text { get; }
        public MessageOptions Options { get; }
        public MessageIcon Icon { get; }
        public MessageResponse Response { get; set; }
    }
}
