/*
 * Binds the wall-surface model to the view. Picking an index in a combo writes the list item's
 * PersistName, or for layers the index cast to LiningLayerID, into the matching value property.
 * The model then recalculates that index, and OnChange fires for both the value and the index.
 * GetOpts and SetFields pass straight through to the model.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Presenter
{
	public class SketchWallSurfaceOptsCtrlPresenter : PreferencePagePresenter<SketchWallSurfaceOptsCtrlModel>
	{
		public SketchWallSurfaceOptsCtrlPresenter(SketchWallSurfaceOptsCtrlModel model) : base(model)
		{
		}

		public SketchOpts Opts => _model.Opts;
		
		public string LiningBoard
		{
			get => _model.LiningBoard;
			set
			{
				_model.LiningBoard = value;
				OnChange(nameof(LiningBoard));
			}
		}
		public string LiningFinish
		{
			get => _model.LiningFinish;
			set
			{
				_model.LiningFinish = value;
				OnChange(nameof(LiningFinish));
			}
		}
		public LiningLayerID LiningLayer
		{
			get => _model.LiningLayer;
			set
			{
				_model.LiningLayer = value;
				OnChange(nameof(LiningLayer));
			}
		}

		public ObservableCollection<SKDDItem> LiningBoardList => _model.LiningBoardList;
		public int SelectedLiningBoard
		{
			get => _model.SelectedLiningBoard;
			set
			{
				_model.SelectedLiningBoard = value;
				// The index must lie between 0 and Count minus 1; a value such as -1 makes the
				// collection indexer throw. OnChange for LiningBoard fires before the one for
				// SelectedLiningBoard.
				this.LiningBoard = LiningBoardList[this.SelectedLiningBoard].PersistName;
				OnChange(nameof(SelectedLiningBoard));
			}
		}

		public ObservableCollection<SKDDItem> LiningFinishList => _model.LiningFinishList;
		public int SelectedLiningFinish
		{
			get => _model.SelectedLiningFinish;
			set
			{
				_model.SelectedLiningFinish = value;
				this.LiningFinish = this.LiningFinishList[this.SelectedLiningFinish].PersistName;
				OnChange(nameof(SelectedLiningFinish));
			}
		}

		public ObservableCollection<string> LiningLayersList => _model.LiningLayersList;
		public int SelectedLiningLayer
		{
			get => _model.SelectedLiningLayer;
			set
			{
				_model.SelectedLiningLayer = value;
				// For example, index 1 becomes LiningLayerID value 1, and the model then sets
				// SelectedLiningLayer back to 1.
				this.LiningLayer = (LiningLayerID)SelectedLiningLayer;
				OnChange(nameof(SelectedLiningLayer));
			}
		}

		public IWallSurfaceConstrOpts GetOpts() => _model.GetOpts();
		/// <summary>
		/// This calls the model directly, bypassing this presenter's setters, so no OnChange is
		/// raised for the new values.
		/// </summary>
		public void SetFields(IWallSurfaceConstrOpts opts) => _model.SetFields(opts);
	}
}
