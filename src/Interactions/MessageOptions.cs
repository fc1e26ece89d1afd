/*
 * Names the sets of answer buttons a message can offer.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageOptions
    {
        MoreInfoCancel,
        OK,
        OKCancel,
        RetryCancel,
        YesNoCancel,
        YesNo,
        YesCancel
    }
}
