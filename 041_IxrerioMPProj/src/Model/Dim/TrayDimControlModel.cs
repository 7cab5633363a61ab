/*
 * Keeps eight tray-ceiling dimensions as display-unit properties. It copies them from a
 * DimCalculateTray object, which holds the same values in sketch units, scaling by
 * SketchUnitsInDefaultUnit on the way out and dividing by it on the way back. The constructor runs
 * the calculation and then fills the properties, and every property setter raises PropertyChanged
 * with the property's name. ValidateValues writes the properties back and applies one nesting rule
 * at a time: ceiling, then opening, then recessed ceiling. On the first broken rule it corrects
 * the data, refreshes the properties, shows a message whose callback moves focus, and stops
 * without calling HandleValidate. Once validation has passed, SaveOffVars persists the data.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Dim
{
    /// <summary>
    /// Ceiling model class of Tray
    /// </summary>
    public class TrayDimControlModel : BaseDimControlModel
    {
        #region  MvvmLight Related

        /// <summary>
        /// Notifies the view something needs to be updated.
        /// </summary>
        public Action<string> PropertyChanged;
        /// <summary>
        /// Focus callbacks assigned by the view. ValidateValues invokes one from the message
        /// callback so focus lands on the field it just corrected. SetFocusOpeningWidth serves two
        /// different rules.
        /// </summary>
        public Action SetFocusCeilWidith;
        public Action SetFocusOpeningWidth;
        public Action SetFocusRecessedCeilingWidth;
        public Action SetFocusOpeningLength;
        public Action SetFocusRecessedCeilingLength;
        
        /// <summary>
        /// Holds the working values in sketch units. The public properties are display-unit copies
        /// that setSpinnerValue and ValidateValues keep in step with it.
        /// </summary>
        private DimCalculateTray _tData;
        
        //Ceiling - Length
        private double _ceilingLength;	
        //Opening - Length
        private double _openingLength;	
        //Recessed ceiling - Length
        private double _recessedCeilingLength;	
        //Ceiling - Width		
        private double _ceilingWidth;
        //Opening - Width
        private double _openingWidth;	
        //Opening - Height
        private double _openingHeight;	
        //Wall - Height
        private double _wallHeight;	
        //Recessed ceiling - Width	
        private double _recessedCeilingWidth;	
        
        public double CeilingLength
        {
            get { return _ceilingLength; }
            set { _ceilingLength = value; OnChange("CeilingLength"); }
        }

        public double OpeningLength
        {
            get { return _openingLength; }
            set { _openingLength = value; OnChange("OpeningLength"); }
        }

        public double RecessedCeilingLength
        {
            get { return _recessedCeilingLength; }
            set { _recessedCeilingLength = value; OnChange("RecessedCeilingLength"); }
        }

        public double CeilingWidth
        {
            get { return _ceilingWidth; }
            set { _ceilingWidth = value; OnChange("CeilingWidth"); }
        }

        public double OpeningWidth
        {
            get { return _openingWidth; }
            set { _openingWidth = value; OnChange("OpeningWidth"); }
        }

        public double OpeningHeight
        {
            get { return _openingHeight; }
            set { _openingHeight = value; OnChange("OpeningHeight"); }
        }

        public double WallHeight
        {
            get { return _wallHeight; }
            set { _wallHeight = value; OnChange("WallHeight"); }
        }

        public double RecessedCeilingWidth
        {
            get { return _recessedCeilingWidth; }
            set { _recessedCeilingWidth = value; OnChange("RecessedCeilingWidth"); }
        }

       #endregion

        public TrayDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            // The calculation object must exist before InitUI runs, because InitUI both computes
            // from it and reads from it.
            _tData = new DimCalculateTray(estData, grpID, subroomNum, insertMode);
            InitUI();
        }
        private void InitUI()
        {
            // The values are computed first so that the properties filled by setSpinnerValue show
            // the derived dimensions rather than uncomputed ones.
            _tData.CalculateVars();
            setSpinnerValue();
        }

        private void setSpinnerValue()
        {
            // Each assignment goes through a property setter, so a refresh raises eight
            // PropertyChanged notifications, one per field.
            CeilingLength = _tData.Length * SketchUnitsInDefaultUnit;
            OpeningLength = _tData.TLength * SketchUnitsInDefaultUnit;
            RecessedCeilingLength = _tData.CLength * SketchUnitsInDefaultUnit;
            CeilingWidth = _tData.Width * SketchUnitsInDefaultUnit;
            OpeningWidth = _tData.TWidth * SketchUnitsInDefaultUnit;
            OpeningHeight = _tData.THeight * SketchUnitsInDefaultUnit;
            WallHeight = _tData.WHeight * SketchUnitsInDefaultUnit;
            RecessedCeilingWidth = _tData.CWidth * SketchUnitsInDefaultUnit;
        }
        /// <summary>
        /// Tray dimensions have no code check, so the callback is told to continue whenever one is
        /// supplied.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
                HandleCode(true);
        }

        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // The display values are converted back to sketch units first, so every comparison
            // below runs on the same units as the calculation object.
            _tData.Length = CeilingLength / SketchUnitsInDefaultUnit;
            _tData.TLength = OpeningLength / SketchUnitsInDefaultUnit;
            _tData.CLength = RecessedCeilingLength / SketchUnitsInDefaultUnit;
            _tData.Width = CeilingWidth / SketchUnitsInDefaultUnit;
            _tData.TWidth = OpeningWidth / SketchUnitsInDefaultUnit;
            _tData.THeight = OpeningHeight / SketchUnitsInDefaultUnit;
            _tData.WHeight = WallHeight / SketchUnitsInDefaultUnit;
            _tData.CWidth = RecessedCeilingWidth / SketchUnitsInDefaultUnit;

            // Length must not be below Width. For example, Length 10 and Width 12 are swapped to
            // Length 12 and Width 10, the properties are refreshed, and the user is sent to the
            // ceiling width field. Only the first failing rule is handled per call, so the user
            // must validate again to reach the later checks.
            if (SysMath.CompareDoubles(_tData.Length, _tData.Width) < 0)
            {
                double temp = _tData.Width;
                _tData.Width = _tData.Length;
                _tData.Length = temp;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_WIDTH_LT_LENGTH, (result, messageBox) => SetFocusCeilWidith());
                return;
            }

            // The same swap applies to the opening: TLength must not be below TWidth.
            if (SysMath.CompareDoubles(_tData.TLength, _tData.TWidth) < 0)
            {   
                double temp = _tData.TWidth;
                _tData.TWidth = _tData.TLength;
                _tData.TLength = temp;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_REC_AREA_WIDTH_LT_LENGTH, (result, messageBox) => SetFocusOpeningWidth());
                return;
            }

            // The same swap applies to the recessed ceiling: CLength must not be below CWidth.
            if (SysMath.CompareDoubles(_tData.CLength, _tData.CWidth) < 0)
            {
                double temp = _tData.CWidth;
                _tData.CWidth = _tData.CLength;
                _tData.CLength = temp;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_REC_AREA_CEIL_WIDTH_LT_LENGTH, (result, messageBox) => SetFocusRecessedCeilingWidth());
                return;
            }

            // The opening must fit inside the ceiling lengthwise. TLength is clamped rather than
            // swapped, so Length 12 with TLength 14 leaves TLength at 12.
            if (SysMath.CompareDoubles(_tData.Length, _tData.TLength) < 0)
            {
                _tData.TLength = _tData.Length;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_REC_AREA_LENGTH_LT_ROOM, (result, messageBox) => SetFocusOpeningLength());
                return;
            }

            // The recessed ceiling must fit inside the opening lengthwise. CLength is clamped down
            // to TLength.
            if (SysMath.CompareDoubles(_tData.TLength, _tData.CLength) < 0)
            {
                _tData.CLength = _tData.TLength;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_TOP_REC_AREA_LT_BOTTOM_LENGTH, (result, messageBox) => SetFocusRecessedCeilingLength());
                return;
            }

            // The widths follow the same nesting. The opening width is clamped to the ceiling
            // width.
            if (SysMath.CompareDoubles(_tData.Width, _tData.TWidth) < 0)
            {
                _tData.TWidth = _tData.Width;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_REC_WIDTH_LT_ROOM_WIDTH, (result, messageBox) => SetFocusOpeningWidth());
                return;
            }

            // The recessed ceiling width is clamped to the opening width, which completes the
            // chain Width ≥ TWidth ≥ CWidth.
            if (SysMath.CompareDoubles(_tData.TWidth, _tData.CWidth) < 0)
            {   
                _tData.CWidth = _tData.TWidth;
                setSpinnerValue();
                if (ShowMessage != null)
                    ShowMessage(false, RS.DIM_UI_REC_TOP_WIDTH_LT_BOTTOM, (result, messageBox) => SetFocusRecessedCeilingWidth());
                return;
            }

            // The values are recalculated only after all seven rules pass. HandleValidate is
            // reached only on this path.
            _tData.CalculateVars();

            if (HandleValidate != null)
                HandleValidate(true);
        }

        /// <summary>
        /// Zero values are allowed, but the user is warned first. All zero fields are listed in one
        /// message, and HandleZero receives true only when the user answers Yes.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            // Each zero field adds its own line with a leading "\n". An empty string therefore
            // means that no field was zero.
            string ErrorMsg = "";

            if (SysMath.CompareDoubles(CeilingLength, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_CONST_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(OpeningLength, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_HIGH_SUPP_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(RecessedCeilingLength, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_DIST_APART + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(CeilingWidth, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_IRREGULAR_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(OpeningWidth, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_LOW_SUPP_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(OpeningHeight, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_DIST_TO_HIGH_PT + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(WallHeight, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_HIGH_LOW_TRANS_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (SysMath.CompareDoubles(RecessedCeilingWidth, 0) == 0)
                ErrorMsg = ErrorMsg + "\n" + RS.DIM_UI_HIGH_LOW_TRANS_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (ErrorMsg.Length > 0)
            {
                // The continue prompt goes after a blank line, below the list of zero fields.
                ErrorMsg = ErrorMsg + "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null)
                    ShowMessage(true, ErrorMsg, (result, messageBox) => HandleZero(result == Result.Yes));
            }
            else
            {
                if (HandleZero != null)
                    HandleZero(true);
            }
        }

        /// <summary>
        /// Persists whatever _tData currently holds, which after ValidateValues are the checked and
        /// recalculated values.
        /// </summary>
        public override void SaveOffVars()
        {
            _tData.SaveVars();
        }

        /// <summary>
        /// Returns the calculation object's formula text. It reflects the last CalculateVars run.
        /// </summary>
        public override string GetShapeInfoText()
        {
            return _tData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _tData.InfoWindowTitle;   
        }

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void OnChange(string propName)
        {
            // Notify any observers that something has changed.
            Action<string> handler = PropertyChanged;
            if (handler != null)
                handler(propName);
        }
    }
}
