/*
 * Names each answer a user can give to a shown message.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageResponse
    {
        Cancel,
        MoreInfo,
        No,
        OK,
        Skip,
        Retry,
        Yes
    }
}
