/*
 * Looks up a key and returns the value type's default when the key is missing.
 */
using System.Collections.Generic;

public static class DictionaryExtension
{
    public static Tvalue TryGet<Tkey, Tvalue>(this Dictionary<Tkey, Tvalue> dict, Tkey key)
    {
        Tvalue item;
        dict.TryGetValue(key, out item);
        return item;
    }
}
