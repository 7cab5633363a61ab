using Core.Busi;
using Core.Sys;
using Core.MP.Model.UI;
using Core.Rpt.Data;
using Core.Data;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Model
{
    public class PermitFeesDlgModel : IModel
    {
        public PermitFeesDlgModel(EstData estData, PriceList pl, bool readOnly)
        {
            _estData = estData;
            _xm8State = estData.Xm8State;
            _pl = pl;
            ReadOnly = readOnly;
            DialogAccepted = false;
            
            InitializeFeesAndMaximums();
            InitializeResources();
        }
        private EstData _estData;
        private IXm8State _xm8State;
        private PriceList _pl;

        private void InitializeFeesAndMaximums()
        {
            // The count is used as the list capacity; the loop handles an empty result as an empty
            // list.
            var coveragesInEstimate = _estData.GetCoveragesUsedInEstimate(false, true, false);        
            //ixrerio estimate should not return 0 count of coverage data row, hence, don't need to check for count = 0 anymore
            var allCoverageTuples =
                new List<KeyValuePair<int, string>>(coveragesInEstimate.Count);
            foreach (CoverageDataRow cov in coveragesInEstimate)
                allCoverageTuples.Add(new KeyValuePair<int, string>(cov.CoverageID, cov.Name));

            // The fee container receives true when at least one addon is non-zero.
            bool hasNoChargeFee = (!_estData.IsAddonsAllZero());
            FeesContainerModel = new FeesContainerModel(ReadOnly, _xm8State, ((ProjectDoc)_estData).Prm.PermitsAndFees, allCoverageTuples, 
                _estData.GetListAllTags(), ((ProjectDoc)_estData).Prm.FeesNote, hasNoChargeFee, false); // FLSV doesn't use charities.

            // MaxCmpVisible reflects IsTAM, so the max container is built in every case but shown
            // only for TAM estimates.
            MaxCmpContainerModel = new MaxCmpContainerModel(_xm8State, _estData, _pl, ReadOnly, MaxCmpVisible);
        }

        //Set title, OK / Cancel button resources and descriptive labels
        private void InitializeResources()
        {
            Title = RS.ADDTNL_CHARGES_TITLE;
            ButtonCancel = RS.GENERIC_CANCEL_BUTTON;
            ButtonOK = RS.GENERIC_OK_BUTTON;
        }
        /// <summary>
        /// Returns true only when the fee save succeeded and, for TAM estimates, the max save also
        /// succeeded; non-TAM estimates skip the max save and count as successful.
        /// </summary>
        internal bool SaveData()
        {
            bool feeNoteUpdateSuccess = false;
            bool fyiUpdateSuccees = false;
            bool maxCmpSuccess = false;
            bool feeContainerModelChanged;

            if (FeesContainerModel.Save(false, out feeContainerModelChanged))
            {
                if (FeesContainerModel.FeesNote != ((ProjectDoc)_estData).Prm.FeesNote)
                {
                    ((ProjectDoc)_estData).Prm.FeesNote =
                        FeesContainerModel.FeesNote;
                    // A note change alone keeps Modified true.
                    Modified = true;
                }

                feeNoteUpdateSuccess = true;
            }

            if (_estData.IsTAM) // No UI for this, so -- we don't need it for FLSV.
            {
                if (MaxCmpContainerModel.Save(out maxCmpSuccess))
                {
                    fyiUpdateSuccees = true;
                }
            }
            else fyiUpdateSuccees = true;


            // Modified stays true after a note change and is also true when the fee container changed
            // or the max save reported a change, which stays false for non-TAM estimates.
            Modified = Modified || feeContainerModelChanged || maxCmpSuccess;

            if (Modified)
                _estData.Changed = true;

            if (feeNoteUpdateSuccess && fyiUpdateSuccees)
            {
                // The audit entry is written only when the fee container changed, not for max-only
                // changes.
                if (feeContainerModelChanged)
                {
                    _estData.ProjectAuditTrail(AuditType.AdditionalCharges, "");
                }
                return true;
            }
            return false;
        }

        #region public properties
        // models for the individual controls in the dialog
        public FeesContainerModel FeesContainerModel { get; private set; }
        public MaxCmpContainerModel MaxCmpContainerModel { get; private set; }
        internal bool ReadOnly { get; private set; }
        internal bool MaxCmpVisible
        {
            get { return _estData.IsTAM; }
                // FLSV is not using TAMs (so at this point, we aren't using MaxCmp or local tax)
        }

        /// <summary>
        /// Whether the dialog was left with the OK button at the end or the Cancel
        /// or close X button.
        /// </summary>
        public bool DialogAccepted { get; set; }

        /// <summary>
        /// Whether any edits were made from opening the dialog until the user
        /// clicks "OK" or cancel. We need this so we can handle showing the cancel
        /// message or not.
        /// </summary>
        public bool Modified { get; private set; }

        internal string Title { get; private set; }
        internal string ButtonOK { get; private set; }
        internal string ButtonCancel { get; private set; }
        #endregion
    }
}
