/*
 * Replaces dest's section list with one new item per source section, each created by
 * dest.CreateItem and filled by the single-section CopyTo.
 */
using System;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NarrSectionsDocExtensions {

        public static void CopyTo(this INarrSectionsDoc source, INarrSectionsDoc dest) {
            dest.Items.Clear();
            foreach (INarrSectionDoc s in source.Items) {
                INarrSectionDoc d = dest.CreateItem();
                s.CopyTo(d);
                dest.Items.Add(d);
            }
        }

    }
}
