/*
 * Presents the loss-reporting settings of an estimate for binding: roof type and age, the
 * replacement flags, paid-bill-only and waiver. The setters for these fields write straight
 * through to the model, raise OnChange for the bound property and set ED.Changed so the estimate
 * counts as modified. Roof type and roof age also fire RoofAgeOrTypeChanged. Visibility is read
 * live from the Xm8State availability flags. The constructor builds the roof type list first and
 * then reads the read-only status, which also decides whether roof type and age can be edited.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LossReportingPresenter : Presenter<LossReportingModel>
    {
        #region Properties

        /// <summary>
        /// Optional callback raised after the roof type or roof age changes. It is a plain public
        /// field rather than an event, and nothing runs while it is null.
        /// </summary>
        public Action RoofAgeOrTypeChanged;

        private ObservableCollection<string> _roofTypeChoices;
        /// <summary>
        /// Index into RoofTypeChoices, or -1 when the model's roof type matches no choice.
        /// </summary>
        private int _roofTypeSelectedIndex;
        private bool _isReadOnly;

        public LossReportingPresenter(LossReportingModel model) : base(model)
        {
            // The RoofTypeSelectedIndex setter can already run here, but RoofAgeOrTypeChanged
            // cannot have a handler yet, so no change callback fires during construction.
            FillRoofTypeValues();
            IsReadOnly = model.ED.IsReadOnlyStatus();
        }

        /// <summary>
        /// Has no work to do; all setup happens in the constructor.
        /// </summary>
        public override void Initialized()
        {
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                OnChange(() => IsReadOnly);
                // IsRoofTypeAndAgeEnabled is derived from this flag, so bound controls are told to
                // re-read it as well.
                OnChange(() => IsRoofTypeAndAgeEnabled);
            }
        }

        public EstData ED
        {
            // Pass-through to the estimate held by the model; the setters use it to set the
            // Changed flag.
            get { return _model.ED; }
        }

        public ObservableCollection<string> RoofTypeChoices
        {
            get { return _roofTypeChoices; }
            set
            {
                _roofTypeChoices = value;
                OnChange(() => RoofTypeChoices);
            }
        }

        public int RoofTypeSelectedIndex
        {
            get { return _roofTypeSelectedIndex; }
            set
            {
                _roofTypeSelectedIndex = value;
                OnChange(() => RoofTypeSelectedIndex);
                // Only an index inside the list reaches the model. -1 (no selection) is stored and
                // announced but leaves the model's roof type unchanged. For example, with four
                // choices index 2 writes RoofTypeChoices[2], while index 4 is ignored.
                if (RoofTypeSelectedIndex < RoofTypeChoices.Count && RoofTypeSelectedIndex != -1)
                {
                    _model.RoofType = RoofTypeChoices[RoofTypeSelectedIndex];
                    ED.Changed = true;
                    HandleRoofAgeOrTypeChanged();
                }
            }
        }

        public int RoofAge
        {
            get { return _model.RoofAge; }
            set
            {
                _model.RoofAge = value;
                OnChange(() => RoofAge);
                // Marks the estimate modified on every assignment, even when the same age is set
                // again.
                ED.Changed = true;
                HandleRoofAgeOrTypeChanged();
            }
        }

        public bool FullRoofReplacement
        {
            get { return _model.FullRoofReplacement; }
            set
            {
                // Each replacement flag below follows the same pattern: write the model, notify,
                // and mark the estimate changed. None of them raises RoofAgeOrTypeChanged.
                _model.FullRoofReplacement = value;
                OnChange(() => FullRoofReplacement);
                ED.Changed = true;
            }
        }

        public bool FullWoodFlooringReplacement
        {
            get { return _model.FullWoodFlooringReplacement; }
            set
            {
                _model.FullWoodFlooringReplacement = value;
                OnChange(() => FullWoodFlooringReplacement);
                ED.Changed = true;
            }
        }

        public bool FullHVACComponentReplacement
        {
            get { return _model.FullHVACComponentReplacement; }
            set
            {
                _model.FullHVACComponentReplacement = value;
                OnChange(() => FullHVACComponentReplacement);
                ED.Changed = true;
            }
        }

        public bool FullFencingReplacement
        {
            get { return _model.FullFencingReplacement; }
            set
            {
                _model.FullFencingReplacement = value;
                OnChange(() => FullFencingReplacement);
                ED.Changed = true;
            }
        }

        public bool FullSidingReplacement
        {
            get { return _model.FullSidingReplacement; }
            set
            {
                _model.FullSidingReplacement = value;
                OnChange(() => FullSidingReplacement);
                ED.Changed = true;
            }
        }

        public bool PaidBillOnly
        {
            get { return _model.PaidBillOnly; }
            set
            {
                _model.PaidBillOnly = value;
                OnChange(() => PaidBillOnly);
                ED.Changed = true;
            }
        }

        public bool Waiver
        {
            get { return _model.Waiver; }
            set
            {
                _model.Waiver = value;
                OnChange(() => Waiver);
                ED.Changed = true;
            }
        }

        /// <summary>
        /// These visibility getters are evaluated on each read and never raise OnChange, so a view
        /// only sees new availability when it reads them again.
        /// </summary>
        public bool IsRoofTypeAndAgeVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.AgeOfRoof); }
        }

        public bool IsFullRoofReplacementVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.Cat_FullMeansRoofReplacement); }
        }

        public bool IsFullWoodFlooringReplacementVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.Cat_FullMeansWoodFlooringReplacement); }
        }

        public bool IsFullHVACComponentReplacementVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.Cat_FullMeansHVACReplacement); }
        }

        public bool IsFullFencingReplacementVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.Cat_FullMeansFencingReplacement); }
        }

        public bool IsFullSidingReplacementVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.Cat_FullMeansSidingReplacement); }
        }

        public bool IsPaidBillOnlyVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.CF_PaidBillOnly); }
        }

        public bool IsWaiverVisible
        {
            get { return ED.Xm8State.IsAvailable(AvailableEnum.CF_Waiver); }
        }

        /// <summary>
        /// Editing needs both a writable estimate and the AgeOfRoofNotEditable availability flag to
        /// be off.
        /// </summary>
        public bool IsRoofTypeAndAgeEnabled
        {
            get { return !IsReadOnly && !ED.Xm8State.IsAvailable(AvailableEnum.AgeOfRoofNotEditable); }
        }
        #endregion

        #region Public/Private Methods

        private void FillRoofTypeValues()
        {
            // Assigning a new collection through the property raises OnChange for the whole list.
            RoofTypeChoices = new ObservableCollection<string>();

            // One display string per RoofingType value, in the order Enum.GetValues returns them,
            // so choice index x lines up with that order.
            foreach (RoofingType t in Enum.GetValues(typeof(RoofingType)))
            {
                RoofTypeChoices.Add(ED.Xm8State.RoofingFactors.GetRoofingStringFromType(t));
            }

            for (int x = 0; x < RoofTypeChoices.Count; x++)
            {
                // Exact, case-sensitive string comparison with the stored roof type; the first
                // matching position wins.
                if (_model.RoofType == RoofTypeChoices[x])
                {
                    RoofTypeSelectedIndex = x;
                    return;
                }
            }

            // Without a match, nothing is selected and the model's roof type is left as it was.
            RoofTypeSelectedIndex = -1;
        }

        private void HandleRoofAgeOrTypeChanged()
        {
            if (RoofAgeOrTypeChanged != null)
            {
                RoofAgeOrTypeChanged();
            }
        }
        #endregion
    }
}
