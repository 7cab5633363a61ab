/*
 * Pairs a string key with a LabelFilters value, so a filter choice can be looked up or shown by
 * its key.
 */
using Core.Data;

namespace Ixrerio.MP.EWD.Model.Macro
{
    public class LabelFilter
    {
        public LabelFilter(string key, LabelFilters filter)
        {
            Key = key;
            Filter = filter;
        }

        public string Key { get; set; }
        public LabelFilters Filter { get; set; }
    }
}
