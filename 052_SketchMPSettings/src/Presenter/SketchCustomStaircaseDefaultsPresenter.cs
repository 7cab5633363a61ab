using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
	/// <summary>
	/// Presenter for the custom staircase defaults page. Each value has Min and Max partners that
	/// SetBounds fills once, at construction.
	/// </summary>
	public class SketchCustomStaircaseDefaultsPresenter : PreferencePagePresenter<SketchCustomStaircaseDefaultsModel>
	{
		Boolean _enableInputControls = true;

		public SketchCustomStaircaseDefaultsPresenter(SketchCustomStaircaseDefaultsModel model)
			: base(model)
		{
			// Bounds are set before units. Both read only _model.UseMetric, so swapping the two
			// calls changes nothing.
			SetBounds();
			InitializeUnits();
		}

		private void InitializeUnits() 
		{
			if (_model.UseMetric) {
				SpinnerUnit = SketchDimensionUnit.Centimeters;
				SpinnerIncrement = 50;
			} 
			else {
				SpinnerUnit = SketchDimensionUnit.Inch;
				SpinnerIncrement = 127;
			}
		}

		public SketchDimensionUnit SpinnerUnit { get; private set; }

		public double SpinnerIncrement { get; private set; }

		/// <summary>
		/// Intentionally does nothing. The bounds and units are already set in the constructor.
		/// </summary>
		public override void Initialized()
		{
		}

		#region Bindings
		public double StairCaseWidth
		{
			get { return _model.StairCaseWidth; }
			set { _model.StairCaseWidth = value;
			OnChange("StairCaseWidth"); }
		}

		public double MaxStairCaseWidth
		{
			get { return _model.MaxStairCaseWidth; }
			set { _model.MaxStairCaseWidth = value;
			OnChange("MaxStairCaseWidth"); }
		}

		public double MinStairCaseWidth
		{
			get { return _model.MinStairCaseWidth; }
			set { _model.MinStairCaseWidth = value;
			OnChange("MinStairCaseWidth"); }
		}

		public SketchDimensionUnit StairCaseWidthUnit
		{
			get { return _model.StairCaseWidthUnit; }
		}

		public double RiserHeight
		{
			get { return _model.RiserHeight; }
			set { _model.RiserHeight = value;
			OnChange("RiserHeight"); }
		}

		public double MaxRiserHeight
		{
			get { return _model.MaxRiserHeight; }
			set { _model.MaxRiserHeight = value;
			OnChange("MaxRiserHeight"); }
		}

		public double MinRiserHeight
		{
			get { return _model.MinRiserHeight; }
			set { _model.MinRiserHeight = value;
			OnChange("MinRiserHeight"); }
		}

		public SketchDimensionUnit RiserHeightUnit
		{
			get { return _model.RiserHeightUnit; }
		}

		public double TreadDepth
		{
			get { return _model.TreadDepth; }
			set { _model.TreadDepth = value;
			OnChange("TreadDepth"); }
		}

		public double MaxTreadDepth
		{
			get{ return _model.MaxTreadDepth;}
			set{ _model.MaxTreadDepth = value;
			OnChange("MaxTreadDepth");}
		}

		public double MinTreadDepth
		{
			get { return _model.MinTreadDepth; }
			set { _model.MinTreadDepth = value;
			OnChange("MinTreadDepth"); }
		}

		public SketchDimensionUnit TreadDepthUnit
		{
			get { return _model.TreadDepthUnit; }
		}

		public ObservableCollection<String> WallTypes
		{
			get { return _model.WallTypes; }
		}

		public Int32 SelectedWallIndex
		{
			get { return _model.SelectedWallIndex; }
			set { _model.SelectedWallIndex = value;
			OnChange("SelectedWallIndex"); }
		}

		/// <summary>
		/// DefaultValue is metadata only. The true value comes from the field initializer. The
		/// setter raises no change notification, so a bound control will not see later changes.
		/// </summary>
		[DefaultValue(true)]
		public Boolean EnableInputControls
		{
			get { return _enableInputControls; }
			set { _enableInputControls = value; }
		}

		public Boolean ShowLabels
		{
			get { return _model.ShowLabels; }
			set { _model.ShowLabels = value;
			OnChange("ShowLabels"); }
		}
		#endregion

		/// <summary>
		/// Sets the limits from the DimDefs chosen by UseMetric. MaxRiserHeight has no DimDefs
		/// value here, so none is assigned. Each setter raises a change notification, so bound
		/// spinners pick up the new limits.
		/// </summary>
		public void SetBounds()
		{
			DimDefs delimiter = DimDefs.GetDimDef(_model.UseMetric);

			// 120 * 25.4 = 3048. This maximum does not depend on UseMetric, unlike the other
			// bounds taken from DimDefs.
			MaxRiserHeight = 120 * 25.4;
			MaxStairCaseWidth = delimiter.MaxStairWidth;
			MaxTreadDepth = delimiter.MaxTreadWidth;
			MinRiserHeight = delimiter.MinRiserHeight;
			MinStairCaseWidth = delimiter.MinStairWidth;
			MinTreadDepth = delimiter.MinTreadWidth;
		}

		public void SaveSkData([NotNull]Preferences prefs)
		{
			_model.SaveSkData(prefs);
		}

		public void LoadSkData([NotNull]Preferences prefs)
		{
			_model.LoadSkData(prefs);
		}
	}
}
