using System;
using taldario.Translatable;

namespace Translatable
{
    public interface ITranslationFactory
    {
        T CreateTranslation<T>() where T : ITranslatable, new();

        /// <summary>
        /// Returns the translation in the current language; callers replace theirs with the result.
        /// </summary>
        T UpdateOrCreateTranslation<T>(T translation) where T : ITranslatable, new();

        event EventHandler TranslationChanged;
    }
}
