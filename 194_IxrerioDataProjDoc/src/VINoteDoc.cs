/*
 * Holds a notes element with two optional string attributes, a letter type and an RTF payload.
 * Both are read and written through the base on every access, with nothing cached in the object.
 * VIClaimSummaryDoc creates it on first access as its Notes section.
 */
using Core.Sys;
using System;
namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class VINoteDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VI_NOTES");
		private static readonly XMLTag ATTR_LETTER_TYPE = XMLTagStrings.GetTag("type");
		/// <summary>
		/// VISubrogationDoc uses the same rtfData attribute name for its own RTFData.
		/// </summary>
		private static readonly XMLTag ATTR_RTF_DATA = XMLTagStrings.GetTag("rtfData");
		public string LetterType
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_LETTER_TYPE);
			}
			set
			{
				this.Write(ATTR_LETTER_TYPE, value);
			}
		}
		public string RTFData
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_RTF_DATA);
			}
			set
			{
				this.Write(ATTR_RTF_DATA, value);
			}
		}
		public VINoteDoc() : 
				base(VINoteDoc.TAG_NAME)
		{
		}
		public VINoteDoc(VINoteDoc peer) : 
				base(peer)
		{
		}
		public VINoteDoc(XactDoc parent) : 
				base(parent, VINoteDoc.TAG_NAME)
		{
		}
	}
}
