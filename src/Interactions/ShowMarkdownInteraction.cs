/*
 * Carries a title and markdown text to display; ShowLicenseCommand raises it with the licence
 * file's contents.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class ShowMarkdownInteraction : IInteraction
    {
        public ShowMarkdownInteraction(string title, string markdown)
        {
            Title = title;
            Markdown = markdown;
        }

        public string Title { get; }
        public string Markdown { get; }
    }
}
