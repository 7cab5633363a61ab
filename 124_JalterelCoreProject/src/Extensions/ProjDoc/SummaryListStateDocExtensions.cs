/*
 * Copies the summary list view state into an existing destination, and the nested SLDoc is copied
 * by its own CopyTo into the destination's instance.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SummaryListStateDocExtensions
    {
        public static void CopyTo(this ISummaryListStateDoc source, ISummaryListStateDoc dest)
        {
            dest.GroupByEnum = source.GroupByEnum;
            dest.ShowGroupFooter = source.ShowGroupFooter;

            source.SLDoc.CopyTo(dest.SLDoc);

            dest.InSketch = source.InSketch;
        }

    }
}
