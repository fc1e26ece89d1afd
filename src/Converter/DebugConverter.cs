/*
 * Passes every value through unchanged in both directions, so a binding can be routed through it
 * without altering the data.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class DebugConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}
