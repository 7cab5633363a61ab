/*
 * Exposes sketch view preferences to a bound view: display toggles, detail level and label
 * choices, font sizes and rounding choices. Every property passes straight through to the model.
 * Each setter that calls OnChange does so with its own name after writing, so a bound view gets
 * one notification per write. SaveSkData and LoadSkData hand a Preferences object to the model.
 * Unlike the list-backed wall presenters, no index here is turned into a second stored value.
 */
using System.ComponentModel;
using Core.Sys;

namespace Sketch.MP.Settings.Presenter {
	public class SketchViewPresenter: PreferencePagePresenter<Model.SketchViewModel> {
		/// <summary>
		/// Held only in the presenter, not in the model, so SaveSkData does not carry it; it starts
		/// as enabled.
		/// </summary>
		private bool	_enableInputControls = true;

		//Constructor
		public SketchViewPresenter( Model.SketchViewModel model ) :base( model ) {
		}
		public override void Initialized() {
			//Empty, need such that descendant can call it after creation
			//if they want to!
		}

		//Persistence
		public void SaveSkData( [NotNull] Preferences prefs ) {
			_model.SaveSkData( prefs );
		}
		public void LoadSkData( [NotNull] Preferences prefs ) {
			_model.LoadSkData( prefs );
		}

		//Exposed Model Data Items
		public bool ShowAllMeasurements {
			get { return _model.ShowAllMeasurements; }
			set {
				_model.ShowAllMeasurements = value;
				OnChange( "ShowAllMeasurements" );
			}
		}
		public bool ShowCeilingSurfaces {
			get { return _model.ShowCeilingSurfaces; }
			set {
				_model.ShowCeilingSurfaces = value;
				OnChange( "ShowCeilingSurfaces" );
			}
		}
		public bool ShowUnderlay {
			get { return _model.ShowUnderlay; }
			set {
				_model.ShowUnderlay = value;
				OnChange( "ShowUnderlay" );
			}
		}
		public bool ShowRoofAnnotation {
			get { return _model.ShowRoofAnnotation; }
			set {
				_model.ShowRoofAnnotation = value;
				OnChange( "ShowRoofAnnotation" );
			}
		}
		public bool ShowLabels {
			get { return _model.ShowLabels; }
			set {
				_model.ShowLabels = value;
				OnChange( "ShowLabels" );
			}
		}
		public bool ShowLegend {
			get { return _model.ShowLegend; }
			set {
				_model.ShowLegend = value;
				OnChange( "ShowLegend" );
			}
		}
		public bool ShowFraming {
			get { return _model.ShowFraming; }
			set {
				_model.ShowFraming = value;
				OnChange( "ShowFraming" );
			}
		}
		public bool ShowFloorCoverings {
			get { return _model.ShowFloorCoverings; }
			set {
				_model.ShowFloorCoverings = value;
				OnChange( "ShowFloorCoverings" );
			}
		}
		public bool ShowFootings {
			get { return _model.ShowFootings; }
			set {
				_model.ShowFootings = value;
				OnChange( "ShowFootings" );
			}
		}
		public bool ShowRoofLocks {
			get { return _model.ShowRoofLocks; }
			set {
				_model.ShowRoofLocks = value;
				OnChange( "ShowRoofLocks" );
			}
		}
		public bool ShowBearingWall {
			get { return _model.ShowBearingWall; }
			set {
				_model.ShowBearingWall = value;
				OnChange( "ShowBearingWall" );
			}
		}
		public bool ShowAnnotations {
			get { return _model.ShowAnnotations; }
			set {
				_model.ShowAnnotations = value;
				OnChange( "ShowAnnotations" );
			}
		}
		public bool ShowGrid {
			get { return _model.ShowGrid; }
			set {
				_model.ShowGrid = value;
				OnChange( "ShowGrid" );
			}
		}
		public bool ShowTipBox {
			get { return _model.ShowTipBox; }
			set {
				_model.ShowTipBox = value;
				OnChange( "ShowTipBox" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> DetailLevels {
			get { return _model.DetailLevels; }
		}
		/// <summary>
		/// Only the index is stored; the presenter never looks it up in DetailLevels, so the model
		/// decides what each index means.
		/// </summary>
		public int SelectedDetailLevel {
			get { return _model.SelectedDetailLevel; }
			set {
				_model.SelectedDetailLevel = value;
				OnChange( "SelectedDetailLevel" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> Labels {
			get { return _model.Labels; }
		}
		public int SelectedLabel {
			get { return _model.SelectedLabel; }
			set {
				_model.SelectedLabel = value;
				OnChange( "SelectedLabel" );
			}
		}
		/// <summary>
		/// The font bounds are read-only here. The BaseFontSize and MeasurementFontSize setters do
		/// not clamp against them.
		/// </summary>
		public int MaxBaseFont {
			get { return _model.MaxBaseFont; }
		}
		public int MinBaseFont {
			get { return _model.MinBaseFont; }
		}

		public int BaseFontSize {
			get { return _model.BaseFontSize; }
			set {
				// Passed to the model without checking it against MinBaseFont or MaxBaseFont.
				_model.BaseFontSize = value;
				OnChange( "BaseFontSize" );
			}
		}
		public int MaxMeasurementFont {
			get { return _model.MaxMeasurementFont; }
		}
		public int MinMeasurementFont {
			get { return _model.MinMeasurementFont; }
		}

		public int MeasurementFontSize {
			get { return _model.MeasurementFontSize; }
			set {
				_model.MeasurementFontSize = value;
				OnChange( "MeasurementFontSize" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<Interface.RoundingOpt> RoundingOptions {
			get { return _model.RoundingOptions; }
			// Unlike the other setters in this presenter, replacing the collection calls no
			// OnChange.
			set { _model.RoundingOptions = value; }
		}
		public int SelectedMeasurementRounding {
			get { return _model.SelectedMeasurementRounding; }
			set {
				_model.SelectedMeasurementRounding = value;
				OnChange( "SelectedMeasurementRounding" );
			}
		}
		/// <summary>
		/// Kept in a model property separate from SelectedMeasurementRounding, so the two
		/// selections can differ.
		/// </summary>
		public int SelectedRoofRounding {
			get { return _model.SelectedRoofRounding; }
			set {
				_model.SelectedRoofRounding = value;
				OnChange( "SelectedRoofRounding" );
			}
		}
		/// <summary>
		/// DefaultValue only records metadata for designers and serializers; the field initializer
		/// is what actually starts the flag at true.
		/// </summary>
		[DefaultValue(true)]
		public bool EnableInputControls {
			// Unlike the system page, this returns the flag alone, with no read-only check.
			get { return _enableInputControls; }
			set { _enableInputControls = value; }
		}
	}
}
