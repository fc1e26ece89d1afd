using System;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    /// <summary>
    /// Gives the designer the English translations; the language never changes.
    /// </summary>
    public class DefaultLanguageTranslationUpdater : ITranslationUpdater
    {
        public void RegisterAndSetTranslation<T>(Action<T> setTranslation) where T : ITranslatable, new()
        {
            setTranslation(new T());
        }
    }
}
