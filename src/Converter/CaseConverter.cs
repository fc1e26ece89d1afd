/*
 * Changes the letter case of a bound string for display according to Case, which defaults to upper
 * case. Conversion only works one way, and ConvertBack throws.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class CaseConverter : IValueConverter
    {
        System.Globalization.CultureInfo _culture;

        /// <summary>
        /// Gets or sets whether to convert the text to lowercase, uppercase,
        /// or do not change the text.
        /// </summary>
        public CharacterCasing Case { get; set; }

        public CaseConverter()
        {
            Case = CharacterCasing.Upper;
            // The culture is captured once at construction, so casing uses the culture that was
            // current then and ignores the culture argument that Convert receives.
            _culture = System.Globalization.CultureInfo.CurrentCulture;
        }

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            var str = value as string;
            if (str != null)
            {
                switch (Case)
                {
                    case CharacterCasing.Lower:
                        return str.ToLower(_culture);
                    case CharacterCasing.Normal:
                        return str;
                    case CharacterCasing.Upper:
                        return str.ToUpper(_culture);
                    default:
                        return str;
                }
            }
            else
            {
                // Non-string values, including null, display as an empty string rather than being
                // passed through.
                return String.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
