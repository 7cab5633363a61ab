/*
 * Records a checklist of supporting documents as attributes of a DOCUMENTS element. It holds
 * counts of building worksheets, contents worksheets, narratives and photographs, two free-text
 * entries, and two yes/no flags for proof of loss and rcProof. Each property reads or writes
 * exactly one attribute through the inherited helpers, with no logic beyond the type of read used.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// The class is marked as doing no monetary calculations, and none of its properties compute
	/// anything; they only store and return values.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DocumentsDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IDocumentsDoc
	{
		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("DOCUMENTS");

		/// <summary>
		/// Each of these attribute names backs exactly one property below; changing a name makes
		/// documents saved under the old name read as absent.
		/// </summary>
		internal static readonly XMLTag ATTR_BLDGWKS	= XMLTagStrings.GetTag("bldgWks");
		internal static readonly XMLTag ATTR_CNTSWKS	= XMLTagStrings.GetTag("cntsWks");
		internal static readonly XMLTag ATTR_NARRS	= XMLTagStrings.GetTag("narratives");
		internal static readonly XMLTag ATTR_OTHER1	= XMLTagStrings.GetTag("other1");
		internal static readonly XMLTag ATTR_OTHER2	= XMLTagStrings.GetTag("other2");
		internal static readonly XMLTag ATTR_PHOTOS	= XMLTagStrings.GetTag("photos");
		internal static readonly XMLTag ATTR_PROOF	= XMLTagStrings.GetTag("proof");
		internal static readonly XMLTag ATTR_RCPROOF	= XMLTagStrings.GetTag("rcProof");
		#endregion

		#region constructors
		//==========================================================================
		/// Create a new, empty DocumentsDoc.
		public DocumentsDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public DocumentsDoc([NotNull] DocumentsDoc peer) : base(peer) { }
		/// Create a new child of the given parent.
		public DocumentsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region properties
		//==========================================================================
		public int BuildingWorksheets
		{
			// The schema declares this attribute optional and integer-typed, so stored documents
			// may omit it; the value is read back through ReadInt.
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true)]
			get { return ReadInt(ATTR_BLDGWKS); }
			set { Write(ATTR_BLDGWKS, value); }
		}

		public int ContentsWorksheets
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true)]
			get { return ReadInt(ATTR_CNTSWKS); }
			set { Write(ATTR_CNTSWKS, value); }
		}

		public int Narratives
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true)]
			get { return ReadInt(ATTR_NARRS); }
			set { Write(ATTR_NARRS, value); }
		}

		/// <summary>
		/// Free text for an extra document kind; Other2 works the same way on its own attribute.
		/// </summary>
		public string Other1
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_OTHER1); }
			set { Write(ATTR_OTHER1, value); }
		}

		public string Other2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_OTHER2); }
			set { Write(ATTR_OTHER2, value); }
		}

		public int Photographs
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_integer, RequiresReview = true)]
			get { return ReadInt(ATTR_PHOTOS); }
			set { Write(ATTR_PHOTOS, value); }
		}

		/// <summary>
		/// Stored as the xbool schema type and read back through ReadBool; RCProof below follows
		/// the same pattern on the rcProof attribute.
		/// </summary>
		public bool ProofOfLoss
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)]
			get { return ReadBool(ATTR_PROOF); }
			set { Write(ATTR_PROOF, value); }
		}

		public bool RCProof
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_xbool, RequiresReview = true)]
			get { return ReadBool(ATTR_RCPROOF); }
			set { Write(ATTR_RCPROOF, value); }
		}
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
