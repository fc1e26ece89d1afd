/*
 * Maps a bool binding value to one of two configurable Visibility values, and maps those values
 * back to bool. A non-bool input converts to null, and a value that matches neither setting
 * converts back to null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        public BoolToVisibilityConverter()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }

        public Visibility TrueValue { get; set; }

        public Visibility FalseValue { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool))
                return null;

            return (bool) value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // TrueValue is tested first, so if both properties hold the same Visibility,
            // converting back always yields true.
            if (Equals(value, TrueValue))
                return true;
            if (Equals(value, FalseValue))
                return false;

            return null;
        }

        #endregion
    }
}
