using System;

using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Ixrerio.Busi
{
	/// <summary>
	/// Represents an item in a transferred claim
	/// </summary>
	/// <remarks>
	/// Description of the <b>ITEM</b> XML tag.
	/// 
	/// Example of an <b>ITEM</b> XML tag inside a claim XML document
	/// 
	///   <ITEM desc="Quick Take Item" unitSel="EA" cat="ZQUICK"  sel="TAKE"  qty="0.0" age="1" laborCost="1.800000" matCost="0.000000" use="1.0" >
	///     <PRICE_DOC insDate="19000101" year="0" region="000" state="" zip="" complex="000000" type="" area="0" modelYr="0" modelPct="1.00000" laborEff="1.000" factorMessage="No Securion Data" xceedType="" xceedDate="0" priceList="MR" />
	///     <DESCRIPTION></DESCRIPTION>
	///     <NOTES></NOTES>
	///     <ATTACHMENT type="Photo" source="eo_gr_local://I-201002171621310416G0C37EE5BE3.jpg" />
	///   </ITEM>
	/// </remarks>
	public class XCTransferItem : XactDocContained
	{
		#region Constructors

		public XCTransferItem()
			: base(TAG_ID)
		{
		}

		public XCTransferItem([NotNull] XCTransferItem peer)
			: base(peer)
		{
		}

		#endregion

		#region properties

		/// <summary>
		/// The attachments of the item
		/// </summary>
		[NotNull]
		public Attachments Attachments
		{
			// Created lazily and bound to this item, so the same instance is returned on every
			// read.
			get
			{
				if(_attachments == null)
				{
					_attachments = new Attachments(this);
				}
				return _attachments;
			}
			// Setter copies into the existing collection via Assign instead of replacing the
			// reference.
			set { Attachments.Assign(value); }
		}
		private Attachments _attachments;

		/// <summary>
		/// (ATTR: description) The description of the item.
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		[NotNull]
		public string Desc
		{
			get { return ReadString(ATTR_DESCRIPTION); }
			set { Write(ATTR_DESCRIPTION, value); }
		}
		private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");

		/// <summary>
		/// (ATTR: qty) The quantity of items to repair/replace.
		/// conversion for currency = double
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double Qty
		{
			get { return ReadDouble(ATTR_QUANTITY); }
			set { Write(ATTR_QUANTITY, value); }
		}
		private static readonly XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag("qty");

		/// <summary>
		/// (ATTR: age) The age of the item in years.
		/// movableToCustom = true
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double Age
		{
			get { return ReadDouble(ATTR_AGE); }
			set { Write(ATTR_AGE, value); }
		}
		private static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");

		/// <summary>
		/// The price information of the item.
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		[NotNull]
		public PriceDoc PriceDoc
		{
			// Lazily created child document bound to this item.
			get
			{
				if(_priceDoc == null)
				{
					_priceDoc = new PriceDoc(this);
				}
				return _priceDoc;
			}
			// Copies into the existing PriceDoc rather than replacing it.
			set { PriceDoc.Assign(value); }
		}
		private PriceDoc _priceDoc;

		/// <summary>
		/// (ATTR: laborCost) The labor cost of the item.
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double LaborCost
		{
			get { return ReadDouble(ATTR_LABOR_COST); }
			set { Write(ATTR_LABOR_COST, value); }
		}
		private static readonly XMLTag ATTR_LABOR_COST = XMLTagStrings.GetTag("laborCost");

		/// <summary>
		/// (ATTR: matCost) The material cost of the item.
		/// conversion for currency = double
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double MaterialCost
		{
			get { return ReadDouble(ATTR_MAT_COST); }
			set { Write(ATTR_MAT_COST, value); }
		}
		private static readonly XMLTag ATTR_MAT_COST = XMLTagStrings.GetTag("matCost");

		/// <summary>
		/// (ATTR: cat) The unit cat code of the item
		/// unitCost = true
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		[NotNull]
		public string Cat
		{
			get { return ReadString(ATTR_CAT); }
			set { Write(ATTR_CAT, value); }
		}
		private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");

		/// <summary>
		/// (ATTR: sel) The unit selector code of the item
		/// unitCost = true
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		[NotNull]
		public string Sel
		{
			get { return ReadString(ATTR_SEL); }
			set { Write(ATTR_SEL, value); }
		}
		private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");

		// Condition and DeprecType name members (DeprecCondition.Good, DeprecType None/Max/Repl/Book) no version
		// of the enums holds; only XCTransferImport and XCTransferExport read them, and both stay out of the build.
#if false
		/// <summary>
		/// (ATTR: use) Represents the actual use of a material category
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public DeprecCondition Condition
		{
			get
			{
				int val;
				// A missing or unreadable attribute reads as Good; the raw integer is cast without
				// range checks.
				return ReadInt(ATTR_USE, out val)
					? (DeprecCondition)val
					: DeprecCondition.Good;
			}
			set { Write(ATTR_USE, (int)value); }
		}
		private static readonly XMLTag ATTR_USE = XMLTagStrings.GetTag("use");

		/// <summary>
		/// (ATTR: deprType) The Depreciation Type of the item
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public DeprecType DeprecType
		{
			// Stored as 0–3; any other or missing value reads as None.
			get
			{
				int val;
				if(ReadInt(ATTR_DEPR_TYPE, out val))
				{
					if(val == 0)
						return DeprecType.None;
					if(val == 1)
						return DeprecType.Max;
					if(val == 2)
						return DeprecType.Repl;
					if(val == 3)
						return DeprecType.Book;
				}
				return DeprecType.None;
			}
			set
			{
				// Values outside the four cases write nothing, leaving the attribute as it was.
				switch(value)
				{
					case Jalterel.Core.Pricelist.DeprecType.None:
						Write(ATTR_DEPR_TYPE, 0);
						break;
					case Jalterel.Core.Pricelist.DeprecType.Max:
						Write(ATTR_DEPR_TYPE, 1);
						break;
					case Jalterel.Core.Pricelist.DeprecType.Repl:
						Write(ATTR_DEPR_TYPE, 2);
						break;
					case Jalterel.Core.Pricelist.DeprecType.Book:
						Write(ATTR_DEPR_TYPE, 3);
						break;
				}
			}
		}
		private static readonly XMLTag ATTR_DEPR_TYPE = XMLTagStrings.GetTag("deprType");
#endif

		/// <summary>
		/// (ATTR: deprAmount) The amount of depreciation for the item
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double Depreciation
		{
			get { return ReadDouble(ATTR_DEPR_AMOUNT); }
			set { Write(ATTR_DEPR_AMOUNT, value); }
		}
		private static readonly XMLTag ATTR_DEPR_AMOUNT = XMLTagStrings.GetTag("deprAmount");

		/// <summary>
		/// (ATTR: isSum) Determines if the item is a Summary item.
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public bool IsSummary
		{
			get
			{
				bool val;
				// A missing attribute reads as false.
				return ReadBool(ATTR_IS_SUMMARY, out val)
					? val
					: false;

			}
			set { Write(ATTR_IS_SUMMARY, value); }
		}
		private static readonly XMLTag ATTR_IS_SUMMARY = XMLTagStrings.GetTag("isSum");

		/// <summary>
		/// (ATTR: tags) Additional data stored in the item
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		[NotNull]
		public string Tags
		{
			get
			{
				string val;
				// A missing attribute reads as an empty string, never null.
				return ReadString(ATTR_TAGS, out val)
					? val
					: "";
			}
			set { Write(ATTR_TAGS, value); }
		}
		private static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");

		/// <summary>
		/// (ATTR: sublimit) The sublimit amount
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		[NotNull]
		public string Sublimit
		{
			get
			{
				string val;
				// Kept as a string, so no number parsing or rounding happens here.
				return ReadString(ATTR_SUBLIMIT, out val)
				  ? val
				  : "";
			}
			set { Write(ATTR_SUBLIMIT, value); }
		}
		private static readonly XMLTag ATTR_SUBLIMIT = XMLTagStrings.GetTag("sublimit");

		/// <summary>
		/// (ATTR: exempt) Specifies if the item is exempt
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public bool Exempt
		{
			get
			{
				bool val;
				return ReadBool(ATTR_NOT_TAXABLE, out val)
					? val
					: false;
			}
			set { Write(ATTR_NOT_TAXABLE, value); }
		}
		private static readonly XMLTag ATTR_NOT_TAXABLE = XMLTagStrings.GetTag("exempt");

		/// <summary>
		/// (ATTR: nonRecoverable) The nonrecoverableamount
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public bool NonRecoverable
		{
			get
			{
				bool val;
				return ReadBool(ATTR_NON_RECOVERABLE, out val)
					? val
					: false;
			}
			set { Write(ATTR_NON_RECOVERABLE, value); }
		}
		private static readonly XMLTag ATTR_NON_RECOVERABLE = XMLTagStrings.GetTag("nonRecoverable");

		/// <summary>
		/// (ATTR: replacement) Specifiles whether the items should be replaced.
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public bool IsMarkedForReplacement
		{
			get
			{
				bool val;
				return ReadBool(ATTR_REPLACEMENT, out val)
					? val
					: false;
			}
			set { Write(ATTR_REPLACEMENT, value); }
		}
		private static readonly XMLTag ATTR_REPLACEMENT = XMLTagStrings.GetTag("replacement");

		/// <summary>
		/// (ATTR: salvageType) The Salvage type (Sold, Kept)
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public SalvageType SalvageType
		{
			get
			{
				int val;
				// A missing attribute reads as None; stored values are cast without range checks.
				return ReadInt(ATTR_SALVAGE_TYPE, out val)
				  ? (SalvageType)val
				  : SalvageType.None;
			}
			set { Write(ATTR_SALVAGE_TYPE, (int)value); }
		}
		private static readonly XMLTag ATTR_SALVAGE_TYPE = XMLTagStrings.GetTag("salvageType");

		/// <summary>
		/// (ATTR: salvageAmount) The amount of the salvage
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double SalvageAmount
		{
			get
			{
				double val;
				// The read result is ignored; a missing attribute yields whatever ReadDouble
				// leaves in val.
				ReadDouble(ATTR_SALVAGE_AMOUNT, out val);
				return val;
			}
			set { Write(ATTR_SALVAGE_AMOUNT, value); }
		}
		private static readonly XMLTag ATTR_SALVAGE_AMOUNT = XMLTagStrings.GetTag("salvageAmount");

		/// <summary>
		/// (ATTR: lifeExpect) The life expectancy of the item
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public double LifeExpectancy 
		{
			// Missing reads as NaN, so callers can tell "not set" from zero; the setter uses
			// WriteEmptyIsSig to match.
			get { double val; if (!ReadDouble(ATTR_LIFE_EXPECTANCY, out val)) val = Double.NaN; return val; }
			set { WriteEmptyIsSig(ATTR_LIFE_EXPECTANCY, value); } 
		}
		private static readonly XMLTag ATTR_LIFE_EXPECTANCY = XMLTagStrings.GetTag("lifeExpect");

		/// <summary>
		/// (ATTR: reportedCost) The reported cost
		/// conversion for currency = double
		/// </summary>
        /// <remarks>
        /// Parent Container:
        ///   <see cref="Items"/>No description is currently available
        /// </remarks>
		public double ReportedCost
		{
			get
			{
                double val;
                // The read result is ignored, as with SalvageAmount.
                ReadDouble(ATTR_REP_COST, out val);
                return val;
			}
            set { Write(ATTR_REP_COST, value); }
        }
		private static readonly XMLTag ATTR_REP_COST = XMLTagStrings.GetTag("reportedCost");

		/// <summary>
		/// (ATTR: itemAddedSource) The ItemAdded Source
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public SourceEnum ItemAddedSource
		{
			// Raw integer cast to SourceEnum without validation.
			get { return (SourceEnum)ReadInt(ATTR_ITEM_ADDED_SOURCE); }
			set { Write(ATTR_ITEM_ADDED_SOURCE, (int)value); }
		}
		private static readonly XMLTag ATTR_ITEM_ADDED_SOURCE = XMLTagStrings.GetTag("itemAddedSource");

		/// <summary>
		/// (ATTR: source) The XM8Source
		/// </summary>
		/// <remarks>
		/// Parent Container:
		///   <see cref="Items"/>No description is currently available
		/// </remarks>
		public SourceEnum Source
		{
			get { return (SourceEnum)ReadInt(ATTR_SOURCE); }
			set { Write(ATTR_SOURCE, (int)value); }
		}
		private static readonly XMLTag ATTR_SOURCE = XMLTagStrings.GetTag("source");

		public string OriginalVendor
		{
			get { return ReadString(ATTR_ORIGINAL_VENDOR); }
			set { Write(ATTR_ORIGINAL_VENDOR, value); }
		}
		private static readonly XMLTag ATTR_ORIGINAL_VENDOR = XMLTagStrings.GetTag("originalVendor");
		#endregion

		/// <summary>
		/// Clears the cached children so later reads create fresh ones tied to the current state.
		/// </summary>
		protected override void DestroySubElements()
		{
			base.DestroySubElements();

			_attachments = null;
			_priceDoc = null;
			return;
		}

		#region Member Variables

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM");

		#endregion
	}

	/// <summary>
	/// Container of ITEM elements written under an ITEMS tag.
	/// </summary>
	public class Items : XactDocContainer<XCTransferItem>
	{
		#region Constructors

		public Items() :
			base(TAG_ID)
		{
		}

		public Items([NotNull] Items peer) :
			base(peer)
		{
		}

		public Items([NotNull] XactDoc parent) :
			base(parent, TAG_ID)
		{
		}

		#endregion
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEMS");
	}
}
