/*
 * Lists how a step's close button behaves: hidden, or closing with or without a warning.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public enum CloseButtonAction
    {
        Hidden,
        CloseWithWarning,
        CloseWithoutWarning
    }
}
