/*
 * Exposes the ACV_POL section of a combined proof of loss as typed properties over one
 * claim-document element. Each getter and setter calls the base class's read and write helpers
 * with a fixed static tag, so an instance keeps no state of its own beyond what the base holds.
 * The flags and amounts are stored as attributes, while Comments is stored as an editor-text child
 * element.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	public class CombinedACV_POL : XactDoc, Jalterel.Core.Project.ClaimDoc.ICombinedACV_POL
	{
		/// <summary>
		/// Element name used by the two constructors that create a new node. It is internal, so
		/// other classes in the assembly can refer to the same tag.
		/// </summary>
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ACV_POL");

		private static readonly XMLTag ATTR_BUILDING = XMLTagStrings.GetTag("building");
		private static readonly XMLTag ATTR_BLANKET = XMLTagStrings.GetTag("blanket");
		private static readonly XMLTag ATTR_BLANKET_AMOUNT = XMLTagStrings.GetTag("blanketAmount");
		private static readonly XMLTag ATTR_PARTIAL_PROOF = XMLTagStrings.GetTag("partialProof");
		private static readonly XMLTag ATTR_PARTIAL_PROOF_AMOUNT = XMLTagStrings.GetTag("partialProofAmount");
		private static readonly XMLTag ATTR_COMMENTS = XMLTagStrings.GetTag("comments");

		/// <summary>
		/// Unlike its neighbours this tag is internal, so code elsewhere in the assembly can
		/// address the includeOtherStructure attribute directly.
		/// </summary>
		internal static readonly XMLTag ATTR_INCLUDE_OTHER_STRUCTURE = XMLTagStrings.GetTag("includeOtherStructure");
		private static readonly XMLTag ATTR_ADDL_AMT_INS = XMLTagStrings.GetTag("addlAmtIns");

		#region Construction

		public CombinedACV_POL()
			: base(TAG_ID) { }
		/// <summary>
		/// TAG_ID is not passed here; the base constructor works from the peer alone.
		/// </summary>
		public CombinedACV_POL([NotNull] CombinedACV_POL peer)
			: base(peer) { }
		/// <summary>
		/// Creates the section under a parent document; CombinedProofOfLoss uses this form the
		/// first time ACVProofOfLoss is read.
		/// </summary>
		public CombinedACV_POL(
			[NotNull] XactDoc parent)
			: base(parent, TAG_ID) { }

		#endregion

		#region Schema

		public bool Building
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_BUILDING);
			}
			set
			{
				Write(ATTR_BUILDING, value);
			}
		}

		public bool Blanket
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_BLANKET);
			}
			set
			{
				Write(ATTR_BLANKET, value);
			}
		}

		/// <summary>
		/// Each amount sits beside its flag, BlanketAmount with Blanket and PartialProofAmount with
		/// PartialProof, but nothing here ties them together. Setting a flag to false leaves its
		/// stored amount as it was.
		/// </summary>
		public double BlanketAmount
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_BLANKET_AMOUNT);
			}
			set
			{
				Write(ATTR_BLANKET_AMOUNT, value);
			}
		}

		public bool PartialProof
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_PARTIAL_PROOF);
			}
			set
			{
				Write(ATTR_PARTIAL_PROOF, value);
			}
		}


		public bool IncludeOtherStructure
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_INCLUDE_OTHER_STRUCTURE);
			}
			set
			{
				Write(ATTR_INCLUDE_OTHER_STRUCTURE, value);
			}
		}

		public bool AddlAmtInsurance
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_ADDL_AMT_INS);
			}
			set
			{
				Write(ATTR_ADDL_AMT_INS, value);
			}
		}

		public double PartialProofAmount
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_PARTIAL_PROOF_AMOUNT);
			}
			set
			{
				Write(ATTR_PARTIAL_PROOF_AMOUNT, value);
			}
		}

		/// <summary>
		/// This is the only element-typed member here; its text goes through the editor-text
		/// helpers into a child element rather than an attribute.
		/// </summary>
		[NotNull]
		public string Comments
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_COMMENTS); }
			set { this.WriteEditorText(ATTR_COMMENTS, value); }
		}

		#endregion
	}

}
