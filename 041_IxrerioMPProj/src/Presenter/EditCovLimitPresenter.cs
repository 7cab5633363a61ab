/*
 * Edits a coverage's policy limit in a dialog. The properties mirror EditCovLimitModel and raise
 * change notifications, and several setters recompute dependent fields. One of three methods, BMI
 * index ratio, percentage or new amount, is chosen by check properties that clear each other, and
 * FieldsCheckOnApply gates the Apply button. ApplyClick computes the new limit and overage and
 * appends a note describing the change. OkClick runs the view's validation callback and, when it
 * passes, SaveData writes limit, overage and note back to the coverage info and coverage doc
 * before closing. Reset loads the starting values.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using static Core.Sys.NumberFormats;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class EditCovLimitPresenter : PresenterDialog<EditCovLimitModel>
    {
        #region "Class Constants"
        /// <summary>
        /// A computed limit at or above this cap is not applied; ApplyClick records a
        /// limit-exceeded note instead.
        /// </summary>
        const double MAX_LIMIT = 999999999999.99d;
        #endregion 
      
        #region "Class Variables"
        /// <summary>
        /// Supplied by the view and run through SysAction.RunAction; the validation callback
        /// receives a continuation that gets the validation result.
        /// </summary>
        public Action<Action<bool>> CovOptionsDataVal;
        public Action<Action<bool>> CovOptionsDataSave;
        #endregion

        #region "Constructors"
        #endregion

        #region "Delegates"
        #endregion

        #region "Class Properties"
        public EstData EstimateData
        {
            get { return _model.EstimateData; }
        }
        public int CoverageID
        {
            get { return _model.CoverageID; }
        }
        public CovInfo CoverageInfo
        {
            get { return _model.CoverageInfo; }
        }
        public string EditTitle
        {
            get { return _model.EditTitle; }
            set { _model.EditTitle = value; OnChange("EditTitle"); }
        }
        public string Adjusted
        {
            get { return _model.Adjusted; }
            set { _model.Adjusted = value; OnChange("Adjusted"); }
        }
        public string NoteText
        {
            get { return _model.NoteText; }
            set { _model.NoteText = value; OnChange("NoteText"); }
        }
        public string OrigLimitStr
        {
            get { return _model.OrigLimitStr; }
            set { _model.OrigLimitStr = value; OnChange("OrigLimitStr"); }
        }
        public double Overage
        {
            get { return _model.Overage; }
            // Setting the number also refreshes its currency string, and the string setter raises
            // the change notification.
            set { _model.Overage = value; OverageStr = Overage.ToString("c2"); }
        }
        public double NewLimit
        {
            get { return _model.NewLimit; }
            set { _model.NewLimit = value; NewLimitStr = NewLimit.ToString("c2"); }
        }
        public string NewLimitStr
        {
            get { return _model.NewLimitStr; }
            set { _model.NewLimitStr = value; OnChange("NewLimitStr"); }
        }
        public string OverageStr
        {
            get { return _model.OverageStr; }
            set { _model.OverageStr = value; OnChange("OverageStr"); }
        }
        public double ApplyPercent
        {
            get { return _model.ApplyPercent; }
            // Internal working value with no change notification; ApplyClick uses it as the
            // multiplier on the limit.
            set { _model.ApplyPercent = value; }
        }
        public double CurrentBMI
        {
            get { return _model.CurrentBMI; }
            set
            {
                _model.CurrentBMI = value; 
                // Apply enablement is recomputed before UpdateAdjusted because UpdateAdjusted only
                // recalculates while Apply is enabled.
                ApplyIsEnable = FieldsCheckOnApply;
                UpdateAdjusted(); 
                OnChange("CurrentBMI");
            }
        }
        public double BMIPolicy
        {
            get { return _model.BMIPolicy; }
            set
            {
                _model.BMIPolicy = value; 
                ApplyIsEnable = FieldsCheckOnApply;
                UpdateAdjusted();
                OnChange("BMIPolicy");
            }
        }
        public double CalcPercent
        {
            get { return _model.CalcPercent; }
            set { _model.CalcPercent = value; ApplyIsEnable = FieldsCheckOnApply; OnChange("CalcPercent"); }
        }
        public double CalcAmount
        {
            get { return _model.CalcAmount; }
            set { _model.CalcAmount = value; ApplyIsEnable = FieldsCheckOnApply; OnChange("CalcAmount"); }
        }
        public bool ApplyIsEnable
        {
            get { return _model.ApplyIsEnable; }
            set { _model.ApplyIsEnable = value; OnChange("ApplyIsEnable"); }
        }
        public bool IndexIsChecked
        {
            get { return _model.IndexIsChecked; }
            set
            {
                _model.IndexIsChecked = value; 
                OnChange("IndexIsChecked"); 
                // Checking one method clears the other two. The nested setters receive false, so
                // they clear nothing further and the recursion stops after one level. Unchecking
                // leaves the others unchanged.
                if (value) 
                { 
                    PercentIsChecked = !value; 
                    ChangeAmountIsChecked = !value; 
                }
                ApplyIsEnable = FieldsCheckOnApply;
            }
        }
        public bool PercentIsChecked
        {
            get { return _model.PercentIsChecked; }
            set
            {
                _model.PercentIsChecked = value; 
                OnChange("PercentIsChecked"); 
                if (value) 
                { 
                    IndexIsChecked = !value; 
                    ChangeAmountIsChecked = !value; 
                }
                ApplyIsEnable = FieldsCheckOnApply;
            }
        }
        public bool ChangeAmountIsChecked
        {
            get { return _model.ChangeAmountIsChecked; }
            set 
            { 
                _model.ChangeAmountIsChecked = value; 
                OnChange("ChangeAmountIsChecked"); 
                if (value) 
                { 
                    IndexIsChecked = !value; 
                    PercentIsChecked = !value; 
                }
                ApplyIsEnable = FieldsCheckOnApply;
            }
        }

        public bool IsCoverageOptionsVisible
        {
            // Coverage options are hidden for closed projects.
            get { return EstimateData.Info.ProjType != ProjectType.Closed; }
        }
        /// <summary>
        /// CompareDoubles returning 1 is used as "greater than". Index needs both BMIs positive and
        /// the current above the policy; percent needs a positive percentage. Every other case,
        /// including nothing checked, falls to the positive-amount rule.
        /// </summary>
        bool FieldsCheckOnApply
        {
            get
            {
                if (IndexIsChecked)
                {
                    return SysMath.CompareDoubles(BMIPolicy, 0.00d) == 1 && SysMath.CompareDoubles(CurrentBMI, 0.00d) == 1 && SysMath.CompareDoubles(CurrentBMI, BMIPolicy) == 1;
                }
                else if (PercentIsChecked)
                {
                    return SysMath.CompareDoubles(CalcPercent, 0.00d) == 1;
                }
                else
                {
                    return SysMath.CompareDoubles(CalcAmount, 0.00d) == 1;
                }
            }
        }
        #endregion

        #region "Class Methods"

        public EditCovLimitPresenter(EditCovLimitModel model) : base(model)
        {
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Apply is disabled before the values are reloaded and then recomputed at the end from the
        /// restored fields.
        /// </summary>
        public void Reset(bool firstTime)
        {
            Adjusted = "0.00%";
            OrigLimitStr = CoverageInfo.Limit.ToString("c2");
            CoverageDoc cvd;
            if(EstimateData.Get(CoverageID, out cvd))
            {
                // The stored note is RTF, so only its plain text is shown for editing.
                NoteText = RtfParser.PlainTextFromRtf(cvd.Note);
            }

            string covName;
            if (firstTime)
            {
                covName = CoverageInfo.Name;

                EditTitle = RS.EDIT_COV_INFO(EstimateData.Translator.CoverageDescToDisplay(covName));
            }
            else
            {
                // Assigning the title to itself keeps it and raises its change notification again.
                EditTitle = EditTitle;
            }

            ApplyIsEnable = false;
            ApplyPercent = 0.00d;
            Overage = CoverageInfo.Overage;  
            NewLimit = CoverageInfo.Limit;
            ApplyIsEnable = FieldsCheckOnApply;
        }

        void UpdateAdjusted()
        {
            if (ApplyIsEnable)
            {
                // The percentage by which the current BMI exceeds the policy BMI; e.g. current 110
                // and policy 100 give (1.1 - 1) * 100 = 10, shown with the percent symbol.
                double adjusted = SysMath.Round((CurrentBMI / BMIPolicy - 1d) * 100d, 8);
                Adjusted = String.Format("{0} {1}", adjusted, NumFmt.PercentSymbol);
            }
        }

        /// <summary>
        /// When the limit rises, the increase absorbs the existing overage; e.g. limit 100000 with
        /// overage 5000 raised to 102000 leaves 3000, and any increase of 5000 or more leaves 0.
        /// When the limit falls, the overage is recomputed from ACV or RCV, chosen by the
        /// coverage's apply-to setting.
        /// </summary>
        void CalculateNewOverage()
        {
            int newLimit = SysMath.CompareDoubles(NewLimit, CoverageInfo.Limit);
            if (newLimit >= 0)
            {
                if (SysMath.CompareDoubles(CoverageInfo.Overage, 0.00d) > 0 && SysMath.CompareDoubles((NewLimit - CoverageInfo.Limit), CoverageInfo.Overage) < 0)
                {
                    Overage = CoverageInfo.Overage - (NewLimit - CoverageInfo.Limit);
                }
                else
                {
                    Overage = 0.00d;
                }

            }
            else
            {
                // For incremental limit decreases.
                CoverageDoc cvd;
                if (EstimateData.Get(CoverageID, out cvd))
                {
                    Overage = cvd.GetApplyTo() == CovApplyTo.ACV ? CalculateOverage(CoverageInfo.ACV) : CalculateOverage(CoverageInfo.RCV);
                }
            }
        }

        /// <summary>
        /// The item amount minus the new limit, floored at zero; e.g. ACV 95000 against a 90000
        /// limit gives 5000.
        /// </summary>
        double CalculateOverage(double itemAmt)
        {
            var newOverage = itemAmt - NewLimit;

            int comparison = SysMath.CompareDoubles(newOverage, 0.00d);
            if (comparison <= 0) 
            {
                return 0.0;
            }
            return newOverage;
        }

        void SaveData()
        {
            // With no matching coverage doc nothing is saved and the dialog-side callbacks are not
            // run.
            var covDoc = EstimateData.Get(CoverageID, out CoverageDoc cvd);
            if (!covDoc)
            {
                return;
            }
            // The options save callback runs with no continuation before the limit, overage and
            // note are written.
            SysAction.RunAction(CovOptionsDataSave, null);
            
            CoverageInfo.Limit = NewLimit;
            CoverageInfo.Overage = Overage;
            cvd.PolicyLimit = NewLimit;
            cvd.Note = NoteText;
        }
        public void ApplyClick()
        {
            // Holds the CalcAmount value; in the amount method it becomes the new limit outright
            // rather than being added to it.
            double calcedPct = 0;
            ApplyPercent = 0.0;
            // Overage is zeroed first and is only recomputed when a change is actually applied.
            Overage = 0.0;
            double curBMI = 0.00d;
            double policyBMI = 0.00d;
            bool bmiCalc = false;
            bool exceeds = false;

            // A zero or negative limit falls back to the coverage's current limit before any
            // adjustment.
            if(SysMath.CompareDoubles(NewLimit, 0.0d) <= 0)
            {
                NewLimit = CoverageInfo.Limit;
            }

            double origLimit = NewLimit;
            if (IndexIsChecked)
            {
                policyBMI = BMIPolicy;
                curBMI = CurrentBMI;
                if(SysMath.CompareDoubles(policyBMI, 0.00d) == 1 && SysMath.CompareDoubles(curBMI, 0.00d) == 1 && SysMath.CompareDoubles(curBMI, policyBMI) == 1)
                {
                    // When the BMI rule fails, ApplyPercent stays 0, nothing is applied and no
                    // note is written, even though bmiCalc is set.
                    ApplyPercent = curBMI / policyBMI;
                }

                bmiCalc = true;
            }
            else if (PercentIsChecked)
            {
                // CalcPercent is a fraction, so 0.05 becomes a multiplier of 1.05; e.g. a 200000
                // limit becomes 210000.
                ApplyPercent = CalcPercent + 1;
            }
            else
            {
                calcedPct = CalcAmount;
            }

            bool applyPercent = SysMath.CompareDoubles(ApplyPercent, 0.0d) > 0;
            bool applyAmount = SysMath.CompareDoubles(calcedPct, 0.0d) > 0;

            if (applyPercent)
            {
                // The product is rounded to cents; at or above MAX_LIMIT the limit stays unchanged
                // and the overage stays at zero.
                double k = SysMath.Round(NewLimit * ApplyPercent, 2);
                if (SysMath.CompareDoubles(k, MAX_LIMIT) < 0)
                {
                    NewLimit = k;
                    CalculateNewOverage();
                }
                else
                {
                    exceeds = true;
                }
            }
            else if (applyAmount)
            {
                NewLimit = calcedPct;
                CalculateNewOverage();
            }
            if (applyPercent || applyAmount)
            {
                string note;
                if (exceeds)
                {
                    note = RS.COVERAGE_LIMIT_EXCEEDED_NOTE;
                }
                else if (!bmiCalc)
                {
                    var now = DateTime.Now;
                    string dateTime = now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                    // The change is reported as a percentage for the percent method or as an
                    // amount difference for the amount method, followed by the old and new limits.
                    note = RS.COVERAGE_LIMIT_NOTE(dateTime, CoverageInfo.Name, applyPercent ? (ApplyPercent - 1.0).ToString("p8") : (NewLimit - origLimit).ToString("c2"),
                                                                              origLimit.ToString("c2"), NewLimit.ToString("c2"));
                }
                else
                {
                    var now = DateTime.Now;
                    string dateTime = now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                    note = RS.COVERAGE_LIMIT_BMI_NOTE(dateTime, CoverageInfo.Name, (ApplyPercent - 1.0).ToString("p8"), curBMI, policyBMI,
                                                                              origLimit.ToString("c2"), NewLimit.ToString("c2"));
                }

                // A newline separates the new note only when some note text already exists, so an
                // empty note does not start with a blank line.
                var divider = string.Empty;
                if (!string.IsNullOrEmpty(NoteText))
                {
                    divider = "\n";
                }
                NoteText = NoteText + divider + note;
            }
        }
        void ValidateData(Action<bool> oncomplete)
        {
            SysAction.RunAction(CovOptionsDataVal, oncomplete);
        }

        /// <summary>
        /// The dialog closes and saves only when the validation callback reports success; a failed
        /// validation leaves the dialog open with nothing saved.
        /// </summary>
        public void OkClick()
        {
            ValidateData((isValid) =>
            { 
                if (!isValid) return;
                SaveData();
                DialogResult = true;
                CloseWindow();
            });
        }

        public void WindowClosed()
        {
        }

        #endregion
    }
}
