/*
 * Replaces the contents of one IContractorLabSuppEventsDoc with copies of another's items. The
 * destination is cleared first, then each source item is copied into a new item made by the
 * destination's CreateItem and appended, so the source order is kept.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent
{
    public static class ContractorLabSuppEventsDocExtensions
    {
        public static void CopyTo(this IContractorLabSuppEventsDoc source, IContractorLabSuppEventsDoc dest)
        {
            dest.Items.Clear();
            foreach (IContractorLabSuppEventDoc doc in source.Items)
            {
                IContractorLabSuppEventDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
