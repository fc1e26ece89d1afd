/*
 * Lists the three run modes the setup can be started in.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public enum SetupMode
    {
        Interactive,
        Silent,
        VerySilent
    }
}
