/*
 * Holds one DESC_CHANGE entry: a line number plus the description before and after the change.
 * Each value is a separate attribute, read and written directly through the base accessors without
 * any filtering. Its single constructor takes no parent, so an instance starts detached.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DescriptionChangeDoc : XactDocContained
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DESC_CHANGE");
		/// <summary>
		/// The lineNum attribute name is shared with the delete, price and depreciation entries.
		/// </summary>
		internal static readonly XMLTag TAG_LINE_NUMBER = XMLTagStrings.GetTag("lineNum");
		internal static readonly XMLTag TAG_ORIGINAL_DESCRIPTION = XMLTagStrings.GetTag("origDesc");
		internal static readonly XMLTag TAG_UPDATED_DESCRIPTION = XMLTagStrings.GetTag("updatedDesc");
		#endregion

		#region Constructors
		//  Constructors
		public DescriptionChangeDoc() : base(TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Line Number
		//  Line Number
		public int LineNumber
		{
			// Unlike the line numbers of the other change entries, this one carries schema
			// metadata marking it as a required integer.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required)]
			get { return base.ReadInt(TAG_LINE_NUMBER); }
			set { base.Write(TAG_LINE_NUMBER, value); }
		}
		#endregion

		#region Original Description
		//  Original Description
		public string OriginalDescription
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required)]
			get { return base.ReadString(TAG_ORIGINAL_DESCRIPTION); }
			// Written as given; nothing here compares it with UpdatedDescription or checks that
			// the two differ.
			set { base.Write(TAG_ORIGINAL_DESCRIPTION, value); }
		}
		#endregion

		#region Updated Description
		//  Updated Description
		public string UpdatedDescription
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required)]
			get { return base.ReadString(TAG_UPDATED_DESCRIPTION); }
			set { base.Write(TAG_UPDATED_DESCRIPTION, value); }
		}
		#endregion
	}
}
