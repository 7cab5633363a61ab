using System.Collections.ObjectModel;
using Core.Data.Estimation;
using Sketch.Interface;
using Sketch.MP.Settings.Model;

namespace Sketch.MP.Settings.Presenter
{
    /// <summary>
    /// Presenter for heating and cooling items; each item has a Do flag, a type name, and for most
    /// items a room grouping.
    /// </summary>
    public class SketchHVACOptsCtrlPresenter : PreferencePagePresenter<SketchHVACOptsCtrlModel>
    {
        public SketchHVACOptsCtrlPresenter(SketchHVACOptsCtrlModel model) : base(model)
        {
        }

        public bool DoAddlItem
        {
            get
            {
                return _model.DoAddlItem;
            }
            set
            {
                _model.DoAddlItem = value;
                OnChange("DoAddlItem");
            }
        }

        public bool DoCool
        {
            get
            {
                return _model.DoCool;
            }
            set
            {
                _model.DoCool = value;
                OnChange("DoCool");
            }
        }

        public bool DoDryerVent
        {
            get
            {
                return _model.DoDryerVent;
            }
            set
            {
                _model.DoDryerVent = value;
                OnChange("DoDryerVent");
            }
        }

        public bool DoDuct
        {
            get
            {
                return _model.DoDuct;
            }
            set
            {
                _model.DoDuct = value;
                OnChange("DoDuct");
            }
        }

        public bool DoHeat
        {
            get
            {
                return _model.DoHeat;
            }
            set
            {
                _model.DoHeat = value;
                OnChange("DoHeat");
            }
        }

        public bool DoTstat
        {
            get
            {
                return _model.DoTstat;
            }
            set
            {
                _model.DoTstat = value;
                OnChange("DoTstat");
            }
        }

        public string AddlItem
        {
            get {
                return _model.AddlItem;
            }
            set {
                _model.AddlItem = value;
                OnChange("AddlItem");
            }
        }

        public string Cool
        {
            get {
                return _model.Cool;
            }
            set {
                _model.Cool = value;
                OnChange("Cool");
            }
        }

        public string DryerVent
        {
            get {
                return _model.DryerVent;
            }
            set {
                _model.DryerVent = value;
                OnChange("DryerVent");
            }
        }

        public string Duct
        {
            get {
                return _model.Duct;
            }
            set {
                _model.Duct = value;
                OnChange("Duct");
            }
        }

        public string Heat
        {
            get {
                return _model.Heat;
            }
            set {
                _model.Heat = value;
                OnChange("Heat");
            }
        }

        public string Tstat
        {
            get {
                return _model.Tstat;
            }
            set {
                _model.Tstat = value;
                OnChange("Tstat");
            }
        }

        public GroupingType AddlItemRoom
        {
            get {
                return _model.AddlItemRoom;
            }
            set {
                _model.AddlItemRoom = value;
                OnChange("AddlItemRoom");
            }
        }

        public GroupingType CoolRoom
        {
            get {
                return _model.CoolRoom;
            }
            set {
                _model.CoolRoom = value;
                OnChange("CoolRoom");
            }
        }

        public GroupingType DryerVentRoom
        {
            get {
                return _model.DryerVentRoom;
            }
            set {
                _model.DryerVentRoom = value;
                OnChange("DryerVentRoom");
            }
        }

        public GroupingType HeatRoom
        {
            get {
                return _model.HeatRoom;
            }
            set {
                _model.HeatRoom = value;
                OnChange("HeatRoom");
            }
        }

        public GroupingType TstatRoom
        {
            get {
                return _model.TstatRoom;
            }
            set {
                _model.TstatRoom = value;
                OnChange("TstatRoom");
            }
        }

        /// <summary>
        /// Gets a collection of room names.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<string> RoomsList
        {
            get { return _model.RoomsList; }
        }

        /// <summary>
        /// Gets a collection of addl item types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> AddlItemList
        {
            get { return _model.AddlItemList; }
        }

        /// <summary>
        /// Gets/sets the addl item type index into AddlItemList.
        /// </summary>
        public int SelectedAddlItem
        {
            get
            {
                return _model.SelectedAddlItem;
            }
            set
            {
                _model.SelectedAddlItem = value;
                // The index must be within AddlItemList; the model stores the index before this
                // lookup can throw.
                AddlItem = AddlItemList[SelectedAddlItem].PersistName;
                OnChange("SelectedAddlItem");
            }
        }

        /// <summary>
        /// Gets/sets the addl item room index into RoomsList.
        /// </summary>
        public int SelectedAddlItemRoom
        {
            get
            {
                return _model.SelectedAddlItemRoom;
            }
            set
            {
                _model.SelectedAddlItemRoom = value;
                // Turns the index into a room name and then into a grouping; a name missing from
                // RoomsDictionary throws KeyNotFoundException after the index has already been
                // stored.
                AddlItemRoom = _model.RoomsDictionary[RoomsList[SelectedAddlItemRoom]];
                OnChange("SelectedAddlItemRoom");
            }
        }

        /// <summary>
        /// Gets a collection of cool types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> CoolList
        {
            get { return _model.CoolList; }
        }

        /// <summary>
        /// Gets/sets the cool item type index into CoolList.
        /// </summary>
        public int SelectedCool
        {
            get
            {
                return _model.SelectedCool;
            }
            set
            {
                _model.SelectedCool = value;
                // The index must be within CoolList; the model stores the index before this lookup
                // can throw.
                Cool = CoolList[SelectedCool].PersistName;
                OnChange("SelectedCool");
            }
        }

        /// <summary>
        /// Gets/sets the cool item room index into RoomsList.
        /// </summary>
        public int SelectedCoolRoom
        {
            get
            {
                return _model.SelectedCoolRoom;
            }
            set
            {
                _model.SelectedCoolRoom = value;
                // The room name at this index must be a key in RoomsDictionary, or the lookup
                // throws after the index has been stored.
                CoolRoom = _model.RoomsDictionary[RoomsList[SelectedCoolRoom]];
                OnChange("SelectedCoolRoom");
            }
        }

        /// <summary>
        /// Gets a collection of heat types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> HeatList
        {
            get { return _model.HeatList; }
        }

        /// <summary>
        /// Gets/sets the heat item type index into heatList.
        /// </summary>
        public int SelectedHeat
        {
            get
            {
                return _model.SelectedHeat;
            }
            set
            {
                _model.SelectedHeat = value;
                // The index must be within HeatList; the model stores the index before this lookup
                // can throw.
                Heat = HeatList[SelectedHeat].PersistName;
                OnChange("SelectedHeat");
            }
        }

        /// <summary>
        /// Gets/sets the heat item room index into RoomsList.
        /// </summary>
        public int SelectedHeatRoom
        {
            get
            {
                return _model.SelectedHeatRoom;
            }
            set
            {
                _model.SelectedHeatRoom = value;
                // The room name at this index must be a key in RoomsDictionary, or the lookup
                // throws after the index has been stored.
                HeatRoom = _model.RoomsDictionary[RoomsList[SelectedHeatRoom]];
                OnChange("SelectedHeatRoom");
            }
        }

        /// <summary>
        /// Gets a collection of duct types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> DuctList
        {
            get { return _model.DuctList; }
        }

        /// <summary>
        /// Gets/sets the duct item type index into DuctList.
        /// </summary>
        public int SelectedDuct
        {
            get
            {
                return _model.SelectedDuct;
            }
            set
            {
                _model.SelectedDuct = value;
                // Duct has no room property, unlike the other items.
                Duct = DuctList[SelectedDuct].PersistName;
                OnChange("SelectedDuct");
            }
        }

        /// <summary>
        /// Gets a collection of tstat types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> TstatList
        {
            get { return _model.TstatList; }
        }

        /// <summary>
        /// Gets/sets the tstat item type index into TstatList.
        /// </summary>
        public int SelectedTstat
        {
            get
            {
                return _model.SelectedTstat;
            }
            set
            {
                _model.SelectedTstat = value;
                // The index must be within TstatList; the model stores the index before this
                // lookup can throw.
                Tstat = TstatList[SelectedTstat].PersistName;
                OnChange("SelectedTstat");
            }
        }

        /// <summary>
        /// Gets/sets the tstat item room index into RoomsList.
        /// </summary>
        public int SelectedTstatRoom
        {
            get
            {
                return _model.SelectedTstatRoom;
            }
            set
            {
                _model.SelectedTstatRoom = value;
                // The room name at this index must be a key in RoomsDictionary, or the lookup
                // throws after the index has been stored.
                TstatRoom = _model.RoomsDictionary[RoomsList[SelectedTstatRoom]];
                OnChange("SelectedTstatRoom");
            }
        }

        /// <summary>
        /// Gets a collection of dryer vent types.
        /// </summary>
        /// <remarks>Mainly used to populate a comboBox selection.</remarks>
        public ObservableCollection<SKDDItem> DryerList
        {
            get { return _model.DryerList; }
        }

        /// <summary>
        /// Gets/sets the dryer vent item type index into DryerList.
        /// </summary>
        public int SelectedDryer
        {
            get
            {
                return _model.SelectedDryer;
            }
            set
            {
                _model.SelectedDryer = value;
                // The index must be within DryerList; the model stores the index before this
                // lookup can throw.
                DryerVent = DryerList[SelectedDryer].PersistName;
                OnChange("SelectedDryer");
            }
        }

        /// <summary>
        /// Gets/sets the dryer vent item room index into RoomsList.
        /// </summary>
        public int SelectedDryerRoom
        {
            get
            {
                return _model.SelectedDryerRoom;
            }
            set
            {
                _model.SelectedDryerRoom = value;
                // The room name at this index must be a key in RoomsDictionary, or the lookup
                // throws after the index has been stored.
                DryerVentRoom = _model.RoomsDictionary[RoomsList[SelectedDryerRoom]];
                OnChange("SelectedDryerRoom");
            }
        }

        public IHVACOpts GetOpts()
        {
            return _model.GetOpts();
        }

        /// <summary>
        /// Passes the options to the model and raises no change notifications;
        /// SetDefaultRoomSelection can be used afterwards to push the room values to the view.
        /// </summary>
        public void SetFields(IHVACOpts opts)
        {
            _model.SetFields(opts);
        }

        /// <summary>
        /// Only room groupings are re-notified here; the item types and Do flags are not.
        /// </summary>
        public void SetDefaultRoomSelection()
        {
            // Re-assigning each room raises its change notification so the bound combo boxes pick up the current selection.
            HeatRoom = HeatRoom;
            CoolRoom = CoolRoom;
            DryerVentRoom = DryerVentRoom;
            TstatRoom = TstatRoom;
            AddlItemRoom = AddlItemRoom;
        }
    }
}
