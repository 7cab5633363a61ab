/*
 * Models a purchase-order document as an XML element tree. SFPurchaseOrderDoc holds a claim-number
 * attribute and two child elements, an item container and a client address, each created on first
 * access with this document as parent. PurchaseOrderItems holds PurchaseOrderItemDoc children. It
 * adds an item only when no held item matches it field by field, and it finds items by their id
 * attribute. Each item keeps its fields as attributes, read and written through the base class's
 * typed Read and Write helpers.
 */
using System;

using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Core.Interface.ITables;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]

	public class SFPurchaseOrderDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SF_PO_DOC");
		internal static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("claimNum");

		public SFPurchaseOrderDoc() : base(TAG_NAME)
		{
			
		}

		public  SFPurchaseOrderDoc(SFPurchaseOrderDoc peer) : base(peer)
		{
		}


		public SFPurchaseOrderDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Drops both cached wrappers so that the next Components or ClientAddress access builds a
		/// new instance instead of reusing the old one.
		/// </summary>
		protected override void DestroySubElements()
		{
			_compDoc = null;
			_address = null;
		}

		/// <summary>
		/// Null until Components is first read or set, and reset to null by DestroySubElements.
		/// </summary>
		private PurchaseOrderItems _compDoc; 
		public PurchaseOrderItems Components
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne,
				 RequiresReview=true)]
			get
			{
				if(_compDoc == null)
				{
					_compDoc = new PurchaseOrderItems(this);
				}

				return _compDoc;
			}
			// Goes through the getter so the container exists first, then passes value to its
			// Assign; the cached instance is kept rather than replaced by value.
			set
			{
				Components.Assign(value);
			}
		}

		private Ixrerio.Data.Contact.AddressDoc _address;
		public Ixrerio.Data.Contact.AddressDoc ClientAddress
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get 
			{ 
				if(_address == null)
				{
					_address = new Ixrerio.Data.Contact.AddressDoc(this);
				}

				return(_address);
			}
			set
			{ 
				ClientAddress.Assign(value);
			}
		}

		/// <summary>
		/// Kept as the claimNum attribute on this element, not as a child element.
		/// </summary>
		public string ClaimNum
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional,
				RequiresReview=true)]
			get 
			{
				return ReadString(ATTR_CLAIM_NUM);
			}
			
			set
			{
				Write(ATTR_CLAIM_NUM, value);
			}
		}
	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class PurchaseOrderItems : XactDocContainer<PurchaseOrderItemDoc>
	{
		public PurchaseOrderItems (XMLTag tag) : base(tag)
		{
		}

		public PurchaseOrderItems(PurchaseOrderItems peer) : base(peer)
		{
		}

		public PurchaseOrderItems(XactDoc parent) : base(parent, TAG_NAME)
		{
			
		}

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PO_ITEMS");


		/// <summary>
		/// Skips any item that Compare finds equal to one already held, so adding the same item
		/// twice leaves one child; items that differ only in Comment still count as duplicates.
		/// </summary>
		public void Add(PurchaseOrderItemDoc itemDoc)
		{
			if(!Contains(itemDoc))
			{
				AppendChild(itemDoc);
			}
		}


		/// <summary>
		/// Linear scan that calls Compare on the candidate against each held item and stops at the
		/// first match.
		/// </summary>
		private bool Contains(PurchaseOrderItemDoc doc)
		{
			foreach(PurchaseOrderItemDoc outDoc in this)
			{
				if(doc.Compare(outDoc))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first child, in iteration order, whose ID equals id: with IDs 3, 7, 3,
		/// asking for 3 yields the first of those. When nothing matches, doc is set to null and the
		/// result is false.
		/// </summary>
		public bool FindByID(out PurchaseOrderItemDoc doc, int id)
		{
			foreach(PurchaseOrderItemDoc outDoc in this)
			{
				if(outDoc.ID == id)
				{
					doc = outDoc;
					return true;
				}
			}

			doc = null;
			return false;
		}

	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class PurchaseOrderItemDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PO_ITEM");
		internal static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		internal static readonly XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag("quantity");
		internal static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
		internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag ATTR_SKU = XMLTagStrings.GetTag("sku");
		internal static readonly XMLTag ATTR_PRICE = XMLTagStrings.GetTag("price");
		internal static readonly XMLTag ATTR_COMMENT = XMLTagStrings.GetTag("comment");

		public PurchaseOrderItemDoc() : base(TAG_NAME)
		{
		}

		public PurchaseOrderItemDoc(PurchaseOrderItemDoc peer) : base(peer)
		{
		}


		public int ID
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadInt(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}


		public double Quantity
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadDouble(ATTR_QUANTITY); }
			set
			{
				Write(ATTR_QUANTITY, value);
			}
		}

		public string Unit
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadString(ATTR_UNIT); }
			set { Write(ATTR_UNIT, value); }
		}

		public string Description
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		public string SKUNumber
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadString(ATTR_SKU); }
			set { Write(ATTR_SKU, value); }
		}


		public double Price
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadDouble(ATTR_PRICE); }
			set
			{
				Write(ATTR_PRICE, value);
			}
		}



		public string Comment
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional,
				 RequiresReview=true)]
			get { return ReadString(ATTR_COMMENT); }
			set { Write(ATTR_COMMENT, value); }
		}

		/// <summary>
		/// Equality over six fields: ID, Unit, Description and SKUNumber by ordinary equality, and
		/// Quantity and Price when SysMath.CompareDoubles returns zero. Comment is left out.
		/// </summary>
		public bool Compare(PurchaseOrderItemDoc peer)
		{
			bool retVal = false;

			if(peer.ID == this.ID &&
				SysMath.CompareDoubles(peer.Quantity, Quantity) == 0 &&
				peer.Unit == Unit &&
				peer.Description == Description &&
				peer.SKUNumber == SKUNumber &&
				SysMath.CompareDoubles(peer.Price, Price) == 0)
			{
				retVal = true;
			}

			return retVal;
		}


	}



}
