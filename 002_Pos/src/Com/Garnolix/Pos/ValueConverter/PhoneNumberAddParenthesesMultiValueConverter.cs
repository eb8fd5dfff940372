/*
 * Formats a name and a phone number as name(phone) and shortens long names. When there is no name,
 * only the phone number is returned.
 */
using System;
using System.Globalization;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class PhoneNumberAddParenthesesMultiValueConverter : BaseMultiValueConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return null;
            }

            var name = values[0]?.ToString();
            var phoneNumber = values[1]?.ToString();
            if (string.IsNullOrEmpty(name))
            {
                return phoneNumber;
            }

            string nameAlias = name;
            // Names longer than four characters keep their first three characters plus an
            // ellipsis: Alexander with 123 gives Ale...(123). A four-character name stays whole.
            if (name.Length > 4)
            {
                nameAlias = name.Substring(0, 3) + "...";
            }

            return nameAlias + "(" + phoneNumber + ")";
        }
    }
}
