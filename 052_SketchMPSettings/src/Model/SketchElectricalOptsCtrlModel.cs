/*
 * Exposes an ElectricalOpts object, held in the inherited _opts field, as bindable properties for
 * an options control. Every property casts _opts to ElectricalOpts and reads or writes it
 * directly, so the model keeps no separate copy of the values. Each of the five string choices has
 * a list loaded by LoadComboLists and an index kept in step with the stored value, and their
 * setters recompute that index. SetFields pulls values in from an IElectricalOpts, GetOpts hands
 * the object back, and CompareData reports whether another option set differs.
 */
using System.Collections.ObjectModel;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model {
	public class SketchElectricalOptsCtrlModel : SketchOptionsCtrlModel {
		/// <summary>
		/// Supplies the concrete options type. Every cast in this class assumes _opts holds an
		/// ElectricalOpts, and any other type makes those casts throw InvalidCastException.
		/// </summary>
		protected override SketchOpts GetOptsCtrl() {
			return new ElectricalOpts();
		}

		/// <summary>
		/// Returns 0 when all 16 fields match and 1 when any differ. There is no early exit: every
		/// comparison runs, and any mismatch just sets nRetVal to 1. A null skOpts passes the cast
		/// but throws NullReferenceException at the first property read. A different SketchOpts
		/// subtype throws InvalidCastException.
		/// </summary>
		public override int CompareData(SketchOpts skOpts) {
			var curElectricalOpts = (ElectricalOpts)_opts;
			var electricalOpts = (ElectricalOpts)skOpts;
			int nRetVal = 0;
			// String fields compare by value and are case-sensitive, so "Fan" against "fan", or
			// null against an empty string, counts as a change.
			if(curElectricalOpts.BathroomFanType != electricalOpts.BathroomFanType)
				nRetVal = 1;
			if(curElectricalOpts.KitchenFanType != electricalOpts.KitchenFanType)
				nRetVal = 1;
			if(curElectricalOpts.BathroomLightFixture != electricalOpts.BathroomLightFixture)
				nRetVal = 1;
			if(curElectricalOpts.GeneralLightFixture != electricalOpts.GeneralLightFixture)
				nRetVal = 1;
			if(curElectricalOpts.KitchenLightFixture != electricalOpts.KitchenLightFixture)
				nRetVal = 1;
			if(curElectricalOpts.NumGFIBathroom != electricalOpts.NumGFIBathroom)
				nRetVal = 1;
			if(curElectricalOpts.NumGFIKitchen != electricalOpts.NumGFIKitchen)
				nRetVal = 1;
			if(curElectricalOpts.NumAddOutletsKitchen != electricalOpts.NumAddOutletsKitchen)
				nRetVal = 1;
			if(curElectricalOpts.NumGFIUtility != electricalOpts.NumGFIUtility)
				nRetVal = 1;
			// The two double fields are compared exactly, so values that differ only by rounding,
			// such as 0.1 + 0.2 against 0.3, count as different.
			if(curElectricalOpts.OutletBaseHeight != electricalOpts.OutletBaseHeight)
				nRetVal = 1;
			if(curElectricalOpts.OutletWidthBetween != electricalOpts.OutletWidthBetween)
				nRetVal = 1;
			if(curElectricalOpts.WantAddELE220Kitchen != electricalOpts.WantAddELE220Kitchen)
				nRetVal = 1;
			if(curElectricalOpts.WantAddELE220Utility != electricalOpts.WantAddELE220Utility)
				nRetVal = 1;
			if(curElectricalOpts.WantAddExtraSwitchHall != electricalOpts.WantAddExtraSwitchHall)
				nRetVal = 1;
			if(curElectricalOpts.WantAddFanBathroom != electricalOpts.WantAddFanBathroom)
				nRetVal = 1;
			if(curElectricalOpts.WantAddFanKitchen != electricalOpts.WantAddFanKitchen)
				nRetVal = 1;
			return nRetVal;
		}

		/// <summary>
		/// Each list is assigned before its index is looked up, because GetSelectedIndex searches
		/// the list just loaded for the value already stored in _opts.
		/// </summary>
		public override void LoadComboLists() {
			GeneralList = LoadSKDDItems("SKDDLG");
			SelectedGeneral = SketchOptionsCtrlModel.GetSelectedIndex(GeneralList, GeneralLightFixture);
			BathroomList = LoadSKDDItems("SKDDLB");
			SelectedBathroom = SketchOptionsCtrlModel.GetSelectedIndex(BathroomList, BathroomLightFixture);
			KitchenList = LoadSKDDItems("SKDDLK");
			SelectedKitchen = SketchOptionsCtrlModel.GetSelectedIndex(KitchenList, KitchenLightFixture);
			BathroomFanList = LoadSKDDItems("SKDDBF");
			SelectedBathroomFan = SketchOptionsCtrlModel.GetSelectedIndex(BathroomFanList, BathroomFanType);
			// Both fan lists are filled from the same key, so the kitchen and bathroom fan choices
			// draw on the same items.
			KitchenFanList = LoadSKDDItems("SKDDBF");
			SelectedKitchenFan = SketchOptionsCtrlModel.GetSelectedIndex(KitchenFanList, KitchenFanType);
		}

		/// <summary>
		/// Writes each property back into _opts and returns the object held there rather than a new
		/// one. Because the properties read and write _opts themselves, the values come back
		/// unchanged.
		/// </summary>
		public IElectricalOpts GetOpts() {
			var opts = (ElectricalOpts)_opts;
			opts.BathroomFanType = BathroomFanType;
			opts.KitchenFanType = KitchenFanType;
			opts.BathroomLightFixture = BathroomLightFixture;
			opts.GeneralLightFixture = GeneralLightFixture;
			opts.KitchenLightFixture = KitchenLightFixture;
			opts.NumGFIBathroom = NumGFIBathroom;
			opts.NumGFIKitchen = NumGFIKitchen;
			opts.NumAddOutletsKitchen = NumAddOutletsKitchen;
			opts.NumGFIUtility = NumGFIUtility;
			opts.OutletBaseHeight = OutletBaseHeight;
			opts.OutletWidthBetween = OutletWidthBetween;
			opts.WantAddELE220Kitchen = WantAddELE220Kitchen;
			opts.WantAddELE220Utility = WantAddELE220Utility;
			opts.WantAddExtraSwitchHall = WantAddExtraSwitchHall;
			opts.WantAddFanBathroom = WantAddFanBathroom;
			opts.WantAddFanKitchen = WantAddFanKitchen;
			return opts;
		}

		/// <summary>
		/// Copies values through this model's setters, so the five string choices also recompute
		/// their Selected indexes against whatever lists are loaded at that moment. A later
		/// LoadComboLists call recomputes them again from the stored values.
		/// </summary>
		public void SetFields(IElectricalOpts opts) {
			BathroomFanType = opts.BathroomFanType;
			KitchenFanType = opts.KitchenFanType;
			BathroomLightFixture = opts.BathroomLightFixture;
			GeneralLightFixture = opts.GeneralLightFixture;
			KitchenLightFixture = opts.KitchenLightFixture;
			NumGFIBathroom = opts.NumGFIBathroom;
			NumGFIKitchen = opts.NumGFIKitchen;
			NumAddOutletsKitchen = opts.NumAddOutletsKitchen;
			NumGFIUtility = opts.NumGFIUtility;
			OutletBaseHeight = opts.OutletBaseHeight;
			OutletWidthBetween = opts.OutletWidthBetween;
			WantAddELE220Kitchen = opts.WantAddELE220Kitchen;
			WantAddELE220Utility = opts.WantAddELE220Utility;
			WantAddExtraSwitchHall = opts.WantAddExtraSwitchHall;
			WantAddFanBathroom = opts.WantAddFanBathroom;
			WantAddFanKitchen = opts.WantAddFanKitchen;
		}

		/// <summary>
		/// Each list-backed string setter stores the value first and then looks it up, since the
		/// argument passed to GetSelectedIndex reads the property back from _opts.
		/// </summary>
		public string BathroomFanType {
			get { return ((ElectricalOpts)_opts).BathroomFanType; }
			set {
				((ElectricalOpts)_opts).BathroomFanType = value;
				SelectedBathroomFan = SketchOptionsCtrlModel.GetSelectedIndex(BathroomFanList, BathroomFanType);
			}
		}

		public string KitchenFanType {
			get { return ((ElectricalOpts)_opts).KitchenFanType; }
			set {
				((ElectricalOpts)_opts).KitchenFanType = value;
				SelectedKitchenFan = SketchOptionsCtrlModel.GetSelectedIndex(KitchenFanList, KitchenFanType);
			}
		}

		public string BathroomLightFixture {
			get { return ((ElectricalOpts)_opts).BathroomLightFixture; }
			set {
				((ElectricalOpts)_opts).BathroomLightFixture = value;
				SelectedBathroom = SketchOptionsCtrlModel.GetSelectedIndex(BathroomList, BathroomLightFixture);
			}
		}

		public string GeneralLightFixture {
			get { return ((ElectricalOpts)_opts).GeneralLightFixture; }
			set {
				((ElectricalOpts)_opts).GeneralLightFixture = value;
				SelectedGeneral = SketchOptionsCtrlModel.GetSelectedIndex(GeneralList, GeneralLightFixture);
			}
		}

		public string KitchenLightFixture {
			get { return ((ElectricalOpts)_opts).KitchenLightFixture; }
			set {
				((ElectricalOpts)_opts).KitchenLightFixture = value;
				SelectedKitchen = SketchOptionsCtrlModel.GetSelectedIndex(KitchenList, KitchenLightFixture);
			}
		}

		// ReSharper disable UnusedMember.Global
		public int NumGFIBathroom {
			// The numeric and flag properties have no drop-down list, so their setters only write
			// through to _opts.
			get { return ((ElectricalOpts)_opts).NumGFIBathroom; }
			set { ((ElectricalOpts)_opts).NumGFIBathroom= value; }
		}

		public int NumGFIKitchen {
			get { return ((ElectricalOpts)_opts).NumGFIKitchen; }
			set { ((ElectricalOpts)_opts).NumGFIKitchen= value; }
		}

		public int NumGFIUtility {
			get { return ((ElectricalOpts)_opts).NumGFIUtility; }
			set { ((ElectricalOpts)_opts).NumGFIUtility= value; }
		}

		public int NumAddOutletsKitchen {
			get { return ((ElectricalOpts)_opts).NumAddOutletsKitchen; }
			set { ((ElectricalOpts)_opts).NumAddOutletsKitchen= value; }
		}

		public double OutletBaseHeight {
			get { return ((ElectricalOpts)_opts).OutletBaseHeight; }
			set { ((ElectricalOpts)_opts).OutletBaseHeight= value; }
		}

		public double OutletWidthBetween {
			get { return ((ElectricalOpts)_opts).OutletWidthBetween; }
			set { ((ElectricalOpts)_opts).OutletWidthBetween= value; }
		}

		public bool WantAddELE220Kitchen {
			get { return ((ElectricalOpts)_opts).WantAddELE220Kitchen; }
			set { ((ElectricalOpts)_opts).WantAddELE220Kitchen= value; }
		}

		public bool WantAddELE220Utility {
			get { return ((ElectricalOpts)_opts).WantAddELE220Utility; }
			set { ((ElectricalOpts)_opts).WantAddELE220Utility= value; }
		}
		
		public bool WantAddExtraSwitchHall {
			get { return ((ElectricalOpts)_opts).WantAddExtraSwitchHall; }
			set { ((ElectricalOpts)_opts).WantAddExtraSwitchHall= value; }
		}

		public bool WantAddFanBathroom {
			get { return ((ElectricalOpts)_opts).WantAddFanBathroom; }
			set { ((ElectricalOpts)_opts).WantAddFanBathroom= value; }
		}

		public bool WantAddFanKitchen {
			get { return ((ElectricalOpts)_opts).WantAddFanKitchen; }
			set { ((ElectricalOpts)_opts).WantAddFanKitchen= value; }
		}
		// ReSharper restore UnusedMember.Global
		public ObservableCollection<SKDDItem> GeneralList { get; set; }
		/// <summary>
		/// The Selected values are plain auto-properties set by the setters above and by
		/// LoadComboLists. Assigning one directly does not change the stored option value.
		/// </summary>
		public int SelectedGeneral { get; set; }
		public ObservableCollection<SKDDItem> BathroomList { get; set; }
		public int SelectedBathroom { get; set; }
		public ObservableCollection<SKDDItem> KitchenList { get; set; }
		public int SelectedKitchen { get; set; }
		public ObservableCollection<SKDDItem> BathroomFanList { get; set; }
		public int SelectedBathroomFan { get; set; }
		public ObservableCollection<SKDDItem> KitchenFanList { get; set; }
		public int SelectedKitchenFan { get; set; }
	}
}
