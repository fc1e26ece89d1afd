/*
 * Exposes one SetupStatus for its lifetime; callers change its properties, not the instance.
 */
using taldario.PDFCreator.Setup.GUI.Interfaces;

namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupStatusProvider : ISetupStatusProvider
    {
        public SetupStatus Status { get; } = new SetupStatus();
    }
}
