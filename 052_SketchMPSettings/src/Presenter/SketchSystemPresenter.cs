/*
 * Exposes a model's system-level sketch preferences to a bound view. Reads and writes pass through
 * to the model, and OnChange is called after each write. SaveSkData and LoadSkData hand a
 * Preferences object to the model for persistence. Two visibility flags come from the build type
 * and the core availability state rather than from the model.
 */
using System.ComponentModel;
using Core.Sys;
using Core.Interface.ITables;

namespace Sketch.MP.Settings.Presenter {
	public class SketchSystemPresenter: PreferencePagePresenter<Model.SketchSystemModel> {
		private bool	_enableInputControls = true;

		//Constructor
		public SketchSystemPresenter( Model.SketchSystemModel model ) :base( model ) {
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
		public bool ReadOnly {
			get { return _model.ReadOnly; }
		}
		[DefaultValue(true)]
		public bool EnableInputControls {
			// Both conditions must hold: with the local flag true but the model read-only, the
			// controls report disabled. The setter stores only the local flag and calls no
			// OnChange.
			get { return _enableInputControls && !ReadOnly; }
			set { _enableInputControls = value; }
		}
		public int MaxHandleSize {
			get { return _model.MaxHandleSize; }
		}
		public int MinHandleSize {
			get { return _model.MinHandleSize; }
		}
		public int HandleSize {
			get { return _model.HandleSize; }
			set {
				// The value goes to the model as given; nothing here checks it against
				// MinHandleSize or MaxHandleSize.
				_model.HandleSize = value;
				OnChange( "HandleSize" );
			}
		}

		public System.Collections.ObjectModel.ObservableCollection<string> RotateModes {
			get { return _model.RotateModes; }
		}
		public int SelectedRotateMode {
			get { return _model.SelectedRotateMode; }
			set {
				_model.SelectedRotateMode = value;
				OnChange( "SelectedRotateMode" );
			}
		}

		public bool DistoOptionVisible {
			// True only for builds whose online type is NotOnline; it does not depend on the
			// model.
			get { return Core.Data.BuildType.Online == Core.Data.BuildOnlineEnum.NotOnline; }
		}
		public bool EnableDistoSketchIntegration {
			get { return _model.EnableDistoSketchIntegration; }
			set {
				_model.EnableDistoSketchIntegration = value;
				OnChange( "EnableDistoSketchIntegration" );
			}
		}
		public System.Collections.ObjectModel.ObservableCollection<string> Confidences {
			get { return _model.Confidences; }
		}
		public int SelectedConfidence {
			// Model index 0 reads as 1 here, and writing 3 stores 2 in the model.
			get { return _model.SelectedConfidence+1; }
			set {
				//We index from 1 to N but we collection is 0 to N-1!
				_model.SelectedConfidence = value-1;
				OnChange( "SelectedConfidence" );
			}
		}

		public bool SpeechRecognitionVisible {
			// Visibility is decided by asking the model's core state whether speech recognition is
			// allowed, not by a stored preference.
			get { return _model.CoreState.IsAvailable( AvailableEnum.SpeechRecognitionAllowed ); }
		}

		public bool EnableTabletPC {
			get { return _model.EnableTabletPC; }
			set {
				_model.EnableTabletPC = value;
				OnChange( "EnableTabletPC" );
			}
		}
	}
}
