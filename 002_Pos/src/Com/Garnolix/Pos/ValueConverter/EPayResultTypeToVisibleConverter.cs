/*
 * Shows an element while a payment is Ready or Paying and hides it otherwise. A true parameter
 * reverses this.
 */
using System;
using System.Globalization;
using System.Windows;
using Com.Garnolix.Pos.Enums;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class EPayResultTypeToVisibleConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean treats a null parameter as false and parses text such as True or
            // False. Any other text throws FormatException.
            var isInverse = System.Convert.ToBoolean(parameter);

            if (isInverse)
            {
                // The value must be a boxed EPayResultType for this cast to succeed.
                var payResultType = (EPayResultType)value;
                if (payResultType == EPayResultType.Ready || payResultType == EPayResultType.Paying)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
            else
            {
                var payResultType = (EPayResultType)value;
                if (payResultType == EPayResultType.Ready || payResultType == EPayResultType.Paying)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
    }
}
