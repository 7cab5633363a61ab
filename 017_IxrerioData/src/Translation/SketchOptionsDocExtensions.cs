/*
 * Extension that seeds a sketch options document with framing defaults derived from a price list
 * while keeping values the document already holds.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Sketch.Interface;
using Jalterel.Core.Project.Sketch;
using Jalterel.Core.Project.Extensions.Sketch;

namespace Ixrerio.Data.Translation
{
    public static class SketchOptionsDocExtensions
    {
        /// <summary>
        /// Does nothing when pl is null. Otherwise it builds the full default set with
        /// SketchAllOpts, then overlays every entry already in doc, so existing settings win. The
        /// merged map replaces the document's table, and SketchTagsVersion becomes 3.
        /// </summary>
        public static void SetSketchFramingDefaultsFromPriceList(this ISketchOptionsDoc doc, [CanBeNull] IPriceList pl,
            ISketchTranslator translator, [CanBeNull] string profileCode, bool isMetric)
        {
            if (pl == null)
                return;

            var ht = new Dictionary<string, object>();

            var ht2 = doc.GetHashtable();

            var sao = new SketchAllOpts();
            sao.SetAllDefaults(pl, translator, profileCode, isMetric);
            sao.GetAll(ht);

            // Entries with a null key or value are skipped, so the default survives where the
            // document holds null.
            foreach (var kvp in ht2)
            {
                if (kvp.Key != null && kvp.Value != null)
                {
                    if (ht.ContainsKey(kvp.Key))
                        ht[kvp.Key] = kvp.Value;
                    else
                        ht.Add(kvp.Key, kvp.Value);
                }
            }

            doc.SetHashtable(ht);
            doc.SketchTagsVersion = 3;
        }
    }
}
