/*
 * Texts for the offline activation page. It extends the shared activation result texts with
 * validation messages, the instructions, and the field and button labels.
 */
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class OfflineActivationTranslation : ActivationTranslation
    {
        /// <summary>
        /// StartViewTranslation defines this property and RetrySavingActivation again with the same
        /// text. Each class holds its own copy, so a wording change must be made in both.
        /// </summary>
        public string InvalidLicenseKeySyntax { get; private set; } = "The license key has an invalid format.";
        public string LicenseServerAnswerIsEmpty { get; private set; } = "Please enter the answer of the license server.";
        public string RetrySavingActivation { get; private set; } = "The activation could not be saved. Please try again.";
        /// <summary>
        /// The instruction text describes a round trip: the activation string goes out, and the
        /// server's answer is pasted back into the field below.
        /// </summary>
        public string OfflineActivationInfo { get; private set; } = "Open the activation page on a computer with internet access, enter the activation string there and paste the answer below.";
        public string LicenseKey { get; private set; } = "License key";
        public string ActivationString { get; private set; } = "Activation string";
        public string OpenActivationPage { get; private set; } = "Open the activation page";
        public string LicenseServerAnswer { get; private set; } = "Answer of the license server";
        public string Continue { get; private set; } = "Continue";
    }
}
