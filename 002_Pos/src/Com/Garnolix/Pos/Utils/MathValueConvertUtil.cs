using System;

namespace Com.Garnolix.Pos.Utils
{
    /// <summary>
    /// 数值转换工具包
    /// </summary>
    public class MathValueConvertUtil
    {
        /// <summary>
        /// 获取对数值进行保留小数位后的Decimal
        /// <para>四舍五入</para>
        /// </summary>
        /// <param name="d">被保留小数的数值</param>
        /// <param name="digit">小数位数 默认两位</param>
        /// <returns></returns>
        public static decimal GetDecimalByRound(decimal d, int digit = 2)
        {
            return Math.Round(d, digit, MidpointRounding.AwayFromZero);
        }
    }
}
