using System.Collections.ObjectModel;
using Core.Sys;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
	/// <summary>
	/// Presenter for deck railing and framing. Each SelectedX index setter also writes the matching
	/// persisted type name, so the two stay in sync.
	/// </summary>
	public class DeckRailFramingPresenter : PreferencePagePresenter<DeckRailFramingModel>
	{
		public DeckRailFramingPresenter(DeckRailFramingModel model)
			: base(model)
		{
			InitializeUnits();
		}

		/// <summary>
		/// The unit and step depend only on UseMetric when the presenter is built. If UseMetric
		/// changes later, they are not refreshed.
		/// </summary>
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

		#region Bindings
		public bool IsFramed
		{
			get { return _model.IsFramed; }
			set
			{
				_model.IsFramed = value;
				OnChange("IsFramed");
			}
		}

		public string RailingBalusterType
		{
			get { return _model.RailingBalusterType; }
			// This setter raises no change notification. SelectedBalusterType raises it on the
			// setter's behalf.
			set { _model.RailingBalusterType = value; }
		}

		public string RailingCapType
		{
			get { return _model.RailingCap; }
			set { _model.RailingCap = value; }
		}

		public string RailingPostType
		{
			get { return _model.RailingPostType; }
			set { _model.RailingPostType = value; }
		}

		public string RailingShoeType
		{
			get { return _model.RailingShoeType; }
			set { _model.RailingShoeType = value; }
		}

		public string RailingHandRailType
		{
			get { return _model.RailingHandRailType; }
			set { _model.RailingHandRailType = value; }
		}

		public WallConstructionID RailingConstruction
		{
			get { return _model.RailingConstruction; }
			set { _model.RailingConstruction = value; }
		}

		public double RailingBalusterSpacing
		{
			get { return _model.RailingBalusterSpacing; }
			set { _model.RailingBalusterSpacing = value;
			OnChange("RailingBalusterSpacing"); }
		}

		public double RailingPostSpacing
		{
			get { return _model.RailingPostSpacing; }
			set { _model.RailingPostSpacing = value;
			OnChange("RailingPostSpacing"); }
		}

		public double RailingHeight
		{
			get { return _model.RailingHeight; }
			set { _model.RailingHeight = value;
			OnChange("RailingHeight"); }
		}

		public double RailingShoeHeight
		{
			get { return _model.RailingShoeHeight; }
			set { _model.RailingShoeHeight = value;
			OnChange("RailingShoeHeight"); }
		}

		public ObservableCollection<SKDDItem> BalusterTypeList
		{
			get { return _model.BalusterTypeList; }
		}

		public int SelectedBalusterType
		{
			get { return _model.SelectedBalusterType; }
			set
			{
				_model.SelectedBalusterType = value;
				// value must be a valid index into BalusterTypeList, or indexing throws. The model
				// index is written first, so a throw leaves the index changed but the type name
				// stale.
				RailingBalusterType = BalusterTypeList[value].PersistName;
				OnChange("SelectedBalusterType");
				OnChange("RailingBalusterType");
			}
		}

		public ObservableCollection<SKDDItem> RailingCapList
		{
			get { return _model.RailingCapList; }
		}

		public int SelectedRailingCap
		{
			get { return _model.SelectedRailingCap; }
			set
			{
				_model.SelectedRailingCap = value;
				// The same index rule applies: value must be within RailingCapList. RailingCapType
				// maps to the model's RailingCap property.
				RailingCapType = RailingCapList[value].PersistName;
				OnChange("SelectedRailingCap");
				OnChange("RailingCapType");
			}
		}

		public ObservableCollection<SKDDItem> RailShoeList
		{
			get { return _model.RailShoeList; }
		}

		public int SelectedRailShoe
		{
			get { return _model.SelectedRailShoe; }
			set
			{
				_model.SelectedRailShoe = value;
				RailingShoeType = RailShoeList[value].PersistName;
				OnChange("SelectedRailShoe");
				OnChange("RailingShoeType");
			}
		}

		public ObservableCollection<SKDDItem> RailRailList
		{
			get { return _model.RailRailList; }
		}

		public int SelectedRailRail
		{
			get { return _model.SelectedRailRail; }
			set
			{
				_model.SelectedRailRail = value;
				// value must index RailRailList. The hand rail type name follows the selected
				// rail.
				RailingHandRailType = RailRailList[value].PersistName;
				OnChange("SelectedRailRail");
				OnChange("RailingHandRailType");
			}
		}

		public ObservableCollection<SKDDItem> NewelPostList
		{
			get { return _model.NewelPostList; }
		}

		public int SelectedNewelPost
		{
			get { return _model.SelectedNewelPost; }
			set
			{
				_model.SelectedNewelPost = value;
				// value must index NewelPostList. The selected newel post determines
				// RailingPostType.
				RailingPostType = NewelPostList[value].PersistName;
				OnChange("SelectedNewelPost");
				OnChange("RailingPostType");
			}
		}
		#endregion

		public void LoadComboLists()
		{
			_model.LoadComboLists();

			// An empty property name tells WPF that every property changed. That refreshes all
			// bindings after the lists reload, including the Selected indexes.
			OnChange(string.Empty);
		}
	}
}
