/*
 * Declares one call that lets the user pick a user and returns the result.
 */
namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public interface IDirectoryObjectPicker
    {
        PickerResult InvokePickUser();
    }
}
