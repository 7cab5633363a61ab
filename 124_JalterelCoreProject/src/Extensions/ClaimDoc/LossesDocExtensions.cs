/*
 * Replaces dest's list of losses with copies of source's entries. Each entry is created by
 * dest.CreateItem, filled by the single-loss CopyTo and appended in source order.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class LossesDocExtensions
    {
        public static void CopyTo(this ILossesDoc source, ILossesDoc dest)
        {
            // Clearing first means no old entries survive; an empty source leaves dest with an
            // empty list.
            dest.Items.Clear();
            foreach (ILossDoc item in source.Items)
            {
                ILossDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
