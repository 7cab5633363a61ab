/*
 * Builds a tree of XML-backed nodes that hold report totals. The root REPORT_TOTALS node keeps an
 * rcv double and up to seven child element nodes: permit, fees, BSCs, two addon nodes, sales taxes
 * and details. The details node in turn holds a container of category entries. Each node keeps its
 * numbers as attributes, read and written through the inherited ReadDouble, ReadString and Write
 * calls with static XMLTag keys; nothing is computed here. A child node is created on the first
 * get of its property, with the owning node passed as parent, and is then cached. A setter copies
 * into that cached child through Assign, and DestroySubElements drops the cache so the next get
 * builds the child again. Two abstract bases share attribute sets: RTAddonAmts for the addon nodes
 * and RTItemAmts for category entries.
 */
using System;
using System.Data;

using Ixrerio.Data.SystemDoc;
using Core.Sys;
using Core.Data;
using Core.Interface;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Document for the root total node.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ReportTotalsDoc : XactDoc
	{
		#region Global members.
		/// <summary>
		/// Element name given to the default and embedded constructors and returned by EleTag;
		/// internal, so other types in the assembly can refer to it.
		/// </summary>
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("REPORT_TOTALS");
		/// <summary>
		/// Key of the root's rcv attribute, used by both accessors of RCV.
		/// </summary>
		internal static readonly XMLTag ATTR_RCV		= XMLTagStrings.GetTag("rcv");
		#endregion

		#region Private members.
		/// <summary>
		/// Cached child nodes, one per child property. Each stays null until its property getter
		/// first runs, and DestroySubElements sets it back to null.
		/// </summary>
		private RTPermitDoc		_permit;
		private RTFeesDoc		_fees;
		private RTBSCsDoc		_bscs;
		private RTAddon1Doc		_addon1;
		private RTAddon2Doc		_addon2;
		private RTSalesTaxesDoc	_salesTaxes;
		private RTDetailsDoc	_details;
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ReportTotalsDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public ReportTotalsDoc(ReportTotalsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public ReportTotalsDoc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrridden XactDoc methods.
		/// <summary>
		/// Destroys sub elements.
		/// </summary>
		protected override void DestroySubElements()
		{
			// Only the cached references are cleared here. The next get of any child property sees
			// null and builds a new child with this node as parent.
			_permit			= null;
			_fees			= null;
			_bscs			= null;
			_addon1			= null;
			_addon2			= null;
			_salesTaxes		= null;
			_details		= null;
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		/// <summary>
		/// Returns the same TAG_NAME that the default and embedded constructors pass to the base;
		/// the copy constructor passes no tag of its own.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Details node.
		/// </summary>
		public RTDetailsDoc Details
		{
			// Declares this getter to the schema as an element that occurs zero or one time and is
			// flagged for review.
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_details == null)
				{
					// The new child gets this node as parent and is cached, so later gets return
					// the same instance until DestroySubElements clears it.
					_details = new RTDetailsDoc(this);
				}
				return _details;
			}
			set
			{
				// Reads through the getter, so a missing child is created first; the content of
				// value is then copied in with Assign, and the passed instance itself is never
				// stored.
				Details.Assign(value);
			}
		}

		/// <summary>
		/// Permit item node.
		/// </summary>
		public RTPermitDoc Permit
		{
			// Same zero-or-one element declaration as Details.
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_permit == null)
				{
					// Built with this node as parent on first access and reused after that.
					_permit = new RTPermitDoc(this);
				}
				return _permit;
			}
			set
			{
				// Copies into the cached or newly created permit node rather than replacing the
				// field.
				Permit.Assign(value);
			}
		}

		/// <summary>
		/// Fees node.
		/// </summary>
		public RTFeesDoc Fees
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_fees == null)
				{
					// Same create-once-and-cache step as the other children; cleared again only by
					// DestroySubElements.
					_fees = new RTFeesDoc(this);
				}
				return _fees;
			}
			set
			{
				// Copies the peer's content into this node's fees child; the field keeps pointing
				// at its own instance.
				Fees.Assign(value);
			}
		}


		/// <summary>
		/// Addon1 Node
		/// </summary>
		public RTAddon1Doc Addon1
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_addon1 == null)
				{
					// Created lazily with this node as parent, like the other child nodes.
					_addon1 = new RTAddon1Doc(this);
				}
				return _addon1;
			}
			set
			{
				Addon1.Assign(value);
			}
		}
		/// <summary>
		/// Second addon child. Its type adds an onAddon1 attribute to the attributes shared with
		/// Addon1.
		/// </summary>
		public RTAddon2Doc Addon2
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_addon2 == null)
				{
					_addon2 = new RTAddon2Doc(this);
				}
				return _addon2;
			}
			set
			{
				// Copies content into the existing or newly built addon2 child through Assign.
				Addon2.Assign(value);
			}
		}

		/// <summary>
		/// Taxes node.
		/// </summary>
		public RTSalesTaxesDoc SalesTax
		{
			// The property is named SalesTax, while the node type and field are plural; the
			// element is RT_SALES_TAXES.
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_salesTaxes == null)
				{
					_salesTaxes = new RTSalesTaxesDoc(this);
				}
				return _salesTaxes;
			}
			set
			{
				// Assigns through the getter, so the sales-tax child exists before the copy.
				SalesTax.Assign(value);
			}
		}

		/// <summary>
		/// BSCs Node
		/// </summary>
		public RTBSCsDoc BSCs
		{
			// Zero-or-one schema element, backed by _bscs.
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_bscs == null)
				{
					_bscs = new RTBSCsDoc(this);
				}
				return _bscs;
			}
			set
			{
				// Copies into the cached BSCs child; the reference passed in is not kept.
				BSCs.Assign(value);
			}
		}

		/// <summary>
		/// RCV attribute.
		/// </summary>
		public double RCV
		{
			// Declared to the schema as a required double attribute on the root element.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				// Reads the rcv attribute of this node as a double.
				return ReadDouble(ATTR_RCV);
			}
			set
			{
				Write(ATTR_RCV, value);
			}
		} 
		#endregion
		#endregion
	}

	/// <summary>
	/// Leaf node with a single amount attribute and no child elements, so it needs no
	/// DestroySubElements override.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RTPermitDoc : XactDoc
	{
		#region Global members.
		/// <summary>
		/// Private keys; RTFeesDoc declares its own amount key with the same text rather than
		/// sharing this one.
		/// </summary>
		private static readonly XMLTag TAG_NAME	 = XMLTagStrings.GetTag("RT_PERMIT");
		private static readonly XMLTag ATTR_AMOUNT= XMLTagStrings.GetTag("amount");

		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTPermitDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTPermitDoc(RTPermitDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTPermitDoc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Amount attribute.
		/// </summary>
		public double Amount
		{
			get
			{
				// Reads the amount attribute of the RT_PERMIT element as a double.
				return ReadDouble(ATTR_AMOUNT);
			}
			set
			{
				Write(ATTR_AMOUNT, value);
			}
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Same shape as RTPermitDoc, with its own element name RT_FEES.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RTFeesDoc : XactDoc
	{
		#region Global members.
		private static readonly XMLTag TAG_NAME	 = XMLTagStrings.GetTag("RT_FEES");
		private static readonly XMLTag ATTR_AMOUNT= XMLTagStrings.GetTag("amount");

		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTFeesDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTFeesDoc(RTFeesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTFeesDoc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Amount attribute.
		/// </summary>
		public double Amount
		{
			get
			{
				// Reads the fees node's amount attribute; the setter writes the same key.
				return ReadDouble(ATTR_AMOUNT);
			}
			set
			{
				Write(ATTR_AMOUNT, value);
			}
		}
		#endregion
		#endregion
	} 

	/// <summary>
	/// Leaf node whose only value is a total attribute.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RTBSCsDoc : XactDoc
	{
		#region Global members.
		private static readonly XMLTag TAG_NAME	 = XMLTagStrings.GetTag("RT_BSCS");
		private static readonly XMLTag ATTR_TOTAL	 = XMLTagStrings.GetTag("total");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTBSCsDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTBSCsDoc(RTBSCsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTBSCsDoc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Total attribute.
		/// </summary>
		public double Total
		{
			get
			{
				// Reads the total attribute of RT_BSCS; no schema attribute is declared on this
				// getter.
				return ReadDouble(ATTR_TOTAL);
			}
			set
			{
				Write(ATTR_TOTAL, value);
			}
		}
		#endregion
		#endregion
	} 
	/// <summary>
	/// Abstract base for both addon nodes. It holds the six shared attributes and has no EleTag
	/// override, so each subclass supplies its element name through its constructors and its own
	/// EleTag.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public abstract class RTAddonAmts : XactDoc
	{
		#region Global members.
		/// <summary>
		/// Keys for the shared addon attributes. They are private, so subclasses reach them only
		/// through the properties below and declare their own keys for anything extra.
		/// </summary>
		private static readonly XMLTag ATTR_TOTAL		= XMLTagStrings.GetTag("total");
		private static readonly XMLTag ATTR_ON_ITEMS	= XMLTagStrings.GetTag("onItems");
		private static readonly XMLTag ATTR_ON_PERMIT = XMLTagStrings.GetTag("onPermit");
		private static readonly XMLTag ATTR_ON_FEES	= XMLTagStrings.GetTag("onFees");
		private static readonly XMLTag ATTR_ON_BSC	= XMLTagStrings.GetTag("onBSC");
		private static readonly XMLTag ATTR_ON_TAXES	= XMLTagStrings.GetTag("onTaxes");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		protected RTAddonAmts(XMLTag tag)
			: base(tag)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		protected RTAddonAmts(RTAddonAmts peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		protected RTAddonAmts(XactDoc parent, XMLTag tag)
			:base(parent, tag)
		{
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Total attribute.
		/// </summary>
		public double Total
		{
			get
			{
				// Reads the total attribute of whichever addon element this is.
				return ReadDouble(ATTR_TOTAL);
			}
			set
			{
				Write(ATTR_TOTAL, value);
			}
		}

		/// <summary>
		/// Double stored under onItems. OnPermit, OnFees, OnBSC and OnTaxes follow the same
		/// read/write pattern, each with its own key.
		/// </summary>
		public double OnItems
		{
			get
			{
				return ReadDouble(ATTR_ON_ITEMS);
			}
			set
			{
				Write(ATTR_ON_ITEMS, value);
			}
		}
		public double OnPermit
		{
			get
			{
				return ReadDouble(ATTR_ON_PERMIT);
			}
			set
			{
				Write(ATTR_ON_PERMIT, value);
			}
		}
		public double OnFees
		{
			get
			{
				return ReadDouble(ATTR_ON_FEES);
			}
			set
			{
				Write(ATTR_ON_FEES, value);
			}
		}

		public double OnBSC
		{
			get
			{
				return ReadDouble(ATTR_ON_BSC);
			}
			set
			{
				Write(ATTR_ON_BSC, value);
			}
		}

		public double OnTaxes
		{
			get
			{
				return ReadDouble(ATTR_ON_TAXES);
			}
			set
			{
				Write(ATTR_ON_TAXES, value);
			}
		}

		#endregion
		#endregion
	}
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class RTAddon1Doc : RTAddonAmts
	{
		#region Global members.
		/// <summary>
		/// Element name for the first addon node; every value comes from the inherited RTAddonAmts
		/// properties.
		/// </summary>
		private static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("RT_ADDON1");

		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTAddon1Doc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTAddon1Doc(RTAddon1Doc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTAddon1Doc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		/// <summary>
		/// Supplies RT_ADDON1, the element name the abstract base lacks.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.

		// no extra tags
		#endregion
		#endregion
	}
	/// <summary>
	/// Second addon node. It adds one attribute, onAddon1, beside the ones inherited from
	/// RTAddonAmts.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RTAddon2Doc : RTAddonAmts
	{
		#region Global members.
		private static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("RT_ADDON2");
		/// <summary>
		/// Key for the extra onAddon1 attribute. RTSalesTaxesDoc declares its own key with the same
		/// text.
		/// </summary>
		private static readonly XMLTag ATTR_ON_ADDON1	= XMLTagStrings.GetTag("onAddon1");

		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTAddon2Doc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTAddon2Doc(RTAddon2Doc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTAddon2Doc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		public double OnAddon1
		{
			get
			{
				// Reads onAddon1 from the RT_ADDON2 element.
				return ReadDouble(ATTR_ON_ADDON1);
			}
			set
			{
				Write(ATTR_ON_ADDON1, value);
			}
		}
		#endregion
		#endregion
	} 
	/// <summary>
	/// Holds a total and the values on each addon. It derives straight from XactDoc, so it does not
	/// share the RTAddonAmts attributes.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RTSalesTaxesDoc : XactDoc
	{
		#region Global members.
		private static readonly XMLTag TAG_NAME	 = XMLTagStrings.GetTag("RT_SALES_TAXES");
		private static readonly XMLTag ATTR_TOTAL	 = XMLTagStrings.GetTag("total");
		private static readonly XMLTag ATTR_ON_ADDON1 = XMLTagStrings.GetTag("onAddon1");
		/// <summary>
		/// Keys for the sales-tax node's total, onAddon1 and onAddon2 attributes.
		/// </summary>
		private static readonly XMLTag ATTR_ON_ADDON2 = XMLTagStrings.GetTag("onAddon2");

		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTSalesTaxesDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTSalesTaxesDoc(RTSalesTaxesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTSalesTaxesDoc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Total attribute.
		/// </summary>
		public double Total
		{
			get
			{
				return ReadDouble(ATTR_TOTAL);
			}
			set
			{
				Write(ATTR_TOTAL, value);
			}
		}
		public double OnAddon1
		{
			get
			{
				// Reads onAddon1 from RT_SALES_TAXES; OnAddon2 below reads onAddon2 the same way.
				return ReadDouble(ATTR_ON_ADDON1);
			}
			set
			{
				Write(ATTR_ON_ADDON1, value);
			}
		}
		public double OnAddon2
		{
			get
			{
				return ReadDouble(ATTR_ON_ADDON2);
			}
			set
			{
				Write(ATTR_ON_ADDON2, value);
			}
		}
		#endregion
		#endregion
	} 

	/// <summary>
	/// Abstract base for entries kept in a container: it derives from XactDocContained, and
	/// RTCategoryDoc is the subclass used in RTCategoriesDoc. It offers only tag and copy
	/// constructors, with no parent-taking form.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public abstract class RTItemAmts : XactDocContained
	{
		#region Global members.
		/// <summary>
		/// Nine attribute keys shared by every subclass's properties; all are read and written as
		/// doubles.
		/// </summary>
		private static readonly XMLTag ATTR_LABOR_BASE_WAGE		= XMLTagStrings.GetTag("laborBaseWage");
		private static readonly XMLTag ATTR_LABOR_MARKUP			= XMLTagStrings.GetTag("laborMarkup");
		private static readonly XMLTag ATTR_LABOR_BURDEN			= XMLTagStrings.GetTag("laborBurden");
		private static readonly XMLTag ATTR_LABOR_HOURS			= XMLTagStrings.GetTag("laborHours");
		private static readonly XMLTag ATTR_MATERIAL				= XMLTagStrings.GetTag("material");
		private static readonly XMLTag ATTR_EQUIPMENT				= XMLTagStrings.GetTag("equipment");
		private static readonly XMLTag ATTR_MARKET_CONDITIONS	= XMLTagStrings.GetTag("marketConditions");
		private static readonly XMLTag ATTR_ADDON1				= XMLTagStrings.GetTag("addon1");
		private static readonly XMLTag ATTR_ADDON2				= XMLTagStrings.GetTag("addon2");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		protected RTItemAmts(XMLTag tag)
			:base(tag)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		protected RTItemAmts(RTItemAmts peer)
			: base(peer)
		{
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Labor base wage attribute.
		/// </summary>
		public double LaborBaseWage
		{
			// Each of the nine properties is declared to the schema as a required double attribute
			// with the same settings.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				// Reads laborBaseWage. The other properties in this class follow this pattern,
				// each with its own key.
				return ReadDouble(ATTR_LABOR_BASE_WAGE);
			}
			set
			{
				Write(ATTR_LABOR_BASE_WAGE, value);
			}
		}

		/// <summary>
		/// Markup attribute.
		/// </summary>
		public double LaborMarkup
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_LABOR_MARKUP);
			}
			set
			{
				Write(ATTR_LABOR_MARKUP, value);
			}
		}

		/// <summary>
		/// Burden attribute.
		/// </summary>
		public double LaborBurden
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_LABOR_BURDEN);
			}
			set
			{
				Write(ATTR_LABOR_BURDEN, value);
			}
		}

		/// <summary>
		/// LaborHours attribute.
		/// </summary>
		public double LaborHours
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				// LaborHours is stored as a double, so fractional hours are kept.
				return ReadDouble(ATTR_LABOR_HOURS);
			}
			set
			{
				Write(ATTR_LABOR_HOURS, value);
			}
		}

		/// <summary>
		/// Material attribute.
		/// </summary>
		public double Material
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_MATERIAL);
			}
			set
			{
				Write(ATTR_MATERIAL, value);
			}
		}

		/// <summary>
		/// Equipment attribute.
		/// </summary>
		public double Equipment
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_EQUIPMENT);
			}
			set
			{
				Write(ATTR_EQUIPMENT, value);
			}
		}

		/// <summary>
		/// Market Conditions attribute.
		/// </summary>
		public double MarketConditions
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_MARKET_CONDITIONS);
			}
			set
			{
				Write(ATTR_MARKET_CONDITIONS, value);
			}
		}

		/// <summary>
		/// Addon1 attribute.
		/// </summary>
		public double Addon1
		{
			// The item-level addon1 and addon2 attributes are separate from the RT_ADDON1 and
			// RT_ADDON2 nodes under the root.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_ADDON1);
			}
			set
			{
				Write(ATTR_ADDON1, value);
			}
		}

		/// <summary>
		/// Addon2 attribute.
		/// </summary>
		public double Addon2
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadDouble(ATTR_ADDON2);
			}
			set
			{
				Write(ATTR_ADDON2, value);
			}
		}
	#endregion
	#endregion
	}

	/// <summary>
	/// Node that holds a total attribute and a container of category entries, created when first
	/// accessed.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RTDetailsDoc : XactDoc
	{
		#region Global members.
		private static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("RT_DETAILS");
		private static readonly XMLTag ATTR_TOTAL= XMLTagStrings.GetTag("total");
		#endregion

		#region Private members.
		/// <summary>
		/// Cached categories container; null until Categories is first read, and null again after
		/// DestroySubElements.
		/// </summary>
		private RTCategoriesDoc _categories;
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTDetailsDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTDetailsDoc(RTDetailsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTDetailsDoc(XactDoc parent)
			:base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Public methods.
		/// <summary>
		/// Assign contents from peer.
		/// </summary>
		/// <param name="peer"></param>
		public void Assign(RTDetailsDoc peer)
		{
			// Hands the copy to the base Assign. This method itself does not touch the _categories
			// cache.
			base.Assign(peer);
		}
		#endregion

		#region Overrridden XactDoc methods.
		/// <summary>
		/// Destroys sub elements.
		/// </summary>
		protected override void DestroySubElements()
		{
			// Drops the cached container, so the next Categories get builds a new one with this
			// node as parent.
			_categories = null;
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Categories node.
		/// </summary>
		public RTCategoriesDoc Categories
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// Create node if needed.
				if (_categories == null)
				{
					// The container is created with this details node as parent and cached for
					// later gets.
					_categories = new RTCategoriesDoc(this);
				}
				return _categories;
			}
			set
			{
				// Copies the given container's content into this node's own container; a missing
				// container is created by the getter first.
				Categories.Assign(value);
			}
		}

		/// <summary>
		/// Total attribute.
		/// </summary>
		public double Total
		{
			get
			{
				// Reads the details node's total attribute as a double.
				return ReadDouble(ATTR_TOTAL);
			}
			set
			{
				Write(ATTR_TOTAL, value);
			}
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Report Total Category Doc for ProjDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class RTCategoryDoc : RTItemAmts
	{
		#region Global members.
		/// <summary>
		/// Element name and code key for one category entry.
		/// </summary>
		private static readonly XMLTag TAG_NAME	 = XMLTagStrings.GetTag("RT_CATEGORY");
		private static readonly XMLTag ATTR_CODE	 = XMLTagStrings.GetTag("code");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTCategoryDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTCategoryDoc(RTCategoryDoc peer)
			: base(peer)
		{
		}
		#endregion

		#region Overrriden Core_Sys.XactDoc methods.
		/// <summary>
		/// The XMLTag of this document.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		/// <summary>
		/// Assign this object from another.
		/// </summary>
		/// <param name="peer"></param>
		public new void Assign(RTCategoryDoc peer)
		{
			// Declared new, so the call runs only when the static type is RTCategoryDoc; it simply
			// hands the copy to the base Assign.
			base.Assign(peer);
		}

		/// <summary>
		/// Gets the key value for this document.
		/// </summary>
		/// <returns>code attribute.</returns>
		public override string GetKey()
		{
			// The entry's key is its code attribute, so entries are told apart by code.
			return Code;
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Category code attribute.
		/// </summary>
		public string Code
		{
			// Declared to the schema as a required string attribute.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_CODE);
			}
			set
			{
				Write(ATTR_CODE, value);
			}
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Report Total Categories Doc for ProjDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class RTCategoriesDoc : XactDocContainer<RTCategoryDoc>
	{
		#region Global members.
		/// <summary>
		/// Element name for the container of category entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("RT_CATEGORIES");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RTCategoriesDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RTCategoriesDoc(RTCategoriesDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RTCategoriesDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Public methods.
		/// <summary>
		/// Assign from another document.
		/// </summary>
		/// <param name="peer"></param>
		public new void Assign(RTCategoriesDoc peer)
		{
			// Hides the base Assign for this type and delegates to it unchanged.
			base.Assign(peer);
		}
		#endregion

		#region Overrridden XactDoc methods.
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region Public interface.
		#region Properties.
		/// <summary>
		/// Categories exists component.
		/// </summary>
		public bool CategoryExists
		{
			get
			{
				// True when the container has at least one child, as reported by HasChildren.
				return HasChildren();
			}
		}
		#endregion
		#endregion
	}
}
