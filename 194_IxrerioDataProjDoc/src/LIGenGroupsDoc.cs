using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// For Generic.
	/// </summary>
	[SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.LIGenGroupDoc")]
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LIGenGroupsDoc : XactDoc
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of the class. This is the parameterless constructor
		/// for the class.
		/// </summary>
		public LIGenGroupsDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Creates copy of an existing instance of the class. This is the copy constructor
		/// for the class.
		/// </summary>
		/// <param name="peer">Instance to copy.</param>
		public LIGenGroupsDoc(LIGenGroupsDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Builds the container under an existing document node, normally the owning group, rather
		/// than as a standalone element.
		/// </summary>
		public LIGenGroupsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		#endregion Constructors.

		#region Process

		#region Properties

		/// <summary>
		/// Typed wrapper over AppendChild, so only generic groups are added through this path.
		/// </summary>
		public void Append(LIGenGroupDoc groupDoc)
		{
			AppendChild(groupDoc);
		}
		
		#endregion Properties

		#endregion Process

		#region System attributes
		/// <summary>
		/// GROUPS is the element that holds child generic groups inside a group.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GROUPS");
		#endregion System attributes
    }
}
