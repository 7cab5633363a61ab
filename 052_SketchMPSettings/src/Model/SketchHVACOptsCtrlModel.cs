/*
 * Exposes HVAC estimating choices as properties that read and write an HVACOpts held in the base
 * class's _opts. These cover heat, cool, duct, thermostat, dryer vent and an additional item, each
 * with an on/off switch and most with a room. Item choices are strings matched against keyed pick
 * lists. Room choices are GroupingType values stored as ints and matched against a name-sorted
 * room list built from the grouping types. Setters keep each combo's selected index in step with
 * the stored value, so the lists must be loaded before rooms are set. SetFields, GetOpts and
 * CompareData move and compare values between the model and other options objects.
 */
namespace Sketch.MP.Settings.Model {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Core.Data.Estimation;
    using Sketch.Interface;

    public class SketchHVACOptsCtrlModel : SketchOptionsCtrlModel {

        #region Properties

        /// <summary>
        /// Each Do flag reads and writes the matching switch on _opts, which must be an HVACOpts.
        /// </summary>
        public bool DoAddlItem {
            get { return ((HVACOpts)_opts).DoAddlItem; }
            set { ((HVACOpts)_opts).DoAddlItem = value; }
        }
        public bool DoCool {
            get { return ((HVACOpts)_opts).DoCool; }
            set { ((HVACOpts)_opts).DoCool = value; }
        }
        public bool DoDryerVent {
            get { return ((HVACOpts)_opts).DoDryerVent; }
            set { ((HVACOpts)_opts).DoDryerVent = value; }
        }
        public bool DoDuct {
            get { return ((HVACOpts)_opts).DoDuct; }
            set { ((HVACOpts)_opts).DoDuct = value; }
        }
        public bool DoHeat {
            get { return ((HVACOpts)_opts).DoHeat; }
            set { ((HVACOpts)_opts).DoHeat = value; }
        }
        public bool DoTstat {
            get { return ((HVACOpts)_opts).DoTstat; }
            set { ((HVACOpts)_opts).DoTstat = value; }
        }
        /// <summary>
        /// Storing the item text also recomputes SelectedAddlItem against AddlItemList. The other
        /// item setters below do the same for their own lists.
        /// </summary>
        public string AddlItem {
            get { return ((HVACOpts)_opts).AddlItem; }
            set {
                ((HVACOpts)_opts).AddlItem = value;
                this.SelectedAddlItem = GetSelectedIndex(this.AddlItemList, this.AddlItem);
            }
        }
        public string Cool {
            get { return ((HVACOpts)_opts).Cool; }
            set {
                ((HVACOpts)_opts).Cool = value;
                this.SelectedCool = GetSelectedIndex(this.CoolList, this.Cool);
            }
        }
        public string DryerVent {
            get { return ((HVACOpts)_opts).DryerVent; }
            set {
                ((HVACOpts)_opts).DryerVent = value;
                this.SelectedDryer = GetSelectedIndex(this.DryerList, this.DryerVent);
            }
        }
        public string Duct {
            get { return ((HVACOpts)_opts).Duct; }
            set {
                ((HVACOpts)_opts).Duct = value;
                this.SelectedDuct = GetSelectedIndex(this.DuctList, this.Duct);
            }
        }
        public string Heat {
            get { return ((HVACOpts)_opts).Heat; }
            set {
                ((HVACOpts)_opts).Heat = value;
                this.SelectedHeat = GetSelectedIndex(this.HeatList, this.Heat);
            }
        }
        public string Tstat {
            get { return ((HVACOpts)_opts).Tstat; }
            set {
                ((HVACOpts)_opts).Tstat = value;
                this.SelectedTstat = GetSelectedIndex(this.TstatList, this.Tstat);
            }
        }

        /// <summary>
        /// HVACOpts keeps the room as an int, which the getter casts to GroupingType and the setter
        /// casts back. The setter then walks RoomsList in name order, looks up each name in
        /// RoomsDictionary, and takes the first position whose type matches. Both collections must
        /// already be built. Example: if the sorted names are A, B, C for types 7, 2, 4, storing
        /// type 4 sets SelectedAddlItemRoom to 2. A type not in the list leaves the index
        /// unchanged.
        /// </summary>
        public GroupingType AddlItemRoom {
            get { return (GroupingType)((HVACOpts)_opts).AddlItemRoom; }
            set {
                ((HVACOpts)_opts).AddlItemRoom = (int)value;
                for (int i = 0; i < this.RoomsDictionary.Count; i++) {
                    if (this.RoomsDictionary[this.RoomsList[i]] == this.AddlItemRoom) {
                        this.SelectedAddlItemRoom = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Same lookup as AddlItemRoom, updating SelectedCoolRoom instead.
        /// </summary>
        public GroupingType CoolRoom {
            get { return (GroupingType)((HVACOpts)_opts).CoolRoom; }
            set {
                ((HVACOpts)_opts).CoolRoom = (int)value;
                for (int i = 0; i < this.RoomsDictionary.Count; i++) {
                    if (this.RoomsDictionary[this.RoomsList[i]] == this.CoolRoom) {
                        this.SelectedCoolRoom = i;
                        break;
                    }
                }
            }
        }
        public GroupingType DryerVentRoom {
            get { return (GroupingType)((HVACOpts)_opts).DryerVentRoom; }
            set {
                ((HVACOpts)_opts).DryerVentRoom = (int)value;
                for (int i = 0; i < this.RoomsDictionary.Count; i++) {
                    if (this.RoomsDictionary[this.RoomsList[i]] == this.DryerVentRoom) {
                        this.SelectedDryerRoom = i;
                        break;
                    }
                }
            }
        }
        public GroupingType HeatRoom {
            get { return (GroupingType)((HVACOpts)_opts).HeatRoom; }
            set {
                ((HVACOpts)_opts).HeatRoom = (int)value;
                for (int i = 0; i < this.RoomsDictionary.Count; i++) {
                    if (this.RoomsDictionary[this.RoomsList[i]] == this.HeatRoom) {
                        this.SelectedHeatRoom = i;
                        break;
                    }
                }
            }
        }
        public GroupingType TstatRoom {
            get { return (GroupingType)((HVACOpts)_opts).TstatRoom; }
            set {
                ((HVACOpts)_opts).TstatRoom = (int)value;
                for (int i = 0; i < this.RoomsDictionary.Count; i++) {
                    if (this.RoomsDictionary[this.RoomsList[i]] == this.TstatRoom) {
                        this.SelectedTstatRoom = i;
                        break;
                    }
                }
            }
        }

        #endregion Properties

        #region Lists/Selected 

        /// <summary>
        /// Maps each room's display name to its GroupingType. RoomsList holds the same names
        /// sorted, so a RoomsList position is the combo index and the dictionary turns it back into
        /// a type.
        /// </summary>
        public Dictionary<string, GroupingType> RoomsDictionary { get; set; }
        public ObservableCollection<string> RoomsList { get; set; }
        public ObservableCollection<SKDDItem> AddlItemList { get; set; }
        /// <summary>
        /// Selected indices are plain properties, and nothing in this class writes a changed index
        /// back into _opts.
        /// </summary>
        public int SelectedAddlItem { get; set; }
        public int SelectedAddlItemRoom { get; set; }
        public ObservableCollection<SKDDItem> CoolList { get; set; }
        public int SelectedCool { get; set; }
        public int SelectedCoolRoom { get; set; }
        public ObservableCollection<SKDDItem> HeatList { get; set; }
        public int SelectedHeat { get; set; }
        public int SelectedHeatRoom { get; set; }
        public ObservableCollection<SKDDItem> DuctList { get; set; }
        public int SelectedDuct { get; set; }
        public ObservableCollection<SKDDItem> TstatList { get; set; }
        public int SelectedTstat { get; set; }
        public int SelectedTstatRoom { get; set; }
        public ObservableCollection<SKDDItem> DryerList { get; set; }
        public int SelectedDryer { get; set; }
        public int SelectedDryerRoom { get; set; }

        #endregion Lists / Selected

        #region Load/Save/Compare

        /// <summary>
        /// Supplies a fresh HVACOpts, the type every property here casts _opts to.
        /// </summary>
        protected override SketchOpts GetOptsCtrl() {
            return new HVACOpts();
        }
        /// <summary>
        /// Returns 0 when all seventeen fields match, with rooms compared as ints, and 1 otherwise.
        /// skOpts must be a non-null HVACOpts, because its fields are read with no null check and
        /// another subtype fails the cast.
        /// </summary>
        public override int CompareData(SketchOpts skOpts) {
            HVACOpts opts = (HVACOpts)skOpts;
            if (opts.AddlItem == this.AddlItem
                && opts.AddlItemRoom == (int)this.AddlItemRoom
                && opts.Cool == this.Cool
                && opts.CoolRoom == (int)this.CoolRoom
                && opts.DoAddlItem == this.DoAddlItem
                && opts.DoCool == this.DoCool
                && opts.DoDryerVent == this.DoDryerVent
                && opts.DoDuct == this.DoDuct
                && opts.DoHeat == this.DoHeat
                && opts.DoTstat == this.DoTstat
                && opts.DryerVent == this.DryerVent
                && opts.DryerVentRoom == (int)this.DryerVentRoom
                && opts.Duct == this.Duct
                && opts.Heat == this.Heat
                && opts.HeatRoom == (int)this.HeatRoom
                && opts.Tstat == this.Tstat
                && opts.TstatRoom == (int)this.TstatRoom) {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Writes each value onto the same _opts it was read from and returns that instance, so the
        /// caller shares the model's object.
        /// </summary>
        public IHVACOpts GetOpts() {
            HVACOpts opts = (HVACOpts)_opts;
            opts.AddlItem = this.AddlItem;
            opts.AddlItemRoom = (int)this.AddlItemRoom;
            opts.Cool = this.Cool;
            opts.CoolRoom = (int)this.CoolRoom;
            opts.DoAddlItem = this.DoAddlItem;
            opts.DoCool = this.DoCool;
            opts.DoDryerVent = this.DoDryerVent;
            opts.DoDuct = this.DoDuct;
            opts.DoHeat = this.DoHeat;
            opts.DoTstat = this.DoTstat;
            opts.DryerVent = this.DryerVent;
            opts.DryerVentRoom = (int)this.DryerVentRoom;
            opts.Duct = this.Duct;
            opts.Heat = this.Heat;
            opts.HeatRoom = (int)this.HeatRoom;
            opts.Tstat = this.Tstat;
            opts.TstatRoom = (int)this.TstatRoom;
            return opts;
        }
        /// <summary>
        /// Uses the setters, so each item and room index is refreshed as values arrive.
        /// LoadComboLists must have run first, because the room setters walk RoomsDictionary and
        /// RoomsList.
        /// </summary>
        public void SetFields(IHVACOpts opts) {
            this.DoAddlItem = opts.DoAddlItem;
            this.DoCool = opts.DoCool;
            this.DoDryerVent = opts.DoDryerVent;
            this.DoDuct = opts.DoDuct;
            this.DoHeat = opts.DoHeat;
            this.DoTstat = opts.DoTstat;
            this.AddlItem = opts.AddlItem;
            this.AddlItemRoom = (GroupingType)opts.AddlItemRoom;
            this.Cool = opts.Cool;
            this.CoolRoom = (GroupingType)opts.CoolRoom;
            this.DryerVent = opts.DryerVent;
            this.DryerVentRoom = (GroupingType)opts.DryerVentRoom;
            this.Duct = opts.Duct;
            this.Heat = opts.Heat;
            this.HeatRoom = (GroupingType)opts.HeatRoom;
            this.Tstat = opts.Tstat;
            this.TstatRoom = (GroupingType)opts.TstatRoom;
        }
        #endregion Load/Save/Compare

        #region Load Lists

        /// <summary>
        /// LoadGroupTypes rebuilds the room collections and resets every room index to 0. Each room
        /// property is then assigned to itself, which reruns its setter and reselects the stored
        /// room. After that, each item list is loaded from its key and matched to the current text.
        /// </summary>
        public override void LoadComboLists() {
            this.LoadGroupTypes();
            this.AddlItemRoom = this.AddlItemRoom;
            this.CoolRoom = this.CoolRoom;
            this.DryerVentRoom = this.DryerVentRoom;
            this.HeatRoom = this.HeatRoom;
            this.TstatRoom = this.TstatRoom;
            //Heat
            this.HeatList = this.LoadSKDDItems("SKDDHH");
            this.SelectedHeat = GetSelectedIndex(this.HeatList, this.Heat);
            //Cool
            this.CoolList = this.LoadSKDDItems("SKDDHC");
            this.SelectedCool = GetSelectedIndex(this.CoolList, this.Cool);
            //Duct
            this.DuctList = this.LoadSKDDItems("SKDDHD");
            this.SelectedDuct = GetSelectedIndex(this.DuctList, this.Duct);
            //DryeerVent Types
            this.DryerList = this.LoadSKDDItems("SKDDHDV");
            this.SelectedDryer = GetSelectedIndex(this.DryerList, this.DryerVent);
            //Tstat
            this.TstatList = this.LoadSKDDItems("SKDDHT");
            this.SelectedTstat = GetSelectedIndex(this.TstatList, this.Tstat);
            //AddlItem
            this.AddlItemList = this.LoadSKDDItems("SKDDHAI");
            this.SelectedAddlItem = GetSelectedIndex(this.AddlItemList, this.AddlItem);
        }

        /// <summary>
        /// Tries every GroupingType from 0 through 32 and skips the sketch ceiling, flooring and
        /// wall types and any type with no UI name. The rest are keyed by name, and Dictionary.Add
        /// throws if two types share a name. The names are then sorted with the default string
        /// comparer, so list order need not follow enum order.
        /// </summary>
        private void LoadGroupTypes() {
            GroupingRoutines grpRoutines = new GroupingRoutines();
            List<string> rooms = new List<string>();
            this.RoomsDictionary = new Dictionary<string, GroupingType>();

            for (int i = 0; i < 33; i++) {
                var type = (GroupingType)i;
                if (IsValidGrpType(type)) {
                    var value = grpRoutines.GetUIName(type);
                    if (value != null) {
                        this.RoomsDictionary.Add(value, type);
                        rooms.Add(value);
                    }
                }
            }
            rooms.Sort();
            this.RoomsList = new ObservableCollection<string>(rooms);
            this.SelectedAddlItemRoom = 0;
            this.SelectedCoolRoom = 0;
            this.SelectedDryerRoom = 0;
            this.SelectedHeatRoom = 0;
            this.SelectedTstatRoom = 0;
        }
        /// <summary>
        /// Returns false only for the three sketch grouping types; every other value counts as a
        /// room, including values with no named member.
        /// </summary>
        private static bool IsValidGrpType(GroupingType type) {

            switch (type) {
                case GroupingType.SketchCeiling:
                case GroupingType.SketchFlooring:
                case GroupingType.SketchWall:
                    return false;
                default:
                    break;
            }
            return true;
        }
        #endregion Load Lists
    }
}
