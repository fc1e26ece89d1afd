/*
 * Design-time markdown view model whose base is built with a default language translation updater.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{

    internal class DesignMarkdownViewModel : MarkdownViewModel
    {
        public DesignMarkdownViewModel() : base(new DefaultLanguageTranslationUpdater())
        {
        }
    }
}
