/*
 * Defines a rough-draft document tree. SFRoughDraftDoc is the root element and holds a coversheet,
 * a warranty section and an images section. The coversheet in turn holds coverages, a signature,
 * dates, estimate info and a disclaimer. Each child section is a wrapper created on first access
 * through its property, bound to its parent, and set back to null by DestroySubElements so that it
 * is rebuilt on the next access. Their setters go through the getter and then call the wrapper's
 * Assign. RDSFCoveragesDoc adds positional insertion and first/next iteration over RDSFCoverageDoc
 * children, each of which carries code attributes and two lazy children of its own.
 */
using System;

using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class SFRoughDraftDoc : BaseRoughDraftDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ROUGH_DRAFT");
		private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");
		
		/// <summary>
		/// Namespace value written as the xmlns attribute of a newly built root.
		/// </summary>
		private const string VALUE_XMLNS = "http://roughdraft.example/roughdraft.xsd";

		/// <summary>
		/// Only this constructor writes the xmlns attribute; the copy and parent constructors do
		/// not write it here.
		/// </summary>
		public SFRoughDraftDoc() : base(TAG_NAME)
		{
			Write(ATTR_XMLNS, VALUE_XMLNS);
		}

		public SFRoughDraftDoc(SFRoughDraftDoc peer) : base(peer)
		{
		}


		public SFRoughDraftDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}


		private RDSFCoversheetDoc _sfCoversheet;
		public RDSFCoversheetDoc Coversheet
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get 
			{ 
				if(_sfCoversheet == null)
				{
					_sfCoversheet = new RDSFCoversheetDoc(this);
				}
				return(_sfCoversheet);
			}
			set
			{ 
				Coversheet.Assign(value);
			}
		}

		private RDPSPWarrantyDoc _pspWarranty;
		public RDPSPWarrantyDoc PSPWarranty
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get 
			{ 
				if(_pspWarranty == null)
				{
					_pspWarranty = new RDPSPWarrantyDoc(this);
				}
				return(_pspWarranty); 
			}
			set 
			{ 
				if(_pspWarranty == null)
				{
					_pspWarranty = new RDPSPWarrantyDoc(this);
				}
		
				PSPWarranty.Assign(value); 
			}
		}

		private RDImagesDoc _images;
		public RDImagesDoc Images
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get 
			{ 
				if(_images == null)
				{
					_images = new RDImagesDoc(this);
				}
				
				return(_images); 
			}
			set
			{
				if(_images == null)
				{
					_images = new RDImagesDoc(this);
				}

				Images.Assign(value);
			}
		}

		protected override Core.Sys.XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		/// <summary>
		/// Typed overload that forwards to the base Assign, so an SFRoughDraftDoc peer is handled
		/// just as the base class handles it.
		/// </summary>
		public void Assign(SFRoughDraftDoc peer)
		{
			base.Assign(peer);
		}


		/// <summary>
		/// Clears this type's three cached wrappers, then lets the base do its own teardown; a
		/// later property access creates new wrappers.
		/// </summary>
		protected override void DestroySubElements()
		{
			_sfCoversheet = null;
			_pspWarranty = null;
			_images = null;

			base.DestroySubElements();
		}
	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public class RDSFCoversheetDoc : RDCoversheetDoc
	{
		/// <summary>
		/// Used by Disclaimer as the tag of a child element, since its SchemaMethod declares
		/// SchemaType.Element.
		/// </summary>
		internal static readonly XMLTag ATTR_DISCLAIMER = XMLTagStrings.GetTag("DISCLAIMER");


		public RDSFCoversheetDoc() {}

		public RDSFCoversheetDoc(RDSFCoversheetDoc peer) : base(peer)
		{
		}


		public RDSFCoversheetDoc(XactDoc parent) : base(parent)
		{
		}

		/// <summary>
		/// The four child wrappers below share one pattern: created on the first get with this
		/// coversheet as parent, and assigned through the getter on set.
		/// </summary>
		private RDSFCoveragesDoc _sfCovs;
		public RDSFCoveragesDoc Coverages 
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne,
					  RequiresReview=true)]
			get 
			{ 
				if(_sfCovs == null)
				{
					_sfCovs = new RDSFCoveragesDoc(this);
				}
				return(_sfCovs); 
			}
		
			set
			{ 
				Coverages.Assign(value); 
			}
		}

		private RDSFSignatureDoc _signature;
		public RDSFSignatureDoc Signature
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne,
				  RequiresReview=true)]
			get 
			{ 
				if(_signature == null)
				{
					_signature = new RDSFSignatureDoc(this);
				}
				return(_signature); 
			}
		
			set
			{ 
				Signature.Assign(value); 
			}
		}

		private RDSFDatesDoc _dates;
		public RDSFDatesDoc Dates
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne,
				  RequiresReview=true)]
			get 
			{
				if(_dates == null)
				{
					_dates = new RDSFDatesDoc(this);
				}
				return(_dates); 
			}
		
			set
			{ 
				Dates.Assign(value); 
			}
		}


		private RDSFEstimateInfoDoc _estInfo;
		public RDSFEstimateInfoDoc EstimateInfo
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne,
				  RequiresReview=true)]
			get 
			{ 
				if(_estInfo == null)
				{
					_estInfo = new RDSFEstimateInfoDoc(this);
				}
				return(_estInfo); 
			}
		
			set
			{ 
				EstimateInfo.Assign(value); 
			}
		}

		/// <summary>
		/// Read and written as editor text through ReadEditorText and WriteEditorText rather than
		/// ReadString and Write; the schema caps it at 255 characters.
		/// </summary>
		public string Disclaimer
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				Recurrance=Recurrance.ZeroToOne, MaxLength=255, RequiresReview=true)]
			get
			{
				return ReadEditorText(ATTR_DISCLAIMER);
			}

			set
			{
				WriteEditorText(ATTR_DISCLAIMER, value);
			}

		}

		public void Assign(RDSFCoversheetDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Resets the four coversheet caches before the base teardown, so that Coverages,
		/// Signature, Dates and EstimateInfo rebuild on their next access.
		/// </summary>
		protected override void DestroySubElements()
		{
			_sfCovs = null;
			_signature = null;
			_dates = null;
			_estInfo = null;

			base.DestroySubElements();
		}

	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public class RDSFEstimateInfoDoc : RDEstimateInfoDoc
	{

		private static readonly XMLTag ATTR_POLICY_NUM =  XMLTagStrings.GetTag("policyNumber");

		public RDSFEstimateInfoDoc() {}

		public RDSFEstimateInfoDoc(RDSFEstimateInfoDoc peer) : base(peer)
		{
		}


		public RDSFEstimateInfoDoc(XactDoc parent) : base(parent)
		{
		}

		/// <summary>
		/// The schema caps the policy number at 12 characters.
		/// </summary>
		public string PolicyNumber
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional,  MaxLength=12, Documentation="Policy Number",
				RequiresReview=true)]
			get { return ReadString(ATTR_POLICY_NUM); }
			set { Write(ATTR_POLICY_NUM, value); }
		}
        private static readonly XMLTag ATTR_PARTICIPANT_PINID =  XMLTagStrings.GetTag("ParticipantPNIID");
        /// <summary>
        /// Marked CanBeNull, so callers should expect a null result.
        /// </summary>
        [CanBeNull()]
        public string ParticipantPNIID
        {
            // The schema allows at most 4 characters, letters and digits only: "A1b2" fits and
            // "AB-1" does not. ClaimantParticipantID below declares the same limits.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                      Use = SchemaUsage.optional, MaxLength = 4, Pattern = "[a-zA-Z0-9]*", 
            Documentation = "Participant PNIID",
            RequiresReview = true)]
            get { return ReadString(ATTR_PARTICIPANT_PINID); }
            set { Write(ATTR_PARTICIPANT_PINID, value); }
        }
        private static readonly XMLTag ATTR_CLAIMANT_PARTICIPANT_ID = XMLTagStrings.GetTag("ClaimantParticipantID");
        [CanBeNull()]
        public string ClaimantParticipantID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                      Use = SchemaUsage.optional, MaxLength = 4, Pattern = "[a-zA-Z0-9]*", 
            Documentation = "Claimant / Participant ID",
            RequiresReview=true)]
            get { return ReadString(ATTR_CLAIMANT_PARTICIPANT_ID); }
            set { Write(ATTR_CLAIMANT_PARTICIPANT_ID, value); }
        }

    }

	[ClassCertified(NoMonetaryCalculations=true)]
	public class RDSFSignatureDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIGNATURE");
		internal static readonly XMLTag ATTR_CLAIM_REP = XMLTagStrings.GetTag("claimRep");
		internal static readonly XMLTag ATTR_PHONE = XMLTagStrings.GetTag("phone");
		internal static readonly XMLTag ATTR_EXT = XMLTagStrings.GetTag("ext");

		public RDSFSignatureDoc() : base(TAG_NAME)
		{
		}

		public RDSFSignatureDoc(RDSFSignatureDoc peer) : base(peer)
		{
		}


		public RDSFSignatureDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Optional string attribute that the schema caps at 160 characters.
		/// </summary>
		public string ClaimRep
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, MaxLength=160, 
					  Documentation="Claim Rep.",
					  Use=SchemaUsage.optional)]
			get { return ReadString(ATTR_CLAIM_REP); }
			set { Write(ATTR_CLAIM_REP, value); }
		}


		public string PhoneNumber
		{
			// The pattern accepts a ten-digit form with two dashes, such as 123-456-7890, or a
			// seven-digit form, such as 456-7890; undashed digits such as 1234567 match neither
			// form.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, MaxLength=20,
			Pattern=@"[0-9]{3}-[0-9]{3}-[0-9]{4}|[0-9]{3}-[0-9]{4}",
				  Documentation = "The phone number part of the phone.  It contains dashes between the numbers (NNN-NNN-NNNN or NNN-NNNN)", 
				  Use=SchemaUsage.optional)]
			get { return ReadString(ATTR_PHONE); }
			set { Write(ATTR_PHONE, value); }
		}



		public string PhoneExtension
		{
			// The pattern allows digits only, including none at all, and MaxLength allows up to 20
			// characters.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, MaxLength=20, 
				 Pattern = "[0-9]*",
				 Documentation="The extension part of the phone.", Use=SchemaUsage.optional)]
			get { return ReadString(ATTR_EXT); }
			set { Write(ATTR_EXT, value); }
		}

		protected override Core.Sys.XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(RDSFSignatureDoc peer)
		{
			base.Assign(peer);
		}

	}

	[ClassCertified(NoMonetaryCalculations=true)]
	public class RDSFDatesDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DATES");
		private static readonly XMLTag ATTR_LOSS = XMLTagStrings.GetTag("loss");
		private static readonly XMLTag ATTR_INSPECTED = XMLTagStrings.GetTag("inspected");
		
		public RDSFDatesDoc() : base(TAG_NAME)
		{
			
		}

		public RDSFDatesDoc(RDSFDatesDoc peer) : base(peer)
		{
		}

		public RDSFDatesDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
			
		}

		/// <summary>
		/// Both dates go through ReadDate and WriteDate, so values pass as XWDateTime rather than
		/// as raw strings.
		/// </summary>
		public XWDateTime DateOfLoss
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_date, 
						  Documentation="Date of Loss.",
						  Use=SchemaUsage.optional,
						  RequiresReview=true)]
			get { return ReadDate(ATTR_LOSS); }
			set { WriteDate(ATTR_LOSS, value); }
		}


		public XWDateTime DateInspected
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_date, 
				  Documentation="Date Inspected.",
				  Use=SchemaUsage.optional,
				  RequiresReview=true)]
			get { return ReadDate(ATTR_INSPECTED); }
			set { WriteDate(ATTR_INSPECTED, value); }
		}
		
		protected override Core.Sys.XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign(RDSFDatesDoc peer)
		{
			base.Assign(peer);
		}
	}


	/// <summary>
	/// SchemaElement marks this type as the container for RDSFCoverageDoc in the schema.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	[SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.RDSFCoverageDoc")]
	
	public class RDSFCoveragesDoc : RDCoveragesDoc
	{
		/// <summary>
		/// Places covDoc before appendBeforeDoc, or at the end when appendBeforeDoc is null. With
		/// children A and B, Add(B, C) gives A, C, B, while Add(null, C) gives A, B, C.
		/// </summary>
		public void Add(RDSFCoverageDoc appendBeforeDoc, RDSFCoverageDoc covDoc)
		{
			if(appendBeforeDoc == null)
			{
				AppendChild(covDoc);
			}
			else
			{
				AddChildBefore(appendBeforeDoc, covDoc);
			}
		}

		public RDSFCoveragesDoc() {}

		public RDSFCoveragesDoc(RDSFCoveragesDoc peer) : base(peer)
		{
		}

		public RDSFCoveragesDoc(XactDoc parent) : base(parent)
		{
		}
		
		/// <summary>
		/// Passes a fresh RDSFCoverageDoc to GetFirstChild and returns that object when the call
		/// succeeds; otherwise doc is null and the result is false, meaning there are no coverages.
		/// </summary>
		public bool GetFirst(out RDSFCoverageDoc doc)
		{
			RDSFCoverageDoc theDoc = new RDSFCoverageDoc();
			if(GetFirstChild(theDoc))
			{
				doc = theDoc;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Works the same way as GetFirst but steps from doc to the next sibling. A new object
		/// comes back each time, so the doc passed in is not changed.
		/// </summary>
		public bool GetNext(RDSFCoverageDoc doc, out RDSFCoverageDoc nextDoc)
		{
			RDSFCoverageDoc theDoc = new RDSFCoverageDoc();
			if(GetNextChild(doc, theDoc))
			{
				nextDoc = theDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Lets a loop advance one variable in place: GetFirst(out d), then while (...) GetNext(ref
		/// d). The current reference is copied as the first argument before the out write, so the
		/// step starts from the old position; past the last child, d becomes null and the result is
		/// false.
		/// </summary>
		public bool GetNext(ref RDSFCoverageDoc doc)
		{
			return (GetNext(doc, out doc));
		}
	}

	
	[ClassCertified(NoMonetaryCalculations=true)]
	public class RDSFCoverageDoc : RDCoverageDoc
	{

		internal static readonly XMLTag ATTR_COVERAGE_CODE =  XMLTagStrings.GetTag("coverageCode");
		internal static readonly XMLTag ATTR_CAUSE_OF_LOSS =  XMLTagStrings.GetTag("causeOfLoss");
		internal static readonly XMLTag ATTR_COMMENT_CODE =  XMLTagStrings.GetTag("commentCode");
		internal static readonly XMLTag ATTR_REASON_CODE =  XMLTagStrings.GetTag("reasonCode");
		internal static readonly XMLTag ATTR_COVERAGE_OPTIONS_CODE = XMLTagStrings.GetTag("coverageOptionsCode");

		internal static readonly XMLTag ATTR_SITE = XMLTagStrings.GetTag("site");
		internal static readonly XMLTag ATTR_ADDITIONAL_COVERAGE = XMLTagStrings.GetTag("additionalCoverage");
	
		public RDSFCoverageDoc() {}

		public RDSFCoverageDoc(RDSFCoverageDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Lazy child wrappers created with ?? on first get, with this coverage as parent, and
		/// reset in DestroySubElements.
		/// </summary>
		RDSFMaxAddlAmountsDoc _maxAddlAmts;
		public RDSFMaxAddlAmountsDoc MaxAdditionalAmounts
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _maxAddlAmts ?? (_maxAddlAmts = new RDSFMaxAddlAmountsDoc(this)); }
			set { MaxAdditionalAmounts.Assign(value); }
		}

		RDSFSummaryDoc _summary;
		public RDSFSummaryDoc Summary
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _summary ?? (_summary = new RDSFSummaryDoc(this)); }
			set { Summary.Assign(value); }
		}
		
		/// <summary>
		/// Optional string attribute; the schema caps it at 70 characters.
		/// </summary>
		public string CoverageCode
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, 
						  MaxLength=70, Documentation="The coverage code.  Verify MaxLength",
						  Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_COVERAGE_CODE); }
			set { Write(ATTR_COVERAGE_CODE, value); }
		}

				
		public string CauseOfLoss
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, 
						  MaxLength=125, Documentation="The cause of loss.  Verify MaxLength",
						  Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_CAUSE_OF_LOSS); }
			set { Write(ATTR_CAUSE_OF_LOSS, value); }
		}

		public string CommentCode
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, 
						  MaxLength=130, Documentation="The comment code.  Verify MaxLength",
						  Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_COMMENT_CODE); }
			set { Write(ATTR_COMMENT_CODE, value); }
		}
		
		public string ReasonCode
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, 
				MaxLength=35, Documentation="The reason code.  Verify MaxLength", 
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_REASON_CODE); }
			set { Write(ATTR_REASON_CODE, value); }
		}

		public string CoverageSite
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, 
				MaxLength=21, Documentation="The coverage site.", 
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_SITE); }
			set { Write(ATTR_SITE, value); }
		}

		public string AdditionalCoverage
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, 
				Use=SchemaUsage.optional, MaxLength=100, Documentation="The additional coverage.", 
				RequiresReview=true)]
			get { return ReadString(ATTR_ADDITIONAL_COVERAGE); }
			set { Write(ATTR_ADDITIONAL_COVERAGE, value); }
		}
	

		/// <summary>
		/// Resets both coverage-level caches before the base teardown runs.
		/// </summary>
		protected override void DestroySubElements()
		{
			_maxAddlAmts = null;
			_summary = null;
			
			base.DestroySubElements();
		}
	}
}
