/*
 * Rebuilds an IEquSuppEventsDoc from another one. Its items are cleared, and each source item is
 * copied through the per-item CopyTo into an item created by the destination itself, then appended
 * in source order.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    public static class EquSuppEventsDocExtensions
    {
        public static void CopyTo(this IEquSuppEventsDoc source, IEquSuppEventsDoc dest)
        {
            dest.Items.Clear();
            foreach (IEquSuppEventDoc doc in source.Items)
            {
                IEquSuppEventDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
