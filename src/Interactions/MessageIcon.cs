/*
 * Names the four kinds of icon a shown message can carry.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageIcon
    {
        Warning,
        Error,
        Question,
        Info
    }
}
