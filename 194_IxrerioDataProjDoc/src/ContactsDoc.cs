/*
 * Holds a project's contact records as nine single child elements: client, claim rep, estimator,
 * sales rep, reference, contractor, agency, claimant and property contact. Each child is created
 * on first access with this element as its parent and then cached in a field. Setters copy the
 * given peer into that child through Assign. DestroySubElements clears the caches so the children
 * are rebuilt on next use, and FixupPrimarySettings walks most of the children in turn.
 */
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class ContactsDoc : XactDoc
	{
		private static readonly	XMLTag		TAG_NAME = XMLTagStrings.GetTag("CONTACTS");

		public ContactsDoc() : base(TAG_NAME) {}

		public ContactsDoc([NotNull] ContactsDoc	peer)
			: base(peer) {}

		public ContactsDoc([NotNull] XactDoc	parent)
			: base(parent, TAG_NAME) {}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}


		public void Assign([NotNull] ContactsDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			// Every cached child is reset so that the next property read builds a fresh wrapper;
			// any contact field added later must be cleared here too.
			_client       = null;
			_claimRep     = null;
			_estimator    = null;
			_salesRep     = null;
			_reference    = null;
			_contractor   = null;
			_propertyContact = null;
			_agency      = null;
			_claimant     = null;
		}

		private ClientDoc		_client;
		private ClaimRepDoc		_claimRep;
		private EstimatorDoc _estimator;
		private SalesRepDoc		_salesRep;
		private ReferenceDoc		_reference;
		private ContractorDoc		_contractor;
		private PropertyContactDoc	_propertyContact;
		private EstAgencyDoc		_agency;
		private ClaimantDoc		_claimant;

		[NotNull]
		public ClientDoc			Client
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _client ?? (_client=new ClientDoc(this)); }
			// Assigning copies the value into the existing child rather than storing the passed
			// object.
			set { Client.Assign(value); }
		}

		[NotNull]
		public ClaimRepDoc		ClaimRep
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _claimRep ?? (_claimRep=new ClaimRepDoc(this)); }
			set { ClaimRep.Assign(value); }
		}

		[NotNull]
		public EstimatorDoc			Estimator
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _estimator ?? (_estimator=new EstimatorDoc(this)); }
			set { Estimator.Assign(value); }
		}

		[NotNull]
		public SalesRepDoc			SalesRep
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _salesRep ?? (_salesRep=new SalesRepDoc(this)); }
			set { SalesRep.Assign(value); }
		}

		[NotNull]
		public ReferenceDoc 		Reference
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _reference ?? (_reference=new ReferenceDoc(this)); }
			set { Reference.Assign(value); }
		}

		[NotNull]
		public ContractorDoc		Contractor
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _contractor ?? (_contractor=new ContractorDoc(this)); }
			set { Contractor.Assign(value); }
		}

		[NotNull]
		public EstAgencyDoc			Agency
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _agency ?? (_agency=new EstAgencyDoc(this)); }
			set { Agency.Assign(value); }
		}

		[NotNull]
		public ClaimantDoc			Claimant
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _claimant ?? (_claimant=new ClaimantDoc(this)); }
			set { Claimant.Assign(value); }
		}

		[NotNull]
		public PropertyContactDoc		PropertyContact
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get { return _propertyContact ?? (_propertyContact=new PropertyContactDoc(this)); }
			set { PropertyContact.Assign(value); }
		}

		internal void FixupPrimarySettings()
		{
			// Calls each child's own fixup in this fixed order, and reading each property first
			// creates any child not yet built. PropertyContact is not part of this pass.
			Client.FixupPrimarySettings();
			ClaimRep.FixupPrimarySettings();
			Estimator.FixupPrimarySettings();
			SalesRep.FixupPrimarySettings();
			Reference.FixupPrimarySettings();
			Contractor.FixupPrimarySettings();
			Agency.FixupPrimarySettings();
			Claimant.FixupPrimarySettings();
		}
	}
}
