/*
 * Holds the mutable progress and outcome of one setup run, shared through SetupStatusProvider and
 * read when the install check is reported.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupStatus
    {
        public bool IsUpdate { get; set; }
        public WorkflowStep CurrentStep { get; set; }
        public bool IsCompleted { get; set; }
        public SetupResult Result { get; set; }
        public ExitReason ExitReason { get; set; }
        public int MsiExitCode { get; set; }
    }
}
