using System;

using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Handles the Notice of Loss document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NOLOtherInsDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.INOLOtherInsDoc
	{

		/// <summary>
		/// The attribute tags are local to this class; "desc" is the same name that NarrItemDoc
		/// uses, on a different element.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("OTHER_INS");
		internal static readonly XMLTag ATTR_ANY		= XMLTagStrings.GetTag("any");
		internal static readonly XMLTag ATTR_BLDG		= XMLTagStrings.GetTag("building");
		internal static readonly XMLTag ATTR_CNTS		= XMLTagStrings.GetTag("contents");
		internal static readonly XMLTag ATTR_DESC		= XMLTagStrings.GetTag("desc");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NOLOtherInsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NOLOtherInsDoc</c> The document to copy.</param>
		public NOLOtherInsDoc([NotNull]NOLOtherInsDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public NOLOtherInsDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Any, Building and Contents are independent booleans; setting one does not change the
		/// others.
		/// </summary>
		public bool Any
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_xbool, RequiresReview=true)]
		    get
		    {
		        return ReadBool(ATTR_ANY);
		    }
		    set
		    {
		        Write(ATTR_ANY, value);
		    }
		}

		public bool Building
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_xbool, RequiresReview=true)]
		    get
		    {
		        return ReadBool(ATTR_BLDG);
		    }
		    set
		    {
		        Write(ATTR_BLDG, value);
		    }
		}

		public bool Contents
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_xbool, RequiresReview=true)]
		    get
		    {
		        return ReadBool(ATTR_CNTS);
		    }
		    set
		    {
		        Write(ATTR_CNTS, value);
		    }
		}

		/// <summary>
		/// This is free text about the other insurance; its content is not tied to any of the
		/// flags.
		/// </summary>
		public string Description
		{
		    [SchemaMethod(SchemaType=SchemaType.Attribute, Use=SchemaUsage.optional, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
		    get
		    {
		        return ReadString(ATTR_DESC);
		    }
		    set
		    {
		        Write(ATTR_DESC, value);
		    }
		}

		/// <summary>
		/// This is fixed to OTHER_INS, unlike NOLBuildingDoc, where the tag can vary.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}

	}
}
