/*
 * Connects a tray ceiling calculation in FormulaTRAY to seven dimension properties for a view:
 * ceiling, recessed ceiling and opening length and width, plus opening height. The constructor
 * loads stored values multiplied by 1524. ValidateValues enforces ordering rules among those
 * dimensions one correction at a time, and CheckForZero restores a missing name. SaveOffVars
 * writes the dimensions back divided by 1524 before calling Calculate and SetAllVars. The model's
 * names pair with differently named FormulaTRAY members, so InitStorage and SaveOffVars must keep
 * the same mapping.
 */
using System;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data.Res;
using System.Windows;

namespace Ixrerio.MP.ProjCalcFormula.Model
{
    public class FormulaTrayModel:BaseFormulaControlModel
    {
        /// <summary>
        /// Each constant holds the exact name of the property whose setter passes it to OnChange.
        /// </summary>
        internal const string CEIL_LENGTH_PROPERTY = "CeilLength";
        internal const string CEIL_WIDTH_PROPERTY = "CeilWidth";
        internal const string RECESSED_CEIL_LENGTH_PROPERTY = "RecessedCeilLength";
        internal const string RECESSED_CEIL_WIDTH_PROPERTY = "RecessedCeilWidth";
        internal const string OPENING_LENGTH_PROPERTY = "OpeningLength";
        internal const string OPENING_WIDTH_PROPERTY = "OpeningWidth";
        internal const string OPENING_HEIGHT_PROPERTY = "OpeningHeight";
        #region private members

        /// <summary>
        /// Backing fields in model units, that is, stored FormulaTRAY values times 1524.
        /// </summary>
        private double _ceilLength;
        private double _openingLength;
        private double _recessedCeilLength;
        private double _ceilWidth;
        private double _openingWidth;
        private double _recessedCeilWidth;
        private double _openingHeight;
         #endregion

        protected ABSymbolTree3Doc Storage { get; [param: NotNull]set; }
        protected FormulaTRAY FormulaTRAY { get; [param: NotNull]set; }

        public double CeilLength
        {
            get { return _ceilLength; }
            [param: NotNull]set
            {
                _ceilLength = value;
                OnChange(CEIL_LENGTH_PROPERTY);
            }
        }

        public double CeilWidth 
        {
            get { return _ceilWidth; }
            [param: NotNull]set
            {
                _ceilWidth = value;
                OnChange(CEIL_WIDTH_PROPERTY);
            }
        }
        public double RecessedCeilLength 
        {
            get { return _recessedCeilLength; }
            [param: NotNull]set
            {
                _recessedCeilLength = value;
                OnChange(RECESSED_CEIL_LENGTH_PROPERTY);
            }
        }
        public double RecessedCeilWidth 
        {
            get { return _recessedCeilWidth; }
            [param: NotNull]set
            {
                _recessedCeilWidth = value;
                OnChange(RECESSED_CEIL_WIDTH_PROPERTY);
            }
        }
        public double OpeningLength
        {
            get { return _openingLength; }
            [param: NotNull]set
            {
                _openingLength = value;
                OnChange(OPENING_LENGTH_PROPERTY);
            }
        }
        public double OpeningWidth 
        {
            get { return _openingWidth; }
            [param: NotNull]set
            {
                _openingWidth = value;
                OnChange(OPENING_WIDTH_PROPERTY);
            }
        }
        public double OpeningHeight
        {
            get { return _openingHeight; }
            [param: NotNull]set
            {
                _openingHeight = value;
                OnChange(OPENING_HEIGHT_PROPERTY);
            }
        }
        public FormulaTrayModel([CanBeNull]ABSymbolTree3Doc storage)
        {
            this.Storage = storage;
            this.FormulaTRAY = new FormulaTRAY(storage);
            InitStorage();
        }
        private void InitStorage()
        {
            this.Name = FormulaTRAY.Alias;
            CeilLength = FormulaTRAY.Length*1524d;
            CeilWidth = FormulaTRAY.Width * 1524d;
            // Names cross over here: the recessed ceiling maps to CeilingLength and CeilingWidth,
            // while the opening maps to the Recessed members. SaveOffVars uses the same pairing in
            // reverse, and changing one side without the other would swap stored dimensions.
            RecessedCeilLength = FormulaTRAY.CeilingLength * 1524d;
            RecessedCeilWidth = FormulaTRAY.CeilingWidth * 1524d;
            // As an example, a stored RecessedHeight of 0.5 gives an OpeningHeight of 762, and
            // SaveOffVars turns 762 back into 0.5.
            OpeningHeight = FormulaTRAY.RecessedHeight * 1524d;
            OpeningLength = FormulaTRAY.RecessedLength * 1524d;
            OpeningWidth = FormulaTRAY.RecessedWidth * 1524d;          
        }

        public override double Answer()
        {
            return FormulaTRAY.Answer;
        }

        /// <summary>
        /// The checks run in a fixed order, and each failing check shows its message, corrects one
        /// value and returns. So one call fixes at most one problem, and HandleValidate(true) is
        /// reached only when all seven pass. Another call is needed to reach the later checks after
        /// a correction.
        /// </summary>
        public override void ValidateValues([CanBeNull]Action<bool> HandleValidate)
        {
            // The first three checks swap width and length wherever width is greater, so each
            // rectangle ends with length at least its width; an opening 3000 wide and 2000 long
            // becomes 3000 long and 2000 wide.
            if (SysMath.CompareDoubles(OpeningWidth, OpeningLength) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_DIM_ERROR, null);
                double swap = OpeningWidth;
                OpeningWidth = OpeningLength;
                OpeningLength = swap;
                return;
            }
            if (SysMath.CompareDoubles(RecessedCeilWidth, RecessedCeilLength) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_REC_DIM_ERROR, null);
                double swap = RecessedCeilWidth;
                RecessedCeilWidth = RecessedCeilLength;
                RecessedCeilLength = swap;
                return;
            }
            if (SysMath.CompareDoubles(CeilWidth, CeilLength) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_C_DIM_ERROR, null);
                double swap = CeilWidth;
                CeilWidth = CeilLength;
                CeilLength = swap;
                return;
            }
            // The next two checks clamp the recessed ceiling to fit inside the opening, length to
            // length and width to width.
            if (SysMath.CompareDoubles(RecessedCeilLength, OpeningLength) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_LENGTH_ERROR, null);
                RecessedCeilLength = OpeningLength;
                return;
            }
            if (SysMath.CompareDoubles(RecessedCeilWidth, OpeningWidth) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_WIDTH_ERROR, null);
                RecessedCeilWidth = OpeningWidth;
                return;
            }
            // The last two checks clamp the ceiling to fit inside the recessed ceiling. Once every
            // check passes, ceiling is no larger than recessed ceiling, which is no larger than
            // opening, in each direction. Equal values pass because only a positive comparison
            // fails.
            if (SysMath.CompareDoubles(CeilLength, RecessedCeilLength) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_TOPLENGTH_ERROR, null);
                CeilLength = RecessedCeilLength;
                return;
            }
            if (SysMath.CompareDoubles(CeilWidth, RecessedCeilWidth) > 0)
            {
                ShowMessage(false, RS.PROJCALCFORMULA_UI_TRAY_TOPWIDTH_ERROR, null);
                CeilWidth = RecessedCeilWidth;
                return;
            }

            if (HandleValidate != null)
                HandleValidate(true);
        }
        public override void CheckForZero([CanBeNull]Action<bool> HandleZero)
        {
            string message;
            message = "";
            // A missing name is reported and replaced with the default name; HandleZero is skipped
            // in that case, and SetFocus runs when the message closes.
            if (string.IsNullOrEmpty(Name))
            {
                message += RS.PROJCALCFORMULA_UI_ERROR_NAME;
                this.Name = FormulaTRAY.DfltName;
            }
            if (message.Length > 0)
            {
                if (ShowMessage != null)
                    ShowMessage(false, message, (result, MessageBoxModel) =>
                    {
                        SetFocus();
                    });
            }
            else if (HandleZero != null)
                HandleZero(true);
        }
        public override void SaveOffVars()
        {
            FormulaTRAY.Alias = this.Name;
            FormulaTRAY.Length = CeilLength/ 1524d;
            FormulaTRAY.Width = CeilWidth / 1524d;
            // OpeningHeight is written to RecessedHeight; none of the checks in ValidateValues
            // involve it.
            FormulaTRAY.RecessedHeight = OpeningHeight / 1524d;
            FormulaTRAY.CeilingLength = RecessedCeilLength / 1524d;
            FormulaTRAY.CeilingWidth = RecessedCeilWidth / 1524d;
            FormulaTRAY.RecessedLength = OpeningLength / 1524d;
            FormulaTRAY.RecessedWidth = OpeningWidth / 1524d;
       
            // Calculate runs after the alias and all seven inputs are written, with SetAllVars
            // last.
            FormulaTRAY.Calculate();
            FormulaTRAY.SetAllVars();
        }
    }
}
