/*
 * Replaces dest's note list with copies of source's notes. Each entry is created by
 * dest.CreateItem, filled by the single-note CopyTo, and appended, so order is preserved.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GLNotesDocExtensions
    {
        public static void CopyTo(this IGLNotesDoc source, IGLNotesDoc dest)
        {
            // Clearing first means dest ends with exactly source's notes; an empty source leaves
            // dest with an empty list.
            dest.Items.Clear();
            foreach (IGLNoteDoc item in source.Items)
            {
                // The item comes from dest's own factory and is filled field by field, rather than
                // adding the source note object to dest's list.
                IGLNoteDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
