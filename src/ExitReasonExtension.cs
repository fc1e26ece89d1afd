/*
 * Counts only ExitReason.Success as success; every other reason is a failure.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public static class ExitReasonExtension
    {
        public static bool IsSuccess(this ExitReason exitReason)
        {
            return exitReason == ExitReason.Success;
        }
    }
}
