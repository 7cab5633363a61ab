/*
 * Maps an "admin_info" XML element to ten string properties, each backed by its own child wrapper
 * doc whose tag names the field. Every getter and setter first makes sure the wrapper exists,
 * creating it with this object as parent and caching it in a private field, then reads or writes
 * that wrapper's ElementValue. DestroySubElements drops all ten cached wrappers, and later
 * accesses build fresh ones bound to this doc. No field value is held here apart from those
 * wrappers, so the XML managed by the XactDoc base is the shared state they all reach.
 */
using System;
using Core.Sys;

namespace Core.Data {
	[Sys.ClassCertified(NoMonetaryCalculations = true)]
	public class JewelryAdminInfoDoc : Core.Sys.XactDoc {
		/// <summary>
		/// Looked up once per type and shared by the parameterless and parent constructors and by
		/// EleTag.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("admin_info");

		#region Constructors
		/// <summary>
		/// Builds a doc with no parent, tagged admin_info.
		/// </summary>
		public JewelryAdminInfoDoc() : base(TAG_NAME) { }
		/// <summary>
		/// Hands the peer straight to the base constructor; TAG_NAME is not passed on this path.
		/// </summary>
		public JewelryAdminInfoDoc(JewelryAdminInfoDoc peer) : base(peer) { }
		/// <summary>
		/// Builds the doc under the given parent with the admin_info tag.
		/// </summary>
		public JewelryAdminInfoDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		/// <summary>
		/// Gives the base class the admin_info tag for this type.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		/// <summary>
		/// Typed overload so only another admin info doc can be assigned; all of the work is done
		/// by the base Assign.
		/// </summary>
		public void Assign(JewelryAdminInfoDoc peer) { base.Assign(peer); }

		#region sub-Element management
		/// <summary>
		/// One cached wrapper per field, each null until its property is first read or written.
		/// </summary>
		JewelryInsuredNameDoc _jewelryInsuredName;
		JewelryClaimNumberDoc _jewelryClaimNumber;
		JewelryTypeOfLossDoc _jewelryTypeOfLoss;
		JewelryProfileNameDoc _jewelryProfileName;
		JewelryCarrierIDDoc _jewelryCarrierID;
		JewelryXNAddressDoc _jewelryXNAddress;
		JewelryTransactionIDDoc _jewelryTransactionID;
		JewelryClaimRepNameDoc _jewelryClaimRepName;
		JewelryCompanyNameDoc _jewerlyCompanyName;
		JewelryContactEmailAddressDoc _jewelryContactEmailAddressDoc;

		/// <summary>
		/// Nulls every cached wrapper; a field left out here would keep using a wrapper built
		/// before the clear.
		/// </summary>
		protected override void DestroySubElements() {
			_jewelryInsuredName = null;
			_jewelryClaimNumber = null;
			_jewelryTypeOfLoss = null;
			_jewelryProfileName = null;
			_jewelryCarrierID = null;
			_jewelryXNAddress = null;
			_jewelryTransactionID = null;
			_jewelryClaimRepName = null;
			_jewerlyCompanyName = null;
			_jewelryContactEmailAddressDoc = null;
		}
		#endregion
		/// <summary>
		/// Both accessors create the wrapper if it is missing, so merely reading a field that was
		/// never set still creates its child wrapper before its value is returned. Every property
		/// below follows the same pattern with its own field and wrapper type.
		/// </summary>
		public string InsuredName {
			// Schema metadata on the getter: an element holding string data that appears once and
			// is flagged for review.
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryInsuredName == null) _jewelryInsuredName = new JewelryInsuredNameDoc(this); return _jewelryInsuredName.ElementValue; }
			set{ if (_jewelryInsuredName == null) _jewelryInsuredName = new JewelryInsuredNameDoc(this); _jewelryInsuredName.ElementValue = value; }
		}
		public string ClaimNumber {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryClaimNumber == null) _jewelryClaimNumber = new JewelryClaimNumberDoc(this); return _jewelryClaimNumber.ElementValue; }
			set{ if (_jewelryClaimNumber == null) _jewelryClaimNumber = new JewelryClaimNumberDoc(this); _jewelryClaimNumber.ElementValue = value; }
		}
		public string TypeOfLoss {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryTypeOfLoss == null) _jewelryTypeOfLoss = new JewelryTypeOfLossDoc(this); return _jewelryTypeOfLoss.ElementValue; }
			set{ if (_jewelryTypeOfLoss == null) _jewelryTypeOfLoss = new JewelryTypeOfLossDoc(this); _jewelryTypeOfLoss.ElementValue = value; }
		}
		public string ProfileName {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryProfileName == null) _jewelryProfileName = new JewelryProfileNameDoc(this); return _jewelryProfileName.ElementValue; }
			set{ if (_jewelryProfileName == null) _jewelryProfileName = new JewelryProfileNameDoc(this); _jewelryProfileName.ElementValue = value; }
		}
		public string CarrierID {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryCarrierID == null) _jewelryCarrierID = new JewelryCarrierIDDoc(this); return _jewelryCarrierID.ElementValue; }
			set{ if (_jewelryCarrierID == null) _jewelryCarrierID = new JewelryCarrierIDDoc(this); _jewelryCarrierID.ElementValue = value; }
		}
		public string XNAddress {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryXNAddress == null) _jewelryXNAddress = new JewelryXNAddressDoc(this); return _jewelryXNAddress.ElementValue; }
			set{ if (_jewelryXNAddress == null) _jewelryXNAddress = new JewelryXNAddressDoc(this); _jewelryXNAddress.ElementValue = value; }
		}
		public string TransactionID {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryTransactionID == null) _jewelryTransactionID = new JewelryTransactionIDDoc(this); return _jewelryTransactionID.ElementValue; }
			set{ if (_jewelryTransactionID == null) _jewelryTransactionID = new JewelryTransactionIDDoc(this); _jewelryTransactionID.ElementValue = value; }
		}
		public string ClaimRepName {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryClaimRepName == null) _jewelryClaimRepName = new JewelryClaimRepNameDoc(this); return _jewelryClaimRepName.ElementValue; }
			set{ if (_jewelryClaimRepName == null) _jewelryClaimRepName = new JewelryClaimRepNameDoc(this); _jewelryClaimRepName.ElementValue = value; }
		}
		/// <summary>
		/// Backed by the field _jewerlyCompanyName, which is spelled differently from the property;
		/// search by that spelling when tracing it.
		/// </summary>
		public string CompanyName {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewerlyCompanyName == null) _jewerlyCompanyName = new JewelryCompanyNameDoc(this); return _jewerlyCompanyName.ElementValue; }
			set{ if (_jewerlyCompanyName == null) _jewerlyCompanyName = new JewelryCompanyNameDoc(this); _jewerlyCompanyName.ElementValue = value; }
		}
		/// <summary>
		/// Backed by _jewelryContactEmailAddressDoc, which also keeps the Doc suffix the other nine
		/// fields drop.
		/// </summary>
		public string ContactEmailAddress {
			[Sys.SchemaMethod(SchemaType = Sys.SchemaType.Element, TypeOfData = Sys.TypeOfData.type_string, Recurrance = Sys.Recurrance.One, RequiresReview = true)]
			get { if (_jewelryContactEmailAddressDoc == null) _jewelryContactEmailAddressDoc = new JewelryContactEmailAddressDoc(this); return _jewelryContactEmailAddressDoc.ElementValue; }
			set{ if (_jewelryContactEmailAddressDoc == null) _jewelryContactEmailAddressDoc = new JewelryContactEmailAddressDoc(this); _jewelryContactEmailAddressDoc.ElementValue = value; }
		}
	}
}
