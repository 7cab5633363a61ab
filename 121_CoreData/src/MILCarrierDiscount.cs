using System;
using System.Collections;
using Core.Sys;

namespace Core.Data
{
	#region Class MILDiscount

	/// <summary>
	/// Wraps a single discount method entry in a Mod Value List
	/// (i.e. discount for a specific carrier)
	/// </summary>
	public class MILDiscountDoc : XactDoc
	{
		#region Constants

		/// <summary>
		/// Element for one carrier's price-method entry; its attributes follow.
		/// </summary>
		private static readonly XMLTag TAG_ID =
			XMLTagStrings.GetTag("MIL_PRICE_METHOD");
		private static readonly XMLTag ATTR_CARRIER_ID =
			XMLTagStrings.GetTag("carrierId");
		private static readonly XMLTag ATTR_VENDOR_ID =
			XMLTagStrings.GetTag("vendorId");
		private static readonly XMLTag ATTR_PROFILE =
			XMLTagStrings.GetTag("profile");
		private static readonly XMLTag ATTR_METHOD =
			XMLTagStrings.GetTag("method");

		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="MILDiscountDoc"/> class.
		/// </summary>
		public MILDiscountDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MILDiscountDoc"/> class from a peer.
		/// </summary>
		public MILDiscountDoc(MILDiscountDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MILDiscountDoc"/> class from a 
		/// <see cref="XactDoc"/> parent.
		/// </summary>
		public MILDiscountDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		#endregion
		#region Override Properties

		// Give access protected.
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion
		#region Properties

		public String CarrierID
		{
			get { return ReadString(ATTR_CARRIER_ID); }
			set { Write(ATTR_CARRIER_ID, value); }
		}

		public Decimal VendorID
		{
			get { return ReadDecimal(ATTR_VENDOR_ID); }
			set { Write(ATTR_VENDOR_ID, value); }
		}

		public String Profile
		{
			get { return ReadString(ATTR_PROFILE); }
			set { Write(ATTR_PROFILE, value); }
		}

		public String Method
		{
			get { return ReadString(ATTR_METHOD); }
			set { Write(ATTR_METHOD, value); }
		}

		#endregion
		#region Methods

		public void Assign(MILDiscountDoc peer)
		{
			base.Assign(peer);
		}

		#endregion
	}

	#endregion
	#region Class MILDiscounts

	/// <summary>
	/// Wraps a sequence of MILDiscountDoc objects (special prefs document).
	/// </summary>
	public class MILDiscountsDoc
		: XactDoc, IEnumerable, VelroFenDocGetFirst<MILDiscountDoc>
	{
		#region Constants

		private static readonly XMLTag TAG_ID =
			XMLTagStrings.GetTag("MIL_PRICE_METHODS");

		#endregion
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="MILDiscountsDoc"/> class.
		/// </summary>
		public MILDiscountsDoc()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MILDiscountsDoc"/> class from a peer.
		/// </summary>
		public MILDiscountsDoc(MILDiscountsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MILDiscountsDoc"/> class from a 
		/// <see cref="XactDoc"/> parent.
		/// </summary>
		public MILDiscountsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		#endregion
		#region Override Properties

		// Give access protected.
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion
		#region Methods

		public void Assign(MILDiscountsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Gets the xml document associated with a particular carrier.
		/// </summary>
		/// <param name="carrier">The company name of the estimate.</param>
		/// <param name="doc">The associated xml doc.</param>
		/// <returns></returns>
		public bool Get(String carrier,
			out MILDiscountDoc doc)
		{
			// Linear scan with ordinal, case-sensitive equality; the first match wins. On a miss,
			// doc is null or the last child visited.
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.CarrierID == carrier)
						return true;
				} while (GetNext(ref doc));
			}
			return false;
		}

		/// <summary>
		/// Gets the xml doc associated with a particular profile name (e.g. CONTRACTOR, CARRIER)
		/// </summary>
		/// <param name="profile">The profile name</param>
		/// <param name="doc">The associated xml doc.</param>
		/// <returns></returns>
		public bool GetFromProfile(String profile,
			out MILDiscountDoc doc)
		{
			// Same scan as Get, keyed on profile. Profiles are stored in their English form, such
			// as "Carrier".
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.Profile == profile)
						return true;
				} while (GetNext(ref doc));
			}
			return false;
		}

		/// <summary>
		/// Gets the first child.
		/// </summary>
		/// <returns></returns>
		public bool GetFirst(out MILDiscountDoc doc)
		{
			// A fresh wrapper is created for each child, so the returned docs are not shared
			// instances.
			MILDiscountDoc tryDoc = new MILDiscountDoc();
			if (GetFirstChild(tryDoc))
			{
				doc = tryDoc;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Gets the doc that occurs after the <paramref name="doc"/> specified.
		/// </summary>
		/// <returns></returns>
		public bool GetNext(MILDiscountDoc doc,
			out MILDiscountDoc nextDoc)
		{
			MILDiscountDoc tryDoc = new MILDiscountDoc();
			if (GetNextChild(doc, tryDoc))
			{
				nextDoc = tryDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Gets the doc that occurs after the <paramref name="doc"/> specified.
		/// Sets the reference passed to the doc if it is found, otherwise doc stays unchanged.
		/// </summary>
		/// <returns></returns>
		public bool GetNext(ref MILDiscountDoc doc)
		{
			// The same variable is passed as input and output. Because the out value is assigned
			// only after the call reads doc, a failed lookup sets doc to null. The summary says it
			// stays unchanged, but the code sets it to null.
			return GetNext(doc, out doc);
		}

		/// <summary>
		/// Gets the doc that occurs before the <paramref name="doc"/> specified.
		/// </summary>
		/// <returns></returns>
		public bool GetPrev(MILDiscountDoc doc,
			out MILDiscountDoc prevDoc)
		{
			MILDiscountDoc tryDoc = new MILDiscountDoc();
			if (GetPrevChild(doc, tryDoc))
			{
				prevDoc = tryDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

		/// <summary>
		/// Gets the doc that occurs before the <paramref name="doc"/> specified.
		/// Sets the reference passed to the doc if it is found, otherwise doc stays unchanged.
		/// </summary>
		/// <returns></returns>
		public bool GetPrev(ref MILDiscountDoc doc)
		{
			// Like GetNext, a failed lookup sets doc to null.
			return GetPrev(doc, out doc);
		}

		/// <summary>
		/// Gets the sequence number of the doc passed (0-based).
		/// </summary>
		/// <returns></returns>
		public int GetPosition(MILDiscountDoc doc)
		{
			return GetChildPos(doc);
		}

		public int Count
		{
			get { return GetChildCount(); }
		}

		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<MILDiscountDoc>(this);
		}

		public MILDiscountDoc this[Int32 n]
		{
			get
			{
				MILDiscountDoc tryDoc = new MILDiscountDoc();
				// An index out of range returns null and does not throw.
				if (GetNthChild(n, tryDoc))
				{
					return tryDoc;
				}
				return null;
			}
		}

		#endregion
	}

	#endregion
}
