/*
 * Keeps one lazily created instance of T for each closed generic type, guarded by one lock that
 * both accessors share. Instance builds the object through its parameterless constructor, which
 * may be private. GetInstance builds it with a factory the caller supplies. Whichever accessor
 * runs first decides the object that both return from then on.
 */
namespace Com.Garnolix.Pos.Utils
{
    using System;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// 单例工具<br/>
    /// 线程安全
    /// </summary>
    /// <typeparam name="T">泛型类型-引用类型</typeparam>
    public static class InstanceHelper<T>
    {
        /// <summary>
        /// 获取实力
        /// </summary>
        public static T Instance
        {
            get
            {
                lock (_sync)
                {
                    if (_instance == null)
                    {
                        _instance = (T)Activator.CreateInstance(typeof(T),
                            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[0],
                            CultureInfo.InvariantCulture);
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// 获取实例
        /// </summary>
        public static T GetInstance(Func<T> supplier)
        {
            // The supplier runs only while no instance exists, so later suppliers are ignored. A
            // null result leaves the slot empty, and the next call tries again.
            lock (_sync)
            {
                if (_instance == null)
                {
                    _instance = supplier();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 单例对象
        /// </summary>
        private static T _instance;

        /// <summary>
        /// 同步监视器
        /// </summary>
        private static object _sync = new object();
    }
}
