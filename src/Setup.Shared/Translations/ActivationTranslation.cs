using taldario.Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public class ActivationTranslation : ITranslatable
    {
    }
}
