/*
 * Loads every language catalog at construction and switches the shared translation factory to the
 * chosen catalog's texts, which makes the factory notify its listeners. English has an empty
 * catalog, so every translation keeps its built-in defaults. Catalogs are keyed by Language
 * objects compared by reference. CurrentLanguage starts as English without any texts being pushed
 * to the factory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NLog;

namespace taldario.PDFCreator.Setup.Helper.Translations
{
    /// <summary>
    /// English is built in; every other language is a catalog Languages/&lt;iso2&gt;.txt beside the
    /// program, "Name=Value" lines: NativeName, CommonName, then ClassName.Property=Text.
    /// </summary>
    public class TranslationHelper : ITranslationHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static readonly Language English = new Language("en", "English", "English");

        private readonly TranslationFactory _translationFactory;
        private readonly Dictionary<Language, Dictionary<string, string>> _catalogs = new Dictionary<Language, Dictionary<string, string>>();

        public TranslationHelper(TranslationFactory translationFactory)
        {
            _translationFactory = translationFactory;
            _catalogs[English] = new Dictionary<string, string>();
            CurrentLanguage = English;

            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
            if (!Directory.Exists(folder))
                return;
            foreach (var file in Directory.GetFiles(folder, "*.txt"))
            {
                // Lines without '=' and lines starting with '#' are dropped. Each kept line splits
                // at its first '=' only, so "A.B=x=y" gives key A.B and text x=y. A repeated key
                // throws.
                var texts = File.ReadAllLines(file)
                    .Where(line => line.Contains("=") && !line.StartsWith("#"))
                    .Select(line => line.Split(new[] { '=' }, 2))
                    .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
                // The file name gives the code, so de.txt yields Iso2 "de". A catalog without
                // NativeName or CommonName throws.
                _catalogs[new Language(Path.GetFileNameWithoutExtension(file), texts["NativeName"], texts["CommonName"])] = texts;
            }
        }

        public IEnumerable<Language> GetAvailableLanguages()
        {
            return _catalogs.Keys.ToList();
        }

        public Language CurrentLanguage { get; private set; }

        /// <summary>
        /// An unknown language gives English.
        /// </summary>
        public void SetLanguage(string language)
        {
            var newLanguage = _catalogs.Keys.FirstOrDefault(l =>
                string.Equals(l.Iso2, language, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(l.NativeName, language, StringComparison.OrdinalIgnoreCase)) ?? English;

            // Choosing the current language again leaves the factory alone, so no listener
            // rebuilds its translation.
            if (newLanguage == CurrentLanguage)
                return;

            Logger.Info("Setup language: " + newLanguage.CommonName);
            CurrentLanguage = newLanguage;
            _translationFactory.SetTexts(_catalogs[newLanguage]);
        }
    }
}
