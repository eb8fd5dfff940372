/*
 * Base class for one-way multi-binding converters. Subclasses supply Convert. ConvertBack is not
 * virtual and always throws, naming the concrete type.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Com.Garnolix.Pos.ValueConverter
{
    public abstract class BaseMultiValueConverter : IMultiValueConverter
    {
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException(GetType().FullName + ".ConvertBack方法仍未实现");
        }
    }
}
