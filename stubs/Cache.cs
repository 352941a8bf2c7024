// Stand-in for the maker's framework TortaVia.Cache: the in-process cache of the platform.
using System;
using System.Collections.Concurrent;

namespace TortaVia.Cache
{
    /// <summary>
    /// Values kept in memory by key until removed; a null value is kept like any other.
    /// </summary>
    public sealed class InProcessCache
    {
        private readonly ConcurrentDictionary<string, object> entries = new();

        /// <summary>
        /// The value cached under key, or the factory's result, cached under key first.
        /// </summary>
        public T GetOrAddCache<T>(string key, Func<string, T> factory)
        {
            return (T)entries.GetOrAdd(key, k => factory(k));
        }

        public void Remove(string key)
        {
            entries.TryRemove(key, out _);
        }
    }
}
