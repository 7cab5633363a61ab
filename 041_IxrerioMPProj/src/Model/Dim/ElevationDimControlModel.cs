/*
 * Backs the elevation dimension dialog by pairing a DimCalculateElev calculator with three
 * display-unit properties. The constructor recalculates and loads GableHeight, ElevationLength and
 * ElevationHeight, scaling by SketchUnitsInDefaultUnit, and each property set raises
 * COLPropertyChanged. ValidateValues copies the properties back, dividing by the same factor,
 * recalculates and always reports success, so only CheckForZero can stop the user. SaveOffVars
 * then has the calculator save.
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
    public class ElevationDimControlModel : BaseDimControlModel
    {
        #region Public Controls

        /// <summary>
        /// Backing field names do not match the properties: _roomHeight holds GableHeight,
        /// _roomLength holds ElevationLength and _roomWidth holds ElevationHeight.
        /// </summary>
        private double _roomHeight;
        public double GableHeight
        {
            set
            {
                _roomHeight = value;
                OnChange("GableHeight");
            }
            get
            {
                return _roomHeight;
            }
        }
        private double _roomLength;
        public double ElevationLength
        {
            set
            {
                _roomLength = value;
                OnChange("ElevationLength");
            }
            get
            {
                return _roomLength;
            }
        }
        private double _roomWidth;
        public double ElevationHeight
        {
            set
            {
                _roomWidth = value;
                OnChange("ElevationHeight");
            }
            get
            {
                return _roomWidth;
            }
        }
        public Action<string> COLPropertyChanged;
        public Action<bool> CloseForm;
        #endregion

        #region members
        private DimCalculateElev _elevData;
        #endregion

        #region construction
        /// <summary>
        /// estData must be a ProjectDoc, because the base constructor takes IsMetric from that
        /// cast.
        /// </summary>
        public ElevationDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(((ProjectDoc)estData).Info.IsMetric)
        {
            _elevData = new DimCalculateElev(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        /// <summary>
        /// Initialize Spinner and dropdown value
        /// </summary>
        private void InitUI()
        {
            _elevData.CalculateVars();
            setSpinnerValue();
        }
        #endregion
        #region Private Fun
        private void setSpinnerValue()
        {
            // Display values are calculator values times SketchUnitsInDefaultUnit. With a factor
            // of 2, a stored length of 12 shows as 24.
            GableHeight = _elevData.GblHeight * SketchUnitsInDefaultUnit;
            ElevationLength = _elevData.ElLength * SketchUnitsInDefaultUnit;
            ElevationHeight = _elevData.ElHeight * SketchUnitsInDefaultUnit;
        }
        #endregion
        #region Override function
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
            {
                HandleCode(true);
            }
        }

        /// <summary>
        /// There are no range checks here. Values are written back, the calculator recalculates,
        /// and the callback is told to proceed.
        /// </summary>
        public override void ValidateValues(Action<bool> HandleValidate)
        {
            _elevData.GblHeight = GableHeight / SketchUnitsInDefaultUnit;
            _elevData.ElLength = ElevationLength / SketchUnitsInDefaultUnit;
            _elevData.ElHeight = ElevationHeight / SketchUnitsInDefaultUnit;
            _elevData.CalculateVars();

            if (HandleValidate != null)
            {
                HandleValidate(true);
            }
        }

        public override void CheckForZero(Action<bool> HandleZero)
        {
            var msg = "";
            // Only length and height are tested, so a zero GableHeight passes without a prompt.
            if (SysMath.CompareDoubles(ElevationLength, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_ELEV_LENGTH + RS.DIM_UI_VER_ZERO_VAL;
            }
            if (SysMath.CompareDoubles(ElevationHeight, 0) == 0)
            {
                msg = msg + "\n" + RS.DIM_UI_ELEV_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
            }

            // Any zero adds a prompt that ends in the continue question, and HandleZero receives
            // true only when the user answers Yes.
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

        public override void SaveOffVars()
        {
            _elevData.SaveVars();
        }
        public override string GetShapeInfoText()
        {
            return _elevData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _elevData.InfoWindowTitle;
        }
        #endregion
        #region Private Helper members
        /// <summary>
        /// Raises COLPropertyChanged with the given name when a listener is attached; otherwise
        /// nothing happens.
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
