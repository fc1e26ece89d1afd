/*
 * Hands its parameter to the injected process starter, which opens it outside the setup's
 * elevation; the command is always enabled.
 */
using System;
using NLog;
using taldario.PDFCreator.Setup.Helper;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    public class UrlOpenCommand : IUrlOpenCommand
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IProcessStarter _processStarter;

        public UrlOpenCommand(IProcessStarter processStarter)
        {
            _processStarter = processStarter;
        }

        /// <summary>
        /// Handlers are discarded: CanExecute never changes, so there is nothing to raise.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        /// <summary>
        /// Started unelevated, so the browser does not run with the setup's rights. A failure is
        /// only logged.
        /// </summary>
        public void Execute(object parameter)
        {
            try
            {
                // A parameter that is not a string throws InvalidCastException here, and the catch
                // below logs it like a failed start.
                _processStarter.StartUnelevated((string)parameter);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Could not open " + parameter);
            }
        }
    }
}
