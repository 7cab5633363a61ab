/*
 * A data node of the item hierarchy with a Data text attribute and a Translate flag. It reports
 * type Data and inherits navigation, path search and ordered attachment from IHBaseDoc.
 */
namespace Ixrerio.Data.SystemDoc
{
	using Core.Sys;

	//=========================================
	[ClassCertified ( NoMonetaryCalculations = true )]
	public class IHDataDoc : IHBaseDoc
	{

		/// <summary>
		/// CreateCorrectType turns every IHDATA element into this class.
		/// </summary>
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag ( "IHDATA" );
		/// <summary>
		/// Used by the inherited CanAttach, so only nodes typed Data or PLItem, such as IHDataDoc
		/// and IHItemDoc, can be attached below a data node.
		/// </summary>
		private const	 IHDocTypes		ATTACHABLE_TYPES	= IHDocTypes.Data | IHDocTypes.PLItem;

		private static readonly XMLTag ATTR_DATA		= XMLTagStrings.GetTag ( "data" );
		private static readonly XMLTag ATTR_TRANSLATE	= XMLTagStrings.GetTag ( "translate" );

		//==============================
		public IHDataDoc() : base( TAG_NAME ) {}

		//==============================
		public IHDataDoc( IHDataDoc peer ) : base( peer ) {}

		//==============================
		public IHDataDoc( XactDoc parent ) : base( parent, TAG_NAME ) {}

		#region ==================================== PUBLIC METHODS =============================

		//==============================
		public void Assign(IHDataDoc peer)
		{
			base.Assign(peer);
		}
		//==============================



		#endregion // PUBLIC METHODS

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
		public string Data
		{
			get
			{
				return ReadString( ATTR_DATA );
			}
			set
			{
				Write( ATTR_DATA, value );
			}
		}
		//==============================
		public override IHDocTypes Type
		{
			get
			{
				// A parent's attachable mask is tested against this value when the node is
				// attached.
				return IHDocTypes.Data;
			}
		}
		//==============================
		public bool Translate
		{
			get
			{
				return ReadBool( ATTR_TRANSLATE );
			}
			set
			{
				Write( ATTR_TRANSLATE, value );
			}		}

		// ==================================== HELPERS ================================================
		#region ==================================== HELPERS ================================================

		protected override Core.Sys.XMLTag EleTag { get { return TAG_NAME; } }

		#endregion

		#endregion // PROPERTIES

	}

}
