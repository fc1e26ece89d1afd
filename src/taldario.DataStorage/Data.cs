/*
 * Keeps values in memory as a two-level dictionary of section, then name. Both levels compare keys
 * case-insensitively.
 */
using System;
using System.Collections.Generic;

namespace taldario.DataStorage
{
    /// <summary>
    /// Named values grouped by section (a sub-key path, "" for the top level).
    /// </summary>
    public class Data
    {
        private readonly Dictionary<string, Dictionary<string, object>> _sections =
            new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);

        public static Data CreateDataStorage()
        {
            return new Data();
        }

        public IEnumerable<string> Sections => _sections.Keys;

        public IDictionary<string, object> GetValues(string section)
        {
            // A missing section gives a fresh empty dictionary that is not stored, so adding to it
            // has no effect on the Data; SetValue must be used to write.
            return _sections.TryGetValue(section, out var values) ? values : new Dictionary<string, object>();
        }

        public void SetValue(string section, string name, object value)
        {
            if (!_sections.TryGetValue(section, out var values))
                _sections[section] = values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            values[name] = value;
        }
    }
}
