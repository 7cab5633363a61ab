/*
 * Represents one progress-report line whose description, amount and checked flag are stored as
 * attributes of its element. The attribute tags are private, so these values can be reached only
 * through the properties.
 */
using System;
using Core.Sys;
namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class ProgressItemDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IProgressItemDoc
	{
		internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag( "PROGRESS_ITEM");

		private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag( "desc");
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag( "amount");
		private static readonly XMLTag ATTR_CHECKED = XMLTagStrings.GetTag( "checked");

		public ProgressItemDoc() : base(TAG_ID)
		{
			// Empty.
		}

		public ProgressItemDoc( ProgressItemDoc peer) : base( peer)
		{
			// Empty.
		}

		/// <summary>
		/// Lets a parent place the item under a tag of its choosing. The single-argument parent
		/// overload and the parameterless constructor use the default item tag instead.
		/// </summary>
		public ProgressItemDoc( XactDoc parent, XMLTag tag) : base( parent, tag)
		{
			// Empty.
		}

		public ProgressItemDoc( XactDoc parent) : base( parent, TAG_ID)
		{
			// Empty.
		}

		#region SCHEMA REFLECTION

		public double Description { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_DESCRIPTION); } set { Write( ATTR_DESCRIPTION, value); } }

		public double Amount { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadDouble( ATTR_AMOUNT); } set { Write( ATTR_AMOUNT, value); } }

		/// <summary>
		/// Stored as an xbool attribute through ReadBool and Write.
		/// </summary>
		public bool Checked { [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, Use=SchemaUsage.optional, RequiresReview=true)] get { return ReadBool( ATTR_CHECKED); } set { Write( ATTR_CHECKED, value); } }
		#endregion
	}
}
