/*
 * Copies through the IQrDataDoc CopyTo; casting dest keeps the call from binding back to this same
 * overload.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class UnfilteredQrDataDocExtensions
    {
        public static void CopyTo(this IUnfilteredQrDataDoc source, IUnfilteredQrDataDoc dest)
        {
            source.CopyTo((IQrDataDoc)dest);
        }
    }
}
