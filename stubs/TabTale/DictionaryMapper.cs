// Stand-in for TabTale's DictionaryMapper: a dictionary, filled with a collection initializer.
using System.Collections.Generic;

namespace TabTale
{
    public class DictionaryMapper<TKey, TValue> : Dictionary<TKey, TValue> { }
}
