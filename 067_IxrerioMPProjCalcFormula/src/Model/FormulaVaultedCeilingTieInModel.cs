/*
 * Holds the editable inputs of a vaulted-ceiling tie-in formula and moves them between the view
 * and a FormulaVRFT built on the document storage. The constructor fills both combo-box sources
 * and selects their first items. It then loads the stored values, multiplying lengths by 1524 on
 * the way in, and SaveOffVars divides by 1524 on the way out, then recalculates and writes the
 * values back. Every property setter raises OnChange with its property name so bound views can
 * refresh. CheckForZero and ValidateValues report through callbacks, and Answer reads its result
 * straight from FormulaVRFT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.MP;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Core.MP.Model;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaVaultedCeilingTieInModel : BaseFormulaControlModel
    {
        /// <summary>
        /// Names passed to OnChange. The two combo-box names refer to the selected-value
        /// properties, not to the item sources.
        /// </summary>
        internal const string
                FASCIA_LENGTH_PROPERTY = "FasciaLength",
                RISE_PROPERTY = "Rise",
                RAFTER_CENTER_PROPERTY = "RafterCenterCBSelectedValue",
                SLOPE_PROPERTY = "Slope",
                RAFTER_WIDTH_PROPERTY = "RafterWidthCBSelectedValue";

        double _length;
        public double FasciaLength
        {
            get { return _length; }
            set { _length = value; OnChange(FASCIA_LENGTH_PROPERTY); }
        }

        double _rise;
        public double Rise
        {
            get { return _rise; }
            set { _rise = value; OnChange(RISE_PROPERTY); }
        }

        List<XPertItemsSource> _rafterCenterCBSource;
        internal List<XPertItemsSource> RafterCenterCBSource
        {
            get { return _rafterCenterCBSource; }
            set { _rafterCenterCBSource = value; OnChange("RafterCenterCBSource"); }
        }

        double _rafterCenterCBSelectedValue;
        internal double RafterCenterCBSelectedValue
        {
            get { return _rafterCenterCBSelectedValue; }
            set { _rafterCenterCBSelectedValue = value; OnChange(RAFTER_CENTER_PROPERTY); }
        }

        double _slope;
        public double Slope
        {
            get { return _slope; }
            set { _slope = value; OnChange(SLOPE_PROPERTY); }
        }

        List<XPertItemsSource> _rafterWidthCBSource;
        internal List<XPertItemsSource> RafterWidthCBSource
        {
            get { return _rafterWidthCBSource; }
            set { _rafterWidthCBSource = value; OnChange("RafterWidthCBSource"); }
        }

        double _rafterWidthCBSelectedValue;
        internal double RafterWidthCBSelectedValue
        {
            get { return _rafterWidthCBSelectedValue; }
            set { _rafterWidthCBSelectedValue = value; OnChange(RAFTER_WIDTH_PROPERTY); }
        }

        [NotNull]
        protected ABSymbolTree3Doc Storage { get; set; }

        [NotNull]
        protected FormulaVRFT FormulaVRFT { get; set; }

        public FormulaVaultedCeilingTieInModel([CanBeNull]ABSymbolTree3Doc storage, [CanBeNull]Action<double, bool> outFormulaData)
        {
            Storage = storage;
            FormulaVRFT = new FormulaVRFT(storage);
            
            // This runs before InitStorage, so the stored rafter width and center overwrite the
            // first-item defaults picked here.
            UpdateViewComboBoxValues();
            InitStorage();
        }

        private void InitStorage()
        {
            Name = FormulaVRFT.Alias;
            
            // Stored lengths are multiplied by 1524 here, and SaveOffVars divides by the same
            // factor. A stored 2 becomes 3048 in the model and is saved back as 2. Slope is copied
            // without scaling.
            FasciaLength    = FormulaVRFT.FasciaLength * 1524d;
            Width           = FormulaVRFT.RoofWidth * 1524d;
            Slope           = FormulaVRFT.Slope;
            Rise            = FormulaVRFT.Rise * 1524d;
            RafterWidthCBSelectedValue = FormulaVRFT.RafterWidth * 1524d;
            RafterCenterCBSelectedValue = FormulaVRFT.RafterCenter * 1524d;
            // The checked cast throws OverflowException if Count does not fit in an int, rather
            // than silently producing a wrong quantity.
            Quantity = checked((int)FormulaVRFT.Count);
        }

        public override double Answer()
        {
            return FormulaVRFT.Answer;
        }

        /// <summary>
        /// Always reports success, because the shown checks live only in CheckForZero.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            if (HandleValidate != null) HandleValidate(true);
        }

        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string msg;

            // Errors accumulate in msg. A missing name also gets FormulaVRFT.DfltName, so the
            // field is not left empty.
            msg = "";

            if (string.IsNullOrEmpty(Name))
            {
                msg += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                Name = FormulaVRFT.DfltName;
            }

            // Quantity is compared through SysMath.CompareDoubles. Its message is prefixed with a
            // newline, so when the name was fine the text starts with an empty line.
            if (SysMath.CompareDoubles(Quantity, 0) == 0)
                msg += "\n" + RS.PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY;

            if (msg.Length > 0)
            {
                // When an error was found, HandleZero is not called; closing the message box
                // returns focus to the control instead. If no ShowMessage handler is attached,
                // nothing happens at all. The handler is copied to a local before the null check.
                var ShowMsg = ShowMessage;
                if (ShowMsg != null)
                    ShowMsg(false, msg, (result, MessageBoxModel) => { SetFocus(); });
            }
            else if (HandleZero != null)
                HandleZero(true);
        }

        public override void SaveOffVars()
        {
            // This reverses InitStorage: each scaled length is divided by 1524 before it is
            // stored.
            FormulaVRFT.Alias       = Name;
            
            FormulaVRFT.FasciaLength    = FasciaLength / 1524d;
            FormulaVRFT.RoofWidth       = Width / 1524d;
            FormulaVRFT.Rise            = Rise / 1524d;
            FormulaVRFT.RafterWidth     = RafterWidthCBSelectedValue / 1524d;
            FormulaVRFT.RafterCenter    = RafterCenterCBSelectedValue / 1524d;
            FormulaVRFT.Count           = Quantity;
            // Calculate runs only after every input has been assigned, so its result reflects the
            // new values. SetAllVars follows it.
            FormulaVRFT.Calculate();
            FormulaVRFT.SetAllVars();
        }
        
        /// <summary>
        /// If a source list is empty, the selected value is left as it was, which is zero on a new
        /// instance.
        /// </summary>
        private void UpdateViewComboBoxValues()
        {
            //Source
            RafterWidthCBSource = XPertItemsSource.NewXpertItemsSource(_rafterWidthList);

            if (RafterWidthCBSource.Count > 0)
                RafterWidthCBSelectedValue = RafterWidthCBSource[0].Value;

            RafterCenterCBSource = XPertItemsSource.NewXpertItemsSource(_rafterCenterList);

            if (RafterCenterCBSource.Count > 0)
                RafterCenterCBSelectedValue = RafterCenterCBSource[0].Value;
        }
    }
}
