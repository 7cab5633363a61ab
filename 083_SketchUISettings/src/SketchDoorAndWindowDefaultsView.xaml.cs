/*
 * Settings page for door and window defaults. It makes the presenter its DataContext, lets the
 * presenter initialize, and then sets the area converter to metric or feet-and-inch output
 * according to the presenter's spinner unit. Saving and loading preferences go straight to the
 * presenter, so Initialize must run before SaveSkData or LoadSkData, while _presenter is still
 * null.
 */
using System.Windows.Controls;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using GroupBox = Telerik.Windows.Controls.GroupBox;
using Label = Telerik.Windows.Controls.Label;
using Sketch.MP.Settings;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Sketch.Interface;

namespace Sketch.UI.Settings
{
    public partial class SketchDoorAndWindowDefaultsView : SketchOptionsCtrl, IPreferencePageView<SketchDoorAndWindowDefaultsPresenter, SketchDoorAndWindowDefaultsModel>
    {
        private SketchDoorAndWindowDefaultsPresenter _presenter;

        public SketchDoorAndWindowDefaultsView()
        {
            InitializeComponent();
        }

        #region IViewControl<SketchDoorAndWindowDefaultsPresenter,SketchDoorAndWindowDefaultsModel> Members

        public void Initialize([NotNull] SketchDoorAndWindowDefaultsPresenter presenter)
        {
            _presenter = presenter;

            DataContext = presenter;
            // DataContext is assigned before Initialized is called, so the presenter is already
            // bound when it prepares its state.
            presenter.Initialized();

			// Only Meter and Millimeters count as metric, and any other unit falls through to the
			// feet-and-inch format.
			bool f = presenter.SpinnerUnit == SketchDimensionUnit.Meter
						|| presenter.SpinnerUnit == SketchDimensionUnit.Millimeters;
            
            // The converter and its display format come from the same flag, so they always agree
            // on metric or imperial.
            SketchUnitToAreaConverter.Converter = new UnitConvert(f);
            SketchUnitToAreaConverter.Format = f ? UnitConvert.ConvertFormat.Meters : UnitConvert.ConvertFormat.FtInch;
        }

        #endregion

        public override void SaveSkData([NotNull] Sketch.CoreInterface.Preferences prefs)
        {
            _presenter.SaveSkData(prefs);
        }

        public override void LoadSkData([NotNull] Sketch.CoreInterface.Preferences prefs)
        {
            _presenter.LoadSkData(prefs);
        }
    }
}
