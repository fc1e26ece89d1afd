using System;
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    public interface ITranslationUpdater
    {
        /// <summary>
        /// Calls setTranslation at once with the translation in the current language, and again
        /// with a new one after each language change.
        /// </summary>
        void RegisterAndSetTranslation<T>(Action<T> setTranslation) where T : ITranslatable, new();
    }
}
