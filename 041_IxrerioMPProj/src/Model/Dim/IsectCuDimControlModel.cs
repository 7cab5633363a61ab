/*
 * Lets a user edit five dimensions of a DimCalculateIsectCube calculator: four wall lengths and a
 * ceiling height. The constructor runs CalculateVars and copies the calculator's values into the
 * properties, scaled into display units. Each property setter raises COLPropertyChanged with a
 * name, so a view can refresh. ValidateValues scales the edited values back, enforces two ordering
 * rules and recalculates. The setters only change local fields, so ValidateValues must run before
 * SaveOffVars if the edits are to reach the saved calculator.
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
    public class IsectCuDimControlModel : BaseDimControlModel
    {
        /// <summary>
        /// Called by OnChange with a property key after every setter runs; while it is null,
        /// changes raise no notification.
        /// </summary>
        public Action<string> COLPropertyChanged;
        /// <summary>
        /// Both focus actions are invoked from message callbacks without a null check, so the view
        /// has to assign them before ValidateValues can fail.
        /// </summary>
        public Action SetFocusLongWallLen;
        public Action SetFocusOppWall2;
        /// <summary>
        /// Holds the stored dimensions in sketch units; the five double fields below hold the same
        /// values multiplied by SketchUnitsInDefaultUnit.
        /// </summary>
        DimCalculateIsectCube _iCubeData;
        double _longestWallLength;
        double _widestWallLength;
        double _oppositeWall1Length;
        double _oppositeWall2Length;
        double _ceilingHeight;

        public double LongestWallLengthLength
        {
            get { return _longestWallLength; }
            set { _longestWallLength = value; OnChange("LongestWallLength"); }
        }

        public double WidestWallLength
        {
            get { return _widestWallLength; }
            set
            {
                _widestWallLength = value;
                OnChange("WidestWallLength");
            }
        }

        public double OppositeWall1Length
        {
            get { return _oppositeWall1Length; }
            set { _oppositeWall1Length = value; OnChange("OppositeWall1Length"); }
        }

        public double OppositeWall2Length
        {
            get { return _oppositeWall2Length; }
            set { _oppositeWall2Length = value; OnChange("OppositeWall2Length"); }
        }

        public double CeilingHeight
        {
            get { return _ceilingHeight; }
            set { _ceilingHeight = value; OnChange("CeilingHeight"); }
        }

        /// <summary>
        /// The calculator has to exist before InitUI reads from it. The setter notifications fired
        /// here go nowhere, because no caller can have assigned COLPropertyChanged yet.
        /// </summary>
        public IsectCuDimControlModel(EstData estData, int grpID, int subroomNum, bool insertMode)
            : base(estData.Info.IsMetric)
        {
            _iCubeData = new DimCalculateIsectCube(estData, grpID, subroomNum, insertMode);
            InitUI();
        }

        void InitUI()
        {
            // CalculateVars runs first so the calculator's values are filled in before they are
            // copied to the properties.
            _iCubeData.CalculateVars();
            setSpinnerValue();
        }

        void setSpinnerValue()
        {
            // Stored values are multiplied into display units. With a factor of 12, a stored
            // LongestLen of 10 shows as 120.
            LongestWallLengthLength = _iCubeData.LongestLen * SketchUnitsInDefaultUnit;
            WidestWallLength = _iCubeData.WideLen * SketchUnitsInDefaultUnit;
            OppositeWall1Length = _iCubeData.OppLongestLen * SketchUnitsInDefaultUnit;
            OppositeWall2Length = _iCubeData.OppWideLen * SketchUnitsInDefaultUnit;
            CeilingHeight = _iCubeData.RoomHeight * SketchUnitsInDefaultUnit;
        }

        /// <summary>
        /// This shape has no code check, so a non-null callback always receives true.
        /// </summary>
        public override void CheckForCode(Action<bool> HandleCode)
        {
            if (HandleCode != null)
                HandleCode(true);
        }

        public override void ValidateValues(Action<bool> HandleValidate)
        {
            // Display values are divided back into sketch units, so a typed 120 with a factor of
            // 12 becomes 10. They are written before the checks run, so even a rejected edit
            // leaves the calculator holding the new numbers.
            _iCubeData.LongestLen = LongestWallLengthLength / SketchUnitsInDefaultUnit;
            _iCubeData.WideLen = WidestWallLength / SketchUnitsInDefaultUnit;
            _iCubeData.OppLongestLen = OppositeWall1Length / SketchUnitsInDefaultUnit;
            _iCubeData.OppWideLen = OppositeWall2Length / SketchUnitsInDefaultUnit;
                _iCubeData.RoomHeight = CeilingHeight / SketchUnitsInDefaultUnit;


                // validate Longest wall length is longer than or greater to Opposite Wall length
                if (_iCubeData.LongestLen.CompareDoubles(_iCubeData.OppLongestLen) != 1)
                {
                    // Any CompareDoubles result other than 1 lands here. That includes 0, which
                    // CheckForZero treats as equality, so an opposite wall as long as the longest
                    // wall is refused.
                    string err = RS.DIM_UI_LONGEST_WALL_;
                    if (ShowMessage != null)
                        ShowMessage(false, err,
                                    delegate(Result result, MessageBoxModel MessageBoxModel)
                                    {
                                        SetFocusLongWallLen();
                                    });
                    // Returning skips CalculateVars and HandleValidate. The caller gets no
                    // callback, and the message's own callback only moves focus.
                    return;
                }
                // validate Widest Wall length is Wider than or greater to Opposite Wall 2 length
                if (_iCubeData.WideLen.CompareDoubles(_iCubeData.OppWideLen) != 1)
                {
                    // The width rule works the same way: an OppWideLen equal to WideLen is
                    // refused, and the focus moves to the second opposite wall.
                    string err = RS.DIM_UI_LONGEST_WIDTH;
                    if (ShowMessage != null)
                        ShowMessage(false, err,
                                    delegate(Result result, MessageBoxModel MessageBoxModel)
                                    {
                                        SetFocusOppWall2();
                                    });
                    return;
                }

                // Recalculation runs only after both checks pass, so the derived values come from
                // accepted input.
                _iCubeData.CalculateVars();
            

            if (HandleValidate != null)
                HandleValidate(true);
        }

        /// <summary>
        /// Builds one message line for each field that compares equal to 0. For example, a zero
        /// longest wall and a zero ceiling height give two lines followed by the continue prompt.
        /// Only a Yes answer passes true to HandleZero. When no field is zero, no message is shown
        /// and the callback gets true.
        /// </summary>
        public override void CheckForZero(Action<bool> HandleZero)
        {
            string err = "";
            if (LongestWallLengthLength.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_LONGEST_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (WidestWallLength.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_WIDEST_WALL + RS.DIM_UI_VER_ZERO_VAL;
            if (OppositeWall1Length.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_OPPOSITE_WALL_1 + RS.DIM_UI_VER_ZERO_VAL;
            if (OppositeWall2Length.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_OPPOSITE_WALL_2 + RS.DIM_UI_VER_ZERO_VAL;
            if (CeilingHeight.CompareDoubles(0) == 0)
                err = err + "\n" + RS.DIM_UI_CEILING_HEIGHT + RS.DIM_UI_VER_ZERO_VAL;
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
        /// Saves whatever the calculator currently holds, which is the pre-edit state unless
        /// ValidateValues has already written the properties back.
        /// </summary>
        public override void SaveOffVars()
        {
            _iCubeData.SaveVars();
        }

        public override string GetShapeInfoText()
        {
            return _iCubeData.FormulaInfo;
        }

        public override string GetShapeTitle()
        {
            return _iCubeData.InfoWindowTitle;
        }

        /// <summary>
        /// Sends the key to COLPropertyChanged, skipping the call when nothing is subscribed.
        /// </summary>
        void OnChange(string propName)
        {
            if (COLPropertyChanged != null)
                COLPropertyChanged(propName);
        }
    }
}
