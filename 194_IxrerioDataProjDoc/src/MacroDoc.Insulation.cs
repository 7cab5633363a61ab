/*
 * Holds insulation options as attributes of an INSULATION element. Each property reads or writes
 * one attribute, keyed by a static XMLTag field, through the inherited ReadBool, ReadString and
 * Write calls. Five boolean flags switch insulation on per surface, and four string properties
 * hold the item chosen for each surface. DoConversion upgrades documents below data version 3 by
 * turning old integer values in those four strings into item codes through GetCode, which picks
 * the UK or US item table from the running build.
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
	public class MacroInsulationDoc : XactDoc, IInsulationOpts
	{
		#region Construction

		/// <summary>
		/// The parameterless and parent overloads both pass TAG_NAME; the peer overload hands only
		/// the source document to the base.
		/// </summary>
		public MacroInsulationDoc() : base(TAG_NAME) { }
		public MacroInsulationDoc(MacroInsulationDoc peer) : base(peer) { }
		public MacroInsulationDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		/// <summary>
		/// Returns the same TAG_NAME the constructors pass, so the element tag is fixed for the
		/// class.
		/// </summary>
		protected override XMLTag EleTag
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return MacroInsulationDoc.TAG_NAME;
			}

		}

		#endregion

		#region Data Interface - Constants

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSULATION");
		internal static readonly XMLTag ATTR_DO_CEILING_INSUL = XMLTagStrings.GetTag("doCeilingInsul");
		internal static readonly XMLTag ATTR_DO_EXT_WALL_INSUL = XMLTagStrings.GetTag("doExtWallInsul");
		internal static readonly XMLTag ATTR_DO_FLOOR_INSUL = XMLTagStrings.GetTag("doFloorInsul");
		internal static readonly XMLTag ATTR_DO_INT_WALL_INSUL = XMLTagStrings.GetTag("doIntWallInsul");
		internal static readonly XMLTag ATTR_DO_WALL_INSUL = XMLTagStrings.GetTag("doWallInsul");
		internal static readonly XMLTag ATTR_CEILING_INSUL = XMLTagStrings.GetTag("ceilingInsul");
		internal static readonly XMLTag ATTR_EXT_WALL_INSUL = XMLTagStrings.GetTag("extWallInsul");
		internal static readonly XMLTag ATTR_FLOOR_INSUL = XMLTagStrings.GetTag("floorInsul");
		internal static readonly XMLTag ATTR_INT_WALL_INSUL = XMLTagStrings.GetTag("intWallInsul");

		#endregion

		#region Protected - Methods

		public bool DoCeilingInsul
		{
			get
			{
				return ReadBool(ATTR_DO_CEILING_INSUL);
			}
			set
			{
				Write(ATTR_DO_CEILING_INSUL, value);
			}
		}
		
		public bool DoExtWallInsul
		{
			get
			{
				return ReadBool(ATTR_DO_EXT_WALL_INSUL);
			}
			set
			{
				Write(ATTR_DO_EXT_WALL_INSUL, value);
			}
		}
		
		public bool DoFloorInsul
		{
			get
			{
				return ReadBool(ATTR_DO_FLOOR_INSUL);
			}
			set
			{
				Write(ATTR_DO_FLOOR_INSUL, value);
			}
		}
		
		public bool DoIntWallInsul
		{
			get
			{
				return ReadBool(ATTR_DO_INT_WALL_INSUL);
			}
			set
			{
				Write(ATTR_DO_INT_WALL_INSUL, value);
			}
		}
		
		public bool DoWallInsul
		{
			get
			{
				return ReadBool(ATTR_DO_WALL_INSUL);
			}
			set
			{
				Write(ATTR_DO_WALL_INSUL, value);
			}
		}
			
		public string CeilingInsul
		{
			get
			{
				return ReadString(ATTR_CEILING_INSUL);
			}
			set
			{
				Write(ATTR_CEILING_INSUL, value);
			}
		}
		
		public string ExtWallInsul
		{
			get
			{
				return ReadString(ATTR_EXT_WALL_INSUL);
			}
			set
			{
				Write(ATTR_EXT_WALL_INSUL, value);
			}
		}
		
		public string FloorInsul
		{
			get
			{
				return ReadString(ATTR_FLOOR_INSUL);
			}
			set
			{
				Write(ATTR_FLOOR_INSUL, value);
			}
		}
		
		public string IntWallInsul
		{
			get
			{
				return ReadString(ATTR_INT_WALL_INSUL);
			}
			set
			{
				Write(ATTR_INT_WALL_INSUL, value);
			}
		}
		
		/// <summary>
		/// Only the four string properties are rewritten; the boolean flags carry over unchanged. A
		/// field changes only when MacroDoc.GetOldAttributeInt returns true for its current string,
		/// so a field that fails that check keeps its text. Versions 3 and above skip the whole
		/// block.
		/// </summary>
		public void DoConversion(int dataVersion)
		{
			if (dataVersion < 3)
			{
				int intVal;
				if (MacroDoc.GetOldAttributeInt(this.IntWallInsul, out intVal))
				{
					this.IntWallInsul = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.ExtWallInsul, out intVal))
				{
					this.ExtWallInsul = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.CeilingInsul, out intVal))
				{
					this.CeilingInsul = GetCode(intVal);
				}

				if (MacroDoc.GetOldAttributeInt(this.FloorInsul, out intVal))
				{
					this.FloorInsul = GetCode(intVal);
				}
			}
		}

		/// <summary>
		/// The product is read on every call: the same stored number, say 5, is cast to
		/// InsulationItemsUK in a HomeWizardUK build and to InsulationItemsUS in any other. The
		/// enum cast does not check that the number names a member.
		/// </summary>
		private string GetCode(int id)
		{
			return (BuildType.Product == BuildProductEnum.HomeWizardUK) ?
					ItemCodeAttribute.GetCode((InsulationItemsUK) id) :
					ItemCodeAttribute.GetCode((InsulationItemsUS) id);
		}
		
		#endregion

	} // class MacroInsulationDoc

} // namespace Ixrerio.Data.ProjDoc
