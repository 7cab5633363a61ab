/*
 * Holds deductible figures per coverage, with nested per-sub-coverage excess values. PTDeductsDoc
 * keeps PTDeductDoc children keyed by the covID attribute. Each PTDeductDoc stores deductible,
 * absorbed, last-supplement, coinsurance, excess and settlement-factor attributes, and it lazily
 * owns one PTSubDeductsDoc that holds PTSubDeductDoc children keyed by subCovID. Both containers
 * supply their own GetFirst/GetNext, which bind a fresh wrapper object to the base class's child
 * positions, and every ID lookup is a linear scan in child order. The covID-based getters and
 * setters of PTDeductsDoc call GetByIDCreateIfNecessary, so reading an absent coverage appends a
 * child.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/////////////////////////////////////////////////////////////////////////////
	// PTDeductsDoc
	/////////////////////////////////////////////////////////////////////////////
	[SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.PTDeductDoc")]
	public partial class PTDeductsDoc : XactDoc
	{

		#region PTDeductsDoc: General Members

		/// <summary>
		/// Element name used by the tag-taking constructors and by EleTag.
		/// </summary>
		static private readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("PT_DEDUCTS");

		////////////////////////////////////////////////
		override protected XMLTag EleTag	{
			get	{
				return TAG_NAME;
			}
		}
		

		#endregion General Members


		#region PTDeductsDoc: Constructors

		////////////////////////////////////////////////
		public PTDeductsDoc()	:	base(TAG_NAME)	
		{}


		////////////////////////////////////////////////
        public PTDeductsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{}


		////////////////////////////////////////////////
        public PTDeductsDoc([NotNull] PTDeductsDoc peer)
            : base(peer)
		{}

		#endregion PTDeductsDoc: Constructors




		#region PTDeductsDoc: Get/Set methods

		////////////////////////////////////////////////
        [NotNull]
        public PTDeductDoc GetByIDCreateIfNecessary(int covID)
		{
			// Scans the children inline and returns the first whose CovID matches, so if two
			// children share a covID the later one is never returned.
			PTDeductDoc doc;
			if (GetFirst(out doc) == true)
			{
				do
				{
					if (doc.CovID == covID)
						return doc;
				
				} while (GetNext(ref doc) == true);
			}


			// Reached only after the scan found no match, including on an empty container; the new
			// child gets its CovID before it is appended, so the result is never null.
			doc = new PTDeductDoc();
			doc.CovID = covID;
			AppendChild(doc);

			return doc;
		}


		////////////////////////////////////////////////
		public PTDeductDoc GetByID(int covID)
		{
			// Same scan as GetByIDCreateIfNecessary, but it returns null on a miss and leaves the
			// container unchanged.
			PTDeductDoc doc;
			if (GetFirst(out doc) == true)
			{
				do
				{
					if (doc.CovID == covID)
						return doc;
				
				} while (GetNext(ref doc) == true);
			}

			return null;
		}


		////////////////////////////////////////////////
		public void SetDeduct(int covID, double deduct)
		{
			// Creates the coverage's child if needed and then writes the deduct attribute on it.
			PTDeductDoc doc = GetByIDCreateIfNecessary(covID);
			doc.Deduct = deduct;
		}


		////////////////////////////////////////////////
		public double GetDeduct(int covID)
		{
			// A read for an unknown covID appends a child before the value is read.
			PTDeductDoc doc = GetByIDCreateIfNecessary(covID);
			return doc.Deduct;
		}


		////////////////////////////////////////////////
		public void SetDeductAtLastSupplement(int covID, double deduct)
		{
			PTDeductDoc doc = GetByIDCreateIfNecessary(covID);
			doc.DeductAtLastSupplement = deduct;
		}


		////////////////////////////////////////////////
		public double GetDeductAtLastSupplement(int covID)
		{
			// As with GetDeduct, querying an absent covID adds a child.
			PTDeductDoc doc = GetByIDCreateIfNecessary(covID);
			return doc.DeductAtLastSupplement;
		}


		////////////////////////////////////////////////
		public double GetSettlementFactor(int covID)
		{
			// Also creates the child when it is missing; all the settlement-factor helpers share
			// this side effect.
			PTDeductDoc doc = GetByIDCreateIfNecessary(covID);
			return doc.SettlementFactor;
		}


		////////////////////////////////////////////////
		public double GetSettlementFactorAtLastSupplement(int covID)
		{
			PTDeductDoc doc = GetByIDCreateIfNecessary(covID);
			return doc.SettlementFactorAtLastSupplement;
		}


		////////////////////////////////////////////////
		public void SetSettlementFactorAtLastSupplement(int covID, double amount)
		{
			// Creates the child if needed and writes its last-supplement settlement factor.
			PTDeductDoc doc	= GetByIDCreateIfNecessary(covID);
			doc.SettlementFactorAtLastSupplement = amount;
		}


		////////////////////////////////////////////////
		public void Remove(PTDeductDoc doc)
		{
			// Removes the given child element.
			RemoveChild(doc);
		}


		////////////////////////////////////////////////
		public void RemoveAll()
		{
			// Clears every PTDeductDoc child at once.
			RemoveAllChildren();
		}

		////////////////////////////////////////////////
		/// <returns>returns false if there are none</returns>
		public bool GetFirst(out PTDeductDoc doc)
		{
			// Each call wraps a new PTDeductDoc object around the first child. Two calls therefore
			// return different references for the same element, so compare by CovID, not by
			// reference. On false the out value is null, and callers must check the return before
			// using it.
			PTDeductDoc returnDoc = new PTDeductDoc();
			
			if (GetFirstChild(returnDoc) == true)
			{
				doc = returnDoc;
				return true;
			}
			else
			{
				doc = null;
				return false;
			}
		}

		////////////////////////////////////////////////
		/// <returns>returns false if there are no more</returns>
        public bool GetNext([NotNull] PTDeductDoc doc, out PTDeductDoc nextDoc)
		{
			// doc marks the current position; the following child is bound to a new wrapper and
			// returned through nextDoc.
			PTDeductDoc inDoc = new PTDeductDoc();
			
			if (GetNextChild(doc, inDoc) == true)
			{
				nextDoc = inDoc;
				return true;
			}
			else
			{
				nextDoc = null;
				return false;
			}
		}

		////////////////////////////////////////////////
		/// <returns>returns false if there are no more</returns>
		public bool GetNext(ref PTDeductDoc doc)
		{
			// C# passes the current value of doc as the position before the out parameter
			// overwrites the same variable. This lets the do/while loops advance with one
			// variable, which becomes null when the end is reached.
			return GetNext(doc, out doc);
		}


		#endregion PTDeductsDoc: Get/Set methods

	}


	/////////////////////////////////////////////////////////////////////////////
	// PTDeductDoc
	/////////////////////////////////////////////////////////////////////////////
	public partial class PTDeductDoc : XactDoc
	{

		#region PTDeductDoc: General Members

		/// <summary>
		/// Cached wrapper for the nested sub-deducts element, created on first access to
		/// SubDeductsDoc.
		/// </summary>
		private PTSubDeductsDoc	_subDeducts;

		/// <summary>
		/// Element and attribute names for one coverage's deductible record.
		/// </summary>
		static private readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("PT_DEDUCT");
		static private readonly XMLTag ATTR_COV_ID					= XMLTagStrings.GetTag("covID");
		static private readonly XMLTag ATTR_DEDUCT					= XMLTagStrings.GetTag("deduct");
		static private readonly XMLTag ATTR_DEDUCT_ABSORBED			= XMLTagStrings.GetTag("deductAbsorbed");
		static private readonly XMLTag ATTR_DEDUCT_LAST_SUPP			= XMLTagStrings.GetTag("deductLastSupplement");
		static private readonly XMLTag ATTR_COINS_ACV				= XMLTagStrings.GetTag("coInsACV");
		static private readonly XMLTag ATTR_COINS_RC					= XMLTagStrings.GetTag("coInsRC");
		static private readonly XMLTag ATTR_EXCESS_ACV				= XMLTagStrings.GetTag("excessACV");
		static private readonly XMLTag ATTR_EXCESS_RC				= XMLTagStrings.GetTag("excessRC");
		static private readonly XMLTag ATTR_SETTLEMENT_FACTOR		= XMLTagStrings.GetTag("settlementFactor");
		static private readonly XMLTag ATTR_SETTLEMENT_FACTOR_LAST_SUPP = XMLTagStrings.GetTag("settlementFactorLastSupp");

		
		////////////////////////////////////////////////
		override protected XMLTag EleTag	{
			get	{
				return TAG_NAME;
			}
		}
		

		////////////////////////////////////////////////
		protected override void DestroySubElements()
		{
			// Drops the cached wrapper so the next SubDeductsDoc access builds a new one with this
			// document as parent.
			_subDeducts		= null;
		}

		#endregion General Members


		#region PTDeductDoc: Constructors

		////////////////////////////////////////////////
		public PTDeductDoc()	:	base(TAG_NAME)	
		{}

		////////////////////////////////////////////////
        public PTDeductDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{}
		
		////////////////////////////////////////////////
        public PTDeductDoc([NotNull] PTDeductDoc peer)
            : base(peer)
		{}

		#endregion PTDeductDoc: Constructors




		#region PTDeductDoc: Get/Set methods

		////////////////////////////////////////////////
		[NotNull]
		public  PTSubDeductsDoc	SubDeductsDoc	{
			// Never returns null: the first access builds the sub-deducts wrapper with this
			// document as its parent and caches it, and later accesses reuse that object.
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview = true)]
			get	
			{
				if (_subDeducts == null)
				{
					_subDeducts = new PTSubDeductsDoc(this);
				}
				return _subDeducts;
			}

            // The setter does not replace the cached reference. It passes value to Assign on the
            // existing wrapper, or on a newly created one, so other holders of that wrapper still
            // see the same object.
            set { SubDeductsDoc.Assign(value); }
		}

		////////////////////////////////////////////////
		public  int	CovID
		{
			// Key compared by the PTDeductsDoc lookups; it must stay unique among siblings for
			// GetByID to reach every child.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadInt(ATTR_COV_ID);}
			set	{		 Write(ATTR_COV_ID, value);}
		}

		////////////////////////////////////////////////
		public  double	Deduct			
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_DEDUCT);}
			set	{		 Write(ATTR_DEDUCT, value);}
		}


		////////////////////////////////////////////////
		public  double	DeductAbsorbed			
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_DEDUCT_ABSORBED);}
			set	{		 Write(ATTR_DEDUCT_ABSORBED, value);}
		}


		////////////////////////////////////////////////
		public  double	DeductAtLastSupplement			
		{
			// Paired with Deduct; PTDeductsDoc exposes both through covID-based getters and
			// setters.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_DEDUCT_LAST_SUPP);}
			set	{		 Write(ATTR_DEDUCT_LAST_SUPP, value);}
		}

		////////////////////////////////////////////////
		public double CoInsACV
		{
			// The ACV and RC figures for coinsurance, and below for excess, are kept in separate
			// attributes and are read and written independently.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_COINS_ACV); }
			set { Write(ATTR_COINS_ACV, value); }
		}
		
		////////////////////////////////////////////////
		public double CoInsRC
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_COINS_RC); }
			set { Write(ATTR_COINS_RC, value); }
		}

		////////////////////////////////////////////////
		public double ExcessACV
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_EXCESS_ACV); }
			set { Write(ATTR_EXCESS_ACV, value); }
		}

		////////////////////////////////////////////////
		public double ExcessRC
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
			get { return ReadDouble(ATTR_EXCESS_RC); }
			set { Write(ATTR_EXCESS_RC, value); }
		}

		////////////////////////////////////////////////
		public  double	SettlementFactor			
		{
			// PTDeductsDoc reads this through GetSettlementFactor by covID.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_SETTLEMENT_FACTOR);}
			set	{		 Write(ATTR_SETTLEMENT_FACTOR, value);}
		}

		////////////////////////////////////////////////
		public  double	SettlementFactorAtLastSupplement			
		{
			// Last-supplement counterpart of SettlementFactor, with its own covID-based getter and
			// setter on PTDeductsDoc.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_SETTLEMENT_FACTOR_LAST_SUPP);}
			set	{		 Write(ATTR_SETTLEMENT_FACTOR_LAST_SUPP, value);}
		}


		#endregion PTDeductDoc: Get/Set methods
	}


	/////////////////////////////////////////////////////////////////////////////
	// PTSubDeductsDoc
	/////////////////////////////////////////////////////////////////////////////
	[SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.PTSubDeductDoc")]
	public partial class PTSubDeductsDoc : XactDoc
	{

		#region PTSubDeductsDoc: General Members

		/// <summary>
		/// Element name for the per-coverage container of sub-coverage excess records.
		/// </summary>
		static private readonly XMLTag TAG_NAME									= XMLTagStrings.GetTag("PT_SUB_DEDUCTS");

		////////////////////////////////////////////////
		override protected XMLTag EleTag	{
			get	{
				return TAG_NAME;
			}
		}
		

		#endregion General Members


		#region PTSubDeductsDoc: Constructors

		////////////////////////////////////////////////
		public PTSubDeductsDoc()	:	base(TAG_NAME)	
		{}


		////////////////////////////////////////////////
        public PTSubDeductsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{}


		////////////////////////////////////////////////
        public PTSubDeductsDoc([NotNull] PTSubDeductsDoc peer)
            : base(peer)
		{}

		#endregion PTSubDeductsDoc: Constructors




		#region PTSubDeductsDoc: Get/Set methods

		////////////////////////////////////////////////
		public PTSubDeductDoc GetByIDCreateIfNecessary(int subCovID)
		{
			// Returns the first child whose SubCovID matches; otherwise it appends a new child
			// that carries the key, so it never returns null.
			PTSubDeductDoc doc;
			if (GetFirst(out doc) == true)
			{
				do
				{
					if (doc.SubCovID == subCovID)
						return doc;

				} while (GetNext(ref doc) == true);
			}
			// Reached only when no child matched, including when the container is empty.
			doc = new PTSubDeductDoc();
			doc.SubCovID = subCovID;
			AppendChild(doc);

			return doc;
		}


		////////////////////////////////////////////////
		public PTSubDeductDoc GetByID(int subCovID)
		{
			// Null on a miss; the container is left unchanged.
			PTSubDeductDoc doc;
			if (GetFirst(out doc) == true)
			{
				do
				{
					if (doc.SubCovID == subCovID)
						return doc;

				} while (GetNext(ref doc) == true);
			}

			return null;
		}


		
		////////////////////////////////////////////////
		public void Remove(PTSubDeductDoc doc)
		{
			// Removes the given sub-coverage child element.
			RemoveChild(doc);
		}


		////////////////////////////////////////////////
		public void RemoveAll()
		{
			// Clears every PTSubDeductDoc child at once.
			RemoveAllChildren();
		}

		////////////////////////////////////////////////
		/// <returns>returns false if there are none</returns>
		public bool GetFirst(out PTSubDeductDoc doc)
		{
			// Each call returns a new wrapper around the first child; the out value is null and
			// the result false when there are no children.
			PTSubDeductDoc returnDoc = new PTSubDeductDoc();
			
			if (GetFirstChild(returnDoc) == true)
			{
				doc = returnDoc;
				return true;
			}
			else
			{
				doc = null;
				return false;
			}
		}

		////////////////////////////////////////////////
		/// <returns>returns false if there are no more</returns>
        public bool GetNext([NotNull] PTSubDeductDoc doc, out PTSubDeductDoc nextDoc)
		{
			// doc marks the current position; the following child is bound to a new wrapper
			// returned through nextDoc.
			PTSubDeductDoc inDoc = new PTSubDeductDoc();
			
			if (GetNextChild(doc, inDoc) == true)
			{
				nextDoc = inDoc;
				return true;
			}
			else
			{
				nextDoc = null;
				return false;
			}
		}

		////////////////////////////////////////////////
		/// <returns>returns false if there are no more</returns>
		public bool GetNext(ref PTSubDeductDoc doc)
		{
			// Reads doc as the position before overwriting it, so loops advance with one variable
			// that becomes null at the end.
			return GetNext(doc, out doc);
		}


		#endregion PTSubDeductsDoc: Get/Set methods

	}


	/////////////////////////////////////////////////////////////////////////////
	// PTSubDeductDoc
	/////////////////////////////////////////////////////////////////////////////
	public partial class PTSubDeductDoc : XactDoc
	{

		#region PTSubDeductDoc: General Members

		/// <summary>
		/// Reuses the excessACV and excessRC attribute names of PTDeductDoc, but on this separate
		/// sub-coverage element.
		/// </summary>
		static private readonly XMLTag TAG_NAME						= XMLTagStrings.GetTag("PT_SUB_DEDUCT");
		static private readonly XMLTag ATTR_SUB_COV_ID				= XMLTagStrings.GetTag("subCovID");
		static private readonly XMLTag ATTR_EXCESS_ACV				= XMLTagStrings.GetTag("excessACV");
		static private readonly XMLTag ATTR_EXCESS_RC				= XMLTagStrings.GetTag("excessRC");


		////////////////////////////////////////////////
		override protected XMLTag EleTag	{
			get	{
				return TAG_NAME;
			}
		}
		

		#endregion General Members


		#region PTSubDeductDoc: Constructors

		////////////////////////////////////////////////
		public PTSubDeductDoc()	:	base(TAG_NAME)	
		{}

		////////////////////////////////////////////////
        public PTSubDeductDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{}

		////////////////////////////////////////////////
        public PTSubDeductDoc([NotNull] PTSubDeductDoc peer)
            : base(peer)
		{}

		#endregion PTSubDeductDoc: Constructors




		#region PTSubDeductDoc: Get/Set methods
		
		////////////////////////////////////////////////
		public  int	SubCovID
		{
			// Key compared by the PTSubDeductsDoc lookups.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadInt(ATTR_SUB_COV_ID);}
			set	{		 Write(ATTR_SUB_COV_ID, value);}
		}

		////////////////////////////////////////////////
		public  double	ExcessACV
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_EXCESS_ACV);}
			set	{		 Write(ATTR_EXCESS_ACV, value);}
		}
	
		////////////////////////////////////////////////
		public  double	ExcessRC
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_EXCESS_RC);}
			set	{		 Write(ATTR_EXCESS_RC, value);}
		}


		#endregion PTSubDeductDoc: Get/Set methods
	
	}

}
