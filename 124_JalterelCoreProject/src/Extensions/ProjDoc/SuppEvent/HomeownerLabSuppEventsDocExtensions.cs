/*
 * Replaces the items of one IHomeownerLabSuppEventsDoc with copies of another's. Existing
 * destination items are discarded, and each source item is copied into a fresh item from the
 * destination's CreateItem and added in the same order.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    public static class HomeownerLabSuppEventsDocExtensions
    {
        public static void CopyTo(this IHomeownerLabSuppEventsDoc source, IHomeownerLabSuppEventsDoc dest)
        {
            dest.Items.Clear();
            foreach (IHomeownerLabSuppEventDoc doc in source.Items)
            {
                IHomeownerLabSuppEventDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
