using System;

using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Handles the Notice of Loss document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NOLContentsDoc : NOLBuildingDoc, Jalterel.Core.Project.ClaimDoc.INOLContentsDoc
	{

		/// <summary>
		/// CONTENTS reuses every building attribute and adds inBldg.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("CONTENTS");
		internal static readonly XMLTag	ATTR_BLDG		= XMLTagStrings.GetTag("inBldg");

		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NOLContentsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NOLContentsDoc</c> The document to copy.</param>
		public NOLContentsDoc([NotNull]NOLContentsDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public NOLContentsDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		public bool InBuilding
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

		/// <summary>
		/// This is overridden to the fixed CONTENTS tag, independent of the base's stored tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}

	}
}
