using System.Collections.Generic;
using Jalterel.Core.Project.Sketch;

namespace Jalterel.Core.Project.Extensions.Sketch {
    /// <summary>
    /// Copy and dictionary-based merge helpers for sketch options, keyed by option label.
    /// </summary>
    public static class SketchOptionsDocExtensions {

        /// <summary>
        /// Copies the version fields, then rebuilds dest's items from fresh copies.
        /// </summary>
        public static void CopyTo(this ISketchOptionsDoc source, ISketchOptionsDoc dest) {
            dest.Version = source.Version;
            dest.SketchTagsVersion = source.SketchTagsVersion;
            dest.Items.Clear();

            foreach (var option in source.Items) {
                var dOptionDoc = dest.CreateItem();
                option.CopyTo(dOptionDoc);
                dest.Items.Add(dOptionDoc);
            }
        }


        /// <summary>
        /// Remove all option values that are identical between the <c>doc</c> and the <c>original</c>.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="original"></param>
        public static void RemoveMatching(this ISketchOptionsDoc doc, ISketchOptionsDoc original) {

            // Works on label-to-value maps, so only items accepted by GetValue take part and
            // duplicate labels keep their first value.
            var docMap = doc.GetHashtable();
            var targetMap = original.GetHashtable();

            var keysToRemove = new List<string>(docMap.Count);
            foreach (var key in docMap.Keys) {
                // Uses object.Equals, so reference-type values only match if their type overrides
                // Equals. Keys are collected first because the maps cannot change while being
                // enumerated.
                if (targetMap.ContainsKey(key) && object.Equals(targetMap[key], docMap[key])) {
                    keysToRemove.Add(key);
                }
            }

            foreach (var key in keysToRemove) {
                targetMap.Remove(key);
                docMap.Remove(key);
            }

            // Both documents are rebuilt from the maps, which drops invalid and duplicate-label
            // items and can reorder entries.
            doc.SetHashtable(docMap);
            original.SetHashtable(targetMap);
        }



        /// <summary>
        /// Propagate the SketchOptions <c>doc</c> changes that has occurred after <c>original</c> to the <c>target</c>.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="original"></param>
        /// <param name="target"></param>
        public static void PropagateChanges(this ISketchOptionsDoc doc, ISketchOptionsDoc original, ISketchOptionsDoc target) {
            // doc's values win over target's for every label. Labels that were in original but are
            // gone from doc are removed from target. Labels only target has are kept. For example,
            // original {a,b}, doc {a}, target {b,c} gives target {a,c}.
            var docMap = doc.GetHashtable();
            var origMap = original.GetHashtable();
            var targetMap = target.GetHashtable();

            // Add any subsequent changes from the consumer to the provider.
            foreach (var key in docMap.Keys) {
                var value = docMap[key];

                if (!targetMap.ContainsKey(key)) {
                    targetMap.Add(key, value);
                } else {
                    targetMap[key] = value;
                }
            }

            // Remove any original values from the provider that are no longer present in the consumer.
            foreach (var key in origMap.Keys) {
                if (!docMap.ContainsKey(key)) {
                    targetMap.Remove(key);
                }
            }

            // Update the target map
            target.SetHashtable(targetMap);
        }

        /// <summary>
        /// A label seen more than once keeps only its first valid value.
        /// </summary>
        public static Dictionary <string, object> GetHashtable(this ISketchOptionsDoc doc) {
            var map = new Dictionary<string, object>();

            foreach (var item in doc.Items) {
                KeyValuePair<string, object> value;
                if (item.GetValue(out value)) {
                    if (!map.ContainsKey(value.Key)) {
                        map.Add(value.Key, value.Value);
                    }
                }
            }

            return map;
        }

        /// <summary>
        /// Set the SketchOptions from a dictionary.  Existing data will be removed.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="value"></param>
        public static void SetHashtable(this ISketchOptionsDoc doc, IDictionary<string, object> value) {
            // Clears first, so passing null leaves doc with no items.
            doc.Items.Clear();
            if (value == null)
                return;

            foreach (var item in value) {
                var vDoc = doc.CreateItem();
                // SetValue rederives each item's Type from its value.
                vDoc.SetValue(item.Key, item.Value);
                doc.Items.Add(vDoc);
            }
        }
    }
}
