/*
 * Stores default loss details as attributes on a LOSS_DEFAULTS element under the user-preference
 * base: date, type and cause of loss, cause text, catastrophe code, and a last-used country with
 * its use flag. Each value property reads or writes one attribute. The loss address is a child
 * AddressDoc that is created on first access, bound to this document and cleared by
 * DestroySubElements, so the next read builds a fresh one.
 */
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LossDefaultsDoc : UserPreferenceXactDoc
	{
		#region data
		private static readonly XMLTag		TAG_ID							= XMLTagStrings.GetTag("LOSS_DEFAULTS");
		private static readonly XMLTag		ATTR_DATE_OF_LOSS				= XMLTagStrings.GetTag("dateOfLoss");
		private static readonly XMLTag		ATTR_TYPE_OF_LOSS				= XMLTagStrings.GetTag("tol");
		private static readonly XMLTag		ATTR_CAUSE_OF_LOSS				= XMLTagStrings.GetTag("col");
		private static readonly XMLTag		ATTR_CAUSE_OF_LOSS_TXT			= XMLTagStrings.GetTag("colTxt");
		private static readonly XMLTag		ATTR_CAT_CODE					= XMLTagStrings.GetTag("catCode");

		/// <summary>
		/// Cached child address. It is null until LossAddress is first read and is reset by
		/// DestroySubElements.
		/// </summary>
		private AddressDoc					_lossAddress					= null;
		private static readonly XMLTag		ATTR_USE_LAST_USED_COUNTRY_TYPE	= XMLTagStrings.GetTag("useLastUsedCountryType");
		private static readonly XMLTag		ATTR_LAST_USED_COUNTRY			= XMLTagStrings.GetTag("lastUsedCountry");
     
     #endregion
     #region constructors

		public LossDefaultsDoc() : base (TAG_ID)
		{
		}

        public LossDefaultsDoc([NotNull] LossDefaultsDoc peer)
            : base(peer)
		{
		}

		public LossDefaultsDoc([NotNull] XactDoc parent) : base (parent, TAG_ID)
		{
		}

		#endregion

		#region properties

		protected override void DestroySubElements()
		{
			// Clears only the cached wrapper, so the next LossAddress read creates a new
			// AddressDoc over this document.
			_lossAddress				= null;
		}

		public AddressDoc LossAddress
		{
			get	
			{
				if (_lossAddress == null)
				{
					_lossAddress = new AddressDoc( this );
				}
				
				return ( _lossAddress ); 
			}

			// Assignment copies into the cached address instead of replacing it, creating the
			// address first if needed, so the child stays bound to this document.
			set { LossAddress.Assign( value ); }
		}

		public string TypeOfLoss
		{
			get { return base.ReadString( ATTR_TYPE_OF_LOSS ); }
			set { base.Write( ATTR_TYPE_OF_LOSS, value ); }
		}

		public string CauseOfLoss
		{
			get { return base.ReadString( ATTR_CAUSE_OF_LOSS ); }
			set { base.Write( ATTR_CAUSE_OF_LOSS, value ); }
		}

		public string CauseOfLossTxt
		{
			get { return base.ReadString( ATTR_CAUSE_OF_LOSS_TXT ); }
			set { base.Write( ATTR_CAUSE_OF_LOSS_TXT, value ); }
		}

		public string CatastropheCode
		{
			get { return ( base.ReadString( ATTR_CAT_CODE ) ); }
			set { base.Write( ATTR_CAT_CODE, value ); }
		}

		public XWDateTime DateOfLoss
		{
			get { return ( base.ReadDateTime( ATTR_DATE_OF_LOSS ) ); }
			set { base.Write( ATTR_DATE_OF_LOSS, value ); }
		}

		public bool UseLastUsedCountryType
		{
			get { return ( base.ReadBool ( ATTR_USE_LAST_USED_COUNTRY_TYPE ) ); }
			set { base.Write ( ATTR_USE_LAST_USED_COUNTRY_TYPE, value ); }
		}

		public CountryType LastUsedCountry
		{
			// Schema metadata marks the country as an optional attribute stored as an enumeration.
			[SchemaMethod(Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get { return ( base.ReadCountry ( ATTR_LAST_USED_COUNTRY )); }
			set { base.Write ( ATTR_LAST_USED_COUNTRY, value ); }
		}

		#endregion
		#region methods
		#endregion
	}
}
