/*
 * Exposes roof framing settings from a SketchRoofOptsCtrlModel: getters read the model, and
 * setters write it and then call the base OnChange. The construction type is held once, in
 * RoofConst, and three radio-style booleans are computed from it. Most list selections copy an
 * SKDDItem PersistName into a string, but framing centers map through RoofFramingEnums.gblFRC and
 * collar tie position through an enum cast. GetOpts and SetFields move a whole IRoofConstrOpts set
 * out of or into the model.
 */
namespace Sketch.MP.Settings.Presenter
{
	using System;
	using System.Collections.ObjectModel;
	using Sketch;
	using Sketch.Interface;
	using Sketch.MP.Settings.Model;

	public class SketchRoofOptsCtrlPresenter : PreferencePagePresenter<SketchRoofOptsCtrlModel>
	{
		public SketchRoofOptsCtrlPresenter(SketchRoofOptsCtrlModel model)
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
		/// Setting false does nothing; only true writes RoofConst. The RoofConst setter then
		/// notifies all three flags, so the other two read false.
		/// </summary>
		public bool IsNone
		{
			get
			{
				return RoofConst == RoofConstruction.RFT_NONE ? true : false;
			}
			set
			{
				if(value)
				{
					RoofConst = RoofConstruction.RFT_NONE;
				}
			}
		}

		public bool IsStick
		{
			get
			{
				return RoofConst == RoofConstruction.RFT_STICK_FRAME ? true : false;
			}
			set
			{
				if (value)
				{
					RoofConst = RoofConstruction.RFT_STICK_FRAME;
				}
			}
		}

		public bool IsTruss
		{
			get
			{
				return RoofConst == RoofConstruction.RFT_TRUSS ? true : false;
			}
			set
			{
				if (value)
				{
					RoofConst = RoofConstruction.RFT_TRUSS;
				}
			}
		}

		/// <summary>
		/// Also raises IsNone, IsStick and IsTruss because they are computed from this value and
		/// store nothing of their own.
		/// </summary>
		public RoofConstruction RoofConst
		{
			get
			{
				return _model.RoofConst;
			}
			set
			{
				_model.RoofConst = value;
				OnChange("RoofConst");
				OnChange("IsNone");
				OnChange("IsStick");
				OnChange("IsTruss");
			}
		}
		public FramingCenterID RoofCenters
		{
			get
			{
				return _model.RoofCenters;
			}
			set
			{
				_model.RoofCenters = value;
				OnChange("RoofCenters");
			}
		}

		/// <summary>
		/// Held separately from RoofCenters, with its own Selected index, although both take their
		/// values from the same gblFRC table.
		/// </summary>
		public FramingCenterID RoofCentersStick
		{
			get
			{
				return _model.RoofCentersStick;
			}
			set
			{
				_model.RoofCentersStick = value;
				OnChange("RoofCentersStick");
			}
		}

		public string RoofSheathing
		{
			get
			{
				return _model.RoofSheathing;
			}
			set
			{
				_model.RoofSheathing = value;
				OnChange("RoofSheathing");
			}
		}

		public string CommonRafters
		{
			get
			{
				return _model.CommonRafters;
			}
			set
			{
				_model.CommonRafters = value;
				OnChange("CommonRafters");
			}
		}

		/// <summary>
		/// Set directly as a number. RidgeHipCountList holds the choices, but no index property
		/// sits in between, and HipCount works the same way.
		/// </summary>
		public int RidgeCount
		{
			get
			{
				return _model.RidgeCount;
			}
			set
			{
				_model.RidgeCount = value;
				OnChange("RidgeCount");
			}
		}


		public string RidgeBeam
		{
			get
			{
				return _model.RidgeBeam;
			}
			set
			{
				_model.RidgeBeam = value;
				OnChange("RidgeBeam");
			}
		}

		public int HipCount
		{
			get
			{
				return _model.HipCount;
			}
			set
			{
				_model.HipCount = value;
				OnChange("HipCount");
			}
		}

		public string HipRafters
		{
			get
			{
				return _model.HipRafters;
			}
			set
			{
				_model.HipRafters = value;
				OnChange("HipRafters");
			}
		}

		public CollarTiePosition CollarTiePos
		{
			get
			{
				return _model.CollarTiePos;
			}
			set
			{
				_model.CollarTiePos = value;
				OnChange("CollarTiePos");
			}
		}

		public string CollarTies
		{
			get
			{
				return _model.CollarTies;
			}
			set
			{
				_model.CollarTies = value;
				OnChange("CollarTies");
			}
		}

		public string RoughFascia
		{
			get
			{
				return _model.RoughFascia;
			}
			set
			{
				_model.RoughFascia = value;
				OnChange("RoughFascia");
			}
		}

		public ObservableCollection<string> RoofCentersList
		{
			get
			{
				return _model.RoofCentersList;
			}
		}

		public Int32 SelectedRoofCenters
		{
			get
			{
				return _model.SelectedRoofCenters;
			}
			set
			{
				_model.SelectedRoofCenters = value;
				// The index is applied to RoofFramingEnums.gblFRC rather than to RoofCentersList,
				// so position n in the string list is taken to mean gblFRC[n]. For example, index
				// 1 sets RoofCenters to gblFRC[1].
				RoofCenters = RoofFramingEnums.gblFRC[SelectedRoofCenters];
				OnChange("SelectedRoofCenters");
			}
		}

		public Int32 SelectedRoofCentersStick
		{
			get
			{
				return _model.SelectedRoofCentersStick;
			}
			set
			{
				_model.SelectedRoofCentersStick = value;
				// Uses the same gblFRC table as SelectedRoofCenters, so the same index gives the
				// same FramingCenterID in both.
				RoofCentersStick = RoofFramingEnums.gblFRC[SelectedRoofCentersStick];
				OnChange("SelectedRoofCentersStick");
			}
		}		

		public ObservableCollection<SKDDItem> RoofSheathingList
		{
			get
			{
				return _model.RoofSheathingList;
			}
		}

		public Int32 SelectedRoofSheathing
		{
			get
			{
				return _model.SelectedRoofSheathing;
			}
			set
			{
				_model.SelectedRoofSheathing = value;
				// The entry's PersistName becomes RoofSheathing, whose notification is raised
				// before SelectedRoofSheathing's. An index outside the list throws from the
				// collection indexer.
				RoofSheathing = RoofSheathingList[SelectedRoofSheathing].PersistName;
				OnChange("SelectedRoofSheathing");
			}
		}

		public ObservableCollection<int> RidgeHipCountList
		{
			get
			{
				return _model.RidgeHipCountList;
			}
		}

		public ObservableCollection<SKDDItem> CommonRaftersList
		{
			get
			{
				return _model.CommonRaftersList;
			}
		}

		public Int32 SelectedCommonRafters
		{
			get
			{
				return _model.SelectedCommonRafters;
			}
			set
			{
				_model.SelectedCommonRafters = value;
				CommonRafters = CommonRaftersList[SelectedCommonRafters].PersistName;
				OnChange("SelectedCommonRafters");
			}
		}

		public ObservableCollection<SKDDItem> RidgeBeamList
		{
			get
			{
				return _model.RidgeBeamList;
			}
		}

		public Int32 SelectedRidgeBeam
		{
			get
			{
				return _model.SelectedRidgeBeam;
			}
			set
			{
				_model.SelectedRidgeBeam = value;
				RidgeBeam = RidgeBeamList[SelectedRidgeBeam].PersistName;
				OnChange("SelectedRidgeBeam");
			}
		}

		public ObservableCollection<SKDDItem> HipRaftersList
		{
			get
			{
				return _model.HipRaftersList;
			}
		}

		public Int32 SelectedHipRafters
		{
			get
			{
				return _model.SelectedHipRafters;
			}
			set
			{
				_model.SelectedHipRafters = value;
				HipRafters = HipRaftersList[SelectedHipRafters].PersistName;
				OnChange("SelectedHipRafters");
			}
		}

		public ObservableCollection<string> CollarTiePosList
		{
			get
			{
				return _model.CollarTiePosList;
			}
		}

		public Int32 SelectedCollarTiePos
		{
			get
			{
				return _model.SelectedCollarTiePos;
			}
			set
			{
				_model.SelectedCollarTiePos = value;
				// No list lookup happens here: the index is cast straight to CollarTiePosition, so
				// index 0 becomes the member with value 0. The cast does no range check, so an
				// index with no matching member still yields a value.
				CollarTiePos = (CollarTiePosition)SelectedCollarTiePos;
				OnChange("SelectedCollarTiePos");
			}
		}

		public ObservableCollection<SKDDItem> CollarTiesList
		{
			get
			{
				return _model.CollarTiesList;
			}
		}

		public Int32 SelectedCollarTies
		{
			get
			{
				return _model.SelectedCollarTies;
			}
			set
			{
				_model.SelectedCollarTies = value;
				CollarTies = CollarTiesList[SelectedCollarTies].PersistName;
				OnChange("SelectedCollarTies");
			}
		}

		public ObservableCollection<SKDDItem> RoughFasciaList
		{
			get
			{
				return _model.RoughFasciaList;
			}
		}

		public Int32 SelectedRoughFascia
		{
			get
			{
				return _model.SelectedRoughFascia;
			}
			set
			{
				_model.SelectedRoughFascia = value;
				// As with the other PersistName-backed selections, RoughFascia receives
				// RoughFasciaList[index].PersistName before "SelectedRoughFascia" is raised.
				RoughFascia = RoughFasciaList[SelectedRoughFascia].PersistName;
				OnChange("SelectedRoughFascia");
			}
		}

		public IRoofConstrOpts GetOpts()
		{
			return _model.GetOpts();
		}

		/// <summary>
		/// Calls no OnChange itself, so this call does not announce the computed flags IsNone,
		/// IsStick and IsTruss again.
		/// </summary>
		public void SetFields(IRoofConstrOpts opts)
		{
			_model.SetFields(opts);
		}
	}
}
