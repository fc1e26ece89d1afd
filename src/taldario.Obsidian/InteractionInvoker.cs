/*
 * Dispatches an interaction by its runtime type to a modal Windows Forms dialog, writing the
 * answer back into the same object. Only FolderBrowserInteraction has a dialog; any other
 * interaction raises NotSupportedException, whose message names the static type argument rather
 * than the runtime type.
 */
using System;
using System.Windows.Forms;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Interaction.DialogInteractions;

namespace taldario.Obsidian
{
    /// <summary>
    /// Shows the Windows dialog for a dialog interaction and waits until it is closed.
    /// </summary>
    public class InteractionInvoker : IInteractionInvoker
    {
        public void Invoke<T>(T interaction) where T : IInteraction
        {
            if (interaction is FolderBrowserInteraction folderBrowser)
                ShowFolderBrowser(folderBrowser);
            else
                throw new NotSupportedException("No dialog for " + typeof(T).Name);
        }

        private void ShowFolderBrowser(FolderBrowserInteraction interaction)
        {
            using (var dialog = new FolderBrowserDialog { Description = interaction.Description, SelectedPath = interaction.SelectedPath })
            {
                interaction.Success = dialog.ShowDialog() == DialogResult.OK;
                // SelectedPath is overwritten only on OK, so a cancelled dialog leaves the
                // caller's starting path in place while Success is false.
                if (interaction.Success)
                    interaction.SelectedPath = dialog.SelectedPath;
            }
        }
    }
}
