/*
 * Groups the HVAC items a sketch can price: ducts, thermostat, heat, cooling, dryer vent and one
 * additional item. Each item has an on/off flag and a persisted name, and every item except the
 * duct also has a room grouping. SetDefaults fills all of these in one pass, taking the names from
 * the price list for the given profile. Each public property carries a PersistAs key. Room
 * groupings are held as SktGroupingType but read and written as int.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.Interface
{
	public class HVACOpts : SketchOpts, IHVACOpts
	{
		/// <summary>
		/// Turns on duct, thermostat, heat and dryer vent, and turns off cooling and the additional
		/// item. A name is still looked up for the items that are off, so every name field is
		/// filled once this returns.
		/// </summary>
		internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
			_doDuct = true;
			_duct = GetDefaultPersistName(pl, profileCode, translator, "SKDDHD");
			_doTstat = true;
			_tstat = GetDefaultPersistName(pl, profileCode, translator, "SKDDHT");
			// The thermostat uses First, the dryer vent uses Laundry, and heat, cooling and the
			// additional item use AllRooms.
			_tstatRoom = SktGroupingType.First;
			_doHeat = true;
			_heat = GetDefaultPersistName(pl, profileCode, translator, "SKDDHH");
			_heatRoom = SktGroupingType.AllRooms;
			_doCool = false;
			_cool = GetDefaultPersistName(pl, profileCode, translator, "SKDDHC");
			_coolRoom = SktGroupingType.AllRooms;
			_doDryerVent = true;
			_dryerVent = GetDefaultPersistName(pl, profileCode, translator, "SKDDHDV");
			_dryerVentRoom = SktGroupingType.Laundry;
			_doAddlItem = false;
			_addlItem = GetDefaultPersistName(pl, profileCode, translator, "SKDDHAI");
			_addlItemRoom = SktGroupingType.AllRooms;
		}
		/// <summary>
		/// The duct has only a flag and a name; unlike the other items it has no room grouping.
		/// </summary>
		private bool _doDuct;
		[PersistAs("HvacDoDuct")]
		public bool DoDuct
		{
			get
			{
				return _doDuct;
			}
			set
			{
				_doDuct = value;
			}
		}

		private string _duct;
		[PersistAs("HvacDuct")]
		public string Duct
		{
			get
			{
				return _duct;
			}
			set
			{
				_duct = value;
			}
		}

		private bool _doTstat;
		[PersistAs("HvacDoTstat")]
		public bool DoTstat
		{
			get
			{
				return _doTstat;
			}
			set
			{
				_doTstat = value;
			}
		}

		private string _tstat;
		[PersistAs("HvacTstat")]
		public string Tstat
		{
			get
			{
				return _tstat;
			}
			set
			{
				_tstat = value;
			}
		}

		/// <summary>
		/// The int setter casts without a range check, so any integer is stored as it is; for
		/// example, 99 becomes (SktGroupingType)99 and reads back as 99.
		/// </summary>
		private SktGroupingType _tstatRoom;
		[PersistAs("HvacTstatRoom")]
		public int TstatRoom
		{
			get
			{
				return (int)_tstatRoom;
			}
			set
			{
				_tstatRoom = (SktGroupingType)value;
			}
		}

		private bool _doHeat;
		[PersistAs("HvacDoHeat")]
		public bool DoHeat
		{
			get
			{
				return _doHeat;
			}
			set
			{
				_doHeat = value;
			}
		}

		private string _heat;
		[PersistAs("HvacHeat")]
		public string Heat
		{
			get
			{
				return _heat;
			}
			set
			{
				_heat = value;
			}
		}

		private SktGroupingType _heatRoom;
		[PersistAs("HvacHeatRoom")]
		public int HeatRoom
		{
			get
			{
				return (int)_heatRoom;
			}
			set
			{
				_heatRoom = (SktGroupingType)value;
			}
		}

		private bool _doCool;
		[PersistAs("HvacDoCool")]
		public bool DoCool
		{
			get
			{
				return _doCool;
			}
			set
			{
				_doCool = value;
			}
		}

		private string _cool;
		[PersistAs("HvacCool")]
		public string Cool
		{
			get
			{
				return _cool;
			}
			set
			{
				_cool = value;
			}
		}

		private SktGroupingType _coolRoom;
		[PersistAs("HvacCoolRoom")]
		public int CoolRoom
		{
			get
			{
				return (int)_coolRoom;
			}
			set
			{
				_coolRoom = (SktGroupingType)value;
			}
		}

		private bool _doDryerVent;
		[PersistAs("HvacDoDryerVent")]
		public bool DoDryerVent
		{
			get
			{
				return _doDryerVent;
			}
			set
			{
				_doDryerVent = value;
			}
		}

		private string _dryerVent;
		[PersistAs("HvacDryerVent")]
		public string DryerVent
		{
			get
			{
				return _dryerVent;
			}
			set
			{
				_dryerVent = value;
			}
		}

		private SktGroupingType _dryerVentRoom;
		[PersistAs("HvacDryerVentRoom")]
		public int DryerVentRoom
		{
			get
			{
				return (int)_dryerVentRoom;
			}
			set
			{
				_dryerVentRoom = (SktGroupingType)value;
			}
		}

		private bool _doAddlItem;
		[PersistAs("HvacDoAddlItem")]
		public bool DoAddlItem
		{
			get
			{
				return _doAddlItem;
			}
			set
			{
				_doAddlItem = value;
			}
		}

		private string _addlItem;
		[PersistAs("HvacAddlItem")]
		public string AddlItem
		{
			get
			{
				return _addlItem;
			}
			set
			{
				_addlItem = value;
			}
		}

		private SktGroupingType _addlItemRoom;
		[PersistAs("HvacAddlItemRoom")]
		public int AddlItemRoom
		{
			get
			{
				return (int)_addlItemRoom;
			}
			set
			{
				_addlItemRoom = (SktGroupingType)value;
			}
		}
	}
}
