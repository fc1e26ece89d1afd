/*
 * Turns a MessageIcon enum value into the matching icon resource from the Icons.xaml dictionary
 * that is loaded when the converter is created. Conversion only works one way.
 */
using taldario.PDFCreator.Setup.GUI.Interactions;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class MessageIconToIconConverter : IValueConverter
    {
        private readonly ResourceDictionary _resourceDictionary;

        public MessageIconToIconConverter()
        {
            // Each converter instance loads its own dictionary from the component URI relative to
            // the GUI assembly, and all four lookups below read from it.
            _resourceDictionary = new ResourceDictionary { Source = new Uri("GUI;component/Styles/Icons.xaml", UriKind.Relative) };
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            MessageIcon iconEnum;
            // Any value that is not a MessageIcon, including null, throws NotImplementedException
            // instead of returning a fallback icon.
            if (value is MessageIcon)
                iconEnum = (MessageIcon) value;
            else
                throw new NotImplementedException();

            switch (iconEnum)
            {
                case MessageIcon.Error:
                    return _resourceDictionary["Icon.Error"];

                case MessageIcon.Warning:
                    return _resourceDictionary["Icon.Warning"];

                case MessageIcon.Question:
                    return _resourceDictionary["Icon.Question"];

                case MessageIcon.Info:
                    return _resourceDictionary["Icon.Info"];

                // Enum values outside the four handled cases also throw rather than map to a
                // default icon.
                default:
                    throw new NotImplementedException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
