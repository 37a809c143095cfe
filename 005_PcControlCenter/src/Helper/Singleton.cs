/*
 * Gives each T one lazily created, shared instance; Lazy's default mode builds it only once even
 * under concurrent first access.
 */
using System;

namespace PcControlCenter.Helper
{
    public class Singleton<T> where T : class
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => CreateInstanceOfT());

        public static T Instance => instance.Value;

        protected Singleton()
        {
        }

        private static T CreateInstanceOfT()
        {
            // Passing true lets the activator use a non-public constructor.
            return Activator.CreateInstance(typeof(T), true) as T;
        }
    }
}
