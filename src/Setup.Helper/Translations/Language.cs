namespace taldario.PDFCreator.Setup.Helper.Translations
{
    public class Language
    {
        public Language(string iso2, string nativeName, string commonName)
        {
            Iso2 = iso2;
            NativeName = nativeName;
            CommonName = commonName;
        }

        public string Iso2 { get; }
        public string NativeName { get; }
        public string CommonName { get; }

        /// <summary>
        /// The setup has texts for every language it lists.
        /// </summary>
        public bool IsAvailable { get; } = true;
    }
}
