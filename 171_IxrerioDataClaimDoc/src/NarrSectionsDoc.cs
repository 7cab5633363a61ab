using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Types supported by the Narrative report document.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class NarrSectionsDoc : XactDocContainer<NarrSectionDoc>, Jalterel.Core.Project.ClaimDoc.INarrSectionsDoc
	{
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.INarrSectionDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.INarrSectionDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.INarrSectionDoc, NarrSectionDoc>(this); } }
		Jalterel.Core.Project.ClaimDoc.INarrSectionDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.INarrSectionDoc>.CreateItem() { return new NarrSectionDoc(); }

		/// <summary>
		/// This holds the SECTION children of a narrative report; the element name comes from
		/// TAG_NAME through EleTag.
		/// </summary>
		internal static readonly XMLTag	TAG_NAME		= XMLTagStrings.GetTag("SECTIONS");
		
		/// <summary>
		/// Called from within the generated class in order to initialize the base XactDoc.
		/// </summary>
		public NarrSectionsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Explicit copy construction using the Copy() method.
		/// </summary>
		/// <param name="peer"><c>NarrSectionsDoc</c> The document to copy.</param>
		public NarrSectionsDoc(NarrSectionsDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// This is the constructor that must be available in the base XactDoc.
		/// </summary>
		/// <param name="parent">The parent that this document is built from.</param>
		public NarrSectionsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Containers and their parents look up the child element by this tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return(TAG_NAME); }
		}

	}
}
