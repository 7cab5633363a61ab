/*
 * Wraps one detail entry of a claim summary as an element named by TAG_NAME and exposes its ten
 * attributes as typed properties: two strings, five doubles and three flags. No value is kept in
 * the object's own fields. Every getter reads its attribute through the base ReadString,
 * ReadDouble or ReadBool call, and every setter hands the value to Write. Entries are gathered and
 * walked by VIClaimSummaryDetailsDoc, whose GetACVTotal reads the ACV property of each one.
 */
using Core.Sys;
using System;
namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class VIClaimSummaryDetailDoc : XactDoc
	{
		/// <summary>
		/// Element name for this type. EleTag returns it, and the parameterless and parent
		/// constructors pass it to the base, so changing it renames the element on both paths.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VI_CS_DETAIL");
		/// <summary>
		/// Attribute keys are looked up once when the type initialises and are shared by every
		/// instance. Each key is used by exactly one getter and its matching setter.
		/// </summary>
		private static readonly XMLTag ATTR_COVERAGE = XMLTagStrings.GetTag("coverage");
		private static readonly XMLTag ATTR_PERIL_CODE = XMLTagStrings.GetTag("perilCode");
		private static readonly XMLTag ATTR_RC = XMLTagStrings.GetTag("rc");
		private static readonly XMLTag ATTR_DEFERRED = XMLTagStrings.GetTag("deferred");
		private static readonly XMLTag ATTR_DEDUCTIBLE = XMLTagStrings.GetTag("deductible");
		private static readonly XMLTag ATTR_SALVAGE = XMLTagStrings.GetTag("salvage");
		private static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("acv");
		private static readonly XMLTag ATTR_PAY_TO_INSURED = XMLTagStrings.GetTag("payToInsured");
		private static readonly XMLTag ATTR_PAY_TO_LIEN_HOLDER = XMLTagStrings.GetTag("payToLienHolder");
		private static readonly XMLTag ATTR_DRAFT_HOLD = XMLTagStrings.GetTag("draftHold");
		public string Coverage
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string)]
			get
			{
				return this.ReadString(ATTR_COVERAGE);
			}
			set
			{
				this.Write(ATTR_COVERAGE, value);
			}
		}
		public string PerilCode
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string)]
			get
			{
				return this.ReadString(ATTR_PERIL_CODE);
			}
			set
			{
				this.Write(ATTR_PERIL_CODE, value);
			}
		}
		/// <summary>
		/// The five double properties, RC through ACV, go through ReadDouble. ACV is the value
		/// VIClaimSummaryDetailsDoc.GetACVTotal adds up.
		/// </summary>
		public double RC
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double)]
			get
			{
				return this.ReadDouble(ATTR_RC);
			}
			set
			{
				this.Write(ATTR_RC, value);
			}
		}
		public double Deferred
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double)]
			get
			{
				return this.ReadDouble(ATTR_DEFERRED);
			}
			set
			{
				this.Write(ATTR_DEFERRED, value);
			}
		}
		public double Deductible
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double)]
			get
			{
				return this.ReadDouble(ATTR_DEDUCTIBLE);
			}
			set
			{
				this.Write(ATTR_DEDUCTIBLE, value);
			}
		}
		public double Salvage
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double)]
			get
			{
				return this.ReadDouble(ATTR_SALVAGE);
			}
			set
			{
				this.Write(ATTR_SALVAGE, value);
			}
		}
		public double ACV
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double)]
			get
			{
				return this.ReadDouble(ATTR_ACV);
			}
			set
			{
				this.Write(ATTR_ACV, value);
			}
		}
		/// <summary>
		/// The three flags are declared as type_xbool in their schema attribute, while the C# side
		/// exposes a plain bool through ReadBool and Write.
		/// </summary>
		public bool PayToInsured
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_PAY_TO_INSURED);
			}
			set
			{
				this.Write(ATTR_PAY_TO_INSURED, value);
			}
		}
		public bool PayToLienHolder
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_PAY_TO_LIEN_HOLDER);
			}
			set
			{
				this.Write(ATTR_PAY_TO_LIEN_HOLDER, value);
			}
		}
		public bool DraftHold
		{
			[SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool)]
			get
			{
				return this.ReadBool(ATTR_DRAFT_HOLD);
			}
			set
			{
				this.Write(ATTR_DRAFT_HOLD, value);
			}
		}
		protected override XMLTag EleTag
		{
			get
			{
				return VIClaimSummaryDetailDoc.TAG_NAME;
			}
		}
		/// <summary>
		/// Builds a standalone detail with no parent. The parent overload below also passes the
		/// containing document to the base.
		/// </summary>
		public VIClaimSummaryDetailDoc() : 
				base(VIClaimSummaryDetailDoc.TAG_NAME)
		{
		}
		public VIClaimSummaryDetailDoc(VIClaimSummaryDetailDoc peer) : 
				base(peer)
		{
		}
		public VIClaimSummaryDetailDoc(XactDoc parent) : 
				base(parent, VIClaimSummaryDetailDoc.TAG_NAME)
		{
		}
	}
}
