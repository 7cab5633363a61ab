/*
 * Copies an IMatSuppEventsDoc collection into another. The target is emptied, then each source
 * item is copied into an item from the target's own factory method and appended, keeping the
 * source order.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    public static class MatSuppEventsDocExtensions
    {
        public static void CopyTo(this IMatSuppEventsDoc source, IMatSuppEventsDoc dest)
        {
            dest.Items.Clear();
            foreach (IMatSuppEventDoc doc in source.Items)
            {
                IMatSuppEventDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
