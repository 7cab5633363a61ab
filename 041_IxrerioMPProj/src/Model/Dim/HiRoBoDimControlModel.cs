/*
 * Connects a DimCalculateHiRoBo calculator to six bindable properties for end and side walls, roof
 * slope, wall height and two combined overhangs. The calculator's Gbl members carry the end-wall
 * values, and its SideWallHeight carries WallHeight. Construction recalculates and copies values
 * out scaled by SketchUnitsInDefaultUnit, with slope unscaled, and every set raises
 * COLPropertyChanged through OnChange. ValidateValues reverses the scaling and recalculates
 * without range checks. CheckForZero prompts for four required values, and SaveOffVars saves
 * whatever ValidateValues last copied in.
 */
using System;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.MP.Model;
using Core.Sys;


namespace Ixrerio.MP.Proj.Model.Dim
{
    public class HiRoBoDimControlModel : BaseDimControlModel
    {
        #region Public Controls

        private double _endWallWidth;
        /// <summary>
        /// Stored in display units; setters notify even when the value does not change.
        /// </summary>
        public double EndWallWidth
        {
            set
            {
                _endWallWidth = value;
                OnChange("EndWallWidth");
            }
            get
            {
                return _endWallWidth;
            }
        }
        private double _sideWallLength;
        public double SideWallLength
        {
            set
            {
                _sideWallLength = value;
                OnChange("SideWallLength");
            }
            get
            {
                return _sideWallLength;
            }
        }
        private double _slopeOfRoof;
        public double SlopeOfRoof
        {
            set
            {
                _slopeOfRoof = value;
                OnChange("SlopeOfRoof");
            }
            get
            {
                return _slopeOfRoof;
            }
        }
        private double _combinedEndWallOverhang;
        /// <summary>
        /// Backed by _combinedEndWallOverhang and written to the calculator's GblOverhang.
        /// </summary>
        public double CombinedEndWallEndWallOverhang
        {
            set
            {
                _combinedEndWallOverhang = value;
                OnChange("CombinedEndWallOverhang");
            }
            get
            {
                return _combinedEndWallOverhang;
            }
        }
        private double _wallHeight;
        public double WallHeight
        {
            set
            {
                _wallHeight = value;
                OnChange("WallHeight");
            }
            get
            {
                return _wallHeight;
            }
        }
        private double _combinedSideWallOverhang;
        /// <summary>
        /// Backed by _combinedSideWallOverhang and written to the calculator's SideOverhang.
        /// </summary>
        public double CombinedSideWallSideWallOverhang
        {
            set
            {
                _combinedSideWallOverhang = value;
                OnChange("CombinedSideWallOverhang");
            }
            get
            {
                return _combinedSideWallOverhang;
            }
        }
        /// <summary>
        /// Optional listener; OnChange passes each set's name string to it when one is attached.
        /// </summary>
        public Action<string> COLPropertyChanged;
        #endregion
        #region members
        private DimCalculateHiRoBo _hiRoBoData;
        #endregion

        #region construction
        /// <summary>
        /// The base constructor takes IsMetric from estData cast to ProjectDoc, so any other
        /// EstData type throws InvalidCastException here.
        /// </summary>
        public HiRoBoDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(((ProjectDoc)estData).Info.IsMetric)
        {
            _hiRoBoData = new DimCalculateHiRoBo(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        /// <summary>
        /// Initialize Spinner and dropdown value
        /// </summary>
        private void InitUI()
        {
            _hiRoBoData.CalculateVars();
            setSpinnerValue();
        }
        #endregion
        #region Private Fun
        private void setSpinnerValue()
        {
            // Example with a factor of 2: a stored GblWallLen of 20 shows as 40 and a RoofSlope of
            // 4 stays 4. ValidateValues later divides 40 back to 20.
            EndWallWidth = _hiRoBoData.GblWallLen * SketchUnitsInDefaultUnit;
            SideWallLength = _hiRoBoData.SideWallLen * SketchUnitsInDefaultUnit;
            SlopeOfRoof = _hiRoBoData.RoofSlope;
            CombinedEndWallEndWallOverhang = _hiRoBoData.GblOverhang * SketchUnitsInDefaultUnit;
            WallHeight = _hiRoBoData.SideWallHeight * SketchUnitsInDefaultUnit;
            CombinedSideWallSideWallOverhang = _hiRoBoData.SideOverhang * SketchUnitsInDefaultUnit;
        }
        #endregion
        #region Override functions
        /// <summary>
        /// No code check exists for this shape, so HandleCode gets true straight away.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
            {
                HandleCode(true);
            }
        }

        /// <summary>
        /// The properties go back into the calculator with the same mapping setSpinnerValue read
        /// them from, followed by a single recalculation. HandleValidate always receives true.
        /// </summary>
        public override void ValidateValues(Action<bool> HandleValidate)
        {
            _hiRoBoData.GblWallLen = EndWallWidth / SketchUnitsInDefaultUnit;
            _hiRoBoData.SideWallLen = SideWallLength / SketchUnitsInDefaultUnit;
            _hiRoBoData.RoofSlope = SlopeOfRoof;
            _hiRoBoData.GblOverhang = CombinedEndWallEndWallOverhang / SketchUnitsInDefaultUnit;
            _hiRoBoData.SideWallHeight = WallHeight / SketchUnitsInDefaultUnit;
            _hiRoBoData.SideOverhang = CombinedSideWallSideWallOverhang / SketchUnitsInDefaultUnit;
            _hiRoBoData.CalculateVars();

            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        public override void CheckForZero(Action<bool> HandleZero)
        {
            var msg = "";

            // Only end wall width, side wall length, slope and wall height are required; the two
            // overhangs may be zero.
            if (SysMath.CompareDoubles(EndWallWidth, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_END_WALL_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(SideWallLength, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_SIDE_WALL_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(SlopeOfRoof, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_ROOF_SLOPE + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(WallHeight, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_WALL_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
            }

            // If any line was added, the continue prompt is appended after a blank line, and
            // HandleZero gets true only for Yes. Otherwise HandleZero gets true with no prompt.
            if (msg.Length > 0)
            {
                msg = msg + "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null)
                {
                    ShowMessage(true, msg, delegate(Result result, MessageBoxModel MessageBoxModel)
                    {
                        HandleZero(result == Result.Yes);
                    });
                }
            }
            else
            {
                if (HandleZero != null)
                {
                    HandleZero(true);
                }
            }
        }

        /// <summary>
        /// Only calls SaveVars, so property edits that have not passed through ValidateValues are
        /// not included.
        /// </summary>
        public override void SaveOffVars()
        {
            _hiRoBoData.SaveVars();
        }
        /// <summary>
        /// Text and title come from the calculator unchanged.
        /// </summary>
        public override string GetShapeInfoText()
        {
            return _hiRoBoData.FormulaInfo;
        }
        public override string GetShapeTitle()
        {
            return _hiRoBoData.InfoWindowTitle;
        }
        #endregion
        #region Private Helper members
        /// <summary>
        /// Called by every setter; does nothing when no listener is attached.
        /// </summary>
        private void OnChange(string propName)
        {
            if (COLPropertyChanged != null)
            {
                COLPropertyChanged(propName);
            }
        }
        #endregion
    }
}
