/*
 * Supplies the default English label for the markdown view's Close button.
 */
using System.Runtime.CompilerServices;
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class MarkdownViewTranslation : ITranslatable
    {
        public string Close { get; private set; } = "Close";
    }
}
