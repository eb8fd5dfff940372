/*
 * Lazily creates and caches one shared instance for each closed type T, guarded by a lock.
 * Instance builds it through Activator, which also accepts non-public constructors. GetInstance
 * calls the supplier only when no instance is cached yet.
 */
using System;

namespace Com.Garnolix.Pos.Client.Utils
{
    public static class InstanceHelper<T>
    {
        private static T _instance;
        private static readonly object _sync = new object();

        public static T Instance  {
            get {
                lock (_sync)
                {
                    return _instance ?? (_instance = (T)Activator.CreateInstance(typeof(T), true));
                } 
            }
        }


        public static T GetInstance(Func<T> supplier)
        {
            lock (_sync)
            {
                return _instance ?? (_instance = supplier());
            }
        }


    }
}
