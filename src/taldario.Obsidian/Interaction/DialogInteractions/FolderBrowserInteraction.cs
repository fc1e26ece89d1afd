/*
 * Folder dialog request: Description and SelectedPath go in; Success and, on success, SelectedPath
 * come back.
 */
namespace taldario.Obsidian.Interaction.DialogInteractions
{
    public class FolderBrowserInteraction : IInteraction
    {
        public string Description { get; set; } = "";
        public string SelectedPath { get; set; } = "";
        public bool Success { get; set; }
    }
}
