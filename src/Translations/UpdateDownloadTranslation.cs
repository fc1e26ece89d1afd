/*
 * Texts for the offer to download a newer setup and for retrying a failed download.
 */
using System;
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class UpdateDownloadTranslation : ITranslatable
    {
        public string No { get; private set; } = "No";
        public string Cancel { get; private set; } = "Cancel";
        public string UpdateAvailable { get; private set; } = "A newer version of the setup is available. Do you want to download it now?";
        public string DownloadFailed { get; private set; } = "The download failed. Do you want to try again?";
        public string UpdateHeader { get; private set; } = "PDFCreator {0} is available";
        public string Download { get; private set; } = "Download";

        /// <summary>
        /// Formats the online version into {0} through Version.ToString. For example, 5.2.1 gives
        /// "PDFCreator 5.2.1 is available". A null version leaves the placeholder empty.
        /// </summary>
        public string GetUpdateHeader(Version onlineVersion) => string.Format(UpdateHeader, onlineVersion);
    }
}
