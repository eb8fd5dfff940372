/*
 * Shows an element when the value's text equals the parameter, and also when either of them is
 * null.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class VisibilityCollapsedValueConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return Visibility.Visible;
            }

            // A parameter that is not a string never equals this string, so the result is always
            // Collapsed.
            return Equals(value.ToString(), parameter) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
