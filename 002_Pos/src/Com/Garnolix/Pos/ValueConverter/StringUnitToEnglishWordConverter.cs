/*
 * Turns the unit words 千克 and 克 into kg and g for display.
 */
using System;
using System.Globalization;

namespace Com.Garnolix.Pos.ValueConverter
{
    /// <summary>
    /// 字量单位中文转英文
    /// </summary>
    public class StringUnitToEnglishWordConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string weightUnit = string.Empty;
            if (value != null)
            {
                // Matching is exact and case-sensitive. Any other text passes through unchanged,
                // so 斤 stays 斤, and null becomes an empty string.
                if (value.ToString().Equals("千克"))
                {
                    weightUnit = "kg";
                }
                else if (value.ToString().Equals("克"))
                {
                    weightUnit = "g";
                }
                else
                {
                    weightUnit = value.ToString();
                }
            }
            return weightUnit;
        }
    }
}
