// Stand-in for the UnityDictionary package: a string-keyed dictionary kept in a serializable
// list of pairs that the subclass supplies through KeyValuePairs and SetKeyValuePair.
using System.Collections.Generic;

public abstract class UnityDictionary<V>
{
    protected abstract List<UnityKeyValuePair<string, V>> KeyValuePairs { get; set; }

    // Sets a pair, replaces it, or with a null value removes it.
    protected abstract void SetKeyValuePair(string k, V v);

    public V this[string key]
    {
        get
        {
            UnityKeyValuePair<string, V> pair = KeyValuePairs.Find(p => p.Key == key);
            if (pair == null) throw new KeyNotFoundException(key);
            return pair.Value;
        }
        set { SetKeyValuePair(key, value); }
    }

    public int Count { get { return KeyValuePairs.Count; } }

    public bool ContainsKey(string key) { return KeyValuePairs.Exists(p => p.Key == key); }

    public bool Remove(string key)
    {
        bool found = ContainsKey(key);
        if (found) SetKeyValuePair(key, default(V));
        return found;
    }
}

// The value is set through the virtual Value, so a subclass that keeps its own field gets it.
public class UnityKeyValuePair<K, V>
{
    public K Key;
    V value;

    public UnityKeyValuePair(K key, V value)
    {
        Key = key;
        Value = value;
    }

    public virtual V Value { get { return value; } set { this.value = value; } }
}

public class UnityNameValuePair<V> : UnityKeyValuePair<string, V>
{
    public UnityNameValuePair(string key, V value) : base(key, value) { }
}
