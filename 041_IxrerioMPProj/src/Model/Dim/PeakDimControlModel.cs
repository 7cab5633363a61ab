/*
 * Lets a user edit six dimensions of a DimCalculatePeak calculator: the lengths of the peaked and
 * non-peaked walls, the short and tall wall heights, the peak height, and the distance from the
 * short wall to the peak. On construction the calculator computes its values, which are then
 * copied into the properties in display units. Each setter raises COLPropertyChanged.
 * ValidateValues divides the values back into sketch units and checks three ordering rules in
 * sequence. The first failure shows a message that moves focus to the offending field, and
 * processing stops there. Only when all three rules pass does it recalculate and call
 * HandleValidate with true. SaveOffVars persists the calculator's current state, so edits reach it
 * only after ValidateValues has run.
 */
using System;
using Core.MP.Model;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.Dim
{
    public class PeakDimControlModel : BaseDimControlModel
    {
        public Action<string> COLPropertyChanged;
        /// <summary>
        /// These three focus actions run inside message callbacks with no null check, so the view
        /// must set each of them before ValidateValues is used.
        /// </summary>
        public Action SetFocusTallWallHeight;
        public Action SetFocusHeightPeak;
        public Action SetFocusShortWallToPeakDistance;
        /// <summary>
        /// The calculator owns the sketch-unit values; the six fields below hold display-unit
        /// copies that are kept in step only by setSpinnerValue and ValidateValues.
        /// </summary>
        DimCalculatePeak _pData;
        double _peakedWallLength;
        double _nonPeakedWallLength;
        double _shortWallHeight;
        double _heightOfPeak;
        double _tallWallHeight;
        double _shortWallToPeakDistance;

        public double PeakedWallLengthLength
        {
            get { return _peakedWallLength; }
            set { _peakedWallLength = value; OnChange("PeakedWallLength"); }
        }

        public double NonPeakedWallLengthLength
        {
            get { return _nonPeakedWallLength; }
            set { _nonPeakedWallLength = value; OnChange("NonPeakedWallLength"); }
        }

        public double ShortWallHeightHeight
        {
            get { return _shortWallHeight; }
            set { _shortWallHeight = value; OnChange("ShortWallHeight"); }
        }

        public double HeightOfPeak
        {
            get { return _heightOfPeak; }
            set { _heightOfPeak = value; OnChange("HeightOfPeak"); }
        }

        public double TallWallHeight
        {
            get { return _tallWallHeight; }
            set { _tallWallHeight = value; OnChange("TallWallHeight"); }
        }

        public double ShortWallToPeakDistance
        {
            get { return _shortWallToPeakDistance; }
            set { _shortWallToPeakDistance = value; OnChange("ShortWallToPeakDistance"); }
        }


        /// <summary>
        /// The calculator is created before InitUI reads it. Setter notifications during
        /// construction reach no subscriber.
        /// </summary>
        public PeakDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            _pData = new DimCalculatePeak(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        void InitUI()
        {
            // CalculateVars runs before the copy so every value read below has been computed.
            _pData.CalculateVars();
            setSpinnerValue();
        }

        void setSpinnerValue()
        {
            // Each value is multiplied into display units. A stored PeakHeight of 10 with a factor
            // of 12 shows as 120.
            PeakedWallLengthLength = _pData.PeakWallLen * SketchUnitsInDefaultUnit;
            NonPeakedWallLengthLength = _pData.ConstWallLen * SketchUnitsInDefaultUnit;
            ShortWallHeightHeight = _pData.LowWallHeight * SketchUnitsInDefaultUnit;
            HeightOfPeak = _pData.PeakHeight * SketchUnitsInDefaultUnit;
            TallWallHeight = _pData.HighWallHeight * SketchUnitsInDefaultUnit;
            ShortWallToPeakDistance = _pData.SWall2Peak * SketchUnitsInDefaultUnit;
        }

        /// <summary>
        /// No code check exists for this shape, so the callback always gets true.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
                HandleCode(true);
        }


        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // validate value of Tall Height is greater than Short Height or is equal to
                _pData.PeakWallLen = PeakedWallLengthLength / SketchUnitsInDefaultUnit;
                // Together with the PeakWallLen assignment above, all six values are divided back
                // into sketch units before any check runs. A failed check therefore still leaves
                // the edited values in the calculator.
                _pData.ConstWallLen = NonPeakedWallLengthLength / SketchUnitsInDefaultUnit;
                _pData.LowWallHeight = ShortWallHeightHeight / SketchUnitsInDefaultUnit;
                _pData.PeakHeight = HeightOfPeak / SketchUnitsInDefaultUnit;
                _pData.HighWallHeight = TallWallHeight / SketchUnitsInDefaultUnit;
                _pData.SWall2Peak = ShortWallToPeakDistance / SketchUnitsInDefaultUnit;

                // Only a result of 1 fails here, so a short wall equal in height to the tall wall
                // is accepted. The sloped-ceiling model rejects that same case.
                if (_pData.LowWallHeight.CompareDoubles(_pData.HighWallHeight) == 1)
                {
                    string err = RS.DIM_UI_TALL_HEIGHT;
                    if (ShowMessage != null)
                        ShowMessage(false, err,
                                    delegate(Result result, MessageBoxModel MessageBoxModel)
                                        {
                                            SetFocusTallWallHeight();
                                    });
                    return;
                }

                // validate value of Peak Height is greater than Tall Height
                if (_pData.HighWallHeight.CompareDoubles(_pData.PeakHeight) >= 0)
                {
                    // The >= 0 test also refuses equality: a tall wall of 96 with a peak of 96
                    // fails, and so does any peak below the tall wall. The peak has to be strictly
                    // higher.
                    string err = RS.DIM_UI_PEAK_TALLER;
                    if (ShowMessage != null)
                        ShowMessage(false, err,
                                    delegate(Result result, MessageBoxModel MessageBoxModel)
                                        {
                                            SetFocusHeightPeak();
                                    });
                    return;
                }

                // validate value of Distance to Peak is lessthan or equal to Peaked wall
                if (_pData.SWall2Peak.CompareDoubles(_pData.PeakWallLen) == 1)
                {
                    // Only a result of 1 fails here, so a distance of 144 on a 144 peaked wall
                    // passes, while 150 fails and moves focus to the distance field.
                    string err = RS.DIM_UI_DIST_SHORT_PEAK;
                    if (ShowMessage != null)
                        ShowMessage(false, err,
                                    delegate(Result result, MessageBoxModel MessageBoxModel)
                                        {
                                            SetFocusShortWallToPeakDistance();
                                });
                    return;
                }

                // Recalculation happens only after all three rules pass.
                _pData.CalculateVars();

            if (HandleValidate != null)
                HandleValidate(true);
        }

        /// <summary>
        /// Adds one labelled line for each field that compares equal to 0, then asks the user
        /// whether to continue. A Yes answer passes true and any other answer passes false. When no
        /// field is zero, the callback gets true directly and no message appears.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string err = "";

            if (PeakedWallLengthLength.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_PEAKED_WALL_LENGTH + RS.DIM_UI_VER_ZERO_VAL;

            if (NonPeakedWallLengthLength.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_NON_PEAKED_WALL_LENGTH + RS.DIM_UI_VER_ZERO_VAL;

            if (ShortWallHeightHeight.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_SHORT_WALL_LENGTH + RS.DIM_UI_VER_ZERO_VAL;

            if (HeightOfPeak.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_PEAK_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;

            if (TallWallHeight.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_TALL_WALL_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;

            if (ShortWallToPeakDistance.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_SHORT_PEAK_DIST + RS.DIM_UI_VER_ZERO_VAL;

            if (err.Length > 0)
            {
                err = err + "\n\n" + RS.DIM_UI_CONTINUE;
                if (ShowMessage != null)
                    ShowMessage(true, err,
                                delegate(Result result, MessageBoxModel MessageBoxModel)
                                {
                                    HandleZero(Result.Yes == result);
                                });
            }
            else
            {
                if (HandleZero != null)
                    HandleZero(true);
            }
        }

        /// <summary>
        /// Persists whatever _pData holds at this moment; the properties themselves are not read
        /// here.
        /// </summary>
        public override void SaveOffVars()
        {
            _pData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _pData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _pData.InfoWindowTitle;
        }

        /// <summary>
        /// Forwards the property key to COLPropertyChanged if a subscriber is set.
        /// </summary>
        void OnChange(string propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }

    }
}
