namespace Ixrerio.Data.ProjDoc
{
	using System;
	using Core.Sys;

	// 20152001 - NoMonetaryCalculations true
	#region Class VendorInvoications
	/// <summary>
	/// A container for vendor invoice documents
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	[SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.VendorInvoiceDoc")]
	public class VendorInvoicesDoc : XactDoc
	{
		#region Class Static Vars
		private static readonly XMLTag TAG_NAME 					= XMLTagStrings.GetTag("VENDOR_INVOICES");
		private static readonly XMLTag ATTR_DOCS_CHANGED			= XMLTagStrings.GetTag("docsChanged");
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public VendorInvoicesDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VendorInvoicesDoc(VendorInvoicesDoc peer) : base(peer)        
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public VendorInvoicesDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}
		#endregion
		#region XactDoc Overrides
		/// <summary>
		/// Overridden var
		/// </summary>
		protected override XMLTag EleTag	   	{ get { return TAG_NAME; } }
		#endregion
		#region Methods
		
		/// <summary>
		/// Number of invoice-doc children
		/// </summary>
		public int Count
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get { return GetChildCount(); }
		}

		/// <summary>
		/// The changed state of the vendor invoice docs
		/// </summary>
		public bool DocsHaveChanged
		{
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_xbool,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadBool(ATTR_DOCS_CHANGED); }
			set { Write(ATTR_DOCS_CHANGED, value); }
		}

		/// <summary>
		/// Add the vendor invoice doc before another invoice doc.
		/// </summary>
		public void Add(VendorInvoiceDoc appendBeforeDoc, VendorInvoiceDoc doc)
		{
			// With a null anchor the invoice goes at the end of the list. Otherwise it is inserted
			// before the anchor.
			if (appendBeforeDoc == null)
				AppendChild(doc);
			else
				AddChildBefore(appendBeforeDoc, doc);
		}
		
		/// <summary>
		/// Remove the vendor invoice doc
		/// </summary>
		public void Remove(VendorInvoiceDoc doc)
		{
			RemoveChild(doc);
		}
		
		/// <summary>
		/// Remove the vendor invoice
		/// </summary>
		public void Remove(string vendorInvoiceDocID)
		{
			VendorInvoiceDoc doc;
			// Does nothing when no invoice has the given ID.
			if (Get(vendorInvoiceDocID, out doc))
				Remove(doc);
		}

		/// <summary>
		/// Get a doc given its invoice creation date/time
		/// </summary>
		public VendorInvoiceDoc Get(XWDateTime invCreationTime)
		{
			VendorInvoiceDoc doc;
			if (Get(invCreationTime, out doc))
				return doc;
			return null;
		}

		/// <summary>
		/// Get a doc given its invoice creation date/time
		/// </summary>
		public bool Get(XWDateTime invCreationTime, out VendorInvoiceDoc doc)
		{
			// This is a linear scan in child order. The first match wins, so duplicate creation
			// times hide later invoices.
			if (GetFirst(out doc))
				do
				{
					// The comparison uses the == operator of XWDateTime.
					if (invCreationTime == doc.InvoiceCreationDate)
						return true;
				}
				while (GetNext(ref doc));

			// The out value is reset to null on a miss, although the loop already leaves doc null
			// once GetNext fails.
			doc = null;
			return false;
		}

		/// <summary>
		/// Get a doc given its invoice doc ID
		/// </summary>
		public bool Get(string invoiceDocID, out VendorInvoiceDoc doc)
		{
			if (GetFirst(out doc))
				do
				{
					// The ID is rebuilt for every child on each lookup, so the result depends on
					// the culture at call time (see GetID).
					string docID = doc.GetID();
					if (docID == invoiceDocID)
						return true;
				}
				while (GetNext(ref doc));

			doc = null;
			return false;
		}

		/// <summary>
		/// Get a doc given its invoice doc ID
		/// </summary>
		public VendorInvoiceDoc Get(string invoiceID)
		{
			VendorInvoiceDoc doc;
			if (Get(invoiceID, out doc))
				return doc;
			return null;
		}

		public bool GetFirst(out VendorInvoiceDoc doc)
		{
			// A new empty wrapper is passed for the base to bind to the child. The returned object
			// is therefore a fresh instance each time, never one cached by this container.
			VendorInvoiceDoc ctrDoc = new VendorInvoiceDoc();
			if (GetFirstChild(ctrDoc))
			{
				doc = ctrDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(VendorInvoiceDoc doc, out VendorInvoiceDoc nextDoc)
		{
			VendorInvoiceDoc ctrDoc = new VendorInvoiceDoc();
			// The search starts after the given doc's position. A new wrapper receives the next
			// child, so the caller's doc is left unchanged.
			if (GetNextChild(doc, ctrDoc))
			{
				nextDoc = ctrDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		public bool GetNext(ref VendorInvoiceDoc doc)
		{
			// The current value is passed in before the out parameter overwrites it. When there is
			// no next child, doc becomes null, which ends the loops in Get.
			return GetNext(doc, out doc);
		}

		public bool GetPrev(VendorInvoiceDoc doc, out VendorInvoiceDoc prevDoc)
		{
			VendorInvoiceDoc ctrDoc = new VendorInvoiceDoc();
			if (GetPrevChild(doc, ctrDoc))
			{
				prevDoc = ctrDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

        public bool GetPrev(ref VendorInvoiceDoc doc)
		{
			// Mirror of GetNext(ref). When there is no previous child, doc ends up null.
			return GetPrev(doc, out doc);
		}

		public int GetChildPos(VendorInvoiceDoc childDoc)
		{
			// Exposes the base position lookup with an argument typed to vendor invoices.
			return base.GetChildPos(childDoc);
		}

		public bool GetLast(out VendorInvoiceDoc doc)
		{
			VendorInvoiceDoc ctrDoc = new VendorInvoiceDoc();
			if (GetLastChild(ctrDoc))
			{
				doc = ctrDoc;
				return true;
			}
			doc = null;
			return false;
		}

		#endregion
	}
	#endregion
}
