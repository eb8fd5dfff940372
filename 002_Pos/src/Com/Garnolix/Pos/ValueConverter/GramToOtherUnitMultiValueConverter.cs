/*
 * Converts a gram amount and a weight unit from a multi-binding into a weight string in that unit,
 * using WeightConverter.
 */
using System;
using System.Globalization;
using Com.Garnolix.Pos.Common;
using Com.Garnolix.Pos.Enums;
using Com.Obberex.Prometheus.Foundation.Utils;

namespace Com.Garnolix.Pos.ValueConverter
{
    public class GramToOtherUnitMultiValueConverter : BaseMultiValueConverter
    {
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return null;
            }

            // 克
            var gram = GenericUtil.SafeSupply(this, () => decimal.Parse(values[0].ToString()), decimal.Zero);
            // An unparsable gram value becomes 0 through the SafeSupply fallback, and a failed
            // unit lookup becomes NotDefined. ObjectToEnum itself falls back to Kilogram.
            var unit =
                GenericUtil.SafeSupply(this,
                    () => EnumsHelper.ObjectToEnum<EWeightUnit>(values[1], EWeightUnit.Kilogram),
                    EWeightUnit.NotDefined);
            // The invariant culture keeps a dot as the decimal separator, whatever the UI culture
            // is.
            return WeightConverter.CalculateConversionWeight(gram, unit).ToString(CultureInfo.InvariantCulture);
        }
    }
}
