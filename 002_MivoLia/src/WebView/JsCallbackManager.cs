namespace MivoLia.WebView
{
    /// <summary>
    /// The page's pending calls by method, for replies the module broadcasts (query id -1).
    /// A persistent call (a listener) takes every broadcast; any other takes one and is dropped.
    /// </summary>
    public class JsCallbackManager
    {
        private readonly object _lock = new();
        private readonly Dictionary<string, Dictionary<long, bool>> _callbacks = new();

        public void Add(string method, long id, bool persistent)
        {
            lock (_lock)
            {
                if (!_callbacks.TryGetValue(method, out var ids))
                {
                    ids = new Dictionary<long, bool>();
                    _callbacks[method] = ids;
                }
                ids[id] = persistent;
            }
        }

        /// <summary>
        /// ids is null when no call of the method is waiting.
        /// </summary>
        public void GetId(string method, out long[] ids)
        {
            lock (_lock)
            {
                ids = null;
                if (!_callbacks.TryGetValue(method, out var entries) || entries.Count == 0)
                {
                    return;
                }
                ids = entries.Keys.ToArray();
                foreach (var id in ids)
                {
                    if (!entries[id])
                    {
                        entries.Remove(id);
                    }
                }
            }
        }

        public void RemoveId(long id)
        {
            lock (_lock)
            {
                foreach (var entries in _callbacks.Values)
                {
                    entries.Remove(id);
                }
            }
        }
    }
}
