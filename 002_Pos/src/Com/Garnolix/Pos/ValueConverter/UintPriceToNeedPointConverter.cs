/*
 * Divides a price by the size of its unit in grams and returns the result as text without trailing
 * zeros. 千克 counts as 1000, 斤 as 500 and 两 as 50. An unparsable price counts as 0, and any
 * exception yields an empty string.
 */
using System;
using System.Globalization;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class UintPriceToNeedPointConverter : BaseMultiValueConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string needPoint = string.Empty;
            try
            {
                decimal valuePrice = 0;
                decimal.TryParse(values[0] == null ? "" : values[0].ToString(), out valuePrice);
                string unitType = values[1] == null ? "" : values[1].ToString();
                if (unitType.Equals("千克"))
                {
                    // F3 always prints a decimal point, so trimming zeros and then the dot never
                    // removes integer digits. For example, 30/1000 gives 0.030, then 0.03, and
                    // 2000/1000 gives 2.000, then 2.
                    needPoint = (valuePrice / 1000).ToString("F3").TrimEnd('0').TrimEnd('.');
                }
                else if (unitType.Equals("斤"))
                {
                    needPoint = (valuePrice / 500).ToString("F3").TrimEnd('0').TrimEnd('.');
                }
                else if (unitType.Equals("两"))
                {
                    needPoint = (valuePrice / 50).ToString("F2").TrimEnd('0').TrimEnd('.');
                }
                else
                {
                    // Other units round to a whole number, so 12.6 gives 13 and 0 gives an empty
                    // string.
                    needPoint = valuePrice.ToString("####");
                }
            }
            catch (Exception)
            {
            }

            return needPoint;
        }
    }
}
