using System;
using System.ComponentModel;
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
	/// <summary>
	/// Presenter for the document defaults page: grid, snap, wall, ceiling and exterior wall
	/// settings. It has a Min and Max pair per size, filled once by SetBounds in the constructor.
	/// </summary>
	public class SketchDocumentDefaultsPresenter : PreferencePagePresenter<SketchDocumentDefaultsModel>
	{
		Boolean _enableInputControls = true;

		public SketchDocumentDefaultsPresenter(SketchDocumentDefaultsModel model)
			: base(model)
		{
			// Both calls depend only on UseMetric at construction time. Neither is repeated if
			// that setting changes.
			SetBounds();
			InitializeUnits();
		}

		public override void Initialized()
		{
		}

		/// <summary>
		/// Min and Max for the grid, snap and merge snap sizes all share DimDefs grid limits.
		/// Exterior walls down uses fixed limits that do not depend on UseMetric, from 0 up to
		/// 152400.
		/// </summary>
		private void SetBounds()
		{
			DimDefs delim = DimDefs.GetDimDef(_model.UseMetric);

			MaxCeilingHeight = delim.MaxCeilingHeight;
			MaxDisplayGridSize = delim.MaxGridSize;
			MaxExteriorWallsDown = 152400;
			MaxMergeSnapSize = delim.MaxGridSize;
			MaxSnapGridSize = delim.MaxGridSize;
			MaxWallThickness = delim.MaxWallThickness;
			MinCeilingHeight = delim.MinCeilingHeight;
			MinDisplayGridSize = delim.MinGridSize;
			MinExteriorWallsDown = 0;
			MinMergeSnapSize = delim.MinGridSize;
			MinSnapGridSize = delim.MinGridSize;
			MinWallThickness = delim.MinWallThickness;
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

		/// <summary>
		/// prefs must be non-null. Saving is delegated entirely to the model. The bounds are not
		/// persisted.
		/// </summary>
		public void SaveSkData([NotNull]Preferences prefs)
		{
			_model.SaveSkData(prefs);
		}

		/// <summary>
		/// Loading replaces the model's values but raises no change notifications. Bound controls
		/// keep their old display until they rebind.
		/// </summary>
		public void LoadSkData([NotNull]Preferences prefs)
		{
			_model.LoadSkData(prefs);
		}

		#region Bindings
		public bool DisplayGrid
		{
			get { return _model.DisplayGrid; }
			set { _model.DisplayGrid = value; 
			OnChange("DisplayGrid"); }
		}

		public double DisplayGridSize
		{
			get { return _model.DisplayGridSize; }
			set { _model.DisplayGridSize = value;
			OnChange("DisplayGridSize"); }
		}

		public double MaxDisplayGridSize
		{
			get { return _model.MaxDisplayGridSize; }
			set { _model.MaxDisplayGridSize = value;
			OnChange("MaxDisplayGridSize"); }
		}

		public double MinDisplayGridSize
		{
			get { return _model.MinDisplayGridSize; }
			set { _model.MinDisplayGridSize = value;
			OnChange("MinDisplayGridSize"); }
		}

		public SketchDimensionUnit DisplayGridUnit
		{
			get { return _model.DisplayGridUnit; }
		}

		public bool SnapGrid
		{
			get { return _model.SnapGrid; }
			set { _model.SnapGrid = value;
			OnChange("SnapGrid"); }
		}

		public double SnapGridSize
		{
			get { return _model.SnapGridSize; }
			set { _model.SnapGridSize = value;
			OnChange("SnapGridSize"); }
		}

		public double MaxSnapGridSize
		{
			get { return _model.MaxSnapGridSize; }
			set { _model.MaxSnapGridSize = value;
			OnChange("MaxSnapGridSize"); }
		}

		public double MinSnapGridSize
		{
			get { return _model.MinSnapGridSize; }
			set { _model.MinSnapGridSize = value;
			OnChange("MinSnapGridSize"); }
		}

		public SketchDimensionUnit SnapGridUnit
		{
			get { return _model.SnapGridUnit; }
		}

		public bool MergeSnap
		{
			get { return _model.MergeSnap; }
			set { _model.MergeSnap = value;
			OnChange("MergeSnap"); }
		}

		public double MergeSnapSize
		{
			get { return _model.MergeSnapSize; }
			set { _model.MergeSnapSize = value;
			OnChange("MergeSnapSize"); }
		}

		public double MaxMergeSnapSize
		{
			get { return _model.MaxMergeSnapSize; }
			set { _model.MaxMergeSnapSize = value;
			OnChange("MaxMergeSnapSize"); }
		}

		public double MinMergeSnapSize
		{
			get { return _model.MinMergeSnapSize; }
			set { _model.MinMergeSnapSize = value;
			OnChange("MinMergeSnapSize"); }
		}

		public SketchDimensionUnit MergeSnapUnit
		{
			get { return _model.MergeSnapUnit; }
		}

		public bool ManualCalculation
		{
			get { return _model.ManualCalculation; }
			set { _model.ManualCalculation = value;
			OnChange("ManualCalculation"); }
		}

		public double MaxWallThickness
		{
			get { return _model.MaxWallThickness; }
			set { _model.MaxWallThickness = value;
			OnChange("MaxWallThickness"); }
		}

		public double MinWallThickness
		{
			get { return _model.MinWallThickness; }
			set { _model.MinWallThickness = value;
			OnChange("MinWallThickness"); }
		}

		public SketchDimensionUnit WallThicknessUnit
		{
			get { return _model.WallThicknessUnit; }
		}

		public double WallThickness
		{
			get { return _model.WallThickness; }
			set { _model.WallThickness = value;
			OnChange("WallThickness"); }
		}

		public double MinCeilingHeight
		{
			get{ return _model.MinCeilingHeight;}
			set{ _model.MinCeilingHeight = value;
			OnChange("MinCeilingHeight");}
		}


		public double MaxCeilingHeight
		{
			get { return _model.MaxCeilingHeight; }
			set { _model.MaxCeilingHeight = value;
			OnChange("MaxCeilingHeight"); }
		}

		public SketchDimensionUnit CeilingHeightUnit
		{
			get { return _model.CeilingHeightUnit; }
		}

		public double CeilingHeight
		{
			get { return _model.CeilingHeight; }
			set { _model.CeilingHeight = value;
			OnChange("CeilingHeight"); }
		}

		public bool ExtendExteriorWallsDown
		{
			get { return _model.ExtendExteriorWallsDown; }
			set { _model.ExtendExteriorWallsDown = value;
			OnChange("ExtendExteriorWallsDown"); }
		}

		/// <summary>
		/// The value is held as given. SetBounds supplies the 0 to 152400 range for the bound
		/// control but does not clamp here.
		/// </summary>
		public double ExteriorWallsDown
		{
			get { return _model.ExteriorWallsDown; }
			set { _model.ExteriorWallsDown = value;
			OnChange("ExteriorWallsDown"); }
		}

		public double MaxExteriorWallsDown
		{
			get { return _model.MaxExteriorWallsDown; }
			set { _model.MaxExteriorWallsDown = value;
			OnChange("MaxExteriorWallsDown"); }
		}

		public double MinExteriorWallsDown
		{
			get { return _model.MinExteriorWallsDown; }
			set { _model.MinExteriorWallsDown = value;
			OnChange("MinExteriorWallsDown"); }
		}

		public SketchDimensionUnit ExteriorWallsDownUnit
		{
			get { return _model.ExteriorWallsDownUnit; }
		}

		public bool EnableExistingProposed
		{
			get { return _model.EnableExistingProposed; }
			set { _model.EnableExistingProposed = value;
			OnChange("EnableExistingProposed"); }
		}

		public bool StartWithProposed
		{
			get { return _model.StartWithProposed; }
			set { _model.StartWithProposed = value;
			OnChange("StartWithProposed"); }
		}

		public bool RoofIntersect
		{
			get { return _model.RoofIntersect; }
			set { _model.RoofIntersect = value;
			OnChange("RoofIntersect"); }
		}

		/// <summary>
		/// DefaultValue is metadata only. The field initializer supplies true, and the setter
		/// raises no change notification.
		/// </summary>
		[DefaultValue(true)]
		public Boolean EnableInputControls
		{
			get { return _enableInputControls; }
			set { _enableInputControls = value; }
		}

		public SketchDimensionUnit SpinnerUnit { get; private set; }

		public double SpinnerIncrement { get; private set; }
		#endregion
	}
}
