/*
 * Sets a key through the indexer, so an existing key is overwritten instead of throwing as Add
 * would.
 */
using System.Collections;

namespace Ralvinex
{
    public static class IDictionaryHandle
    {
        public static void Insert(IDictionary dictionary, string key, object value)
        {
            dictionary[key] = value;
        }
    }
}
