/*
 * An item node of the item hierarchy that reports type PLItem and adds no data beyond what
 * IHBaseDoc provides.
 */
namespace Ixrerio.Data.SystemDoc
{
	using Core.Sys;

	//=========================================
	[ClassCertified ( NoMonetaryCalculations = true )]
	public class IHItemDoc : IHBaseDoc
	{
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag ( "IHITEM" );
		/// <summary>
		/// Items accept data nodes and further items, so item nodes can nest.
		/// </summary>
		private const IHDocTypes		ATTACHABLE_TYPES	= IHDocTypes.Data | IHDocTypes.PLItem;
		//==============================
		public IHItemDoc() : base( TAG_NAME )
		{
		}

		//==============================
		public IHItemDoc( IHItemDoc peer ) : base( peer ) {	}

		//==============================
		public IHItemDoc( XactDoc parent ) : base( parent, TAG_NAME ) {	}
		#region ==================================== PUBLIC METHODS =============================

		//==============================
		public void Assign(IHItemDoc peer)
		{
			base.Assign(peer);
		}



		#endregion PUBLIC METHODS

		#region PROPERTIES

		//==============================
		public override IHDocTypes AttachableTypes
		{
			get
			{
				return ATTACHABLE_TYPES;
			}
		}

		//==============================

		public override IHDocTypes Type
		{
			get
			{
				// Header, data, hot spot and item masks all include PLItem, so items can attach
				// under each of them.
				return IHDocTypes.PLItem;
			}
		}

		// ==================================== HELPERS ================================================
		#region ==================================== HELPERS ================================================

		protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#endregion // PROPERTIES

	}
}
