// STAND-IN helper for the SolleRa C++/CLI bridge stand-ins: the native side keeps the UI objects
// the control center registers and calls them back; here they are kept in a list.
using System;
using System.Collections.Generic;

namespace SolleRa
{
    /// <summary>
    /// The UI callback objects registered with one wrapper (AddUI / SetUI / Set...Ptr).
    /// </summary>
    internal sealed class UIRegistry<T> where T : class
    {
        private readonly List<T> _uis = new();

        public void Add(T ui)
        {
            lock (_uis)
            {
                if (ui != null && !_uis.Contains(ui))
                {
                    _uis.Add(ui);
                }
            }
        }

        /// <summary>Calls every registered UI object.</summary>
        public void Raise(Action<T> callback)
        {
            T[] uis;
            lock (_uis)
            {
                uis = _uis.ToArray();
            }
            foreach (T ui in uis)
            {
                callback(ui);
            }
        }
    }
}
