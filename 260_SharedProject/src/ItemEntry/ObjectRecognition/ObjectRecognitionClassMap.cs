/*
 * Builds two fixed lookup indexes from a JSON list of object-recognition mappings, each tying a
 * recognized object class to a category and selector code, a clean-or-replace type and an
 * occurrence count. The constructor normalizes every class name before indexing, so lookups must
 * pass NormalizeObjectClass output or they will not match. One index goes from class to its
 * entries, the other from a category/selector pair to the class names; neither changes after
 * construction.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Shared.Project.ItemEntry.ObjectRecognition
{
    public class ObjectRecognitionClassMap
    {
        readonly IDictionary<string, List<ObjectRecognitionClassMapEntry>> _mapEntriesByObjectClass;
        readonly IDictionary<(string CategoryCode, string SelectorCode), List<string>> _objectClassesByCatSel;

        public ObjectRecognitionClassMap(string json)
        {
            var mapEntries = JsonConvert.DeserializeObject<List<ObjectRecognitionClassMapEntry>>(json);
            foreach (var entry in mapEntries)
            {
                entry.ObjectClass = NormalizeObjectClass(entry.ObjectClass);
            }

            // Entries for a class are sorted by descending Occurrence, so
            // EntriesForNormalizedClass yields the most frequent mapping first, and the mapper
            // tries them in that order.
            _mapEntriesByObjectClass = mapEntries.GroupBy(mapping => mapping.ObjectClass).ToDictionary(
                mapping => mapping.Key, mapping => mapping.OrderByDescending(entry => entry.Occurrence).ToList());
            // A class is listed once per entry, so it can appear twice under the same pair when it
            // has entries of both types for it.
            _objectClassesByCatSel = mapEntries.GroupBy(mapping => (mapping.CategoryCode, mapping.SelectorCode)).ToDictionary(
                mapping => mapping.Key, mapping => mapping.Select(entry => entry.ObjectClass).OrderBy(objectClass => objectClass).ToList());
        }

        /// <summary>
        /// An unknown class gives an empty sequence, not null; the Where filter is lazy and runs
        /// only when enumerated.
        /// </summary>
        public IEnumerable<ObjectRecognitionClassMapEntry> EntriesForNormalizedClass(string normalizedObjectClass, ObjectRecognitionItemType type)
        {
            return _mapEntriesByObjectClass.TryGetValue(normalizedObjectClass, out var mapping)
                ? mapping.Where(mapEntry => mapEntry.Type == type)
                : Array.Empty<ObjectRecognitionClassMapEntry>();
        }

        public IEnumerable<string> ClassesForCatSel(string cat, string sel)
        {
            return _objectClassesByCatSel.TryGetValue((cat, sel), out var theClasses)
                ? theClasses
                : Array.Empty<string>();
        }

        /// <summary>
        /// Trims, lowercases with the invariant culture, then collapses each whitespace run to one
        /// space: "  Sofa\t\tBed " becomes "sofa bed".
        /// </summary>
        public static string NormalizeObjectClass(string rawObjectClass)
        {
            var theRawObjectClass = rawObjectClass.Trim().ToLowerInvariant();
            return Regex.Replace(theRawObjectClass, @"\s+", " ");
        }
    }

    public class ObjectRecognitionClassMapEntry
    {
        [JsonProperty("selector_code")]
        public string SelectorCode { get; set; }
        [JsonProperty("category_code")]
        public string CategoryCode { get; set; }
        [JsonProperty("occurrence")]
        public int Occurrence { get; set; }
        [JsonProperty("class")]
        public string ObjectClass { get; set; }
        /// <summary>
        /// StringEnumConverter reads the type as the enum member's name rather than its number.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ObjectRecognitionItemType Type { get; set; }
    }
}
