/*
 * Exposes plumbing fixture settings from a SketchPlumbingOptsCtrlModel as properties with no state
 * of their own: each getter reads the model, and each setter writes it and then calls the base
 * class's OnChange with the property's name. Fixtures chosen from a list come in pairs: a string
 * that holds the stored name, and a Selected… index into the matching SKDDItem collection. Setting
 * the index updates both members of the pair, while setting the string directly leaves the index
 * alone. Switches such as AddFridgeWater and Include2ndSink are plain pass-throughs, and none
 * depends on another here. GetOpts and SetFields move a whole IPlumbingOpts set out of or into the
 * model.
 */
namespace Sketch.MP.Settings.Presenter
{
	using System;
	using System.Collections.ObjectModel;

	using Sketch.Interface;
	using Sketch.MP.Settings.Model;

	public class SketchPlumbingOptsCtrlPresenter : PreferencePagePresenter<SketchPlumbingOptsCtrlModel>
	{
		public SketchPlumbingOptsCtrlPresenter(SketchPlumbingOptsCtrlModel model)
			: base(model)
		{
		}
		public bool AddFridgeWater
		{
			get
			{
				return _model.AddFridgeWater;
			}
			set
			{
				_model.AddFridgeWater = value;
				OnChange("AddFridgeWater");
			}
		}
		public bool AddLaundryFloorDrain
		{
			get
			{
				return _model.AddLaundryFloorDrain;
			}
			set
			{
				_model.AddLaundryFloorDrain = value;
				OnChange("AddLaundryFloorDrain");
			}
		}
		public string BathSink
		{
			get
			{
				return _model.BathSink;
			}
			set
			{
				_model.BathSink = value;
				OnChange("BathSink");
			}
		}
		public string BathSinkFaucet
		{
			get
			{
				return _model.BathSinkFaucet;
			}
			set
			{
				_model.BathSinkFaucet = value;
				OnChange("BathSinkFaucet");
			}
		}
		public string Bathtub
		{
			get
			{
				return _model.Bathtub;
			}
			set
			{
				_model.Bathtub = value;
				OnChange("Bathtub");
			}
		}
		public string BathtubFaucet
		{
			get
			{
				return _model.BathtubFaucet;
			}
			set
			{
				_model.BathtubFaucet = value;
				OnChange("BathtubFaucet");
			}
		}
		public bool DishwasherHookup
		{
			get
			{
				return _model.DishwasherHookup;
			}
			set
			{
				_model.DishwasherHookup = value;
				OnChange("DishwasherHookup");
			}
		}
		public string Disposal
		{
			get
			{
				return _model.Disposal;
			}
			set
			{
				_model.Disposal = value;
				OnChange("Disposal");
			}
		}
		/// <summary>
		/// Nothing here ties this flag to the sink or faucet selections, so toggling it leaves
		/// KitchenSink and the other strings unchanged.
		/// </summary>
		public bool Include2ndSink
		{
			get
			{
				return _model.Include2ndSink;
			}
			set
			{
				_model.Include2ndSink = value;
				OnChange("Include2ndSink");
			}
		}
		/// <summary>
		/// Only flips the model flag. The fixture and faucet strings keep their values whether it
		/// is on or off.
		/// </summary>
		public bool IncludePlmRoughIn
		{
			get
			{
				return _model.IncludePlmRoughIn;
			}
			set
			{
				_model.IncludePlmRoughIn = value;
				OnChange("IncludePlmRoughIn");
			}
		}
		public string KitchenSink
		{
			get
			{
				return _model.KitchenSink;
			}
			set
			{
				_model.KitchenSink = value;
				OnChange("KitchenSink");
			}
		}
		public string KitchenSinkFaucet
		{
			get
			{
				return _model.KitchenSinkFaucet;
			}
			set
			{
				_model.KitchenSinkFaucet = value;
				OnChange("KitchenSinkFaucet");
			}
		}
		public string LaundrySink
		{
			get
			{
				return _model.LaundrySink;
			}
			set
			{
				_model.LaundrySink = value;
				OnChange("LaundrySink");
			}
		}
		public string LaundrySinkFaucet
		{
			get
			{
				return _model.LaundrySinkFaucet;
			}
			set
			{
				_model.LaundrySinkFaucet = value;
				OnChange("LaundrySinkFaucet");
			}
		}
		public string Shower
		{
			get
			{
				return _model.Shower;
			}
			set
			{
				_model.Shower = value;
				OnChange("Shower");
			}
		}
		public string ShowerFaucet
		{
			get
			{
				return _model.ShowerFaucet;
			}
			set
			{
				_model.ShowerFaucet = value;
				OnChange("ShowerFaucet");
			}
		}
		public string Toilet
		{
			get
			{
				return _model.Toilet;
			}
			set
			{
				_model.Toilet = value;
				OnChange("Toilet");
			}
		}
		public string ToiletSeat
		{
			get
			{
				return _model.ToiletSeat;
			}
			set
			{
				_model.ToiletSeat = value;
				OnChange("ToiletSeat");
			}
		}
		public string WashingMachineHookup
		{
			get
			{
				return _model.WashingMachineHookup;
			}
			set
			{
				_model.WashingMachineHookup = value;
				OnChange("WashingMachineHookup");
			}
		}
		/// <summary>
		/// The Xl fixtures have their own strings and lists, separate from Bathtub and Shower, so
		/// setting one pair never changes the other.
		/// </summary>
		public string XlBathtub
		{
			get
			{
				return _model.XlBathtub;
			}
			set
			{
				_model.XlBathtub = value;
				OnChange("XlBathtub");
			}
		}
		public string XlBathtubFaucet
		{
			get
			{
				return _model.XlBathtubFaucet;
			}
			set
			{
				_model.XlBathtubFaucet = value;
				OnChange("XlBathtubFaucet");
			}
		}
		public string XlShower
		{
			get
			{
				return _model.XlShower;
			}
			set
			{
				_model.XlShower = value;
				OnChange("XlShower");
			}
		}
		public string XlShowerFaucet
		{
			get
			{
				return _model.XlShowerFaucet;
			}
			set
			{
				_model.XlShowerFaucet = value;
				OnChange("XlShowerFaucet");
			}
		}

		/// <summary>
		/// Indices given to SelectedBathSink are positions in this collection.
		/// </summary>
		public ObservableCollection<SKDDItem> BathSinkList
		{
			get
			{
				return _model.BathSinkList;
			}
		}

		public Int32 SelectedBathSink
		{
			get
			{
				return _model.SelectedBathSink;
			}
			set
			{
				_model.SelectedBathSink = value;
				// Setting index 3 stores 3 in the model, reads it back through the getter and
				// assigns BathSinkList[3].PersistName to BathSink, which raises "BathSink" before
				// this setter raises "SelectedBathSink". A negative index, or one at or past
				// Count, throws from the collection indexer after the model has already received
				// the index.
				BathSink = BathSinkList[SelectedBathSink].PersistName;
				OnChange("SelectedBathSink");
			}
		}

		public ObservableCollection<SKDDItem> ShowerFaucetList
		{
			get
			{
				return _model.ShowerFaucetList;
			}
		}

		public Int32 SelectedShowerFaucet
		{
			get
			{
				return _model.SelectedShowerFaucet;
			}
			set
			{
				_model.SelectedShowerFaucet = value;
				// Same pattern as SelectedBathSink: the chosen entry's PersistName is what gets
				// copied into ShowerFaucet.
				ShowerFaucet = ShowerFaucetList[SelectedShowerFaucet].PersistName;
				OnChange("SelectedShowerFaucet");
			}
		}

		public ObservableCollection<SKDDItem> BathtubFaucetList
		{
			get
			{
				return _model.BathtubFaucetList;
			}
		}

		public Int32 SelectedBathtubFaucet
		{
			get
			{
				return _model.SelectedBathtubFaucet;
			}
			set
			{
				_model.SelectedBathtubFaucet = value;
				// Writes only BathtubFaucet; Bathtub and its index are left as they are.
				BathtubFaucet = BathtubFaucetList[SelectedBathtubFaucet].PersistName;
				OnChange("SelectedBathtubFaucet");
			}
		}

		public ObservableCollection<SKDDItem> BathSinkFaucetList
		{
			get
			{
				return _model.BathSinkFaucetList;
			}
		}

		public Int32 SelectedBathSinkFaucet
		{
			get
			{
				return _model.SelectedBathSinkFaucet;
			}
			set
			{
				_model.SelectedBathSinkFaucet = value;
				BathSinkFaucet = BathSinkFaucetList[SelectedBathSinkFaucet].PersistName;
				OnChange("SelectedBathSinkFaucet");
			}
		}

		public ObservableCollection<SKDDItem> ToiletList
		{
			get
			{
				return _model.ToiletList;
			}
		}

		public Int32 SelectedToilet
		{
			get
			{
				return _model.SelectedToilet;
			}
			set
			{
				_model.SelectedToilet = value;
				// For example, index 0 yields Toilet = ToiletList[0].PersistName. The ToiletSeat
				// pair is independent, so choosing a toilet does not reset the seat.
				Toilet = ToiletList[SelectedToilet].PersistName;
				OnChange("SelectedToilet");
			}
		}

		public ObservableCollection<SKDDItem> ToiletSeatList
		{
			get
			{
				return _model.ToiletSeatList;
			}
		}

		public Int32 SelectedToiletSeat
		{
			get
			{
				return _model.SelectedToiletSeat;
			}
			set
			{
				_model.SelectedToiletSeat = value;
				ToiletSeat = ToiletSeatList[SelectedToiletSeat].PersistName;
				OnChange("SelectedToiletSeat");
			}
		}

		public ObservableCollection<SKDDItem> ShowerList
		{
			get
			{
				return _model.ShowerList;
			}
		}

		public Int32 SelectedShower
		{
			get
			{
				return _model.SelectedShower;
			}
			set
			{
				_model.SelectedShower = value;
				Shower = ShowerList[SelectedShower].PersistName;
				OnChange("SelectedShower");
			}
		}

		public ObservableCollection<SKDDItem> BathtubList
		{
			get
			{
				return _model.BathtubList;
			}
		}

		public Int32 SelectedBathtub
		{
			get
			{
				return _model.SelectedBathtub;
			}
			set
			{
				_model.SelectedBathtub = value;
				// Bathtub and XlBathtub are filled from separate lists, so the same index can name
				// different entries in each.
				Bathtub = BathtubList[SelectedBathtub].PersistName;
				OnChange("SelectedBathtub");
			}
		}

		public ObservableCollection<SKDDItem> XlShowerFaucetList
		{
			get
			{
				return _model.XlShowerFaucetList;
			}
		}

		public Int32 SelectedXlShowerFaucet
		{
			get
			{
				return _model.SelectedXlShowerFaucet;
			}
			set
			{
				_model.SelectedXlShowerFaucet = value;
				XlShowerFaucet = XlShowerFaucetList[SelectedXlShowerFaucet].PersistName;
				OnChange("SelectedXlShowerFaucet");
			}
		}

		public ObservableCollection<SKDDItem> XlBathtubFaucetList
		{
			get
			{
				return _model.XlBathtubFaucetList;
			}
		}

		public Int32 SelectedXlBathtubFaucet
		{
			get
			{
				return _model.SelectedXlBathtubFaucet;
			}
			set
			{
				_model.SelectedXlBathtubFaucet = value;
				// XlBathtubFaucet is driven only by this index, and the plain BathtubFaucet
				// selection is not consulted.
				XlBathtubFaucet = XlBathtubFaucetList[SelectedXlBathtubFaucet].PersistName;
				OnChange("SelectedXlBathtubFaucet");
			}
		}

		public ObservableCollection<SKDDItem> XlShowerList
		{
			get
			{
				return _model.XlShowerList;
			}
		}

		public Int32 SelectedXlShower
		{
			get
			{
				return _model.SelectedXlShower;
			}
			set
			{
				_model.SelectedXlShower = value;
				XlShower = XlShowerList[SelectedXlShower].PersistName;
				OnChange("SelectedXlShower");
			}
		}

		public ObservableCollection<SKDDItem> XlBathtubList
		{
			get
			{
				return _model.XlBathtubList;
			}
		}

		public Int32 SelectedXlBathtub
		{
			get
			{
				return _model.SelectedXlBathtub;
			}
			set
			{
				_model.SelectedXlBathtub = value;
				XlBathtub = XlBathtubList[SelectedXlBathtub].PersistName;
				OnChange("SelectedXlBathtub");
			}
		}

		public ObservableCollection<SKDDItem> LaundrySinkFaucetList
		{
			get
			{
				return _model.LaundrySinkFaucetList;
			}
		}

		public Int32 SelectedLaundrySinkFaucet
		{
			get
			{
				return _model.SelectedLaundrySinkFaucet;
			}
			set
			{
				_model.SelectedLaundrySinkFaucet = value;
				// Each laundry index writes only its own string, so the sink and faucet choices
				// change independently.
				LaundrySinkFaucet = LaundrySinkFaucetList[SelectedLaundrySinkFaucet].PersistName;
				OnChange("SelectedLaundrySinkFaucet");
			}
		}

		public ObservableCollection<SKDDItem> LaundrySinkList
		{
			get
			{
				return _model.LaundrySinkList;
			}
		}

		public Int32 SelectedLaundrySink
		{
			get
			{
				return _model.SelectedLaundrySink;
			}
			set
			{
				_model.SelectedLaundrySink = value;
				LaundrySink = LaundrySinkList[SelectedLaundrySink].PersistName;
				OnChange("SelectedLaundrySink");
			}
		}

		public ObservableCollection<SKDDItem> WashingMachineHookupList
		{
			get
			{
				return _model.WashingMachineHookupList;
			}
		}

		public Int32 SelectedWashingMachineHookup
		{
			get
			{
				return _model.SelectedWashingMachineHookup;
			}
			set
			{
				_model.SelectedWashingMachineHookup = value;
				// WashingMachineHookup is a string filled from a list, whereas DishwasherHookup is
				// a bool flag with no list.
				WashingMachineHookup = WashingMachineHookupList[SelectedWashingMachineHookup].PersistName;
				OnChange("SelectedWashingMachineHookup");
			}
		}

		public ObservableCollection<SKDDItem> KitchenSinkFaucetList
		{
			get
			{
				return _model.KitchenSinkFaucetList;
			}
		}

		public Int32 SelectedKitchenSinkFaucet
		{
			get
			{
				return _model.SelectedKitchenSinkFaucet;
			}
			set
			{
				_model.SelectedKitchenSinkFaucet = value;
				KitchenSinkFaucet = KitchenSinkFaucetList[SelectedKitchenSinkFaucet].PersistName;
				OnChange("SelectedKitchenSinkFaucet");
			}
		}

		public ObservableCollection<SKDDItem> KitchenSinkList
		{
			get
			{
				return _model.KitchenSinkList;
			}
		}

		public Int32 SelectedKitchenSink
		{
			get
			{
				return _model.SelectedKitchenSink;
			}
			set
			{
				_model.SelectedKitchenSink = value;
				KitchenSink = KitchenSinkList[SelectedKitchenSink].PersistName;
				OnChange("SelectedKitchenSink");
			}
		}

		public ObservableCollection<SKDDItem> DisposalList 
		{
			get
			{
				return _model.DisposalList;
			}
		}

		public Int32 SelectedDisposal
		{
			get
			{
				return _model.SelectedDisposal;
			}
			set
			{
				_model.SelectedDisposal = value;
				// Like the other list-backed pairs, this relies on DisposalList already holding
				// items when an index is set, because with an empty list any index throws.
				Disposal = DisposalList[SelectedDisposal].PersistName;
				OnChange("SelectedDisposal");
			}
		}

		/// <summary>
		/// Returns whatever the model builds from its current fields. The presenter adds nothing,
		/// so the names copied by the Selected… setters appear only after those setters have run.
		/// </summary>
		public IPlumbingOpts GetOpts()
		{
			return _model.GetOpts();
		}

		/// <summary>
		/// Unlike the property setters, this method calls no OnChange itself.
		/// </summary>
		public void SetFields(IPlumbingOpts opts)
		{
			_model.SetFields(opts);
		}

	}
}
