using System;
using System.Collections.Generic;
using System.Reflection;
using taldario.Translatable;
using Translatable;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    /// <summary>
    /// Creates translations with the texts of the current catalog ("ClassName.Property" to text);
    /// a text missing there keeps its English default.
    /// </summary>
    public class TranslationFactory : ITranslationFactory
    {
        private IDictionary<string, string> _texts = new Dictionary<string, string>();

        public event EventHandler TranslationChanged;

        public void SetTexts(IDictionary<string, string> texts)
        {
            _texts = texts;
            TranslationChanged?.Invoke(this, EventArgs.Empty);
        }

        public T CreateTranslation<T>() where T : ITranslatable, new()
        {
            var translation = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                // The declaring type's property reaches a private setter of a base class.
                var declared = property.DeclaringType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (declared.PropertyType == typeof(string) && _texts.TryGetValue(declared.DeclaringType.Name + "." + declared.Name, out var text))
                    declared.SetValue(translation, text);
            }
            return translation;
        }

        public T UpdateOrCreateTranslation<T>(T translation) where T : ITranslatable, new()
        {
            return CreateTranslation<T>();
        }
    }
}
