/*
 * Converts a weight in grams into kilograms, half-kilograms, fifty-gram units or grams and rounds
 * it to each unit's precision. It also supplies each unit's Chinese label.
 * CalculateConversionWeight multiplies by GetWeightCoefficient and then applies
 * GetDecimalByPrecision, and both switch on the same EWeightUnit values. NotDefined and unknown
 * values pass the gram figure through unscaled and unrounded.
 */
using Com.Garnolix.Pos.Enums;
using Com.Garnolix.Pos.Utils;

namespace Com.Garnolix.Pos.Common
{
    public class WeightConverter
    {
        public const string KilogramCn = "千克";
        public const string GramCn = "克";
        public const string HalfKilogramCn = "斤";
        public const string FiftyGramsCn = "两";
        
        /// <summary>
        /// Coefficients are units per gram: 1000 g per kilogram gives 0.001, 500 g per
        /// half-kilogram gives 0.002, and 50 g per unit gives 0.02.
        /// </summary>
        public static decimal GetWeightCoefficient(EWeightUnit weight)
        {
            switch (weight)
            {
                case EWeightUnit.Kilogram:
                    return 0.001M;
                case EWeightUnit.Gram:
                    return 1M;
                case EWeightUnit.HalfKilogram:
                    return 0.002M;
                case EWeightUnit.FiftyGrams:
                    return 0.02M;
                default:
                    return 1M;
            }
        }

        public static string ConvertToChineseUnit(EWeightUnit weightUnit)
        {
            switch (weightUnit)
            {
                case EWeightUnit.Kilogram:
                    return KilogramCn;
                case EWeightUnit.Gram:
                    return GramCn;
                case EWeightUnit.HalfKilogram:
                    return HalfKilogramCn;
                case EWeightUnit.FiftyGrams:
                    return FiftyGramsCn;
                default:
                    // Unknown units get an empty label rather than null.
                    return "";
            }
        }

        // 将 g 转化为数字对应单位的数值
        public static decimal CalculateConversionWeight(decimal weightGram, EWeightUnit unit)
        {
            // For example, 1250 g as HalfKilogram is 1250 × 0.002 = 2.500 with three digits, and
            // as FiftyGrams it is 25.00 with two digits.
            var weightCoefficient = GetWeightCoefficient(unit);

            var weightTemp = weightGram * weightCoefficient;

            return GetDecimalByPrecision(weightTemp, unit);
        }

        private static decimal GetDecimalByPrecision(decimal value,
            EWeightUnit unit)
        {
            int decimalDigits;
            switch (unit)
            {
                case EWeightUnit.Kilogram:
                    decimalDigits = 3;
                    break;
                case EWeightUnit.Gram:
                    decimalDigits = 0;
                    break;
                case EWeightUnit.HalfKilogram:
                    decimalDigits = 3;
                    break;
                case EWeightUnit.FiftyGrams:
                    decimalDigits = 2;
                    break;
                default:
                    // -1 means no rounding, so NotDefined returns the scaled value as computed.
                    decimalDigits = -1;
                    break;
            }
            // The value and the digit count go to MathValueConvertUtil.GetDecimalByRound.
            return decimalDigits >= 0
                ? MathValueConvertUtil.GetDecimalByRound(value, decimalDigits)
                : value;
        }
    }
}
