/*
 * Reads the licence markdown file at the path the runtime file location provider reports and
 * raises a markdown interaction that shows it under the title passed as the command parameter.
 */
using System;
using System.IO;
using System.Windows.Input;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.Helper;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    /// <summary>
    /// Shows the licence text (license.md beside the setup).
    /// </summary>
    public class ShowLicenseCommand : ICommand
    {
        private readonly IInteractionRequest _interactionRequest;
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;

        public ShowLicenseCommand(IInteractionRequest interactionRequest, IRuntimeFileLocationProvider runtimeFileLocationProvider)
        {
            _interactionRequest = interactionRequest;
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
        }

        /// <summary>
        /// Adding or removing handlers does nothing, because CanExecute always returns true.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        /// <summary>
        /// The page passes the translated title as the parameter.
        /// </summary>
        public void Execute(object parameter)
        {
            // The file is read again on every execution, and ReadAllText throws if it is missing.
            var markdown = File.ReadAllText(_runtimeFileLocationProvider.LicenseMarkdownFile);
            // The cast throws for a parameter that is not a string, while null passes through as a
            // null title.
            _interactionRequest.Raise(new ShowMarkdownInteraction((string)parameter, markdown));
        }
    }
}
