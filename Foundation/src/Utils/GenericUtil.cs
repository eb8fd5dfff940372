/*
 * Extension helpers that run code and absorb its exceptions.
 */
using System;
using Com.Obberex.Prometheus.Foundation.Logger;

namespace Com.Obberex.Prometheus.Foundation.Utils
{
    /// <summary>
    /// 安全执行：捕获异常，交给onError或记录警告
    /// </summary>
    public static class GenericUtil
    {
        public static void SafeRun<T>(this T a, Action action, Action<Exception> onError = null)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // With no onError, the exception is logged as a warning labelled with the name of
                // T, the receiver's type.
                if (onError != null)
                {
                    onError(e);
                }
                else
                {
                    ProLogger.Instance.Warning($"{typeof(T).Name}: {e}");
                }
            }
        }

        public static TR SafeSupply<T, TR>(this T a, Func<TR> supplier, TR fallback)
        {
            try
            {
                return supplier();
            }
            catch (Exception)
            {
                // Any exception yields the fallback, and nothing is logged.
                return fallback;
            }
        }
    }
}
