/*
 * Texts for choosing the account the PDFCreator service runs under, including the messages for a
 * failed logon check.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class ServiceConfigViewTranslation : ITranslatable
    {
        public string LogonFailedMessage { get; private set; } = "The user name or password is incorrect.";
        public string NoServiceUserErrorMessage { get; private set; } = "The user is not allowed to log on as a service.";
        public string UnknownErrorMessage { get; private set; } = "The logon check failed (error code {0}).";
        public string ServiceAccountInfo { get; private set; } = "Choose the account the PDFCreator service runs under.";
        public string UseSystemAccount { get; private set; } = "Use the system account";
        public string Username { get; private set; } = "User name";
        public string Password { get; private set; } = "Password";
        /// <summary>
        /// The Apply property is labelled "Continue", not "Apply".
        /// </summary>
        public string Apply { get; private set; } = "Continue";

        /// <summary>
        /// Puts the Win32 error code into {0}. For example, 5 gives "The logon check failed (error
        /// code 5)."
        /// </summary>
        public string UnknownError(int win32ErrorCode) => string.Format(UnknownErrorMessage, win32ErrorCode);
    }
}
