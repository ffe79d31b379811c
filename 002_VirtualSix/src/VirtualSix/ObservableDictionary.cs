using System.Collections.Generic;

namespace VirtualSix
{
    /// <summary>
    /// The dictionary the view models keep the switch foregrounds in. It raises no notifications of
    /// its own: each foreground property announces its change by name (XSiViewModel.SetForeground).
    /// </summary>
    public class ObservableDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            set { dictionary[key] = value; }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return dictionary.TryGetValue(key, out value);
        }
    }
}
