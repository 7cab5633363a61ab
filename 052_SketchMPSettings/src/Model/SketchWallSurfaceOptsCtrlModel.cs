/*
 * Holds the wall-surface lining choices (board, finish and layer) for a settings page, storing
 * each value in the inherited _opts object cast to WallSurfaceConstrOpts. Each value setter writes
 * to that object and then recomputes the matching combo index: board and finish by lookup in their
 * item lists, layer by casting the enum to int. The board and finish lists are assigned only in
 * LoadComboLists. SetFields pushes values in through the setters, so indices follow; GetOpts hands
 * back the same options object.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using System.Collections.ObjectModel;

namespace Sketch.MP.Settings.Model
{ 
	public class SketchWallSurfaceOptsCtrlModel : SketchOptionsCtrlModel
	{
		public string LiningBoard
		{
			get => ((WallSurfaceConstrOpts)_opts).LiningBoard;
			set 
			{
				((WallSurfaceConstrOpts)_opts).LiningBoard = value;
				// Reads the name back from _opts after the write, so the index reflects what the
				// options object now holds.
				SelectedLiningBoard = GetSelectedIndex(LiningBoardList, ((WallSurfaceConstrOpts)_opts).LiningBoard);
			}
		}
		public string LiningFinish
		{
			get => ((WallSurfaceConstrOpts)_opts).LiningFinish;
			set 
			{
				((WallSurfaceConstrOpts)_opts).LiningFinish = value;
				SelectedLiningFinish = GetSelectedIndex(LiningFinishList, ((WallSurfaceConstrOpts)_opts).LiningFinish);
			}
		}
		public LiningLayerID LiningLayer
		{
			get => ((WallSurfaceConstrOpts)_opts).LiningLayer;
			set 
			{
				((WallSurfaceConstrOpts)_opts).LiningLayer = value;
				// The layer index equals the enum's integer value, matching the order
				// LoadComboLists uses to fill LiningLayersList.
				SelectedLiningLayer = (int)value;				
			}
		}

		public ObservableCollection<SKDDItem> LiningBoardList { get; set; }
		public int SelectedLiningBoard { get; set; }
		
		public ObservableCollection<SKDDItem> LiningFinishList { get; set; }
		public int SelectedLiningFinish { get; set; }		

		public ObservableCollection<string> LiningLayersList { get; set; }
		public int SelectedLiningLayer { get; set; }

		/// <summary>
		/// Every cast of _opts in this class assumes it holds a WallSurfaceConstrOpts; any other
		/// type throws InvalidCastException.
		/// </summary>
		protected override SketchOpts GetOptsCtrl() => new WallSurfaceConstrOpts();
		
		public override int CompareData(SketchOpts skOpts)
		{
			WallSurfaceConstrOpts opts = (WallSurfaceConstrOpts)skOpts;
			// Returns 0 when equal and 1 otherwise, 1 also when skOpts is null. skOpts is compared
			// against this model's own properties, which read from _opts.
			return (opts != null && opts.LiningLayer == this.LiningLayer && opts.LiningBoard == this.LiningBoard && 
					                opts.LiningFinish == this.LiningFinish) ? 0 : 1;
		}

		/// <summary>
		/// Gets the wall surface options
		/// </summary>
		/// <returns>wall surface options</returns>
		public IWallSurfaceConstrOpts GetOpts()
		{
			// The properties read from this same object, so these assignments keep its values; the
			// caller gets the model's own instance, and later edits to it show up here.
			WallSurfaceConstrOpts skOpts = (WallSurfaceConstrOpts)_opts;
			skOpts.LiningLayer =  this.LiningLayer;
			skOpts.LiningBoard = this.LiningBoard;
			skOpts.LiningFinish = this.LiningFinish;			
			return skOpts;
		}
		
		/// <summary>
		/// Sets all the control's fields to the equivalent values of the IWallSurfaceConstrOpts.
		/// </summary>
		/// <param name="opts"></param>
		public void SetFields(IWallSurfaceConstrOpts opts)
		{
			// A null argument leaves every field unchanged.
			if (opts != null)
			{
				// Assigning through the properties rather than _opts also refreshes the three
				// selected indices.
				this.LiningLayer = opts.LiningLayer;
				this.LiningBoard = opts.LiningBoard;
				this.LiningFinish = opts.LiningFinish;				
			}
		}
		
		/// <summary>
		/// Loads all the combo lists.
		/// </summary>
		public override void LoadComboLists()
		{
			LiningBoardList = LoadSKDDItems("SKDDWLB");
			SelectedLiningBoard = GetSelectedIndex(LiningBoardList, ((WallSurfaceConstrOpts)_opts).LiningBoard);
			
			LiningFinishList = LoadSKDDItems("SKDDWLF");
			SelectedLiningFinish = GetSelectedIndex(LiningFinishList, ((WallSurfaceConstrOpts)_opts).LiningFinish);

			LiningLayersList = new ObservableCollection<string>();
			// Exactly two entries, so list position i stands for the LiningLayerID with integer
			// value i.
			for (int i = 0; i < 2; i++)
				LiningLayersList.Add(RC.GetStr((SketchResIDAttribute.GetSketchResID((LiningLayerID)i))));
			SelectedLiningLayer = (int)LiningLayer;
		}
	}
}
