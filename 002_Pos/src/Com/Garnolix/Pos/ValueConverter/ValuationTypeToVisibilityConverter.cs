/*
 * Hides an element for goods valued ByQuantity and shows it for every other valuation type.
 */
using System;
using System.Globalization;
using System.Windows;
using Com.Garnolix.Pos.Enums;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class ValuationTypeToVisibilityConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            EValuationType valuation;
            // Accepts enum names or numbers. Null is parsed as "0", and unparsable text leaves the
            // enum's zero value.
            Enum.TryParse(value == null ? "0" : value.ToString(), out valuation);
            return valuation == EValuationType.ByQuantity
                ? Visibility.Collapsed
                : Visibility.Visible;
        }
    }
}
