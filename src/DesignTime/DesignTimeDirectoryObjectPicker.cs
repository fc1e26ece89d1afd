/*
 * Design-time user picker whose InvokePickUser always returns a result built from false and an
 * empty string.
 */
using System.Diagnostics.CodeAnalysis;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    [ExcludeFromCodeCoverage]
    public class DesignTimeDirectoryObjectPicker : IDirectoryObjectPicker
    {
        public PickerResult InvokePickUser()
        {
            return new PickerResult(false, "");
        }
    }
}
