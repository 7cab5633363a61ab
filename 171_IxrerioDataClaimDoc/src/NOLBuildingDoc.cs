using System;

using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Handles the Notice of Loss document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NOLBuildingDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.INOLBuildingDoc
	{

		/// <summary>
		/// This holds the element name, so a subclass or caller can reuse the building fields under
		/// another tag.
		/// </summary>
		private readonly	XMLTag	_tag;

		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("BUILDING");
		internal static readonly XMLTag	ATTR_BSMT		= XMLTagStrings.GetTag("basement");
		internal static readonly XMLTag	ATTR_CONST		= XMLTagStrings.GetTag("construction");
		internal static readonly XMLTag	ATTR_FAM		= XMLTagStrings.GetTag("families");
		internal static readonly XMLTag	ATTR_STOR		= XMLTagStrings.GetTag("stories");
		internal static readonly XMLTag	ATTR_IMPACTED	= XMLTagStrings.GetTag("impacted");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NOLBuildingDoc() : base(TAG_NAME)
		{
			// Every constructor records the tag that EleTag returns.
			_tag	= TAG_NAME;
		}

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NOLBuildingDoc(XMLTag tag) : base(tag)
		{
			_tag	= tag;
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NOLBuildingDoc</c> The document to copy.</param>
		public NOLBuildingDoc([NotNull]NOLBuildingDoc peer) : base(peer)
		{
			_tag	= peer._tag;
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public NOLBuildingDoc([NotNull]XactDoc parent, XMLTag tag) : base(parent, tag)
		{
			// The parent constructor takes an explicit tag, so the same fields can appear under
			// different element names within one parent.
			_tag	= tag;
		}

		public string Construction
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_CONST);
		    }
		    set
		    {
		        Write(ATTR_CONST, value);
		    }
		}

		/// <summary>
		/// Families and Stories are integer attributes; no range is enforced here.
		/// </summary>
		public int Families
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
		    get
		    {
		        return ReadInt(ATTR_FAM);
		    }
		    set
		    {
		        Write(ATTR_FAM, value);
		    }
		}

		public bool Impacted
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_IMPACTED); }
			set { Write(ATTR_IMPACTED, value); }
		}

		public bool HasBasement
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_xbool, RequiresReview=true)]
		    get
		    {
		        return ReadBool(ATTR_BSMT);
		    }
		    set
		    {
		        Write(ATTR_BSMT, value);
		    }
		}

		public int Stories
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
		    get
		    {
		        return ReadInt(ATTR_STOR);
		    }
		    set
		    {
		        Write(ATTR_STOR, value);
		    }
		}

		/// <summary>
		/// This returns the stored tag rather than TAG_NAME, so instances built with another tag
		/// keep that element name.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return(_tag); }
		}

	}
}
