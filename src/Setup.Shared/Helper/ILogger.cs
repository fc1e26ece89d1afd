/*
 * Declares a single method for writing a text message to a log.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ILogger
    {
        void Log(string message);
    }
}
