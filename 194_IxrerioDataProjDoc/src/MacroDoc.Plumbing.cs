/*
 * Stores plumbing options as attributes of a PLUMBING element, each property mapping one static
 * XMLTag to one attribute through the inherited ReadBool, ReadString and Write calls. Five boolean
 * flags select hookups and rough-in work, and eighteen string properties each hold the item chosen
 * for a fixture or faucet. DoConversion upgrades documents below data version 3 by replacing old
 * integer values in those strings with item codes, which GetCode takes from the UK or US plumbing
 * table depending on the running build. The class has no instance fields; every value lives in the
 * attributes.
 */
namespace Ixrerio.Data.ProjDoc
{
	// system

	// core
	using Core.Data;
	using Core.Sys;
	
	// sketch
	using Sketch.Interface;
	using Sketch.CoreInterface;
	using Sketch.CoreEnumerations;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class MacroPlumbingDoc : XactDoc, IPlumbingOpts
	{
		#region Construction

		/// <summary>
		/// The parameterless and parent overloads both pass TAG_NAME; the peer overload hands only
		/// the source document to the base.
		/// </summary>
		public MacroPlumbingDoc() : base(TAG_NAME) { }
		public MacroPlumbingDoc(MacroPlumbingDoc peer) : base(peer) { }
		public MacroPlumbingDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		/// <summary>
		/// Returns the same TAG_NAME the constructors pass, so the element tag is fixed for the
		/// class.
		/// </summary>
		protected override XMLTag EleTag
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return MacroPlumbingDoc.TAG_NAME;
			}

		}

		#endregion

		#region Data Interface - Constants

		/// <summary>
		/// TAG_NAME names the element and each ATTR_ field names one attribute; changing a string
		/// changes which attribute the matching property reads and writes.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PLUMBING");
		internal static readonly XMLTag ATTR_ADD_FRIDGE_WATER = XMLTagStrings.GetTag("addFridgeWater");
		internal static readonly XMLTag ATTR_ADD_FLOOR_DRAIN = XMLTagStrings.GetTag("addFloorDrain");
		internal static readonly XMLTag ATTR_INCL_2ND_SINK = XMLTagStrings.GetTag("incl2ndSink");
		internal static readonly XMLTag ATTR_INCL_PLM_ROUGHIN = XMLTagStrings.GetTag("inclPlmRoughin");
		internal static readonly XMLTag ATTR_DISHWASHER_HU = XMLTagStrings.GetTag("dishwasherHU");
		internal static readonly XMLTag ATTR_BATH_SINK = XMLTagStrings.GetTag("bathSink");
		internal static readonly XMLTag ATTR_BATH_SINK_FAUCET = XMLTagStrings.GetTag("bathSinkFaucet");
		internal static readonly XMLTag ATTR_BATHTUB = XMLTagStrings.GetTag("bathtub");
		internal static readonly XMLTag ATTR_BATHTUB_FAUCET = XMLTagStrings.GetTag("bathtubFaucet");
		internal static readonly XMLTag ATTR_DISPOSAL = XMLTagStrings.GetTag("disposal");
		internal static readonly XMLTag ATTR_KITCHEN_SINK = XMLTagStrings.GetTag("kitchenSink");
		internal static readonly XMLTag ATTR_KITCHEN_SINK_FAUCET = XMLTagStrings.GetTag("kitchenSinkFaucet");
		internal static readonly XMLTag ATTR_LAUNDRY_SINK = XMLTagStrings.GetTag("laundrySink");
		internal static readonly XMLTag ATTR_LAUNDRY_SINK_FAUCET = XMLTagStrings.GetTag("laundrySinkFaucet");
		internal static readonly XMLTag ATTR_SHOWER = XMLTagStrings.GetTag("shower");
		internal static readonly XMLTag ATTR_SHOWER_FAUCET = XMLTagStrings.GetTag("showerFaucet");
		internal static readonly XMLTag ATTR_TOILET = XMLTagStrings.GetTag("toilet");
		internal static readonly XMLTag ATTR_TOILET_SEAT = XMLTagStrings.GetTag("toiletSeat");
		internal static readonly XMLTag ATTR_WASH_MACH_HU = XMLTagStrings.GetTag("washMachHU");
		internal static readonly XMLTag ATTR_XL_BATHTUB = XMLTagStrings.GetTag("xlBathtub");
		internal static readonly XMLTag ATTR_XL_BATHTUB_FAUCET = XMLTagStrings.GetTag("xlBathtubFaucet");
		internal static readonly XMLTag ATTR_XL_SHOWER = XMLTagStrings.GetTag("xlShower");
		internal static readonly XMLTag ATTR_XL_SHOWER_FAUCET = XMLTagStrings.GetTag("xlShowerFaucet");

		#endregion

		#region Protected - Methods

		public bool AddFridgeWater
		{
			get
			{
				return ReadBool(ATTR_ADD_FRIDGE_WATER);
			}
			set
			{
				Write(ATTR_ADD_FRIDGE_WATER, value);
			}
		}
			
		/// <summary>
		/// AddLaundryFloorDrain is stored under the addFloorDrain attribute, whose name does not
		/// match the property.
		/// </summary>
		public bool AddLaundryFloorDrain
		{
			get
			{
				return ReadBool(ATTR_ADD_FLOOR_DRAIN);
			}
			set
			{
				Write(ATTR_ADD_FLOOR_DRAIN, value);
			}
		}
			
		public bool Include2ndSink
		{
			get
			{
				return ReadBool(ATTR_INCL_2ND_SINK);
			}
			set
			{
				Write(ATTR_INCL_2ND_SINK, value);
			}
		}
			
		public bool IncludePlmRoughIn
		{
			get
			{
				return ReadBool(ATTR_INCL_PLM_ROUGHIN);
			}
			set
			{
				Write(ATTR_INCL_PLM_ROUGHIN, value);
			}
		}
			
		/// <summary>
		/// DishwasherHookup is a flag, while WashingMachineHookup is a string item, so only the
		/// latter goes through DoConversion.
		/// </summary>
		public bool DishwasherHookup
		{
			get
			{
				return ReadBool(ATTR_DISHWASHER_HU);
			}
			set
			{
				Write(ATTR_DISHWASHER_HU, value);
			}
		}

		public string BathSink
		{
			get
			{
				return ReadString(ATTR_BATH_SINK);
			}
			set
			{
				Write(ATTR_BATH_SINK, value);
			}
		}
		
		public string BathSinkFaucet
		{
			get
			{
				return ReadString(ATTR_BATH_SINK_FAUCET);
			}
			set
			{
				Write(ATTR_BATH_SINK_FAUCET, value);
			}
		}
		
		public string Bathtub
		{
			get
			{
				return ReadString(ATTR_BATHTUB);
			}
			set
			{
				Write(ATTR_BATHTUB, value);
			}
		}
		
		public string BathtubFaucet
		{
			get
			{
				return ReadString(ATTR_BATHTUB_FAUCET);
			}
			set
			{
				Write(ATTR_BATHTUB_FAUCET, value);
			}
		}
		
		public string Disposal
		{
			get
			{
				return ReadString(ATTR_DISPOSAL);
			}
			set
			{
				Write(ATTR_DISPOSAL, value);
			}
		}
		
		public string KitchenSink
		{
			get
			{
				return ReadString(ATTR_KITCHEN_SINK);
			}
			set
			{
				Write(ATTR_KITCHEN_SINK, value);
			}
		}
		
		public string KitchenSinkFaucet
		{
			get
			{
				return ReadString(ATTR_KITCHEN_SINK_FAUCET);
			}
			set
			{
				Write(ATTR_KITCHEN_SINK_FAUCET, value);
			}
		}
		
		public string LaundrySink
		{
			get
			{
				return ReadString(ATTR_LAUNDRY_SINK);
			}
			set
			{
				Write(ATTR_LAUNDRY_SINK, value);
			}
		}
		
		public string LaundrySinkFaucet
		{
			get
			{
				return ReadString(ATTR_LAUNDRY_SINK_FAUCET);
			}
			set
			{
				Write(ATTR_LAUNDRY_SINK_FAUCET, value);
			}
		}
		
		public string Shower
		{
			get
			{
				return ReadString(ATTR_SHOWER);
			}
			set
			{
				Write(ATTR_SHOWER, value);
			}
		}
		
		public string ShowerFaucet
		{
			get
			{
				return ReadString(ATTR_SHOWER_FAUCET);
			}
			set
			{
				Write(ATTR_SHOWER_FAUCET, value);
			}
		}
		
		public string Toilet
		{
			get
			{
				return ReadString(ATTR_TOILET);
			}
			set
			{
				Write(ATTR_TOILET, value);
			}
		}
		
		public string ToiletSeat
		{
			get
			{
				return ReadString(ATTR_TOILET_SEAT);
			}
			set
			{
				Write(ATTR_TOILET_SEAT, value);
			}
		}
		
		/// <summary>
		/// Held as an item string under the washMachHU attribute, unlike the boolean hookup flags
		/// above.
		/// </summary>
		public string WashingMachineHookup
		{
			get
			{
				return ReadString(ATTR_WASH_MACH_HU);
			}
			set
			{
				Write(ATTR_WASH_MACH_HU, value);
			}
		}
		
		public string XlBathtub
		{
			get
			{
				return ReadString(ATTR_XL_BATHTUB);
			}
			set
			{
				Write(ATTR_XL_BATHTUB, value);
			}
		}
		
		public string XlBathtubFaucet
		{
			get
			{
				return ReadString(ATTR_XL_BATHTUB_FAUCET);
			}
			set
			{
				Write(ATTR_XL_BATHTUB_FAUCET, value);
			}
		}
		
		public string XlShower
		{
			get
			{
				return ReadString(ATTR_XL_SHOWER);
			}
			set
			{
				Write(ATTR_XL_SHOWER, value);
			}
		}
		
		public string XlShowerFaucet
		{
			get
			{
				return ReadString(ATTR_XL_SHOWER_FAUCET);
			}
			set
			{
				Write(ATTR_XL_SHOWER_FAUCET, value);
			}
		}

		/// <summary>
		/// Converts every string property, eighteen in all, and leaves the five flags alone. A
		/// field is rewritten only when MacroDoc.GetOldAttributeInt returns true for its current
		/// value, and the number it gives is passed to GetCode; fields that fail the check keep
		/// their text. Each step reads and writes only its own property, so the order of the checks
		/// does not change the result.
		/// </summary>
		public void DoConversion(int dataVersion)
		{
			// A document at version 3 or later skips conversion entirely; one at version 2 or
			// below goes through every check.
			if (dataVersion < 3)
			{
				// Reused by every check and read only after a true result, once GetOldAttributeInt
				// has set it.
				int intVal;
				if (MacroDoc.GetOldAttributeInt(this.BathSink, out intVal))
				{
					this.BathSink = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.BathSinkFaucet, out intVal))
				{
					this.BathSinkFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.Bathtub, out intVal))
				{
					this.Bathtub = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.BathtubFaucet, out intVal))
				{
					this.BathtubFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.Shower, out intVal))
				{
					this.Shower = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.ShowerFaucet, out intVal))
				{
					this.ShowerFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.Toilet, out intVal))
				{
					this.Toilet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.ToiletSeat, out intVal))
				{
					this.ToiletSeat = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.XlBathtub, out intVal))
				{
					this.XlBathtub = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.XlBathtubFaucet, out intVal))
				{
					this.XlBathtubFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.XlShower, out intVal))
				{
					this.XlShower = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.XlShowerFaucet, out intVal))
				{
					this.XlShowerFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.LaundrySink, out intVal))
				{
					this.LaundrySink = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.LaundrySinkFaucet, out intVal))
				{
					this.LaundrySinkFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.KitchenSink, out intVal))
				{
					this.KitchenSink = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.KitchenSinkFaucet, out intVal))
				{
					this.KitchenSinkFaucet = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.Disposal, out intVal))
				{
					this.Disposal = GetCode(intVal);
				}

				// WashingMachineHookup is the only hookup converted, as it is the only one held as
				// a string.
				if (MacroDoc.GetOldAttributeInt(this.WashingMachineHookup, out intVal))
				{
					this.WashingMachineHookup = GetCode(intVal);
				}
			}
		}

		/// <summary>
		/// BuildType.Product is read on each call, so an id of 2 maps through PlumbingItemsUK in a
		/// HomeWizardUK build and through PlumbingItemsUS in any other; the enum cast does not
		/// check that 2 is a defined member.
		/// </summary>
		private string GetCode(int id)
		{
			return (BuildType.Product == BuildProductEnum.HomeWizardUK) ?
					ItemCodeAttribute.GetCode((PlumbingItemsUK) id) :
					ItemCodeAttribute.GetCode((PlumbingItemsUS) id);
		}
		
		#endregion

	} // class MacroPlumbingDoc

} // namespace Ixrerio.Data.ProjDoc
