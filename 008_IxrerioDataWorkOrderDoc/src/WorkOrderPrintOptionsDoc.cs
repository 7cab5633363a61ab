/*
 * Adds four boolean print flags to PrintOptionSettings, each read with ReadBool and written with
 * Write under its own tag. Neither constructor passes a tag to the base, so the WO_PRINT_OPTIONS
 * name reaches it only through the EleTag override.
 */
using Core.Sys;

namespace Ixrerio.Data.WorkOrderDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class WorkOrderPrintOptionsDoc : PrintOptionSettings
	{
		#region Constructors
		public WorkOrderPrintOptionsDoc(WorkOrderPrintOptionsDoc peer)
			: base(peer)
		{
		}

        /// <summary>
        /// There is no parameterless constructor, so a new instance needs a parent or a peer to
        /// copy.
        /// </summary>
        public WorkOrderPrintOptionsDoc(XactDoc parent)
			: base(parent)
		{
		}

		protected override XMLTag EleTag { get { return TAG_NAME; }}
		#endregion

		#region Properties
		public bool PrintCatNotes{
			get{ return ReadBool(ATTR_PRINT_CAT_NOTES); }
			set{ Write(ATTR_PRINT_CAT_NOTES, value); }
		}

		public bool PrintRoomNotes{
			get{ return ReadBool(ATTR_PRINT_ROOM_NOTES); }
			set{ Write(ATTR_PRINT_ROOM_NOTES, value); }
		}

		/// <summary>
		/// Stored under the noPrices tag.
		/// </summary>
		public bool NoPrices{
			get{ return ReadBool(ATTR_PRINT_NO_PRICES); }
			set{ Write(ATTR_PRINT_NO_PRICES, value); }
		}

		public bool ShowClient
		{
			get { return ReadBool( ATTR_SHOW_CLIENT ); }
			set { Write( ATTR_SHOW_CLIENT, value ); }
		}

		#endregion

		#region Definitions

		/// <summary>
		/// Looked up once per type and shared by all instances.
		/// </summary>
		internal static readonly XMLTag TAG_NAME				= XMLTagStrings.GetTag("WO_PRINT_OPTIONS");
		internal static readonly XMLTag ATTR_PRINT_CAT_NOTES	= XMLTagStrings.GetTag("printCatNotes");
		internal static readonly XMLTag ATTR_PRINT_ROOM_NOTES	= XMLTagStrings.GetTag("printRoomNotes");
		internal static readonly XMLTag ATTR_PRINT_NO_PRICES	= XMLTagStrings.GetTag("noPrices");
		internal static readonly XMLTag ATTR_SHOW_CLIENT		= XMLTagStrings.GetTag("showClient");
		#endregion
 	}
}
