/*
 * Backs the component maximums editor for an estimate. It holds a job-wide maximum total and flag,
 * plus one MaxCmpControlModel row for each component maximum. The constructor takes
 * estData.Prm.ComponentsMax as the original and builds a working ComponentsMaxDoc from it; every
 * edit goes to that working document. Rows report code changes through CmpItemSelectionChanged,
 * and the container uses that to reject duplicate codes and to recompute the add link. Save
 * validates, pushes row values into the working document, drops entries without a code, and
 * assigns the result back to the original only when it differs.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data;
using Core.Data.Res;
using Ixrerio.Data.Res;
using Core.Data.Enums;
using Ixrerio.Data.ProjDoc;
using Core.MP.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Dim;
using Core.Busi.SmartObjects;
using Core.Sys;
using Core.Data;
using RS = Ixrerio.Data.Res.RS;
namespace Ixrerio.MP.Proj.Model
{
    public class MaxCmpContainerModel: IModel
    {
        public delegate void ShowWarningMessageDelegate(String msg);

        public ShowWarningMessageDelegate ShowWarningMessage;

        private IXm8State _xm8State;
        private EstData _estData;
        private PriceList _pl;

        /// <summary>
        /// _origCmpMax belongs to the estimate parameters, while the rows edit _cmpsMax. Save
        /// assigns _cmpsMax back into _origCmpMax only when XactDoc.IsDifferent reports a change.
        /// </summary>
        private ComponentsMaxDoc _origCmpMax;
        private ComponentsMaxDoc _cmpsMax;

        internal List<MaxCmpControlModel> MaxComponentsModels;

        private CalcBoxModel _calcBoxModelJobTotal;

        private bool _isAddLinkEnabled;
        private bool _jobMaxChecked;

        internal delegate void OnPropertyChangedDelegate(String propertyName);
        OnPropertyChangedDelegate _propertyChanged;
        internal OnPropertyChangedDelegate PropertyChanged
        {
            set { _propertyChanged = value; }
            get { return _propertyChanged; }
        }


        /// <summary>
        /// Order matters: the working document must exist before InitializeSubModel reads its Total
        /// and GetControls builds rows from it. PropertyChanged can only be attached after
        /// construction, so the notifications raised here reach no listener.
        /// </summary>
        public MaxCmpContainerModel(IXm8State xm8State, EstData estData, PriceList pl, bool readOnly, bool visible)
        {
            _xm8State = xm8State;
            _estData = estData;
            _pl = pl;
            ReadOnly = readOnly;
            _origCmpMax = estData.Prm.ComponentsMax;
            _cmpsMax = new ComponentsMaxDoc(_origCmpMax);

            InitializeSubModel();
            InitResources();
            GetControls();
            JobMaxChecked = _cmpsMax.UseTotal;
            Visible = visible;
        }

        private void InitializeSubModel()
        {
            _calcBoxModelJobTotal = new CalcBoxModel();
            _calcBoxModelJobTotal.DoubleVal = _cmpsMax.Total;
            _calcBoxModelJobTotal.NumDecimalPlaces = 2;
            _calcBoxModelJobTotal.MaxValue = 999999999.99;
            _calcBoxModelJobTotal.MinValue = 0;
            _calcBoxModelJobTotal.ShowCalcButton = false;
        }

        private void InitResources()
        {
            this.Title = RS.MAXIMUMS_TITLE;
            this.CodeLabel = RS.MAXIMUMS_CODE;
            this.DescLabel = RS.MAXIMUMS_DESCRIPTION;
            this.CostLabel = RS.MAXIMUMS_COST;
            this.IndividualMaxLabel = RS.MAXIMUMS_INDIVIDUAL;
            this.JobMaxLabel = RS.MAXIMUMS_JOB_MAX;
            this.JobTotalLabel = RS.MAXIMUMS_JOB_TOTAL;
            this.MaxLabel = RS.MAXIMUMS_MAX;
            this.AddLabelText = RS.MAXIMUMS_ADD;
        }

        /// <summary>
        /// Builds one row per existing component. When the document is empty, it adds a blank HOHM
        /// component so the editor always has a row, and keeps the add link off until that row gets
        /// a code.
        /// </summary>
        private void GetControls()
        {
            MaxComponentsModels = new List<MaxCmpControlModel>();
            ComponentMaxDoc cmp;
            if (_cmpsMax.GetFirst(out cmp))
            {
                do
                {
                    // Rows built here get showRemove true, while AddItem passes !ReadOnly. The
                    // last argument turns on the showBsc option only for the
                    // LCM_PraxisUniformerPayroll labor cost model.
                    var maxCmpControl = new MaxCmpControlModel(_xm8State, cmp, _pl, true, _estData.Prm.LaborCostModel == LCMChoice.LCM_PraxisUniformerPayroll);
                    maxCmpControl.CmpItemSelectionChanged += OnCmpItemSelectionChanged;
                    MaxComponentsModels.Add(maxCmpControl);

                } while (_cmpsMax.GetNext(ref cmp));
                IsAddLinkEnabled = !ReadOnly;
            }
            else
            {
                cmp = new ComponentMaxDoc();
                cmp.Code = "";
                cmp.Type = ComponentMaxType.cmpMaxType_HOHM;
                _cmpsMax.Add(cmp);
                var maxCmpControl = new MaxCmpControlModel(_xm8State, cmp, _pl, true, _estData.Prm.LaborCostModel == LCMChoice.LCM_PraxisUniformerPayroll);
                maxCmpControl.CmpItemSelectionChanged += OnCmpItemSelectionChanged;
                MaxComponentsModels.Add(maxCmpControl);
                IsAddLinkEnabled = false;
            }
        }

        public CalcBoxModel CalcBoxModelJobTotal
        {
            get { return _calcBoxModelJobTotal; }
            set { _calcBoxModelJobTotal = value; }
        }

        public bool IsAddLinkEnabled
        {
            get { return _isAddLinkEnabled; }
            private set
            {
                _isAddLinkEnabled = value;
                OnChange("IsAddLinkEnabled");
            }
        }
        public bool JobMaxChecked
        {
            get { return _jobMaxChecked; }
            set
            {
                _jobMaxChecked = value;
                OnChange("JobMaxChecked");
            }
        }

        internal bool ReadOnly { get; private set; }
        internal String Title { get; private set; }
        internal String JobTotalLabel { get; private set; }
        internal String IndividualMaxLabel { get; private set; }
        internal String JobMaxLabel { get; private set; }
        internal String CodeLabel { get; private set; }
        internal String DescLabel { get; private set; }
        internal String CostLabel { get; private set; }
        internal String MaxLabel { get; private set; }
        internal String AddLabelText { get; private set; }
        internal bool Visible { get; private set; }

        private void OnChange(String prop)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(prop);
        }

        /// <summary>
        /// Adding is allowed only when the editor is editable, the job maximum is off and every row
        /// has a display code. Example: rows "A1" and "" give false, and no rows at all give true.
        /// </summary>
        internal void SetAddEnabled()
        {
            bool enabled = !ReadOnly && !JobMaxChecked;
            if (enabled && MaxComponentsModels.Count > 0)
            {
                foreach (MaxCmpControlModel model in MaxComponentsModels)
                {
                    if (model.CmpDispCode.Length == 0)
                    {
                        enabled = false;
                        break;
                    }
                }
            }
            IsAddLinkEnabled = enabled;
        }

        /// <summary>
        /// Only when the job maximum is off, a row with no code but a nonzero amount or percentage
        /// fails, showing FIELD_CANT_BE_EMPTY for the code label. A codeless row with both values
        /// zero passes, and Save drops it later.
        /// </summary>
        private bool ValidateCmpMax()
        {
            if (!JobMaxChecked)
            {
                foreach (MaxCmpControlModel model in MaxComponentsModels)
                {
                    if (model.CmpDispCode.Length == 0)
                    {
                        if (SysMath.CompareDoubles(model.Amount, 0) != 0 || SysMath.CompareDoubles(model.Percent, 0) != 0)
                        {
                            if (ShowWarningMessage != null)
                                ShowWarningMessage(RS.FIELD_CANT_BE_EMPTY(CodeLabel));
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Every row calls this whenever its display code changes, including when the row is
        /// cleared.
        /// </summary>
        private void OnCmpItemSelectionChanged(MaxCmpControlModel model)
        {
            if (model != null)
            {
                if (model.CmpDispCode.Length > 0)
                {
                    bool itsADuplicate = false;
                    foreach (MaxCmpControlModel maxModel in MaxComponentsModels)
                    {
                        if (maxModel != model &&
                            maxModel.CmpDispCode == model.CmpDispCode)
                        {
                            itsADuplicate = true;
                            break;
                        }
                    }
                    if (itsADuplicate)
                    {
                        if (ShowWarningMessage != null)
                            ShowWarningMessage(RS.MAXIMUMS_ALREADY_EXISTS(model.CmpDispCode));
                        // Clearing the row fires this handler again with an empty code, which
                        // skips the duplicate check and only recomputes the add link; the selector
                        // then reopens.
                        model.ForceNewSelection();
                        return;
                    }
                    else
                        IsAddLinkEnabled = true;
                }
                SetAddEnabled();
            }
        }

        /// <summary>
        /// Returns the index to select next. It returns 0 when index is out of range or when only
        /// one row remains.
        /// </summary>
        internal int RemoveItem(int index)
        {
            int newSelection = 0;
            if (MaxComponentsModels.Count > index)
            {
                MaxCmpControlModel model = MaxComponentsModels[index];
                ComponentMaxDoc cmp;
                // The component is looked up by converting the row's display code back to its
                // stored code; if nothing matches, the document is left as it is.
                if (_cmpsMax.Get(_xm8State.Translator.CmpCodeFromDisplay(DivType.GetDivTypeCode(DivTypeEnum.Equipment), model.CmpDispCode), out cmp))
                    _cmpsMax.Remove(cmp);
                // Count still includes the row being removed, because the list entry is removed
                // only in the default branch.
                int count = MaxComponentsModels.Count;
                switch (count)
                {
                    case 0:
                        IsAddLinkEnabled = true;
                        break;
                    // The last row is emptied rather than removed, so the editor never shows zero
                    // rows.
                    case 1:
                        model.RemoveContent();
                        IsAddLinkEnabled = false;
                        break;
                    default:
                        // Example with 3 rows: removing index 2 selects 1. Removing 0 or 1 keeps
                        // that index, which now points at the row that moved up.
                        newSelection = index < MaxComponentsModels.Count - 1 ? index : index - 1;
                        MaxComponentsModels.RemoveAt(index);
                        SetAddEnabled();
                        break;
                }
            }
            return newSelection;
        }
         
        /// <summary>
        /// Returns false, with modified false, when the editor is read-only or validation fails.
        /// Otherwise it returns true, and modified says whether the original document changed.
        /// </summary>
        public bool Save(out bool modified)
        {
            modified = false;
            if (ReadOnly)
                return false;

            if (!ValidateCmpMax())
                return false;
           
            _cmpsMax.Total = _calcBoxModelJobTotal.DoubleVal;
            
            _cmpsMax.UseTotal = JobMaxChecked;
            foreach(MaxCmpControlModel model in MaxComponentsModels)
                model.Save();
            ComponentMaxDoc cmp = null;
            ComponentMaxDoc tempCmp = null;
            // Entries still without a code are removed here. The next entry is fetched before the
            // current one may be removed, so the walk can continue past a removal, taking cmp
            // forward from tempCmp.
            if (_cmpsMax.GetFirst(out cmp))
            {
                bool b;
                do
                {
                    b = _cmpsMax.GetNext(cmp, out tempCmp);
                    if (cmp.Code.Length == 0)
                        _cmpsMax.Remove(cmp);
                    if (b)
                        cmp.CloneReferenceFrom(tempCmp);
                } while (b);
            }

            modified = XactDoc.IsDifferent(_origCmpMax, _cmpsMax);
            if (modified)
            {
                _origCmpMax.Assign(_cmpsMax);
            }
            return true;

        }
        /// <summary>
        /// Appends a blank HOHM component and row and returns the new last index. The add link
        /// stays off until the row gets a code and the selection handler runs SetAddEnabled.
        /// </summary>
        public int AddItem()
        {
            IsAddLinkEnabled = false;
            var cmp = new ComponentMaxDoc();
            cmp.Code = "";
            cmp.Type = ComponentMaxType.cmpMaxType_HOHM;
            _cmpsMax.Add(cmp);
            MaxCmpControlModel maxCmpControl = new MaxCmpControlModel(_xm8State, cmp, _pl, !ReadOnly, _estData.Prm.LaborCostModel == LCMChoice.LCM_PraxisUniformerPayroll);
            maxCmpControl.CmpItemSelectionChanged += OnCmpItemSelectionChanged;
            MaxComponentsModels.Add(maxCmpControl);
            return MaxComponentsModels.IndexOf(maxCmpControl);
        }
    }
}
