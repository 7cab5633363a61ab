/*
 * Sets up report totals from a project's amounts. The constructor caches estimate-level settings,
 * adds a factor-items note to the estimate info when needed, calls Empty with the given breakdown,
 * and then creates the manual-adjustment helper with this instance.
 */
using Claims.Services.FormBuilder.SpecialHandling;
using System;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Interface;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using VALDANOR.Container;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class ReportTotals
    {
        private readonly ProjAmounts _projAmts;
        private readonly SysSortedList<int, CovBaseType> _covs;
        private readonly bool _isCanada;
        private readonly bool _isSF;
        private readonly bool _useNew28Calc;

        private readonly ReportTotalManualAdjustments _rtManualAdj;

        public ReportTotals(ProjAmounts projAmts, ActivityBreakdown totals)
        {
            _projAmts = projAmts;
            _covs = _projAmts.EstData.Estimate.GetCoverageIDsAndTypes();
            _isCanada = _projAmts.EstData.Estimate.Contacts.Client.Addresses.IsCanada();
            _isSF = _projAmts.EstData.Estimate.Info.ProfileCode == @"2T";
            _useNew28Calc = _projAmts.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);

            //--> batch info str
            var infoDoc = _projAmts.EstData.Estimate.Info;

            // The Contains check keeps the note from being added twice. It matches any existing
            // text that contains "Factor Items".
            if (_projAmts.IsFactorItems && !infoDoc.DataForChangesThatAffectEstimateTotal.Contains(@"Factor Items"))
            {
                var delim = string.Empty;
                // A leading pipe separates the note from existing entries, so "A" becomes
                // "A|Factor Items:It Depends". Empty text gets the note without a pipe.
                if (infoDoc.DataForChangesThatAffectEstimateTotal.Length > 0)
                    delim = @"|Factor Items:It Depends";
                else
                    delim = @"Factor Items:It Depends";

                infoDoc.DataForChangesThatAffectEstimateTotal += delim;
            }

            Empty(totals);

            // Created last, after every field is set and Empty has run, because it receives this
            // instance.
            _rtManualAdj = new ReportTotalManualAdjustments(this);
        }
    }
}
