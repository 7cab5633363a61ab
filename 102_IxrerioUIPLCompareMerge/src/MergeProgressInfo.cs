/*
 * Holds the state of one price list compare-and-merge run: the source and target list names and
 * profile codes, where the merged result goes, and the results for each comparison category.
 * Callers set the names with SetSourcePL and SetTargetPL. OpenSourcePL and OpenTargetPL then load
 * each list from the price list table and wrap it as Source or Target. SaveTargetToDestination
 * writes the target document either back over the target list or under a new destination name. All
 * table access goes through the state object given to the constructor.
 */
using System;
using Core.Data.Res;
using Core.Interface;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.PLCompareMerge
{
    public class MergeProgressInfo : PLCompareMergeInfo
    {
        public string _sourcePLName = "";
        public string _sourcePLProfileCode = "";
        public string _targetPLName = "";
        public string _targetPLProfileCode = "";
        /// <summary>
        /// When true, the merged target overwrites the target list itself; when false, it is saved
        /// under DestPLName and DestPLProfileCode.
        /// </summary>
        public bool DestSameAsTarget = true;
        public string DestPLName = "";
        public string DestPLProfileCode = "";
        public bool CreatedNewPL;
        public PLDoc NewPLDoc;
        public PLCompareBurdenResults CompareBurdenResults = new PLCompareBurdenResults();
        public PLCompareComponentResults CompareComponentResults = new PLCompareComponentResults();
        public PLCompareSupportingEventResults CompareSupEvResults = new PLCompareSupportingEventResults();
        public PLCompareAllItemResults CompareItemResults = new PLCompareAllItemResults();
        public PLCompareAllLaborMinimumResults CompareLaborMinimumResults = new PLCompareAllLaborMinimumResults();

        public MergeProgressInfo(IXm8State xm8State)
        {
            Xm8State = xm8State;
        }

        /// <summary>
        /// A null value is stored as an empty string, so names set here never reach the Length
        /// checks as null.
        /// </summary>
        public string SourcePLName { get { return _sourcePLName; } private set { _sourcePLName = value ?? String.Empty; } }

        public string SourcePLProfileCode { get { return _sourcePLProfileCode; } private set { _sourcePLProfileCode = value ?? String.Empty; } }

        public void SetSourcePL(string name, string profileCode)
        {
            SourcePLName = name;
            SourcePLProfileCode = profileCode;
        }

        public string TargetPLName { get { return _targetPLName; } private set { _targetPLName = value ?? String.Empty; } }

        public string TargetPLProfileCode { get { return _targetPLProfileCode; } private set { _targetPLProfileCode = value ?? String.Empty; } }

        public void SetTargetPL(string name, string profileCode)
        {
            TargetPLName = name;
            TargetPLProfileCode = profileCode;
        }

        [NotNull]
        public IXm8State Xm8State { get; private set; }

        public IPriceList PLTbl { get { return Xm8State.Xm8Tables.PriceList; } }

        private System.Collections.Generic.List<String> PriceListProfileFilter { get { return Xm8State.GetPriceListProfiles(false); } }

        public bool OpenSourcePL(out String reason)
        {
            reason = "";
            PLDoc plDoc;
            // The three checks short-circuit, so reason stays empty unless SelectDoc ran. False
            // with no reason means the name was empty or no list of that name exists within the
            // profile filter.
            if (_sourcePLName.Length > 0 && PLTbl.Exists(PriceListProfileFilter, _sourcePLName) && PLTbl.SelectDoc(_sourcePLName, out plDoc, out reason))
            {
                Source = new PriceList(plDoc);
                return true;
            }
            return false;
        }

        public bool OpenTargetPL(out String reason)
        {
            reason = "";
            PLDoc plDoc;
            if (_targetPLName.Length > 0 && PLTbl.Exists(PriceListProfileFilter, _targetPLName) && PLTbl.SelectDoc(_targetPLName, out plDoc, out reason))
            {
                // The original copy is stored only when none exists, so a copy taken earlier is
                // kept.
                if (!plDoc.PLInfo.ContainsOriginalCopy)
                {
                    plDoc.PLInfo.SetOriginalCopy(plDoc);
                }
                Target = new PriceList(plDoc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs Target already loaded by OpenTargetPL.
        /// </summary>
        public bool SaveTargetToDestination()
        {
            // The info is edited in place on Target's document before the save runs.
            var info = Target.PLDoc.PLInfo;
            if (!DestSameAsTarget)
            {
                info.Name = DestPLName;
                info.ProfileCode = DestPLProfileCode;
                info.Created = new XWDateTime(true);
                info.Modified = new XWDateTime(true);
                info.User = Xm8State.UserCode;
                info.CreationType = PLInfoDoc.PLCreationType.CompareMerge;
                // A false result is reported as the destination name already existing, and
                // CreatedNewPL stays false.
                var topLevelDestExists = PLTbl.AddOrUpdateDoc(null, DestPLName, Target.PLDoc);
                if (!topLevelDestExists)
                {
                    MessageBoxOld.WarningNoParent(Ixrerio.Data.Res.RS.PL_COMP_MERGE_PL_EXISTS(DestPLName));
                    return false;
                }
                CreatedNewPL = true;
                NewPLDoc = Target.PLDoc;
            }
            else
            {
                info.Modified = new XWDateTime(true);
                info.User = Xm8State.UserCode;
                // This path passes true where the new-list path passes null, and returns the
                // table's result directly.
                return PLTbl.AddOrUpdateDoc(true, TargetPLName, Target.PLDoc);
            }
            return true;
        }

        public bool IsValidForComparison()
        {
            // Checks only that both names are set; it neither opens nor looks up either list.
            return (!string.IsNullOrEmpty(SourcePLName) && !string.IsNullOrEmpty(TargetPLName));
        }
    }
}
