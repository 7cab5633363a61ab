using System.ComponentModel;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
	/// <summary>
	/// Presents the deck options page and owns a PropertyChanged subscription on DeckFloorFraming.
	/// Call CleanUpPresenter when the page is discarded so the handler is released.
	/// </summary>
	public class SketchDeckOptsCtrlPresenter : PreferencePagePresenter<SketchDeckOptsCtrlModel>
	{
		public SketchDeckOptsCtrlPresenter(SketchDeckOptsCtrlModel model)
			: base(model)
		{
			DeckFloorFraming.PropertyChanged += DeckFloorFraming_PropertyChanged;
		}

		/// <summary>
		/// Footings stay enabled only while the floor is framed and the floor framing page is not
		/// read-only. Changes to any other property are ignored.
		/// </summary>
		private void DeckFloorFraming_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsFramed") {
				IsDeckFootingEnabled = DeckFloorFraming.IsFramed && !DeckFloorFraming.ReadOnly;
			}
		}

		#region Bindings
		public SketchOpts Opts
		{
			get { return _model.Opts; }
		}

		public bool IsDeckFootingEnabled
		{
			get { return _model.IsDeckFootingEnabled; }
			set { _model.IsDeckFootingEnabled = value;
			OnChange("IsDeckFootingEnabled"); }
		}

		public DeckFloorFramingPresenter DeckFloorFraming
		{
			get  { return _model.DeckFloorFraming; }
		}


		public DeckRailFramingPresenter DeckRailFraming
		{
			get { return _model.DeckRailFraming; }
		}

		public DeckFootingsPresenter DeckFootings
		{
			get { return _model.DeckFootings; }
		}
		#endregion
		
		public IDeckConstrOpts GetOpts()
		{
			return _model.GetOpts();
		}

		public void SetFields(IDeckConstrOpts opts)
		{
			_model.SetFields(opts);
			// This recomputes footing enablement from the passed options rather than from
			// DeckFloorFraming. The check runs after SetFields so it sees the values just applied.
			// opts must be non-null.
			IsDeckFootingEnabled = opts.DeckConstruction == FloorConstructionID.FLC_FRAMED;
		}

		/// <summary>
		/// Must be called once per construction. Calling it without a prior subscription does
		/// nothing, and calling it twice is harmless.
		/// </summary>
		public void CleanUpPresenter()
		{
			DeckFloorFraming.PropertyChanged -= DeckFloorFraming_PropertyChanged;
		}
	}
}
