using System;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// LINPrefixSetting XM node.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LINPrefixSetting : XactDoc
	{
		/// <summary>
		/// The element tag for this node. Every constructor that takes a tag and EleTag use this
		/// same value, so they stay in agreement.
		/// </summary>
		private readonly static XMLTag TAG_ID = XMLTagStrings.GetTag("LINDETAILOPTS");

		/// <summary>
		/// Each of the following attributes holds one prefix string for one kind of line item.
		/// Every attribute is optional, and PrefixReplace through PrefixRepair read and write them
		/// one for one.
		/// </summary>
		private readonly static XMLTag ATTR_LIN_PREFIX_REPLACE = XMLTagStrings.GetTag("replace");
		private readonly static XMLTag ATTR_LIN_PREFIX_REMOVE = XMLTagStrings.GetTag("remove");
		private readonly static XMLTag ATTR_LIN_PREFIX_REPLACE_AND_REMOVE = XMLTagStrings.GetTag("replaceAndRemove");
		private readonly static XMLTag ATTR_LIN_PREFIX_DETACH_AND_RESET = XMLTagStrings.GetTag("detachAndReset");
		private readonly static XMLTag ATTR_LIN_PREFIX_MATERIAL_ONLY = XMLTagStrings.GetTag("materialOnly");
		private readonly static XMLTag ATTR_LIN_PREFIX_INSTALL_ONLY = XMLTagStrings.GetTag("installOnly");
		private readonly static XMLTag ATTR_LIN_PREFIX_REPAIR = XMLTagStrings.GetTag("repair");

		/// <summary>
		/// Creates a detached element. Use the parent constructor to create the element already
		/// attached under an existing node.
		/// </summary>
		public LINPrefixSetting()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy-Constructor for a XactDoc
		/// </summary>
		/// <param name="peer">LINPrefixSetting base XactDoc</param>
		public LINPrefixSetting([NotNull] LINPrefixSetting peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Construct a new instance of a LINPrefixSetting as child of an existing XactDoc
		/// </summary>
		/// <param name="parent">Parent XactDoc</param>
		public LINPrefixSetting([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Gets, the tag associated with the XML element.
		/// </summary>
		protected override XMLTag EleTag
		{
			// Must return the same tag passed to the base constructors, or the element is written
			// and looked up under different names.
			get
			{
				return TAG_ID;
			}
		}

		/// <summary>
		/// Gets or sets, prefix for changing
		/// </summary>
		public string PrefixReplace
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_REPLACE);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_REPLACE, value);
			}
		}

		/// <summary>
		/// Gets or sets, LIN prefix for removal
		/// </summary>
		public string PrefixRemove
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_REMOVE);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_REMOVE, value);
			}
		}

		/// <summary>
		/// Gets or sets, LIN prefix for change and remove
		/// </summary>
		public string PrefixRAndR
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_REPLACE_AND_REMOVE);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_REPLACE_AND_REMOVE, value);
			}
		}

		/// <summary>
		/// Gets or sets, LIN prefix for detach and reset
		/// </summary>
		public string PrefixDAndR
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_DETACH_AND_RESET);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_DETACH_AND_RESET, value);
			}
		}

		/// <summary>
		/// Gets or sets, LIN prefix for material only
		/// </summary>
		public string PrefixMaterialOnly
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_MATERIAL_ONLY);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_MATERIAL_ONLY, value);
			}
		}

		/// <summary>
		/// Gets or sets, LIN prefix for install only
		/// </summary>
		public string PrefixInstallOnly
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_INSTALL_ONLY);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_INSTALL_ONLY, value);
			}
		}

		/// <summary>
		/// Gets or sets, LIN prefix for repair
		/// </summary>
		public string PrefixRepair
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_LIN_PREFIX_REPAIR);
			}
			set
			{
				Write(ATTR_LIN_PREFIX_REPAIR, value);
			}
		}
	}
}
