/*
 * Copies group, code and description into an existing destination and fills its cause-of-loss doc
 * through that doc's own CopyTo.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class TOLDocExtensions
    {
        public static void CopyTo(this ITOLDoc source, ITOLDoc dest)
        {
            dest.Group = source.Group;
            dest.Code = source.Code;
            dest.Desc = source.Desc;
            source.CauseOfLossDoc.CopyTo(dest.CauseOfLossDoc);
        }
    }
}
