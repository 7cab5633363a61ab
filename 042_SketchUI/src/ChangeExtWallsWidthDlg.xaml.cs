/*
 * Dialog for entering one new thickness for a given set of exterior walls. Initialize must run
 * before the dialog is shown, because it picks the unit and limits from the host's metric feature
 * and stores the controller and walls that the OK handler later uses. OK passes the clamped
 * WallThickness to the controller and closes, and Cancel closes without changing anything.
 */
using System;
using System.Windows;

using Core.UI;

using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;

namespace Sketch.UI
{
    public partial class ChangeExtWallsWidthDlg : UIWindowBase
    {
        private Walls _walls = null;
        private WorkspaceController _wc = null;

        public ChangeExtWallsWidthDlg()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the named elements already exist when their text
            // is replaced.
            Core.UI.LanguageReplacer.Replace(this);

            this.Loaded += new RoutedEventHandler(Form_Loaded);
            this.Closed += new EventHandler(Form_Closed);
        }

        private void Form_Loaded(object sender, RoutedEventArgs e)
        {
            _thicknessSue.SetFocusAndHighlightText(this);
        }

        private void Form_Closed(object sender, EventArgs e)
        {
            // Detaches both handlers once the window closes so they no longer reference this
            // window.
            this.Loaded -= new RoutedEventHandler(Form_Loaded);
            this.Closed -= new EventHandler(Form_Closed);
        }

        public void Initialize(WorkspaceController controller, double initThickness, Walls walls)
        {
            bool metric = controller.IHost.HasFeature(ClientFeature.Metric);
            if (metric)
            {
                _thicknessSue.Unit = Core.Sys.SketchDimensionUnit.Meter;
            }
            else
            {
                _thicknessSue.Unit = Core.Sys.SketchDimensionUnit.Inch;
            }
            // The same metric flag that chose the unit chooses the limits, so the range is in the
            // same system as the unit.
            DimDefs dimDefs = DimDefs.GetDimDef(metric);
            _thicknessSue.Maximum = dimDefs.MaxWallThickness;
            _thicknessSue.Minimum = dimDefs.MinWallThickness;

            _wc = controller;
            _walls = walls;
            // Assigned only after Unit, Maximum and Minimum are set, so the starting value is read
            // in the final unit and range.
            _thicknessSue.Value = initThickness;

            _thicknessSue.DistoConnection = DistoConnectionHolder.DistoConnection;
        }

        #region Button Handlers

        private void _btnOK_Clicked(object sender, RoutedEventArgs e)
        {
            // Uses the controller and walls stored by Initialize, so clicking OK before Initialize
            // would throw on a null controller.
            _wc.UpdateExteriorWallThickness(_walls, WallThickness);
            this.Close();
        }

        private void _btnCancel_Clicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion //Button Handlers

        #region Public Methods

        public double WallThickness
        {
            get
            {
                // Clamps the typed value into [Minimum, Maximum]; for example, with limits 2 and
                // 12, an entry of 15 gives 12 and an entry of 1 gives 2.
                double tmp = _thicknessSue.Value;
                // Check that value within limits.
                tmp = Math.Min(tmp, _thicknessSue.Maximum);
                tmp = Math.Max(tmp, _thicknessSue.Minimum);
                return tmp;
            }
        }

        #endregion Public Methods
    }
}
