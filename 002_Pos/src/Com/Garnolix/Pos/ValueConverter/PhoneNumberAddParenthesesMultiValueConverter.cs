using System;
using System.Globalization;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class PhoneNumberAddParenthesesMultiValueConverter : BaseMultiValueConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var val = values;
            if (val == null)
            {
                return null;
            }

            var name = val[0]?.ToString();
            var phoneNumber = val[1]?.ToString();
            if (string.IsNullOrEmpty(name))
            {
                return phoneNumber;
            }

            string nameAlias = name;
            if (name.Length > 4)
            {
                nameAlias = name.Substring(0, 3) + "...";
            }

            return nameAlias + "(" + phoneNumber + ")";
        }
    }
}
