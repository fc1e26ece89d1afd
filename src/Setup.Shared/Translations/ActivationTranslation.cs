/*
 * Base texts for the result of a licence activation, inherited by the start page and offline
 * activation translations.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public class ActivationTranslation : ITranslatable
    {
        public string LicenseIsActivated { get; private set; } = "The license is activated.";
        public string ActivationRefused { get; private set; } = "The license could not be activated: {0}";
    }
}
