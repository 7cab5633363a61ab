using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// This is a doc that stores which addon codes have defaults and what the defaults are
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class CategoryAddonDoc : UserPreferenceXactDocContained
	{

		#region Ids

		/// <summary>
		/// The Doc's Element tag
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAT_ADDON");

		/// <summary>
		/// The id for the Category attribute
		/// </summary>
		private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
		/// <summary>
		/// The id for the Default 1 set attr
		/// </summary>
		private static readonly XMLTag ATTR_ADDON1 = XMLTagStrings.GetTag("addon1");
		/// <summary>
		/// The id for the Default 2 set attr
		/// </summary>
		private static readonly XMLTag ATTR_ADDON2 = XMLTagStrings.GetTag("addon2");
		/// <summary>
		/// The id for the use default 1 set attr
		/// </summary>
		private static readonly XMLTag ATTR_USE_DEFAULT1 = XMLTagStrings.GetTag("useDefault1");
		/// <summary>
		/// The id for the use default 2 set attr
		/// </summary>
		private static readonly XMLTag ATTR_USE_DEFAULT2 = XMLTagStrings.GetTag("useDefault2");
		#endregion

		#region Ctor(s)
		/// <summary>
		/// basic ctor
		/// </summary>
		public CategoryAddonDoc() : base(TAG_NAME)
		{
			
		}
		/// <summary>
		/// Copy Ctor
		/// </summary>
		public CategoryAddonDoc([NotNull] CategoryAddonDoc peer) : base((UserPreferenceXactDocContained)peer)
		{
		}
		#endregion

		#region XactDoc Overrides

		/// <summary>
		/// Returns the Doc's Element Tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Returns the same tag passed to the base constructor, keeping the element name
			// consistent for serialization.
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// The Category code that this addon belongs to
		/// </summary>
		[NotNull] 
		public string CatCode
		{
			// The category code is the entry key; GetKey and GetKeyTags depend on this attribute.
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadString(ATTR_CAT);
			}
			set
			{
				Write(ATTR_CAT, value);
			}
		}
		/// <summary>
		/// The first Default Addon for the category.
		/// </summary>
		public double Addon1
		{
			// Addon values are doubles with no range check; they only matter when the matching
			// UseDefault flag is set.
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadDouble(ATTR_ADDON1);
			}
			set
			{
				Write(ATTR_ADDON1, value);
			}
		}
		/// <summary>
		/// The second Default Addon for the category.
		/// </summary>
		public double Addon2
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadDouble(ATTR_ADDON2);
			}
			set
			{
				Write(ATTR_ADDON2, value);
			}
		}
		/// <summary>
		/// Should this use the default for the first addon?
		/// </summary>
		public bool UseDefault1
		{
			// Each flag pairs with the addon of the same number: UseDefault1 goes with Addon1,
			// UseDefault2 with Addon2.
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				// An absent attribute reads through ReadBool, so the default depends on that base
				// method rather than on this class.
				return ReadBool(ATTR_USE_DEFAULT1);
			}
			set
			{
				Write(ATTR_USE_DEFAULT1, value);
			}
		}
		/// <summary>
		/// Should this use the default for the second addon?
		/// </summary>
		public bool UseDefault2
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadBool(ATTR_USE_DEFAULT2);
			}
			set
			{
				Write(ATTR_USE_DEFAULT2, value);
			}
		}

		#endregion

		/// <summary>
		/// Get the category code as the key
		/// </summary>
		public override string GetKey()
		{
			// Category code is the key, so there is one addon entry per category in the container.
			return CatCode;
		}

		public override List<XMLTag> GetKeyTags()
		{
			// Must name the same attribute that GetKey returns; changing one without the other
			// breaks keyed lookup.
			return new List<XMLTag>(new XMLTag[] { ATTR_CAT });
		}

		/// <summary>
		/// Assign to this = passed in doc
		/// </summary>
		public void Assign([NotNull] CategoryAddonDoc peer)
		{
			// The cast sends the call to the base XactDoc overload instead of recursing back into
			// this method.
			base.Assign((XactDoc)peer);
		}

	}
}
