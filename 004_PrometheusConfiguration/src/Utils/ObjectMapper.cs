using Force.DeepCloner;

namespace Prometheus.Configuration.Utils
{
    /// <summary>
    /// 对象返回映射方法
    /// </summary>
    public static class ObjectMapper
    {
        /// <summary>
        /// 映射该对象的值到目标对象
        /// </summary>
        /// <typeparam name="T">该对象的类型</typeparam>
        /// <typeparam name="TE">目标对象的类型</typeparam>
        /// <param name="s">该对象</param>
        /// <param name="d">目标对象</param>
        public static TE MapperTo<T, TE>(this T s, TE d) where TE : class, T
        {
            return s.DeepCloneTo<T, TE>(d);
        }

        /// <summary>
        /// 从目标对象映射值到该对象
        /// </summary>
        /// <typeparam name="T">该对象的类型</typeparam>
        /// <typeparam name="TE">目标对象的类型</typeparam>
        /// <param name="s">该对象</param>
        /// <param name="d">目标对象</param>
        /// <returns></returns>
        public static T MapperFrom<T, TE>(this T s, TE d) where T : class, TE
        {
            return d.DeepCloneTo<TE, T>(s);
        }
    }
}
