/*
 * Copies an assessment document's coverage data and scalar fields into another instance, and reads
 * deductible figures from its primary coverage. CopyTo writes the coverage data into the coverage
 * object the destination already holds instead of replacing that object. The three deductible
 * getters share one rule. The primary coverage is the first entry returned by
 * Coverages.GetList(false), and each getter returns 0.0 when that list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class AdmDocExtensions
    {
        public static void CopyTo(this IAdmDoc source, IAdmDoc dest)
        {
            // Nested coverage and loss details go through their own CopyTo into the destination's
            // existing object first. Every line after it is a direct field assignment.
            source.CoverageLossInfo.CopyTo(dest.CoverageLossInfo);
            dest.DateOfLoss = source.DateOfLoss;
            dest.InspectionNotPerformed = source.InspectionNotPerformed;
            dest.DateInspected = source.DateInspected;
            dest.DateReceived = source.DateReceived;
            dest.DateEntered = source.DateEntered;
            dest.DateContentsCompleted = source.DateContentsCompleted;
            dest.DateAssigned = source.DateAssigned;
            dest.DateProjectCompleted = source.DateProjectCompleted;
            dest.DateJobCompleted = source.DateJobCompleted;
            dest.DateContacted = source.DateContacted;
            dest.DateProjectedComplete = source.DateProjectedComplete;
            dest.DateProjectedStart = source.DateProjectedStart;
            dest.AgentCode = source.AgentCode;
            dest.FileNumber = source.FileNumber;
            dest.ClientCode = source.ClientCode;
            dest.BranchNumber = source.BranchNumber;
            dest.AssignmentReferralClientName = source.AssignmentReferralClientName;
            dest.HasBeenUpdatedFromXC = source.HasBeenUpdatedFromXC;
            dest.EditOnClaim = source.EditOnClaim;
            dest.TOLSelectOnly = source.TOLSelectOnly;
            dest.IsOnsite = source.IsOnsite;
            dest.IsPrintedOnsite = source.IsPrintedOnsite;
            dest.IsOnsitePayment = source.IsOnsitePayment;
            dest.EstimatedOnsite = source.EstimatedOnsite;
            dest.Denial = source.Denial;
            dest.DenialExplanation = source.DenialExplanation;
            dest.NumRoomsAffected = source.NumRoomsAffected;
            dest.GreaterThan30WorkingDays = source.GreaterThan30WorkingDays;
            dest.GreaterThan500PersonDays = source.GreaterThan500PersonDays;
            dest.ZipUTCDiff = source.ZipUTCDiff;
            dest.InDaylightSavings = source.InDaylightSavings;
        }

        public static double GetDeductible(this IAdmDoc source)
        {
            // The first coverage from GetList(false) counts as the primary one. With no coverages,
            // FirstOrDefault yields null and the method returns 0.0 instead of throwing.
            ICoverageDoc primary = source.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
            return primary != null ? primary.Deductible : 0.0;
        }

        public static double GetPolicyDeductible(this IAdmDoc doc)
        {
            // Uses the same primary-coverage rule as GetDeductible but reads the policy
            // deductible. It returns 0.0 when there is no coverage.
            ICoverageDoc primary = doc.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
            return primary != null ? primary.PolicyDeductible : 0.0;
        }

        public static double GetDeductibleCredit(this IAdmDoc doc)
        {
            // Uses the same primary-coverage rule again, reading the deductible credit and falling
            // back to 0.0.
            ICoverageDoc primary = doc.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
            return primary != null ? primary.DeductibleCredit : 0.0;
        }
    }
}
