/*
 * Copies a VelroFenInfoDoc and appends report names to it. The greeting, warranty, warranties and
 * sponsor children are copied into the destination's existing objects, then the scalar fields are
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XactInfoDocExtensions
    {
        public static void CopyTo(this VelroFenInfoDoc source, VelroFenInfoDoc dest)
        {
            source.CustomGreeting.CopyTo(dest.CustomGreeting);
            source.Warranty.CopyTo(dest.Warranty);
            source.Warranties.CopyTo(dest.Warranties);
            source.Sponsor.CopyTo(dest.Sponsor);

            // ToArray gives dest an array of its own, so later changes to source's array are not
            // shared. A null list stays null.
            dest.AttachedReports = source.AttachedReports?.ToArray();
            dest.CreatedWithoutEstimate = source.CreatedWithoutEstimate;
            dest.IsCollaboration = source.IsCollaboration;
            dest.XactInfoID = source.XactInfoID;
        }

        public static void AttachReport(this VelroFenInfoDoc self, string reportName)
        {
            // A null list starts empty. Each call builds a new array with the name added at the
            // end, and duplicates are not checked.
            List<string> attachedReports = self.AttachedReports?.ToList() ?? new List<string>();
            attachedReports.Add(reportName);

            self.AttachedReports = attachedReports.ToArray();
        }
    }
}
