/*
 * Base class for one-way converters. Subclasses supply Convert, and ConvertBack throws with the
 * concrete type name unless a subclass overrides it.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Com.Garnolix.Pos.ValueConverter
{
    public abstract class BaseValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException(GetType().FullName + ".ConvertBack方法仍未实现");
        }
    }
}
