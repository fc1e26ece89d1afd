using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    public interface ITranslationHelper
    {
        IEnumerable<Language> GetAvailableLanguages();
        Language CurrentLanguage { get; }

        /// <summary>
        /// Takes a two-letter code or a native name.
        /// </summary>
        void SetLanguage(string language);
    }
}
