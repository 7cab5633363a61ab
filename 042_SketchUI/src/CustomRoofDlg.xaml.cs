/*
 * Edits a custom roof held in a StdRoof2: the left and right eave heights, eave and rake
 * overhangs, up to three ridges (distance and height each) and two hip ends. Initialize must run
 * after construction, because it stores the roof and host that FormInit then reads to fill the
 * spinners. OK runs FormClose(true), which validates the ridges in order, writes the values back
 * through FormExit and closes; the roof is then marked dirty and its level's surfaces are rebuilt.
 * Cancel closes without writing anything. _ridgeCount is shared state, set by the radio buttons
 * and FormInit and read by validation, enabling and write-back.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Core.MP;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Sketch.Busi;
using Sketch.Busi.Render2D;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.MP;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Sketch.Sys;
using Sketch.UI.Controls;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    public partial class CustomRoofDlg : CustomRoofDlgWrapper        
    {
        /// <summary>
        /// Upper bound for every length spinner except the two overhangs. The hip slope spinners
        /// take their limits from DimDefs instead.
        /// </summary>
        public const double REASONABLY_LARGE = 76200.0;

        /// <summary>
        /// Ridge count chosen in the dialog, from 0 to 3. It can differ from _pTemp.RidgeCount
        /// until FormExit adds or removes ridges to match it.
        /// </summary>
        private int _ridgeCount;
        /// <summary>
        /// Roof being edited. Nothing is written to it until a committed close.
        /// </summary>
        private StdRoof2 _pTemp;
        /// <summary>
        /// Records whether the last FormClose call got past validation and closed the window.
        /// </summary>
        private bool _formExitCalled = false;
        private IHost _iHost;


        public CustomRoofDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the presenter as DataContext and hooks Close to the presenter's EventCloseWindow,
        /// so the presenter can close the dialog. The _ridgeCount reset is overwritten by FormInit
        /// from the roof.
        /// </summary>
        public void Initialize(CustomRoofDlgPresenter presenter, StdRoof2 temp, IHost host)
        {
            base.DataContext = presenter;
            _pTemp = temp;
            _iHost = host;
            _ridgeCount = 0;

            _presenter = presenter;
            _presenter.EventCloseWindow += Close;
 
            // Must come after _pTemp and _iHost are assigned, since FormInit reads both.
            FormInit();
        }

        private double _hipSlope1 = 0.0, _hipSlope2 = 0.0;
        /// <summary>
        /// A zero slope disables that end's hip base and Dutch height spinners, and any other value
        /// enables them. FormExit follows the same zero test when it decides whether to write those
        /// two values.
        /// </summary>
        public double HipSlope1 {
            get
            {
                return _hipSlope1;
            }
            set
            {
                _hipSlope1 = value;
                _spHipBase1.IsEnabled = value != 0.0;
                _spDutchHeight1.IsEnabled = value != 0.0;
            }
        }
        /// <summary>
        /// Same rule as HipSlope1, applied to the second hip end's spinners.
        /// </summary>
        public double HipSlope2 {
            get
            {
                return _hipSlope2;
            }
            set
            {
                _hipSlope2 = value;
                _spHipBase2.IsEnabled = value != 0.0;
                _spDutchHeight2.IsEnabled = value != 0.0;
            }
        }

        /// <summary>
        /// Maps the checked radio button to a count. If none of the four is checked, the count is
        /// left as it was. The spinner enabling is refreshed in every case.
        /// </summary>
        private void _rbRidge_CheckChanged(object sender, RoutedEventArgs e)
        {
            if (_rbRidge0.IsChecked == true)
            {
                _ridgeCount = 0;
            }
            else if (_rbRidge1.IsChecked == true)
            {
                _ridgeCount = 1;
            }
            else if (_rbRidge2.IsChecked == true)
            {
                _ridgeCount = 2;
            }
            else if (_rbRidge3.IsChecked == true)
            {
                _ridgeCount = 3;
            }
            RidgeCountChanged();
        }

        /// <summary>
        /// FormClose(true) returns false and leaves the dialog open when validation fails. The
        /// dirty flag and the surface rebuild come after that close attempt.
        /// </summary>
        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            _formExitCalled = FormClose(true);
            _pTemp.SetDirty();
            StdRoof2.UpdateRoofSurfaces(_pTemp.GetLevel(), false, false, true, false);
        }

        /// <summary>
        /// FormClose(false) skips validation and write-back. If the roof's previous type was not
        /// Custom, the roof is set back to that type.
        /// </summary>
        private void _btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _formExitCalled = FormClose(false);
            if (_pTemp.PrevRoofType != RoofType.Custom)
            {
                _pTemp.SetRoofType(_pTemp.PrevRoofType, false, false);
            }
        }

        private void CustomRoofDlg_Closed(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// prevDist starts at 0 and is carried through the ridges in order, so each ridge must lie
        /// beyond the one before it. Checking stops at the first failure. With a count of 0 the
        /// form is always valid.
        /// </summary>
        private bool FormValidate(bool complain)
        {
            double prevDist = 0.0;
            if (_ridgeCount > 0 && !ValidateRidge(0, complain, ref prevDist))
            {
                return false;
            }
            if (_ridgeCount > 1 && !ValidateRidge(1, complain, ref prevDist))
            {
                return false;
            }
            if (_ridgeCount > 2 && !ValidateRidge(2, complain, ref prevDist))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns at once without commit. On commit, eave heights and the ridge and hip values are
        /// truncated to int before they are written. The overhang flag is false for eaves and true
        /// for rakes.
        /// </summary>
        private void FormExit(bool commit)
        {
            double hipSlope;

            if (!commit)
            {
                return;
            }
            double width = _pTemp.CalcWidth();
            _pTemp.SetEaveHeight(StdRoof2.Side.A, (int)this._spLeftEave.Value);
            _pTemp.SetEaveHeight(StdRoof2.Side.B, (int)this._spRightEave.Value);
            _pTemp.SetOverhangForAllWalls(this._spEaveOverhang.Value, false);
            _pTemp.SetOverhangForAllWalls(this._spRakeOverhang.Value, true);
            // Ridges are removed from the end, so the remaining ridges keep their indices.
            while (_pTemp.RidgeCount > _ridgeCount)
            {
                _pTemp.RemoveRidge(_pTemp.RidgeCount - 1);
            }
            while (_pTemp.RidgeCount < _ridgeCount)
            {
                // New ridges start at 0.5, and the position assignments below then replace that
                // value.
                _pTemp.AddRidge(0.5);
            }
            if (_ridgeCount > 0)
            {
                // Converts the distance into a fraction of the width, the inverse of FormInit. For
                // example, a distance of 3000 on a width of 12000 gives 0.25.
                _pTemp.SetRidgePosition(0, this._spRidgeDist1.Value / width);
                _pTemp.SetRidgeHeight(0, (int)this._spRidgeHeight1.Value);
            }
            if (_ridgeCount > 1)
            {
                _pTemp.SetRidgePosition(1, this._spRidgeDist2.Value / width);
                _pTemp.SetRidgeHeight(1, (int)this._spRidgeHeight2.Value);
            }
            if (_ridgeCount > 2)
            {
                _pTemp.SetRidgePosition(2, this._spRidgeDist3.Value / width);
                _pTemp.SetRidgeHeight(2, (int)this._spRidgeHeight3.Value);
            }
            // The slope is truncated to int before the zero test. A slope below 1 therefore counts
            // as no hip, and that end's base and Dutch heights are left as they were.
            hipSlope = (int)this._spHipSlope1.Value;
            _pTemp.SetHipSlope(0, hipSlope);
            if (hipSlope != 0)
            {
                _pTemp.SetHipBaseHeight(0, (int)this._spHipBase1.Value);
                _pTemp.SetDutchHipGableHeight(0, (int)this._spDutchHeight1.Value);
            }
            hipSlope = (int)this._spHipSlope2.Value;
            _pTemp.SetHipSlope(1, hipSlope);
            if (hipSlope != 0)
            {
                _pTemp.SetHipBaseHeight(1, (int)this._spHipBase2.Value);
                _pTemp.SetDutchHipGableHeight(1, (int)this._spDutchHeight2.Value);
            }
        }

        private void FormInit()
        {
            double eave, width;
            // The SPEED_UP_DLG feature selects which DimDefs supplies the slope and overhang
            // limits. It also switches every spinner to quarter-inch units with an increment of
            // 50.
            bool speedup = _iHost.HasFeature(ClientFeature.SPEED_UP_DLG);  
            DimDefs dim = DimDefs.GetDimDef(speedup);

            if ( speedup )
            {
                this._spLeftEave.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spLeftEave.Increment = 50.0;
                this._spRightEave.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRightEave.Increment = 50.0;
                this._spEaveOverhang.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spEaveOverhang.Increment = 50.0;
                this._spRakeOverhang.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRakeOverhang.Increment = 50.0;
                this._spRidgeDist1.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRidgeDist1.Increment = 50.0;
                this._spRidgeHeight1.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRidgeHeight1.Increment = 50.0;
                this._spRidgeDist2.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRidgeDist2.Increment = 50.0;
                this._spRidgeHeight2.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRidgeHeight2.Increment = 50.0;
                this._spRidgeDist3.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRidgeDist3.Increment = 50.0;
                this._spRidgeHeight3.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spRidgeHeight3.Increment = 50.0;
                this._spHipSlope1.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spHipSlope1.Increment = 50.0;
                this._spHipBase1.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spHipBase1.Increment = 50.0;
                this._spDutchHeight1.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spDutchHeight1.Increment = 50.0;
                this._spHipSlope2.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spHipSlope2.Increment = 50.0;
                this._spHipBase2.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spHipBase2.Increment = 50.0;
                this._spDutchHeight2.Unit = SketchDimensionUnit.QUARTERINCH;
                this._spDutchHeight2.Increment = 50.0;
            }
            else        // Special case for 'snap to 1 degree'
            {
                // Without the feature, only the two hip slope spinners get a unit (degrees). The
                // length spinners keep their XAML settings.
                this._spHipSlope1.Unit = SketchDimensionUnit.DEGREES;
                this._spHipSlope2.Unit = SketchDimensionUnit.DEGREES;
            }
            this._spLeftEave.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRightEave.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRidgeDist1.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRidgeHeight1.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRidgeDist2.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRidgeHeight2.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRidgeDist3.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spRidgeHeight3.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            // Hip slopes and the two overhangs are capped by the DimDefs values chosen above.
            this._spHipSlope1.Maximum = dim.MaxRoofSlope;
            this._spHipBase1.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spDutchHeight1.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spHipSlope2.Maximum = dim.MaxRoofSlope;
            this._spHipBase2.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spDutchHeight2.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spHipBase2.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spDutchHeight2.Maximum = CustomRoofDlg.REASONABLY_LARGE;
            this._spEaveOverhang.Maximum = dim.MaxEaveOverhang;
            this._spRakeOverhang.Maximum = dim.MaxRakeOverhang;

            // Loads the roof's current values. Both overhang calls return a gable flag through
            // out, and it is not used.
            _spLeftEave.Value = _pTemp.GetEaveHeight(StdRoof2.Side.A);
            _spRightEave.Value = _pTemp.GetEaveHeight(StdRoof2.Side.B);
            bool gable;
            _spEaveOverhang.Value = this._pTemp.GetOverhangFromWalls(false, out gable);     // Internal units
            _spRakeOverhang.Value = this._pTemp.GetOverhangFromWalls(true, out gable);
            _ridgeCount = _pTemp.RidgeCount;
            width = _pTemp.CalcWidth();

            // Only the button that matches the count ends up checked. For example, a count of 3
            // clears 0, 1 and 2 and checks 3. The buttons for higher counts are not touched.
            _rbRidge0.IsChecked = _ridgeCount == 0;
            if (_ridgeCount > 0)
            {
                // Converts the stored width fraction back to a distance. For example, a position
                // of 0.25 on a width of 12000 gives 3000.
                eave = width * _pTemp.GetRidgePosition(0);
                _spRidgeDist1.Value = eave;
                _spRidgeHeight1.Value = _pTemp.GetRidgeHeight(0);
                _rbRidge1.IsChecked = _ridgeCount == 1;
            }
            if (_ridgeCount > 1)
            {
                eave = width * _pTemp.GetRidgePosition(1);
                _spRidgeDist2.Value = eave;
                _spRidgeHeight2.Value = _pTemp.GetRidgeHeight(1);
                _rbRidge2.IsChecked = _ridgeCount == 2;
            }
            if (_ridgeCount > 2)
            {
                eave = width * _pTemp.GetRidgePosition(2);
                _spRidgeDist3.Value = eave;
                _spRidgeHeight3.Value = _pTemp.GetRidgeHeight(2);
                _rbRidge3.IsChecked = _ridgeCount == 3;
            }
            // Enables the ridge spinners for the loaded count.
            RidgeCountChanged();

            this._spHipSlope1.Value = this._pTemp.GetHipSlope(0);
            // IsHipEnd decides the enabling and whether the base and Dutch values are loaded. When
            // it is false, those spinners keep whatever values they already held.
            if (this._pTemp.IsHipEnd(0))
            {
                _spHipBase1.IsEnabled = true;
                _spDutchHeight1.IsEnabled = true;
                this._spHipBase1.Value = this._pTemp.GetHipBaseHeight(0);
                this._spDutchHeight1.Value = this._pTemp.GetDutchHipGableHeight(0);
            }
            else
            {
                _spHipBase1.IsEnabled = false;
                _spDutchHeight1.IsEnabled = false;
            }
            this._spHipSlope2.Value = this._pTemp.GetHipSlope(1);
            if (this._pTemp.IsHipEnd(1))
            {
                _spHipBase2.IsEnabled = true;
                _spDutchHeight2.IsEnabled = true;
                this._spHipBase2.Value = this._pTemp.GetHipBaseHeight(1);
                this._spDutchHeight2.Value = this._pTemp.GetDutchHipGableHeight(1);
            }
            else
            {
                _spHipBase2.IsEnabled = false;
                _spDutchHeight2.IsEnabled = false;
            }

            // All sixteen spinners share one Disto connection taken from DistoConnectionHolder.
            _spRakeOverhang.DistoConnection = _spEaveOverhang.DistoConnection = _spRightEave.DistoConnection = _spLeftEave.DistoConnection = _spRidgeHeight1.DistoConnection =
                _spRidgeDist1.DistoConnection = _spRidgeHeight3.DistoConnection = _spRidgeDist3.DistoConnection = _spRidgeHeight2.DistoConnection =
                _spRidgeDist2.DistoConnection = _spDutchHeight1.DistoConnection = _spHipBase1.DistoConnection = _spHipSlope1.DistoConnection =
                _spDutchHeight2.DistoConnection = _spHipBase2.DistoConnection = _spHipSlope2.DistoConnection = DistoConnectionHolder.DistoConnection;

            // For this dialog, turn off speech to allow distos to work
            _spRakeOverhang.SpeechInterface = _spEaveOverhang.SpeechInterface = _spRightEave.SpeechInterface = _spLeftEave.SpeechInterface = _spRidgeHeight1.SpeechInterface =
                _spRidgeDist1.SpeechInterface = _spRidgeHeight3.SpeechInterface = _spRidgeDist3.SpeechInterface = _spRidgeHeight2.SpeechInterface =
                _spRidgeDist2.SpeechInterface = _spDutchHeight1.SpeechInterface = _spHipBase1.SpeechInterface = _spHipSlope1.SpeechInterface =
                _spDutchHeight2.SpeechInterface = _spHipBase2.SpeechInterface = _spHipSlope2.SpeechInterface = null;

            // Speech is also switched off on the same sixteen spinners.
            _spRakeOverhang.SpeechEnabled = _spEaveOverhang.SpeechEnabled = _spRightEave.SpeechEnabled = _spLeftEave.SpeechEnabled = _spRidgeHeight1.SpeechEnabled =
                _spRidgeDist1.SpeechEnabled = _spRidgeHeight3.SpeechEnabled = _spRidgeDist3.SpeechEnabled = _spRidgeHeight2.SpeechEnabled =
                _spRidgeDist2.SpeechEnabled = _spDutchHeight1.SpeechEnabled = _spHipBase1.SpeechEnabled = _spHipSlope1.SpeechEnabled =
                _spDutchHeight2.SpeechEnabled = _spHipBase2.SpeechEnabled = _spHipSlope2.SpeechEnabled = false;
        }

        /// <summary>
        /// A ridge's distance and height spinners are enabled only when the count reaches that
        /// ridge. For example, a count of 2 enables ridges 1 and 2 and disables ridge 3.
        /// </summary>
        private void RidgeCountChanged()
        {
            _spRidgeDist1.IsEnabled = _ridgeCount > 0;
            _spRidgeHeight1.IsEnabled = _ridgeCount > 0;
            _spRidgeDist2.IsEnabled = _ridgeCount > 1;
            _spRidgeHeight2.IsEnabled = _ridgeCount > 1;
            _spRidgeDist3.IsEnabled = _ridgeCount > 2;
            _spRidgeHeight3.IsEnabled = _ridgeCount > 2;
        }

        /// <summary>
        /// Checks one ridge against prevDist, which holds the previous ridge's distance. The
        /// ridge's distance is truncated to int, must be greater than prevDist and must be less
        /// than the roof width. For the second and third ridges, the ridge height must also fall
        /// between two limits; see the height check below. The first ridge's height is not checked.
        /// On success, prevDist becomes this ridge's distance.
        /// </summary>
        private bool ValidateRidge(int index, bool complain, ref double prevDist)
        {
            XactUnitUpDown distUpDown;
            double dist;
            double width = _pTemp.CalcWidth();
            double height = 0.0;
            double height2 = 0.0;
            double maxHeight, minHeight, origin, origHeight;

            switch (index)
            {
                case 0:
                    distUpDown = _spRidgeDist1;
                    break;
                case 1:
                    distUpDown = _spRidgeDist2;
                    height = _spRidgeHeight1.Value;
                    height2 = _spRidgeHeight2.Value;
                    break;
                case 2:
                    distUpDown = _spRidgeDist3;
                    height = _spRidgeHeight2.Value;
                    height2 = _spRidgeHeight3.Value;
                    break;
                default:
                    // An unsupported index fails without an alert.
                    return false;
            }
            dist = (int)distUpDown.Value;
            if (dist <= prevDist)
            {
                if (complain)
                {
                    Alert(RC.GetStr("RIDGE_DIST_GREATER_PREV_RIDGE"), null);
                    distUpDown.Focus();
                }
                return false;
            }
            // This check also guarantees width - prevDist is positive in the height limits below.
            if (dist >= width)
            {
                if (complain)
                {
                    Alert(RC.GetStr("RIDGE_DIST_LESS_WIDTH_ROOF"), null);
                    distUpDown.Focus();
                }
                return false;
            }
            // Height limits for ridges after the first. In both formulas, minHeight is the height
            // of the straight line from the previous ridge down to height 0 at the far edge of the
            // width. maxHeight is the line through the two earlier points, extended out to this
            // ridge's distance.
            if (index != 0)
            {
                maxHeight = 0;
                minHeight = 0;
                if (index == 1)
                {
                    // For the second ridge, the line for maxHeight runs from 0 up through the
                    // first ridge. For example, with a width of 12000, a first ridge at 3000 with
                    // height 2000 and a second ridge at 6000, maxHeight is 4000 and minHeight is
                    // 2000*6000/9000 ≈ 1333.33. prevDist is positive here, because the first ridge
                    // had to lie beyond 0.
                    maxHeight = (dist / prevDist) * height;
                    minHeight = height * (width - dist) / (width - prevDist);
                }
                else if (index == 2)
                {
                    origHeight = _spRidgeHeight1.Value;
                    origin = _spRidgeDist1.Value;
                    // For the third ridge, maxHeight extends the line through the first and second
                    // ridges. The first ridge's distance and height are read straight from its
                    // spinners.
                    maxHeight = ((dist - origin) / (prevDist - origin)) * (height - origHeight) + origHeight;
                    minHeight = (width - dist) * height / (width - prevDist);
                }
                if (height2 > maxHeight || height2 < minHeight)
                {
                    if (complain)
                    {
                        // The message shows the one-based ridge number and the two limits divided
                        // by 127, formatted to two decimals.
                        Alert(string.Format(RC.GetStr("RIDGE_HEIGHT_INVALID"), index + 1, (minHeight / 127.0).ToString("f2"), (maxHeight / 127.0).ToString("f2")), null);
                    }
                    return false;
                }
            }
            prevDist = dist;
            return true;
        }

        /// <summary>
        /// Only a commit is validated, with alerts shown. A failed validation returns false and the
        /// dialog stays open. Otherwise the values are written if committing, and the window is
        /// closed.
        /// </summary>
        private bool FormClose(bool commit)
        {

            if (commit && !FormValidate(true))
            {
                return false;
            }
            FormExit(commit);
            Close();
            return true;
        }
    }
}
