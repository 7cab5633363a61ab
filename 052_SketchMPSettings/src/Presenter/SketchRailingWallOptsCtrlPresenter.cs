/*
 * Exposes handrail settings from a SketchRailingWallOptsCtrlModel: getters read the model, setters
 * write it and call the base OnChange, and each Selected… index copies the PersistName of the
 * chosen SKDDItem into its string property. IsFramed is derived from RailConstruction rather than
 * stored. GetOpts and SetFields move a whole IHandRailOpts set out of or into the model.
 */
namespace Sketch.MP.Settings.Presenter
{
	using System;
	using System.Collections.ObjectModel;
	using Sketch;
	using Sketch.Interface;
	using Sketch.MP.Settings.Model;

	public class SketchRailingWallOptsCtrlPresenter : PreferencePagePresenter<SketchRailingWallOptsCtrlModel>
	{
		public SketchRailingWallOptsCtrlPresenter(SketchRailingWallOptsCtrlModel model)
			: base(model)
		{
		}

		public SketchOpts Opts
		{
			get
			{
				return _model.Opts;
			}
		}

		/// <summary>
		/// Any construction other than WC_NONE reads as framed. Setting true always stores
		/// WC_FRAMED and false always stores WC_NONE, so writing true over another non-none value
		/// replaces it. The write goes through RailConstruction, whose notification comes before
		/// IsFramed's.
		/// </summary>
		public bool IsFramed
		{
			get
			{
				return RailConstruction != WallConstructionID.WC_NONE ? true : false;
			}
			set
			{
				RailConstruction = value ? WallConstructionID.WC_FRAMED : WallConstructionID.WC_NONE;
				OnChange("IsFramed");
			}
		}

		public string BalusterMaterial
		{
			get
			{
				return _model.BalusterMaterial;
			}
			set
			{
				_model.BalusterMaterial = value;
				OnChange("RailingBalusterType");
			}
		}
		public string RailingCap
		{
			get
			{
				return _model.RailingCap;
			}
			set
			{
				_model.RailingCap = value;
				OnChange("RailingCapType");
			}
		}
		public string RailShoe
		{
			get
			{
				return _model.RailShoe;
			}
			set
			{
				_model.RailShoe = value;
				OnChange("RailingShoeType");
			}
		}
		public string RailRail
		{
			get
			{
				return _model.RailRail;
			}
			set
			{
				_model.RailRail = value;
				OnChange("RailingHandRailType");
			}
		}
		public WallConstructionID RailConstruction
		{
			get
			{
				return _model.RailConstruction;
			}
			set
			{
				_model.RailConstruction = value;
				OnChange("RailingConstruction");
			}
		}

		public ObservableCollection<SKDDItem> BalusterMaterialList
		{
			get
			{
				return _model.BalusterMaterialList;
			}
		}

		public Int32 SelectedBalusterMaterial
		{
			get
			{
				return _model.SelectedBalusterMaterial;
			}
			set
			{
				_model.SelectedBalusterMaterial = value;
				// For example, index 2 stores 2 and then sets BalusterMaterial =
				// BalusterMaterialList[2].PersistName. An index outside the list throws from the
				// collection indexer.
				BalusterMaterial = BalusterMaterialList[SelectedBalusterMaterial].PersistName;
				OnChange("SelectedBalusterMaterial");
			}
		}

		public ObservableCollection<SKDDItem> RailingCapList
		{
			get
			{
				return _model.RailingCapList;
			}
		}

		public Int32 SelectedRailingCap
		{
			get
			{
				return _model.SelectedRailingCap;
			}
			set
			{
				_model.SelectedRailingCap = value;
				RailingCap = RailingCapList[SelectedRailingCap].PersistName;
				OnChange("SelectedRailingCap");
			}
		}

		public ObservableCollection<SKDDItem> RailRailList
		{
			get
			{
				return _model.RailRailList;
			}
		}

		public Int32 SelectedRailRail
		{
			get
			{
				return _model.SelectedRailRail;
			}
			set
			{
				_model.SelectedRailRail = value;
				// Assigns through RailRail, so its OnChange runs before "SelectedRailRail" is
				// raised.
				RailRail = RailRailList[SelectedRailRail].PersistName;
				OnChange("SelectedRailRail");
			}
		}

		public ObservableCollection<SKDDItem> RailShoeList
		{
			get
			{
				return _model.RailShoeList;
			}
		}

		public Int32 SelectedRailShoe
		{
			get
			{
				return _model.SelectedRailShoe;
			}
			set
			{
				_model.SelectedRailShoe = value;
				RailShoe = RailShoeList[SelectedRailShoe].PersistName;
				OnChange("SelectedRailShoe");
			}
		}

		public IHandRailOpts GetOpts()
		{
			return _model.GetOpts();
		}
		/// <summary>
		/// Unlike the setters, this method calls no OnChange itself.
		/// </summary>
		public void SetFields(IHandRailOpts opts)
		{
			_model.SetFields(opts);
		}
	}
}
