using Core.Sys;
using System;
using System.Linq;

namespace Core.Data.SollaTro {
	/// <summary>
	/// Used to fill the settings for a new project
	/// Also contains room information
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class ProjectInfoDoc : XactDoc {
		#region Constructors
		/// <summary>
		/// A newly created document is stamped as version 4 so that UpdateToCurrentVersion treats
		/// it as already current and skips the claim rep migration.
		/// </summary>
		public ProjectInfoDoc()
			: base(TAG_NAME) {
				
				Write(ProjectDoc.ATTR_DOC_VERSION, 4);
			}

		/// <summary>
		/// Copies the peer and then forces the version to 4 whatever version the peer carried, so a
		/// copy of an older document will not be migrated afterwards.
		/// </summary>
		public ProjectInfoDoc([NotNull]ProjectInfoDoc peer)
			: base(peer) {
				Write(ProjectDoc.ATTR_DOC_VERSION, 4);
		}

		/// <summary>
		/// Wraps an existing element under the parent and leaves its stored version untouched, so a
		/// loaded older document can still be upgraded.
		/// </summary>
		public ProjectInfoDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) {
		}
		// used for the creation of a new project from scratch
		internal ProjectInfoDoc([NotNull]XactDoc parent, bool setVersion)
			: base(parent, TAG_NAME) {
				if (setVersion) {
					Write(ProjectDoc.ATTR_DOC_VERSION, 4);
				}
		}

		protected override XMLTag EleTag {
			get {
				return TAG_NAME;
			}
		}
		#endregion

		#region Properties
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COLLAB_CREATE_PROJECT");

		#region attributes
		//attribute tags
		private static readonly XMLTag ATTR_ORIG_ASSIGN_ID = XMLTagStrings.GetTag("origAssignId");
		private static readonly XMLTag ATTR_ASSIGN_ID = XMLTagStrings.GetTag("assignId");
		private static readonly XMLTag ATTR_CARRIER_ASSIGN_ID = XMLTagStrings.GetTag("carrierAssignId");
		private static readonly XMLTag ATTR_IXRERIO_VERSION = XMLTagStrings.GetTag("xm8Version");
		private static readonly XMLTag ATTR_CREATION_DATE = XMLTagStrings.GetTag("creationDate");
		private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("profile");
		private static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("claimNum");
		private static readonly XMLTag ATTR_POLICY_NUM = XMLTagStrings.GetTag("policyNum");
		private static readonly XMLTag ATTR_INSURED_NAME = XMLTagStrings.GetTag("insuredName");
		private static readonly XMLTag ATTR_INSURED_EMAIL = XMLTagStrings.GetTag("insuredEmail");
		private static readonly XMLTag ATTR_INSURED_STREET = XMLTagStrings.GetTag("insuredStreet");
		private static readonly XMLTag ATTR_INSURED_CITY = XMLTagStrings.GetTag("insuredCity");
		private static readonly XMLTag ATTR_INSURED_STATE = XMLTagStrings.GetTag("insuredState");
		private static readonly XMLTag ATTR_INSURED_ZIP = XMLTagStrings.GetTag("insuredZip");
		private static readonly XMLTag ATTR_INSURED_COUNTRY = XMLTagStrings.GetTag("insuredCountry");
		private static readonly XMLTag ATTR_INSURED_PHONE = XMLTagStrings.GetTag("insuredPhone");
		private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
		private static readonly XMLTag ATTR_TYPE_OF_LOSS = XMLTagStrings.GetTag("typeOLoss");
		private static readonly XMLTag ATTR_CLAIMREP_NAME = XMLTagStrings.GetTag("claimrepName");
		private static readonly XMLTag ATTR_CLAIMREP_PHONE = XMLTagStrings.GetTag("claimrepPhone");
		private static readonly XMLTag ATTR_CLAIMREP_EMAIL = XMLTagStrings.GetTag("claimrepEmail");
		private static readonly XMLTag ATTR_EMAIL_CONTENT = XMLTagStrings.GetTag("emailContent");
		private static readonly XMLTag ATTR_CC_ADJUSTER = XMLTagStrings.GetTag("ccAdjuster");
		#endregion

		/// <summary>
		/// version of ProjectInfoDoc
		/// </summary>
		public int DocVersion {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				// An absent version attribute presumably reads as 0, which UpdateToCurrentVersion
				// treats like versions 1 and 2.
				return ReadInt(ProjectDoc.ATTR_DOC_VERSION);
			}
		}
		/// <summary>
		/// this will return the original id until KBX V2.0 then it will contain the new one off id
		/// </summary>
		public string AssignmentID {
			[SchemaMethod(ExcludeFromSchema=true)]
			get {
				// An empty original id falls back to the new id, so documents written before the
				// original id existed still return an id.
				string originalAssignmentId = OriginalAssignmentID;
				if (string.IsNullOrEmpty(originalAssignmentId)) {
					return NewAssignmentID;
				}
				return originalAssignmentId;	
			}
		}
		/// <summary>
		/// Id of assignment. In a kbx created claimws file this is the id of the claimws file
		/// </summary>
		public string NewAssignmentID {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_ASSIGN_ID);
			}
			set {
				Write(ATTR_ASSIGN_ID,value);
			}
		}
		/// <summary>
		/// Original Id of assignment. In a kbx created claimws file this is the id of the original assignment not the claimws file
		/// </summary>
		public string OriginalAssignmentID {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				Documentation="ADDED:11-27-12 jqd 114736 d92136"
			)]
			get {
				return ReadString(ATTR_ORIG_ASSIGN_ID);
			}
			set {
				Write(ATTR_ORIG_ASSIGN_ID,value);
			}
		}
		/// <summary>
		/// Carrier's assignment identifier.  If not provided, will be the same as AssignmentID
		/// </summary>
		public string CarrierAssignId {
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_CARRIER_ASSIGN_ID);
			}
			set {
				Write(ATTR_CARRIER_ASSIGN_ID,value);
			}
		}
		/// <summary>
		/// version of IXRERIO that created the file. This is not needed but is being kept to keep
		/// backwards compatibility
		/// </summary>
		public string Xm8Version {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_IXRERIO_VERSION);
			}
			set {
				Write(ATTR_IXRERIO_VERSION,value);
			}
		}
		/// <summary>
		/// date claimws file was originally created
		/// </summary>
		public XWDateTime CreationDate {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_date,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadGMTDateTime(ATTR_CREATION_DATE);
			}
			set {
				Write(ATTR_CREATION_DATE,value);
			}
		}
		/// <summary>
		/// the profile that the assignment was created from
		/// </summary>
		public string Profile {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_PROFILE);
			}
			set {
				Write(ATTR_PROFILE,value);
			}
		}
		/// <summary>
		/// Claim number as identified by the carrier.  If not provided will be same as AId
		/// </summary>
		public string ClaimNum {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_CLAIM_NUM);
			}
			set {
				Write(ATTR_CLAIM_NUM,value);
			}
		}
		/// <summary>
		/// Policy number as identified by the carrier.
		/// </summary>
		public string PolicyNum {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_POLICY_NUM);
			}
			set {
				Write(ATTR_POLICY_NUM,value);
			}
		}
		/// <summary>
		/// First Name and last name of customer.
		/// </summary>
		public string InsuredName {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_NAME);
			}
			set {
				Write(ATTR_INSURED_NAME,value);
			}
		}
		/// <summary>
		/// Email address of customer.  Leave blank if not available.
		/// </summary>
		public string InsuredEmail {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_EMAIL);
			}
			set {
				Write(ATTR_INSURED_EMAIL,value);
			}
		}
		/// <summary>
		/// Street for insured
		/// </summary>
		public string InsuredStreet {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_STREET);
			}
			set {
				Write(ATTR_INSURED_STREET,value);
			}
		}
		/// <summary>
		/// City of insured
		/// </summary>
		public string InsuredCity {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_CITY);
			}
			set {
				Write(ATTR_INSURED_CITY,value);
			}
		}
		/// <summary>
		/// State of insured
		/// </summary>
		public string InsuredState {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_STATE);
			}
			set {
				Write(ATTR_INSURED_STATE,value);
			}
		}
		/// <summary>
		/// Zip of insured
		/// </summary>
		public string InsuredZip {
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true
			)]
			get {
				return ReadString(ATTR_INSURED_ZIP);
			}
			set {
				Write(ATTR_INSURED_ZIP,value);
			}
		}
		/// <summary>
		/// Country of insured
		/// </summary>
		public string InsuredCountry {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_COUNTRY);
			}
			set {
				Write(ATTR_INSURED_COUNTRY,value);
			}
		}
		/// <summary>
		/// Phone of insured
		/// </summary>
		public string InsuredPhone {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_INSURED_PHONE);
			}
			set {
				Write(ATTR_INSURED_PHONE,value);
			}
		}
		/// <summary>
		/// Date of the loss.
		/// </summary>
		public XWDateTime DateOfLoss {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_date,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadDateTime(ATTR_DATE_OF_LOSS);
			}
			set {
				Write(ATTR_DATE_OF_LOSS,value);
			}
		}
		/// <summary>
		/// Description of the loss e.g., fire
		/// </summary>
		public string TypeOfLoss {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use= SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_TYPE_OF_LOSS);
			}
			set {
				Write(ATTR_TYPE_OF_LOSS,value);
			}
		}
		/// <summary>
		/// Claim rep fields from the older flat layout. They are kept only so that
		/// UpdateToCurrentVersion can move them into ClaimRepDoc and MakeBackwardsCompatible can
		/// write them back.
		/// </summary>
		[CanBeNull]
		private string OldClaimRepName {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_CLAIMREP_NAME);
				
			}
			set {
				Write(ATTR_CLAIMREP_NAME,value);
			}
		}
		[CanBeNull]
		private string OldClaimRepPhone {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_CLAIMREP_PHONE);
				
			}
			set {
				Write(ATTR_CLAIMREP_PHONE,value);
			}
		}
		[CanBeNull]
		private string OldClaimRepEmail {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadString(ATTR_CLAIMREP_EMAIL);
			}
			set {
				Write(ATTR_CLAIMREP_EMAIL,value);
			}
		}
		/// <summary>
		/// Content of the email the user enters. Will be sent on task completion
		/// </summary>
		public string EmailContent {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadEditorText(ATTR_EMAIL_CONTENT);
			}
			set {
				// Null is stored as an empty string.
				WriteEditorText(ATTR_EMAIL_CONTENT,value ?? string.Empty);
			}
		}

		/// <summary>
		/// True if the adjuster should be copied on the email
		/// </summary>
		public bool CCAdjuster {
			[SchemaMethod(
				SchemaType=SchemaType.Attribute,
				TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.required,
				RequiresReview=true
			)]
			get {
				return ReadBool(ATTR_CC_ADJUSTER);
			}
			set {
				Write(ATTR_CC_ADJUSTER,value);
			}
		}

		// Used to cache CompanyDoc node once it's found
		private CompanyHeaderDoc _companyHeaderDoc;

		/// <summary>
		/// Company information. This information will be what is placed
		/// on the cover letter with the reports.
		/// </summary>
		[NotNull]
		public CompanyHeaderDoc CompanyHeaderDoc {
			[SchemaMethod(
				SchemaType=SchemaType.Element,
				Recurrance=Recurrance.One,
				RequiresReview=true
			)]
			get {
				// Wraps the child element on first access and caches it; DestroySubElements clears
				// the cache when the underlying nodes are rebuilt.
				return _companyHeaderDoc = _companyHeaderDoc ?? new CompanyHeaderDoc(this);
			}

			set {
				// Copies into the existing child rather than replacing it, so the cached wrapper
				// stays bound to this document's node.
				CompanyHeaderDoc.Assign(value);
			}
		}
		
		
		// used to cache the ClaimRepDoc once it's found
		private ClaimRepDoc _claimRepDoc;
		/// <summary>
		/// Claim Rep information. This information will be what is placed
		/// on the cover letter with the reports.
		/// </summary>
		[NotNull]
		public ClaimRepDoc ClaimRepDoc {
			[SchemaMethod(
				SchemaType=SchemaType.Element,
				Recurrance=Recurrance.One,
				RequiresReview=true
			)]
			get {
				return _claimRepDoc = _claimRepDoc ?? new ClaimRepDoc(this);
			}
			set {
				ClaimRepDoc.Assign(value);
			}
		}
	

		// used to cache ProjectDoc once it's found
		private ProjectDoc _projectDoc;
		/// <summary>
		/// Contains ProjectSettings like the type of units and
		/// The room calculation area
		/// </summary>
		[NotNull]
		public ProjectDoc ProjectDoc {
			[SchemaMethod(
				SchemaType=SchemaType.Element,
				Recurrance=Recurrance.One,
				RequiresReview=true
			)]
			get {
				// When no ProjectDoc element exists, it is created with its version set; an
				// existing element is wrapped as is so it can still be upgraded.
				if (_projectDoc == null) {
					if (ReadXMLElement(ProjectDoc.TAG_NAME) == null) {
						_projectDoc = new ProjectDoc(this, true);
					} else {
						_projectDoc = new ProjectDoc(this);
					}
				}
				return _projectDoc;
			}
			set {
				ProjectDoc.Assign(value);
			}
		}
		/// <summary>
		/// True if the project already contains a ProjectDoc
		/// </summary>
		public bool HasProjectDoc {
			[SchemaMethod(ExcludeFromSchema=true)]
			get {
				// Checks the cache first so that a ProjectDoc created but not yet found by
				// ReadXMLElement still counts.
				return _projectDoc != null || ReadXMLElement(ProjectDoc.TAG_NAME) != null;
			}
		}
		#endregion

		/// <summary>
		/// Clears the cached child wrappers so the next access re-reads them from the current XML.
		/// </summary>
		protected override void DestroySubElements() {
			_companyHeaderDoc = null;
			_claimRepDoc = null;
			_projectDoc = null;
		}

		#region Methods
		public void Assign([NotNull]ProjectInfoDoc peer) {
			base.Assign(peer);
		}


		/// <summary>
		/// Removes ProjectDoc from this document.
		/// </summary>
		public void RemoveProjectDoc() {
			// Removes the existing child, wrapping it first if ProjectDoc was never accessed.
			if (HasProjectDoc) {
				RemoveChild(ProjectDoc);
			}
			_projectDoc = null;
		}
		#endregion

		#region Update
		protected override bool CheckConvert() {
			return UpdateToCurrentVersion();
		}
		/// <summary>
		/// This method should be called when a dist/project file is loaded. If false
		/// is returned it means this document could not be updated to the current 
		/// format. The caller should check for this condition and attempt to load the
		/// original file. 
		/// </summary>
		public bool UpdateToCurrentVersion() {
			// A version not listed below, for example 5, leaves success false, and the caller is
			// expected to fall back to the original file.
			bool success=false;
			switch(DocVersion) {
				case 0:
				case 1:
				case 2:
					success = UpdateToV4FromV0ThroughV2();
					// The version is written after migrating, so a second call sees 4 and does not
					// migrate again.
					Write(ProjectDoc.ATTR_DOC_VERSION,4);
				break;
				case 3:
					success = UpdateToV4CurrentVersionFromV3();
					Write(ProjectDoc.ATTR_DOC_VERSION,4);
				break;
				case 4:
					success = true;
					break;
			}
			// The nested ProjectDoc is upgraded only after this document succeeds, and only if it
			// exists, so an upgrade never creates a ProjectDoc.
			if (success && HasProjectDoc) {
				success = ProjectDoc.UpdateToCurrentVersion();
			}
			return success;
		}
		/// <summary>
		/// Versions 0 to 2 have no ClaimRepDoc data, so the old attributes overwrite it
		/// unconditionally and are then cleared.
		/// </summary>
		private bool UpdateToV4FromV0ThroughV2() {
			var newClaimRepDoc = ClaimRepDoc;
			newClaimRepDoc.Email = OldClaimRepEmail;
			OldClaimRepEmail = null;
			newClaimRepDoc.Name = OldClaimRepName;
			OldClaimRepName = null;
			newClaimRepDoc.Phone = OldClaimRepPhone;
			OldClaimRepPhone = null;
			return true;
		}
		/// <summary>
		/// A version 3 document may already hold values in ClaimRepDoc. Each field is filled from
		/// the old attribute only when empty, and the old attribute is always cleared.
		/// </summary>
		private bool UpdateToV4CurrentVersionFromV3() {
			var newClaimRepDoc = ClaimRepDoc;
			if (string.IsNullOrEmpty(newClaimRepDoc.Email)) {
				newClaimRepDoc.Email = OldClaimRepEmail;
			}
			OldClaimRepEmail = null;
			if (string.IsNullOrEmpty(newClaimRepDoc.Name)) {
				newClaimRepDoc.Name = OldClaimRepName;
			}
			OldClaimRepName = null;
			if (string.IsNullOrEmpty(newClaimRepDoc.Phone)) {
				newClaimRepDoc.Phone = OldClaimRepPhone;
			}
			OldClaimRepPhone = null;
			return true;
		}
		/// <summary>
		/// Used when ProjectInfo needs to be written in the older
		/// format to be backwards compatible. This was created because
		/// the variableTask document was removed from the ProjectDoc
		/// the old Ixrerio expects it to be there.
		/// </summary>
		public bool MakeBackwardsCompatible() {
			bool success = false;
			// Only a version 4 document can be written back; any other version returns false
			// without changes. The ClaimRepDoc values are copied, not moved, so the current layout
			// stays intact.
			if (this.DocVersion == 4) {
				success = true;
				var tmpClaimRep = ClaimRepDoc;
				OldClaimRepEmail = tmpClaimRep.Email;
				OldClaimRepName = tmpClaimRep.Name;
				OldClaimRepPhone = tmpClaimRep.Phone;
				if (HasProjectDoc) {
					success = ProjectDoc.MakeBackwardsCompatible();
				}
			}
			return success;
		}
		#endregion
	}
}
