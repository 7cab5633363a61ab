/*
 * Wraps the as-built home systems element and gives access to four replacement-item lists:
 * heating, air conditioning, specialty systems and fireplaces. Each list wrapper is created on
 * first read with this object as parent and its own tag, then cached until DestroySubElements
 * clears the fields. The class has no attributes of its own, and EleTag returns the tag that the
 * constructors pass to the base.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class HomeSystemsDoc : XactDoc
	{
		private XVReplItemsDoc _heatingItemsDoc;
		private XVReplItemsDoc _airConditioningItemsDoc;
		private XVReplItemsDoc _specialtySystemsItemsDoc;
		private XVReplItemsDoc _fireplaceItemsDoc;
		
		public HomeSystemsDoc(HomeSystemsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// TAG_NAME is static, so it is initialized before any instance is built, even though it is
		/// declared after the constructors.
		/// </summary>
		public HomeSystemsDoc() : base(TAG_NAME)
		{
		}

		public HomeSystemsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_HOME_SYSTEMS");
		private static readonly XMLTag ATTR_HT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_HT_ITEMS");
		private static readonly XMLTag ATTR_AC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_AC_ITEMS");
		private static readonly XMLTag ATTR_SS_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_SS_ITEMS");
		private static readonly XMLTag ATTR_FPL_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_FPL_ITEMS");
		
		public void Assign(HomeSystemsDoc peer)
		{
			base.Assign(peer);
		}	

		/// <summary>
		/// All four cache fields must be listed here. A field left out would keep handing out its
		/// old wrapper after the others are rebuilt.
		/// </summary>
		protected override void DestroySubElements()
		{
			_heatingItemsDoc = null;
			_airConditioningItemsDoc = null;
			_specialtySystemsItemsDoc = null;
			_fireplaceItemsDoc = null;
		}

		#region sub-elements
		public XVReplItemsDoc HeatingItemsDoc
		{
			get
			{
				if (_heatingItemsDoc == null)
				{
					_heatingItemsDoc = new XVReplItemsDoc(this, ATTR_HT_ITEMS);
				}

				return _heatingItemsDoc;
			}
		}

		public XVReplItemsDoc AirConditioningItemsDoc
		{
			get
			{
				if (_airConditioningItemsDoc == null)
				{
					_airConditioningItemsDoc = new XVReplItemsDoc(this, ATTR_AC_ITEMS);
				}

				return _airConditioningItemsDoc;
			}
		}

		public XVReplItemsDoc SpecialtySystemsItemsDoc
		{
			get
			{
				if (_specialtySystemsItemsDoc == null)
				{
					_specialtySystemsItemsDoc = new XVReplItemsDoc(this, ATTR_SS_ITEMS);
				}

				return _specialtySystemsItemsDoc;
			}
		}
		
		public XVReplItemsDoc FireplaceItemsDoc
		{
			get
			{
				if (_fireplaceItemsDoc == null)
				{
					_fireplaceItemsDoc = new XVReplItemsDoc(this, ATTR_FPL_ITEMS);
				}

				return _fireplaceItemsDoc;
			}
		}
		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	} // HomeSystemsDoc
} // Ixrerio.Data.ProjDoc
