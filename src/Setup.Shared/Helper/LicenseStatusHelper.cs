/*
 * Maps an activation result to a status. An activation gives a valid licence with the activated
 * text. An error gives an invalid one, with the error message filling the refused text's format
 * placeholder.
 */
using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class LicenseStatusHelper : ILicenseStatusHelper
    {
        public LicenseStatus DetermineLicenseStatus(Option<Activation, LicenseError> activation, ActivationTranslation translation)
        {
            return activation.Match(
                a => new LicenseStatus(true, translation.LicenseIsActivated),
                e => new LicenseStatus(false, string.Format(translation.ActivationRefused, e.Message)));
        }
    }
}
