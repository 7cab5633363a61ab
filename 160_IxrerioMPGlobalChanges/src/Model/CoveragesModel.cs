/*
 * Backs the coverage choice in a global estimate change. It builds a pick list that starts with a
 * "don't change" entry (ID -1), followed by the coverages the estimate uses. It tracks the
 * selected entry and raises OnPropertyChange with the property name when visibility or selection
 * changes. FillGlobalEstChangesReturn writes the choice into the GlobalEstChangesReturn passed to
 * the constructor, so it belongs after the selection is final.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class CoveragesModel : IModel
    {
        /// <summary>
        /// Receives the name of the changed property; it stays null until a view subscribes, and
        /// OnChange checks for that.
        /// </summary>
        internal Action<string> OnPropertyChange;

        List<CoverageDataRow> _coverageList;
        CoverageDataRow _selectedCoverage;
        readonly EstData _estData;
        readonly GlobalEstChangesReturn _ret;
        bool _isVisible;        

        public CoveragesModel(EstData estData, GlobalEstChangesReturn ret)
        {
            _estData = estData;
            _ret = ret;
            Init();
        }
        internal bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                OnChange("IsVisible");
            }
        }
        internal bool IsCoverageEnabled { get; set; }
        internal bool IsWarningMsgVisible { get; set; }
        internal string WarningText { get; set; }
        internal List<CoverageDataRow> CoverageList
	    {
		    get { return _coverageList; }
	    }
        internal CoverageDataRow SelectedCoverage
        {
            get
            {
                return _selectedCoverage;
            }
            set
            {
                _selectedCoverage = value;
                OnChange("SelectedCoverage");
            }
        }
        void Init()
        {
            // The sentinel carries CoverageID -1 so FillGlobalEstChangesReturn can recognise it by
            // its negative ID.
            CoverageDataRow dontChangeCoverags = new CoverageDataRow(-1, RS.PL_UI_EXT_DONT_CHANGE, CovBaseType.None, false);
            _coverageList = new List<CoverageDataRow>{dontChangeCoverags};
            _coverageList.AddRange(_estData.GetCoveragesUsedInEstimate(true, false, true));            
            SelectedCoverage = dontChangeCoverags;
            // The list already holds the sentinel, so the picker is enabled only with at least two
            // real coverages: one coverage gives Count 2 and stays disabled, while two give Count
            // 3.
            IsCoverageEnabled = _coverageList.Count > 2;
            IsWarningMsgVisible = _estData.Xm8State.IsAvailable(AvailableEnum.LaboursDependFromBase);
            WarningText = _estData.Xm8State.IsAvailable(AvailableEnum.Ewd2LabourMaxByBenefitItem) ? RS.EWD2_LIMIT_LABEL : RS.COVERAGE_WARNING_TEXT;
        }
        void OnChange(string propName)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            Action<string> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }
        public void FillGlobalEstChangesReturn()
        {
            var coverage = SelectedCoverage;
            // A negative ID (the sentinel) keeps the current coverage; otherwise the selected
            // coverage and sub-coverage IDs are copied and CoverageChanged is set.
            if (coverage.CoverageID < 0)
            {
                _ret.CoverageTypeOptionSelected = GlobalEstChangesReturn.CoverageTypeOption.DoNotChange;
                _ret.CoverageChanged = false;
            }
            else
            {
                _ret.CoverageTypeOptionSelected = GlobalEstChangesReturn.CoverageTypeOption.ChangeTo;
                _ret.CoverageID = coverage.CoverageID;
                _ret.SubCoverageID = coverage.SubCoverageID;
                _ret.CoverageID = coverage.CoverageID;
                _ret.CoverageChanged = true;
            }
        }
    }
}
