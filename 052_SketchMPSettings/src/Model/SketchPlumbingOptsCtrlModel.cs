/*
 * Presents one PlumbingOpts object, held in the inherited _opts field, as bindable properties for
 * a plumbing settings control. Five of the values are flags, and the other eighteen are strings,
 * each paired with its own SKDDItem list and selected index. Every value property reads and writes
 * straight through to _opts, and each string setter recomputes its index from its list.
 * LoadComboLists fills all eighteen lists by key and derives their indices from the values already
 * present. SetFields copies values in from an IPlumbingOpts, GetOpts returns the same _opts
 * object, and CompareData checks all twenty-three values against another options object.
 */
using System.Collections.ObjectModel;
using Sketch.Interface;

/// <summary>
/// View model that represents the data for a data entry control
/// </summary>
namespace Sketch.MP.Settings.Model 
{
    public class SketchPlumbingOptsCtrlModel : SketchOptionsCtrlModel
    {

        #region Fields

        /// <summary>
        /// Every property in this region carries a PersistAs name equal to its own name. The name
        /// is a separate string literal, so renaming a property does not change it.
        /// </summary>
        [PersistAs("AddFridgeWater")]
        public bool AddFridgeWater
        {
            // The cast runs on each get and set, so _opts must be a PlumbingOpts. A different
            // SketchOpts type throws InvalidCastException here and in every property below.
            get { return ((PlumbingOpts)_opts).AddFridgeWater; }
            set { ((PlumbingOpts)_opts).AddFridgeWater = value; }
        }

        [PersistAs("AddLaundryFloorDrain")]
        public bool AddLaundryFloorDrain
        {
            get { return ((PlumbingOpts)_opts).AddLaundryFloorDrain; }
            set { ((PlumbingOpts)_opts).AddLaundryFloorDrain = value; }
        }

         [PersistAs("BathSink")]
         public string BathSink
        {
            get { return ((PlumbingOpts)_opts).BathSink; }
            // The value is written to _opts before the lookup, so GetSelectedIndex searches
            // BathSinkList for the new value. Every string setter below follows this order with
            // its own list. If a list has not been assigned yet, the lookup receives null.
            set
            {
                ((PlumbingOpts)_opts).BathSink = value;
                SelectedBathSink = GetSelectedIndex(BathSinkList, BathSink);
            }
        }

        [PersistAs("BathSinkFaucet")]
        public string BathSinkFaucet
        {
            get { return ((PlumbingOpts)_opts).BathSinkFaucet; }
            set
            {
                ((PlumbingOpts)_opts).BathSinkFaucet = value;
                SelectedBathSinkFaucet = GetSelectedIndex(BathSinkFaucetList, BathSinkFaucet);
            }
        }

        [PersistAs("Bathtub")]
        public string Bathtub
        {
            get { return ((PlumbingOpts)_opts).Bathtub; }
            set
            {
                ((PlumbingOpts)_opts).Bathtub = value;
                SelectedBathtub = GetSelectedIndex(BathtubList, Bathtub);
            }
        }

        [PersistAs("BathtubFaucet")]
        public string BathtubFaucet
        {
            get { return ((PlumbingOpts)_opts).BathtubFaucet; }
            set
            {
                ((PlumbingOpts)_opts).BathtubFaucet = value;
                SelectedBathtubFaucet = GetSelectedIndex(BathtubFaucetList, BathtubFaucet);
            }
        }

        /// <summary>
        /// This flag has no list or index, unlike WashingMachineHookup further down, which is a
        /// string with its own combo list.
        /// </summary>
        [PersistAs("DishwasherHookup")]
        public bool DishwasherHookup
        {
            get { return ((PlumbingOpts)_opts).DishwasherHookup; }
            set { ((PlumbingOpts)_opts).DishwasherHookup = value; }
        }

        [PersistAs("Disposal")]
        public string Disposal
        {
            get { return ((PlumbingOpts)_opts).Disposal; }
            set
            {
                ((PlumbingOpts)_opts).Disposal = value;
                SelectedDisposal = GetSelectedIndex(DisposalList, Disposal);
            }
        }

        /// <summary>
        /// Like the other flags, this writes straight into _opts and recomputes nothing.
        /// </summary>
        [PersistAs("Include2ndSink")]
        public bool Include2ndSink
        {
            get { return ((PlumbingOpts)_opts).Include2ndSink; }
            set { ((PlumbingOpts)_opts).Include2ndSink = value; }
        }

        [PersistAs("IncludePlmRoughIn")]
        public bool IncludePlmRoughIn
        {
            get { return ((PlumbingOpts)_opts).IncludePlmRoughIn; }
            set { ((PlumbingOpts)_opts).IncludePlmRoughIn = value; }
        }

        [PersistAs("KitchenSink")]
        public string KitchenSink
        {
            get { return ((PlumbingOpts)_opts).KitchenSink; }
            set
            {
                ((PlumbingOpts)_opts).KitchenSink = value;
                SelectedKitchenSink = GetSelectedIndex(KitchenSinkList, KitchenSink);
            }
        }

        [PersistAs("KitchenSinkFaucet")]
        public string KitchenSinkFaucet
        {
            get { return ((PlumbingOpts)_opts).KitchenSinkFaucet; }
            set
            {
                ((PlumbingOpts)_opts).KitchenSinkFaucet = value;
                SelectedKitchenSinkFaucet = GetSelectedIndex(KitchenSinkFaucetList, KitchenSinkFaucet);
            }
        }

        [PersistAs("LaundrySink")]
        public string LaundrySink
        {
            get { return ((PlumbingOpts)_opts).LaundrySink; }
            set
            {
                ((PlumbingOpts)_opts).LaundrySink = value;
                SelectedLaundrySink = GetSelectedIndex(LaundrySinkList, LaundrySink);
            }
        }

        [PersistAs("LaundrySinkFaucet")]
        public string LaundrySinkFaucet
        {
            get { return ((PlumbingOpts)_opts).LaundrySinkFaucet; }
            set
            {
                ((PlumbingOpts)_opts).LaundrySinkFaucet = value;
                SelectedLaundrySinkFaucet = GetSelectedIndex(LaundrySinkFaucetList, LaundrySinkFaucet);
            }
        }

        [PersistAs("Shower")]
        public string Shower
        {
            get { return ((PlumbingOpts)_opts).Shower; }
            set
            {
                ((PlumbingOpts)_opts).Shower = value;
                SelectedShower = GetSelectedIndex(ShowerList, Shower);
            }
        }

        [PersistAs("ShowerFaucet")]
        public string ShowerFaucet
        {
            get { return ((PlumbingOpts)_opts).ShowerFaucet; }
            set
            {
                ((PlumbingOpts)_opts).ShowerFaucet = value;
                SelectedShowerFaucet = GetSelectedIndex(ShowerFaucetList, ShowerFaucet);
            }
        }

        [PersistAs("Toilet")]
        public string Toilet
        {
            get { return ((PlumbingOpts)_opts).Toilet; }
            set
            {
                ((PlumbingOpts)_opts).Toilet = value;
                SelectedToilet = GetSelectedIndex(ToiletList, Toilet);
            }
        }

        [PersistAs("ToiletSeat")]
        public string ToiletSeat
        {
            get { return ((PlumbingOpts)_opts).ToiletSeat; }
            set
            {
                ((PlumbingOpts)_opts).ToiletSeat = value;
                SelectedToiletSeat = GetSelectedIndex(ToiletSeatList, ToiletSeat);
            }
        }

        /// <summary>
        /// This value is a string rather than a flag, so it is kept in step with
        /// WashingMachineHookupList and SelectedWashingMachineHookup like the sink and faucet
        /// values.
        /// </summary>
        [PersistAs("WashingMachineHookup")]
        public string WashingMachineHookup
        {
            get { return ((PlumbingOpts)_opts).WashingMachineHookup; }
            set
            {
                ((PlumbingOpts)_opts).WashingMachineHookup = value;
                SelectedWashingMachineHookup = GetSelectedIndex(WashingMachineHookupList, WashingMachineHookup);
            }
        }

         /// <summary>
         /// The four Xl values follow the same pattern, each paired with its own list and index
         /// loaded by a separate key.
         /// </summary>
         [PersistAs("XlBathtub")]
        public string XlBathtub
        {
            get { return ((PlumbingOpts)_opts).XlBathtub; }
            set
            {
                ((PlumbingOpts)_opts).XlBathtub = value;
                SelectedXlBathtub = GetSelectedIndex(XlBathtubList, XlBathtub);
            }
        }

        [PersistAs("XlBathtubFaucet")]
        public string XlBathtubFaucet
        {
            get { return ((PlumbingOpts)_opts).XlBathtubFaucet; }
            set
            {
                ((PlumbingOpts)_opts).XlBathtubFaucet = value;
                SelectedXlBathtubFaucet = GetSelectedIndex(XlBathtubFaucetList, XlBathtubFaucet);
            }
        }

        [PersistAs("XlShower")]
        public string XlShower
        {
            get { return ((PlumbingOpts)_opts).XlShower; }
            set
            {
                ((PlumbingOpts)_opts).XlShower = value;
                SelectedXlShower = GetSelectedIndex(XlShowerList, XlShower);
            }
        }

        [PersistAs("XlShowerFaucet")]
       public string XlShowerFaucet
        {
            get { return ((PlumbingOpts)_opts).XlShowerFaucet; }
            set
            {
                ((PlumbingOpts)_opts).XlShowerFaucet = value;
                SelectedXlShowerFaucet = GetSelectedIndex(XlShowerFaucetList, XlShowerFaucet);
            }
        }

        #endregion  // Fields

        #region Data Collections

        /// <summary>
        /// Each list pairs with the index after it. The indices are plain auto-properties, so
        /// assigning one changes neither the string in _opts nor the list. Only the matching value
        /// setter and LoadComboLists update an index.
        /// </summary>
        public ObservableCollection<SKDDItem> BathSinkList { get; set; }
        public int SelectedBathSink { get; set; }

        public ObservableCollection<SKDDItem> ShowerFaucetList { get; set; }
        public int SelectedShowerFaucet { get; set; }

        public ObservableCollection<SKDDItem> BathtubFaucetList { get; set; }
        public int SelectedBathtubFaucet { get; set; }

        public ObservableCollection<SKDDItem> BathSinkFaucetList { get; set; }
        public int SelectedBathSinkFaucet { get; set; }

        public ObservableCollection<SKDDItem> ToiletList { get; set; }
        public int SelectedToilet { get; set; }

        public ObservableCollection<SKDDItem> ToiletSeatList { get; set; }
        public int SelectedToiletSeat { get; set; }

        public ObservableCollection<SKDDItem> ShowerList { get; set; }  
        public int SelectedShower { get; set; }

        public ObservableCollection<SKDDItem> BathtubList { get; set; }
        public int SelectedBathtub { get; set; }

        public ObservableCollection<SKDDItem> XlShowerFaucetList { get; set; }
        public int SelectedXlShowerFaucet { get; set; }

        public ObservableCollection<SKDDItem> XlBathtubFaucetList { get; set; }
        public int SelectedXlBathtubFaucet { get; set; }

        public ObservableCollection<SKDDItem> XlShowerList { get; set; }
        public int SelectedXlShower { get; set; }

        public ObservableCollection<SKDDItem> XlBathtubList { get; set; }
        public int SelectedXlBathtub { get; set; }

        public ObservableCollection<SKDDItem> LaundrySinkFaucetList { get; set; }
        public int SelectedLaundrySinkFaucet { get; set; }

        public ObservableCollection<SKDDItem> LaundrySinkList { get; set; }
        public int SelectedLaundrySink { get; set; }

        public ObservableCollection<SKDDItem> WashingMachineHookupList { get; set; }
        public int SelectedWashingMachineHookup { get; set; }

        public ObservableCollection<SKDDItem> KitchenSinkFaucetList { get; set; }
        public int SelectedKitchenSinkFaucet { get; set; }

        public ObservableCollection<SKDDItem> KitchenSinkList { get; set; }
        public int SelectedKitchenSink { get; set; }

        public ObservableCollection<SKDDItem> DisposalList { get; set; }
        public int SelectedDisposal { get; set; }

        #endregion  // Data Collections

        /// <summary>
        /// Overrides the base hook with a new PlumbingOpts, the concrete type that every cast in
        /// this class expects _opts to be.
        /// </summary>
        protected override SketchOpts GetOptsCtrl()
        {
            return new PlumbingOpts();
        }

        /// <summary>
        /// Returns 0 only if skOpts is a PlumbingOpts and all twenty-three values equal this
        /// model's, and returns 1 otherwise, never a negative value. A null skOpts casts to null
        /// and yields 1, while a non-null object of another SketchOpts type throws at the cast.
        /// Strings compare by content. Example: if only Toilet differs, the chain stops at that
        /// test and returns 1.
        /// </summary>
        public override int CompareData(SketchOpts skOpts)
        {
            PlumbingOpts opt = (PlumbingOpts)skOpts;
            if (opt != null &&
                opt.AddFridgeWater == AddFridgeWater &&
                opt.AddLaundryFloorDrain == AddLaundryFloorDrain &&
                opt.BathSink == BathSink &&
                opt.BathSinkFaucet == BathSinkFaucet &&
                opt.Bathtub == Bathtub &&
                opt.BathtubFaucet == BathtubFaucet &&
                opt.DishwasherHookup == DishwasherHookup &&
                opt.Disposal == Disposal &&
                opt.Include2ndSink == Include2ndSink &&
                opt.IncludePlmRoughIn == IncludePlmRoughIn &&
                opt.KitchenSink == KitchenSink &&
                opt.KitchenSinkFaucet == KitchenSinkFaucet &&
                opt.LaundrySink == LaundrySink &&
                opt.LaundrySinkFaucet == LaundrySinkFaucet &&
                opt.Shower == Shower &&
                opt.ShowerFaucet == ShowerFaucet &&
                opt.Toilet == Toilet &&
                opt.ToiletSeat == ToiletSeat &&
                opt.WashingMachineHookup == WashingMachineHookup &&
                opt.XlBathtub == XlBathtub &&
                opt.XlBathtubFaucet == XlBathtubFaucet &&
                opt.XlShower == XlShower &&
                opt.XlShowerFaucet == XlShowerFaucet)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// The properties are read from _opts, so each line stores back a value _opts already has.
        /// These writes go to PlumbingOpts directly rather than through this model's setters, so no
        /// index is recomputed. The object returned is _opts itself, so later changes made through
        /// it appear in this model.
        /// </summary>
        public IPlumbingOpts GetOpts()
        {
            var opt = (PlumbingOpts)_opts;
            opt.AddFridgeWater = AddFridgeWater;
            opt.AddLaundryFloorDrain = AddLaundryFloorDrain;
            opt.BathSink = BathSink;
            opt.BathSinkFaucet = BathSinkFaucet;
            opt.Bathtub = Bathtub;
            opt.BathtubFaucet = BathtubFaucet;
            opt.DishwasherHookup = DishwasherHookup;
            opt.Disposal = Disposal;
            opt.Include2ndSink = Include2ndSink;
            opt.IncludePlmRoughIn = IncludePlmRoughIn;
            opt.KitchenSink = KitchenSink;
            opt.KitchenSinkFaucet = KitchenSinkFaucet;
            opt.LaundrySink = LaundrySink;
            opt.LaundrySinkFaucet = LaundrySinkFaucet;
            opt.Shower = Shower;
            opt.ShowerFaucet = ShowerFaucet;
            opt.Toilet = Toilet;
            opt.ToiletSeat = ToiletSeat;
            opt.WashingMachineHookup = WashingMachineHookup;
            opt.XlBathtub = XlBathtub;
            opt.XlBathtubFaucet = XlBathtubFaucet;
            opt.XlShower = XlShower;
            opt.XlShowerFaucet = XlShowerFaucet;

            return opt;
        }

        /// <summary>
        /// Each string assignment goes through this model's setter, so besides storing into _opts
        /// it also refreshes that string's selected index against whatever list is loaded now. A
        /// null opts throws on the first line.
        /// </summary>
        public void SetFields(IPlumbingOpts opts)
        {
            AddFridgeWater  = opts.AddFridgeWater;
            AddLaundryFloorDrain  = opts.AddLaundryFloorDrain;
            BathSink  = opts.BathSink;
            BathSinkFaucet  = opts.BathSinkFaucet;
            Bathtub  = opts.Bathtub;
            BathtubFaucet  = opts.BathtubFaucet;
            DishwasherHookup  = opts.DishwasherHookup;
            Disposal  = opts.Disposal;
            Include2ndSink  = opts.Include2ndSink;
            IncludePlmRoughIn  = opts.IncludePlmRoughIn;
            KitchenSink  = opts.KitchenSink;
            KitchenSinkFaucet  = opts.KitchenSinkFaucet;
            LaundrySink  = opts.LaundrySink;
            LaundrySinkFaucet  = opts.LaundrySinkFaucet;
            Shower  = opts.Shower;
            ShowerFaucet  = opts.ShowerFaucet;
            Toilet  = opts.Toilet;
            ToiletSeat  = opts.ToiletSeat;
            WashingMachineHookup  = opts.WashingMachineHookup;
            XlBathtub  = opts.XlBathtub;
            XlBathtubFaucet  = opts.XlBathtubFaucet;
            XlShower  = opts.XlShower;
            XlShowerFaucet  = opts.XlShowerFaucet;
        }

        /// <summary>
        /// The load order differs from the property order but has no effect, because each list and
        /// index pair depends only on its own key and value. Each index is computed after its list
        /// is assigned, so values present before this call get a correct position.
        /// </summary>
        public override void LoadComboLists()
        {
            // The key passed to LoadSKDDItems selects which items fill the list. Each of the
            // eighteen lists below uses a different key.
            BathSinkList = LoadSKDDItems("SKDDBS");
            SelectedBathSink = GetSelectedIndex(BathSinkList, BathSink);
 
            ShowerFaucetList = LoadSKDDItems("SKDDBSHF");
            SelectedShowerFaucet = GetSelectedIndex(ShowerFaucetList, ShowerFaucet);

            BathtubFaucetList = LoadSKDDItems("SKDDBTF");
            SelectedBathtubFaucet = GetSelectedIndex(BathtubFaucetList, BathtubFaucet);

            BathSinkFaucetList = LoadSKDDItems("SKDDBSF");
            SelectedBathSinkFaucet = GetSelectedIndex(BathSinkFaucetList, BathSinkFaucet);

            ToiletList = LoadSKDDItems("SKDDBTL");
            SelectedToilet = GetSelectedIndex(ToiletList, Toilet);

            ToiletSeatList = LoadSKDDItems("SKDDBTLS");
            SelectedToiletSeat = GetSelectedIndex(ToiletSeatList, ToiletSeat);

            ShowerList = LoadSKDDItems("SKDDBSH");
            SelectedShower = GetSelectedIndex(ShowerList, Shower);

            BathtubList = LoadSKDDItems("SKDDBT");
            SelectedBathtub = GetSelectedIndex(BathtubList, Bathtub);

            // From here on the Xl, laundry and kitchen lists load in the same load-then-index
            // order as the bath lists above.
            XlShowerFaucetList = LoadSKDDItems("SKDDOBSF");
            SelectedXlShowerFaucet = GetSelectedIndex(XlShowerFaucetList, XlShowerFaucet);

            XlBathtubFaucetList = LoadSKDDItems("SKDDOBTF");
            SelectedXlBathtubFaucet = GetSelectedIndex(XlBathtubFaucetList, XlBathtubFaucet);

            XlShowerList = LoadSKDDItems("SKDDOBS");
            SelectedXlShower = GetSelectedIndex(XlShowerList, XlShower);

            XlBathtubList = LoadSKDDItems("SKDDOBT");
            SelectedXlBathtub = GetSelectedIndex(XlBathtubList, XlBathtub);

            LaundrySinkFaucetList = LoadSKDDItems("SKDDLF");
            SelectedLaundrySinkFaucet = GetSelectedIndex(LaundrySinkFaucetList, LaundrySinkFaucet);

            LaundrySinkList = LoadSKDDItems("SKDDLS");
            SelectedLaundrySink = GetSelectedIndex(LaundrySinkList, LaundrySink);

            WashingMachineHookupList = LoadSKDDItems("SKDDLWMH");
            SelectedWashingMachineHookup = GetSelectedIndex(WashingMachineHookupList, WashingMachineHookup);

            KitchenSinkFaucetList = LoadSKDDItems("SKDDKF");
            SelectedKitchenSinkFaucet = GetSelectedIndex(KitchenSinkFaucetList, KitchenSinkFaucet);

            KitchenSinkList = LoadSKDDItems("SKDDKS");
            SelectedKitchenSink = GetSelectedIndex(KitchenSinkList, KitchenSink);

            // Disposal is the last list, so after this call all eighteen lists are assigned and
            // every index matches the current value.
            DisposalList = LoadSKDDItems("SKDDKD");
            SelectedDisposal = GetSelectedIndex(DisposalList, Disposal);
        }
    }
}
