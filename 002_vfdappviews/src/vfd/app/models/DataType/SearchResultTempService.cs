using System.Collections.Generic;

namespace vfd.app.models.DataType
{
    /// <summary>
    /// Keeps values (such as a page's search history) for as long as the program runs.
    /// </summary>
    public static class SearchResultTempService
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>The value stored under the key, or null.</summary>
        public static object Get(string i_sKey)
        {
            object oValue;
            return _values.TryGetValue(i_sKey, out oValue) ? oValue : null;
        }

        public static void Set(string i_sKey, object i_oValue)
        {
            _values[i_sKey] = i_oValue;
        }
    }
}
