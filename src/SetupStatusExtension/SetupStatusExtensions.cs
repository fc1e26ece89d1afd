using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.SetupStatusExtension
{
    public static class SetupStatusExtensions
    {
        /// <summary>
        /// True once the setup has completed with Success or SuccessWithProblems.
        /// </summary>
        public static bool InstalledSuccessfully(this SetupStatus status)
        {
            return status.IsCompleted && status.Result != SetupResult.Failed;
        }
    }
}
