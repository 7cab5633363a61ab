/*
 * Connects a DimCalculateGaRoBo calculator to six bindable properties for wall lengths, roof
 * slope, side wall height and two combined overhangs. Construction recalculates and loads the
 * properties, multiplying every length by SketchUnitsInDefaultUnit while slope is copied unscaled.
 * Each set raises COLPropertyChanged. ValidateValues reverses the conversion, recalculates and
 * always succeeds. CheckForZero prompts when any of four required values is zero, and SaveOffVars
 * has the calculator store what ValidateValues last copied in.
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
    public class GaRoBoDimControlModel : BaseDimControlModel
    {
        #region Public Controls

        private double _gableEndWallWidth;
        /// <summary>
        /// Properties hold display units, and every setter notifies even when the value is
        /// unchanged.
        /// </summary>
        public double GableEndWallWidth
        {
            set
            {
                _gableEndWallWidth = value;
                OnChange("GableEndWallWidth");
            }
            get
            {
                return _gableEndWallWidth;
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
        /// <summary>
        /// Slope is the one value not scaled by SketchUnitsInDefaultUnit, in either direction.
        /// </summary>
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
        private double _combinedOverhangAtGableEnds;
        public double CombinedOverhangAtGableEnds
        {
            set
            {
                _combinedOverhangAtGableEnds = value;
                OnChange("CombinedOverhangAtGableEnds");
            }
            get
            {
                return _combinedOverhangAtGableEnds;
            }
        }
        private double _sideWallHeight;
        public double SideWallHeight
        {
            set
            {
                _sideWallHeight = value;
                OnChange("SideWallHeight");
            }
            get
            {
                return _sideWallHeight;
            }
        }
        private double _combinedOverhangOfSideWalls;
        public double CombinedOverhangOfSideWalls
        {
            set
            {
                _combinedOverhangOfSideWalls = value;
                OnChange("CombinedOverhangOfSideWalls");
            }
            get
            {
                return _combinedOverhangOfSideWalls;
            }
        }
        /// <summary>
        /// Optional listener for property names; OnChange skips it when it is null.
        /// </summary>
        public Action<string> COLPropertyChanged;
        #endregion
        #region members
        private DimCalculateGaRoBo _gaRoBoData;
        #endregion

        #region construction
        /// <summary>
        /// estData is cast to ProjectDoc to give the base its IsMetric flag; any other EstData type
        /// throws InvalidCastException here.
        /// </summary>
        public GaRoBoDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(((ProjectDoc)estData).Info.IsMetric)
        {
            _gaRoBoData = new DimCalculateGaRoBo(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        /// <summary>
        /// Initialize Spinner and dropdown value
        /// </summary>
        private void InitUI()
        {
            // The calculator is recalculated before setSpinnerValue reads from it.
            _gaRoBoData.CalculateVars();
            setSpinnerValue();
        }
        #endregion
        #region Private Fun
        private void setSpinnerValue()
        {
            // Example with a factor of 2: a stored gable wall length of 15 shows as 30, while a
            // stored slope of 6 stays 6.
            GableEndWallWidth = _gaRoBoData.GblWallLen * SketchUnitsInDefaultUnit;
            SideWallLength = _gaRoBoData.SideWallLen * SketchUnitsInDefaultUnit;
            SlopeOfRoof = _gaRoBoData.RoofSlope ;
            CombinedOverhangAtGableEnds = _gaRoBoData.GblOverhang * SketchUnitsInDefaultUnit;
            SideWallHeight = _gaRoBoData.SideWallHeight * SketchUnitsInDefaultUnit;
            CombinedOverhangOfSideWalls = _gaRoBoData.SideOverhang * SketchUnitsInDefaultUnit;
        }
        #endregion
        #region Override functions
        /// <summary>
        /// Nothing is checked for this shape; the callback always receives true.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
            {
                HandleCode(true);
            }
        }

        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // Each length is divided by the factor used in setSpinnerValue, so values that were
            // not edited return to the calculator as they came out, apart from floating-point
            // rounding.
            _gaRoBoData.GblWallLen = GableEndWallWidth / SketchUnitsInDefaultUnit;
            _gaRoBoData.SideWallLen = SideWallLength / SketchUnitsInDefaultUnit;
            _gaRoBoData.RoofSlope = SlopeOfRoof;
            _gaRoBoData.GblOverhang = CombinedOverhangAtGableEnds / SketchUnitsInDefaultUnit;
            _gaRoBoData.SideWallHeight = SideWallHeight / SketchUnitsInDefaultUnit;
            _gaRoBoData.SideOverhang = CombinedOverhangOfSideWalls / SketchUnitsInDefaultUnit;
            // All six values are in place before CalculateVars runs once; after that the callback
            // is told to proceed.
            _gaRoBoData.CalculateVars();

            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        public override void CheckForZero(Action<bool> HandleZero)
        {
            var msg = "";

            // Both overhang values are left out of the zero test, so either may be zero without a
            // prompt.
            if (SysMath.CompareDoubles(GableEndWallWidth, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_GABLE_END_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(SideWallLength, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_SIDE_WALL_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(SlopeOfRoof, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_ROOF_SLOPE + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(SideWallHeight, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_SIDE_WALL_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
            }

            // A nonempty msg means at least one zero. A Yes answer passes true to HandleZero, and
            // any other answer passes false.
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
        /// Saves the calculator's current values; UI edits reach it only through ValidateValues.
        /// </summary>
        public override void SaveOffVars()
        {
            _gaRoBoData.SaveVars();
        }
        public override string GetShapeInfoText()
        {
            return _gaRoBoData.FormulaInfo;
        }
        public override string GetShapeTitle()
        {
            return _gaRoBoData.InfoWindowTitle;
        }
        #endregion
        #region Private Helper members
        /// <summary>
        /// Every property setter routes through here.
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
