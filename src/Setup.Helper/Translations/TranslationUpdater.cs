/*
 * Gives each registered callback a translation built by the factory right away. It then subscribes
 * the callback to the factory's TranslationChanged event, so the callback receives a newly built
 * translation after every text change.
 */
using System;
using taldario.Translatable;
using Translatable;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    public class TranslationUpdater : ITranslationUpdater
    {
        private readonly ITranslationFactory _translationFactory;

        public TranslationUpdater(ITranslationFactory translationFactory)
        {
            _translationFactory = translationFactory;
        }

        public void RegisterAndSetTranslation<T>(Action<T> setTranslation) where T : ITranslatable, new()
        {
            setTranslation(_translationFactory.CreateTranslation<T>());
            _translationFactory.TranslationChanged += (sender, args) => setTranslation(_translationFactory.CreateTranslation<T>());
        }
    }
}
