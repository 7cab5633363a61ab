/*
 * Stores one additional-charge amount and its last-supplement amount for each coverage, as child
 * elements of one container element keyed by the integer covID attribute. Every lookup walks the
 * children in order and compares CovID, so the first child with a given ID wins. The amount
 * getters and setters go through GetByIDCreateIfNecessary, which means even a read for an unknown
 * coverage appends a new child. FillLastSupplementAmts copies Amount values from an older
 * container into this one's AmountAtLastSupplement, matching children by coverage ID.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /////////////////////////////////////////////////////////////////////////////
    // PTAdditionalChargesAmtsDoc
    /////////////////////////////////////////////////////////////////////////////
    public partial class PTAdditionalChargesAmtsDoc : XactDocContainer<PTAdditionalChargesAmtDoc>
	{

		#region PTAdditionalChargesAmtsDoc: General Members

		/// <summary>
		/// Element name shared by both tag-taking constructors and by EleTag.
		/// </summary>
		private static readonly XMLTag TAG_NAME	= XMLTagStrings.GetTag("PT_ADD_CHARGES_AMTS");

		////////////////////////////////////////////////
		override protected XMLTag EleTag	{
			get	{
				return TAG_NAME;
			}
		}
		

		#endregion General Members


		#region PTAdditionalChargesAmtsDoc: Constructors

		////////////////////////////////////////////////
		public PTAdditionalChargesAmtsDoc()	:	base(TAG_NAME)	
		{}


		////////////////////////////////////////////////
        public PTAdditionalChargesAmtsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{}


		////////////////////////////////////////////////
        public PTAdditionalChargesAmtsDoc([NotNull] PTAdditionalChargesAmtsDoc peer)
            : base(peer)
		{}

		#endregion PTAdditionalChargesAmtsDoc: Constructors




		#region PTAdditionalChargesAmtsDoc: Get/Set methods

		////////////////////////////////////////////////
        [NotNull]
        public PTAdditionalChargesAmtDoc GetByIDCreateIfNecessary(int covID)
		{
			// Scans first; a child is built and appended only when no child has this covID, so the
			// method never returns null.
			PTAdditionalChargesAmtDoc doc = GetByID(covID);
			if (doc == null)
			{
				doc = new PTAdditionalChargesAmtDoc();
				// CovID is set before the child is appended, so the new element already carries
				// its key when it joins the container.
				doc.CovID = covID;
				AppendChild(doc);

			}

			return doc;
		}


		////////////////////////////////////////////////
        [CanBeNull]
        public PTAdditionalChargesAmtDoc GetByID(int covID)
		{
			// Linear scan in child order that returns the first child whose CovID matches. It
			// returns null for an empty container or when nothing matches, and unlike
			// GetByIDCreateIfNecessary it never adds a child.
			PTAdditionalChargesAmtDoc returnDoc;

			if (GetFirst(out returnDoc) == true)
			{
				do
				{
					if (returnDoc.CovID == covID)
						return returnDoc;

				} while (GetNext(ref returnDoc) == true);
			}

			return null;
		}


		////////////////////////////////////////////////
		public void SetAmount(int covID, double amount)
		{
			PTAdditionalChargesAmtDoc doc = GetByIDCreateIfNecessary(covID);
			doc.Amount = amount;
		}


		////////////////////////////////////////////////
		public double GetAmount(int covID)
		{
			// Reading has a side effect: an unknown covID appends a new child before its Amount is
			// read.
			PTAdditionalChargesAmtDoc doc = GetByIDCreateIfNecessary(covID);
			return doc.Amount;
		}


		////////////////////////////////////////////////
		public void SetAmountAtLastSupplement(int covID, double amount)
		{
			PTAdditionalChargesAmtDoc doc = GetByIDCreateIfNecessary(covID);
			doc.AmountAtLastSupplement = amount;
		}


		////////////////////////////////////////////////
		public double GetAmountAtLastSupplement(int covID)
		{
			// Like GetAmount, this appends a child when the covID is absent.
			PTAdditionalChargesAmtDoc doc = GetByIDCreateIfNecessary(covID);
			return doc.AmountAtLastSupplement;
		}


		////////////////////////////////////////////////
		public void FillLastSupplementAmts(PTAdditionalChargesAmtsDoc oldAdditionalChargersAmts)
		{
			// Only children already in this container are updated; coverages found only in the old
			// container are ignored. A child with no match in the old container keeps its current
			// AmountAtLastSupplement. For example, if the old container has covID 3 with Amount
			// 120.5 and this one has covID 3 with Amount 150, AmountAtLastSupplement for covID 3
			// becomes 120.5.
			PTAdditionalChargesAmtDoc thisDoc;

			if (GetFirst(out thisDoc) == true)
			{
				do
				{
					// GetByID rather than GetByIDCreateIfNecessary, so the old container gets no
					// new children. A null argument throws here as soon as this container has at
					// least one child.
					PTAdditionalChargesAmtDoc oldDoc = oldAdditionalChargersAmts.GetByID(thisDoc.CovID);
					if (oldDoc != null)
						thisDoc.AmountAtLastSupplement = oldDoc.Amount;

				} while (GetNext(ref thisDoc) == true);
			}
		}


		#endregion PTAdditionalChargesAmtsDoc: Get/Set methods

	}


    
    /////////////////////////////////////////////////////////////////////////////
    // PTAdditionalChargesAmtDoc
    /////////////////////////////////////////////////////////////////////////////
    public partial class PTAdditionalChargesAmtDoc : XactDocContained
	{

		#region PTAdditionalChargesAmtDoc: General Members

		/// <summary>
		/// Element and attribute names under which each per-coverage record is stored.
		/// </summary>
		static private readonly XMLTag	TAG_NAME					= XMLTagStrings.GetTag("PT_ADD_CHARGES_AMT");
		static private readonly XMLTag	ATTR_COV_ID					= XMLTagStrings.GetTag("covID");
		static private readonly XMLTag	ATTR_AMOUNT					= XMLTagStrings.GetTag("amount");
		static private readonly XMLTag	ATTR_AMOUNT_LAST_SUPP		= XMLTagStrings.GetTag("amountLastSupplement");

		
		////////////////////////////////////////////////
		override protected XMLTag EleTag	{
			get	{
				return TAG_NAME;
			}
		}

		#endregion General Members


		#region PTAdditionalChargesAmtDoc: Constructors

		////////////////////////////////////////////////
		public PTAdditionalChargesAmtDoc()	:	base(TAG_NAME)	
		{}

		////////////////////////////////////////////////
        public PTAdditionalChargesAmtDoc([NotNull] PTAdditionalChargesAmtDoc peer)
            : base(peer)
		{}

		#endregion PTAdditionalChargesAmtDoc: Constructors




		#region PTAdditionalChargesAmtDoc: Get/Set methods

		////////////////////////////////////////////////
		public  int	CovID
		{
			// Key that the container lookups compare against; changing it on a stored child
			// changes which covID GetByID finds it under.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadInt(ATTR_COV_ID);}
			set	{		 Write(ATTR_COV_ID, value);}
		}


		////////////////////////////////////////////////
		public  double	Amount			
				{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_AMOUNT);}
			set	{		 Write(ATTR_AMOUNT, value);}
		}


		////////////////////////////////////////////////
		public  double	AmountAtLastSupplement			
				{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.required, RequiresReview = true)]
			get	{return ReadDouble(ATTR_AMOUNT_LAST_SUPP);}
			set	{		 Write(ATTR_AMOUNT_LAST_SUPP, value);}
		}

		#endregion PTAdditionalChargesAmtDoc: Get/Set methods

	}

}
