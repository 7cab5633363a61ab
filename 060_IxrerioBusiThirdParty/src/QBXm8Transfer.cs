/*
 * Exports one estimate into QuickBooks by building XML requests with the ScaledXML element API and
 * sending them through the base class's QBQuery and QBAdd. DoEstimateExport runs the stages in a
 * fixed order: it checks the tax codes, lets GetEstimateDetail turn the accumulated project
 * amounts into priced lines in _estVector, creates or reuses the customer and the customer:job
 * record, resolves an item ListID for each line, and then posts one EstimateAdd. Each line is tied
 * to a configured account or item through _hashTable, which FillHashTable builds lazily from the
 * accounts document with keys of the form "type:identifier". Proportional markup splits and two
 * rounding corrections keep the sum of line rates and markups equal to the estimate's own total.
 * Progress goes out through ExportProgressEvent, and _szAddedItems collects a text record of what
 * was created, so error messages can report a partial transfer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Data;
using Core.Data.ThirdPartyApps;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Interface.ITables;
using XmlElement = Core.Sys.ScaledXML.Element;
using XmlDocument = Core.Sys.ScaledXML.Document;

namespace Ixrerio.Busi.ThirdParty {
    /// <summary>
    /// Keeps per-export state in fields, so one instance runs one export at a time.
    /// DoEstimateExport resets _hashTable, _estVector and MIL_STRING at its start. _szAddedItems is
    /// not reset there, and in PHASE mode _catsDoc keeps whatever an earlier call set.
    /// </summary>
    public class QBXm8Transfer:QBXm8Com{
		#region FIELDS
		
		/// <summary>
		/// These labels become each line's _typeString in SetEstItem. AddInventoryItems and
		/// AddInventoryItem put them into item names and descriptions, so changing one changes
		/// which existing items are found by name.
		/// </summary>
		private const string MATERIAL_STRING = "Material";
		private const string EQUIPMENT_STRING = "Equipment";
		private const string LABOR_STRING = "Labor";
		private const string MARKET_CONDITIONS_STRING = "Market Conditions";
		private const string DIRECT_COSTS_STRING = "Direct Costs";
		private const string GEN_CATEGORY_STRING = "Category Costs";
		private const string GEN_PHASE_STRING = "Phase Costs";
		private const string GEN_DIVISION_STRING = "Division Costs";
		private const string BASE_WAGES_STRING = "Labor Base Wages";
		private const string LABOR_BURDEN_STRING = "Labor Burden";
		private const string LABOR_OVERHEAD_STRING = "Labor Overhead";
		private const string BSC_STRING = "Base Service Charge";
		/// <summary>
		/// Identifier for whole-project lines, used both as _szXm8ID and as the suffix of hash
		/// keys. It covers the BSC, permit-and-fee and MIL lines, and every lookup at PROJECT
		/// detail; FillHashTable also maps negative phase IDs to it.
		/// </summary>
		private const string QB_FULL_PROJ_CATEGORY = "GENERAL";
		/// <summary>
		/// Description used for category code "DMO" when the categories document gives no
		/// description for it.
		/// </summary>
		private const string DEMOLITION_DESC = "GENERAL DEMOLITION";
		private const int CONST_STEPS = 7;//Number of steps besides add items
		/// <summary>
		/// These are compared with the base class's ErrorStatus after requests. 0 means a query
		/// matched, 3100 starts the rename retries, and after an add any status of 500 or more
		/// makes the method return false.
		/// </summary>
		private const int QB_STATUS_OK = 0;
		private const int QB_NAME_IN_USE = 3100;
		private const int QB_SEVERITY_ERROR = 500;
		/// <summary>
		/// Set at the start of each export from the estimate state's text. It becomes the
		/// _typeString of MIL (XACT_CONTENTS_ITEMS) lines.
		/// </summary>
		private string MIL_STRING;

		/// <summary>
		/// Copied from the company document on each export. The detail level decides whether lines
		/// are keyed by phase, by category or by the whole project; the transfer mode decides
		/// whether item or account descriptions fill the hash table.
		/// </summary>
		private QBCompanyDoc.DetailLevelEnum _detailLevel;
		private QBCompanyDoc.TransferByEnum _transferBy;

		/// <summary>
		/// Running text of the records created in QuickBooks, appended by the add methods. Error
		/// messages quote it so the user learns what already exists after a failure.
		/// </summary>
		private string _szAddedItems;
		/// <summary>
		/// Estimate lines in their send order. GetEstimateDetail fills it through AddEstimateItem,
		/// which merges matching lines. SetupItemListIDs or AddInventoryItems then write ListIDs
		/// and names into the same objects, and AddEstimate sends them.
		/// </summary>
		private List<QBEstimateItem> _estVector = new List<QBEstimateItem>();
		/// <summary>
		/// Maps "type:identifier" keys to the configured description and taxable flag. It is null
		/// until the first AddEstimateItem call builds it.
		/// </summary>
		private Dictionary<string, QBAccountStruct> _hashTable;
		private CategoriesDoc _catsDoc;
		
		private QBAccountsDoc _pQbAccountsDoc;
		/// <summary>
		/// Every quantity, rate, markup and price written into a request is formatted with this
		/// culture.
		/// </summary>
		private readonly CultureInfo _cultureInfo;
		/// <summary>
		/// Set only by Init(IXm8State). AddJob and SetEstItem (at PHASE detail, for the general
		/// line label) dereference it, so that overload must run before an export that reaches
		/// them.
		/// </summary>
		private IXm8State _xm8State;

		
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Raised with (0, caption, stepCount) when a new progress stage begins and with (1, null,
		/// -1) after each finished step. Every raise is guarded by a null check, so having no
		/// subscriber is allowed.
		/// </summary>
		public event ExportProgressEventHandler ExportProgressEvent;
		#endregion

		#region CONSTRUCTOR
		/// <summary>
		/// Passes the company file to the base class and fixes the culture for all numbers written
		/// later.
		/// </summary>
		public QBXm8Transfer(string companyFile) : base(companyFile) {
			_cultureInfo = ApplicationData.DataCultureInfo;
		}
		#endregion

		/// <summary>
		/// Stores the state object for the later date and label choices, then returns the base
		/// class's Init result.
		/// </summary>
		public bool Init(IXm8State xm8State) {
			_xm8State = xm8State;

			return Init();
		}

		#region PUBLIC TRANSFER METHODS
		/// <summary>
		/// Returns true only after the estimate was added, or when there were no lines to add. Each
		/// stage stops at its first failure with errorMsg set. Records created by earlier stages
		/// stay in QuickBooks, and the message lists them from _szAddedItems. On success the
		/// customer and job ListIDs are written into estData, which is marked changed.
		/// </summary>
		public bool DoEstimateExport(EstData estData, QBCompanyDoc qbCompanyDoc, QBAccountsDoc qbAccounts,
			string customerName, string existCustomerID, string jobName, string existJobID,
			out string errorMsg) {
			// Per-export reset. Nulling _hashTable makes FillHashTable rerun against the new
			// accounts document on the first AddEstimateItem call.
			MIL_STRING = RS.TP_CONTENTS(estData.Xm8State.GenericMILText);
			_hashTable = null;
			_estVector.Clear();

			this._detailLevel = qbCompanyDoc.DetailLevel;
			this._transferBy = qbCompanyDoc.TransferBy;
			_pQbAccountsDoc = qbAccounts;
			string taxableCode = qbCompanyDoc.TaxableCode;
			string nonTaxableCode = qbCompanyDoc.NonTaxableCode;
			bool useSalesTax = qbCompanyDoc.UseSalesTax;
			string taxableListID = "";
			string nonTaxableListID = "";
			// With sales tax on, both codes must be non-blank. The check comes before any request,
			// so nothing is created when it fails.
			if (useSalesTax) {
				if (taxableCode == null || taxableCode.Trim().Length == 0 || nonTaxableCode == null ||
					nonTaxableCode.Trim().Length == 0) {
					errorMsg = RS.TP_ST_EMPTY;
					
					return false;
				}
			}
			
			// Both names are turned into ListIDs, since each estimate line refers to its tax code
			// by ListID and full name. A lookup failure leaves its text in DisplayMsg.
			if (useSalesTax) {
				//Get ListIDs for Taxable Codes
				if (!GetTaxCodeListID(taxableCode, out taxableListID)) {
					errorMsg = DisplayMsg;
					
					return false;
				}
				//Get ListIDs for NonTaxable Codes
				if (!GetTaxCodeListID(nonTaxableCode, out nonTaxableListID)) {
					errorMsg = DisplayMsg;
					
					return false;
				}
			}

			//Get Category Vector
			if (_detailLevel != QBCompanyDoc.DetailLevelEnum.PHASE) {
				_catsDoc = estData.Categories;
			}
			
			// Stage one counts 3 fixed steps plus one per category, and the caption call announces
			// one more than that. For example, 5 categories give 8 steps announced as 9.
			// AddEstimateItems ticks once per category, phase or MIL row.
			int iStepsLeft = 3;
			iStepsLeft += estData.Categories.Count; //Number of categories
			
			if (ExportProgressEvent != null) {
				ExportProgressEvent(0, RS.TP_GATHER_EST_DATA, iStepsLeft + 1);
			}
			
			//Process Uploaded Estimate Data
			if (ExportProgressEvent != null) {
				ExportProgressEvent(1, null, -1);
			}
			
			// Fills _estVector and resolves every line to an account. It fails with
			// RS.TP_ACCT_SETUP when a line type has no configured account and no usable fallback.
			if (!GetEstimateDetail(estData, out errorMsg)) {
				return false;
			}

			if (ExportProgressEvent != null) {
				ExportProgressEvent(1, null, -1);
			}
			
			// Stage two counts 7 fixed steps plus one per merged line; for example, 12 lines give
			// 19 steps.
			int iItemsLeft = _estVector.Count;
			int iPBSteps = CONST_STEPS + iItemsLeft;
			
			if (ExportProgressEvent != null) {
				ExportProgressEvent(0, RS.TP_TRANSFER_TO_QB, iPBSteps);
			}
			
			//Add Customer Record
			string szCustomerName = "", szCustomerListID;
			string szJobListID, szJobName;
			// A blank existCustomerID creates a new customer. Otherwise the given ID and name are
			// used as they are, and no request is made.
			if (existCustomerID == null || existCustomerID.Trim().Length == 0) {
				XmlElement retCustEle;
				if (!AddCustomerRecord(estData.Contacts.Client, customerName, out retCustEle)) {
					errorMsg = DisplayMsg;
					
					return false;
				}
				
				//update ProgressBar
				if (ExportProgressEvent != null) {
					ExportProgressEvent(1, null, -1);
				}
					
				// The returned CustomerRet holds the name QuickBooks stored. That name may carry
				// the numeric suffix added by AddCustomerRecord's retry, so it, not customerName,
				// becomes the job's parent name.
				XmlElement customerNameEle = retCustEle.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
				XmlElement customerListIDEle = retCustEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);

				szCustomerName = customerNameEle.Value;
				szCustomerListID = customerListIDEle.Value;
				estData.Contacts.Client.QuickbooksID = szCustomerListID;
				estData.Changed = true;
				
				// retCustEle is a detached copy made in AddCustomerRecord; it is released once its
				// values are read.
				_xmlDoc.DestroyUnattachedElement(retCustEle);
			}
			else {
				szCustomerListID = existCustomerID;
				szCustomerName = customerName;
			}

			//Add Job Record
			if (existJobID == null || existJobID.Trim().Length == 0) {
				XmlElement retJobEle;
				// The message joins the list of records already added with QuickBooks' own error
				// text.
				if (!AddJob(estData.Xm8State, estData.Contacts.Client, estData.Adm, out retJobEle, jobName, szCustomerName, szCustomerListID)) {
					errorMsg = RS.TP_ERROR_ADDED(_szAddedItems);
					errorMsg = errorMsg + RS.TP_QB_ERR_MSG(DisplayMsg);
					
					return false;
				}
				
				// The ListID is saved into estData right away, so a later failure still leaves the
				// job linked to the estimate.
				XmlElement jobListIDEle = retJobEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);
				szJobListID = jobListIDEle.Value;
				estData.Info.QuickBooksID = szJobListID;
				estData.Changed = true;

				XmlElement jobNameEle = retJobEle.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
				szJobName = jobNameEle.Value;
				
				//update ProgressBar
				if (ExportProgressEvent != null) {
					ExportProgressEvent(1, null, -1);
				}
				
				_xmlDoc.DestroyUnattachedElement(retJobEle);
			}
			else {
				szJobListID = existJobID;
				szJobName = jobName;
			}
			
			//Add Inventory Items to Quick Books
			if(qbCompanyDoc.TransferBy == QBCompanyDoc.TransferByEnum.ITEM) {
				string errParam;
				if (!SetupItemListIDs(out errParam)) {
					errorMsg = errParam;
					
					if (_szAddedItems != null && _szAddedItems.Trim().Length > 0) {
						errorMsg = errorMsg + RS.TP_TRANSFERRED_TO_QB(_szAddedItems);
					}
					
					return false;
				}
			}
			else {
				string errParam;
				if (!AddInventoryItems(estData.Xm8State, out errParam)) {
					errorMsg = RS.TP_ADD_INV_ERROR(_szAddedItems, DisplayMsg);
					
					return false;
				}
			}
				
			//Add Estimate
			if (!AddEstimate(estData.Contacts.Client, szJobName, szJobListID, customerName, useSalesTax, taxableCode,
				taxableListID, nonTaxableCode, nonTaxableListID)) {
				
				errorMsg = RS.TP_ADD_EST_ERROR;
				
				if (_szAddedItems != null && _szAddedItems.Trim().Length > 0) {
					errorMsg = errorMsg + RS.TP_TRANSFERRED_TO_QB(_szAddedItems) + "\n";
				}
				
				errorMsg = errorMsg + RS.TP_QB_ERR_MSG(DisplayMsg);
				
				return false;
			}

			// Written again here because IDs passed in by the caller were not stored in the
			// branches above.
			estData.Contacts.Client.QuickbooksID = szCustomerListID;
			estData.Info.QuickBooksID = szJobListID;
			estData.Changed = true;
			
			return true;
		}
		#endregion
		
		#region Private Methods
		#region Account Operations
		/// <summary>
		/// Builds a CustomerAdd from the client document and retries with numbered names while the
		/// name is taken. retCustEle gets a detached copy of the returned CustomerRet. False means
		/// a request failed, the name could not be made unique within 41 characters, or no
		/// CustomerRet came back.
		/// </summary>
		private bool AddCustomerRecord(ClientDoc clientDoc, string customerName, out XmlElement retCustEle) {
			retCustEle = null;
			bool rc = true;
			XmlElement reqEle, customerNameEle, isActiveEle, companyNameEle;
			XmlElement addressEle, line1Ele, line2Ele, line3Ele, zenlelixEle, prEle, postEle;
			XmlElement phoneEle, emailEle;

			reqEle = _xmlDoc.CreateElement();
			reqEle.Name = "CustomerAdd";
			
			string szName = customerName;
			customerNameEle = _xmlDoc.CreateElement();
			customerNameEle.Name = "Name";
			customerNameEle.Value = szName;
			reqEle.AppendChild(customerNameEle);
			
			isActiveEle = _xmlDoc.CreateElement();
			isActiveEle.Name = "IsActive";
			isActiveEle.Value = "1";        //1 = true, 0 = false
			reqEle.AppendChild(isActiveEle);
			
			companyNameEle = _xmlDoc.CreateElement();
			companyNameEle.Name = "CompanyName";
			string szCompName = clientDoc.Name;
			// The company name is cut to its first 41 characters, the same limit the name retry
			// below keeps.
			if (szCompName.Length > 41) {
				szCompName = szCompName.Substring(0, 41);
			}
			companyNameEle.Value = szCompName;
			reqEle.AppendChild(companyNameEle);

			//Bill Address
			bool foundAddress = false;
			AddressDoc retAddrDoc = null;
			// The billing address is preferred and the primary address is the fallback. With
			// neither, no BillAddress element is sent.
			if (clientDoc.Addresses.Get("Billing", out retAddrDoc)) {
				foundAddress = true;
			}
			else if (clientDoc.Addresses.GetPrimary(out retAddrDoc)) {
				foundAddress = true;
			}
			
			if (foundAddress) {
				addressEle = _xmlDoc.CreateElement();
				addressEle.Name = "BillAddress";
				reqEle.AppendChild(addressEle);

				string line1, line2, line3;
				// FormatAddress splits the address into up to three lines. Blank lines are left
				// out, so Addr2 may appear without Addr1.
				QBXm8Com.FormatAddress(retAddrDoc, out line1, out line2, out line3);
				
				if (line1 != null && line1.Trim().Length > 0) {
					line1Ele = _xmlDoc.CreateElement();
					line1Ele.Name = "Addr1";
					line1Ele.Value = line1;
					addressEle.AppendChild(line1Ele);
				}

				if (line2 != null && line2.Trim().Length > 0) {
					line2Ele = _xmlDoc.CreateElement();
					line2Ele.Name = "Addr2";
					line2Ele.Value = line2;
					addressEle.AppendChild(line2Ele);
				}

				if (line3 != null && line3.Trim().Length > 0) {
					line3Ele = _xmlDoc.CreateElement();
					line3Ele.Name = "Addr3";
					line3Ele.Value = line3;
					addressEle.AppendChild(line3Ele);
				}

				zenlelixEle = _xmlDoc.CreateElement();
				zenlelixEle.Name = "City";
				zenlelixEle.Value = retAddrDoc.City;
				addressEle.AppendChild(zenlelixEle);

				prEle = _xmlDoc.CreateElement();
				// The Canadian request version uses Province where other versions use State.
				prEle.Name = (_version == QBCom.VersionEnum.VERSION_CA2_0) ? "Province" : "State";
				prEle.Value = retAddrDoc.State;
				addressEle.AppendChild(prEle);
				
				postEle = _xmlDoc.CreateElement();
				postEle.Name = "PostalCode";
				postEle.Value = retAddrDoc.PostalUnformatted;
				addressEle.AppendChild(postEle);
			}

			//Ship Address
			bool foundPropertyAddress = false;
			// The ship address prefers Property over Home. retAddrDoc is reused, which is harmless
			// because the bill address is already in the request.
			if (clientDoc.Addresses.Get("Property", out retAddrDoc)) {
				foundPropertyAddress = true;
			}
			else if (clientDoc.Addresses.Get("Home", out retAddrDoc)) {
				foundPropertyAddress = true;
			}
			
			if (foundPropertyAddress) {
				addressEle = _xmlDoc.CreateElement();
				addressEle.Name = "ShipAddress";
				reqEle.AppendChild(addressEle);

				string line1, line2, line3;
				QBXm8Com.FormatAddress(retAddrDoc, out line1, out line2, out line3);
				
				if (line1 != null && line1.Trim().Length > 0) {
					line1Ele = _xmlDoc.CreateElement();
					line1Ele.Name = "Addr1";
					line1Ele.Value = line1;
					addressEle.AppendChild(line1Ele);
				}

				if (line2 != null && line2.Trim().Length > 0) {
					line2Ele = _xmlDoc.CreateElement();
					line2Ele.Name = "Addr2";
					line2Ele.Value = line2;
					addressEle.AppendChild(line2Ele);
				}

				if (line3 != null && line3.Trim().Length > 0) {
					line3Ele = _xmlDoc.CreateElement();
					line3Ele.Name = "Addr3";
					line3Ele.Value = line3;
					addressEle.AppendChild(line3Ele);
				}

				zenlelixEle = _xmlDoc.CreateElement();
				zenlelixEle.Name = "City";
				zenlelixEle.Value = retAddrDoc.City;
				addressEle.AppendChild(zenlelixEle);

				prEle = _xmlDoc.CreateElement();
				prEle.Name = (_version == QBCom.VersionEnum.VERSION_CA2_0) ? "Province" : "State";
				prEle.Value = retAddrDoc.State;
				addressEle.AppendChild(prEle);
				
				postEle = _xmlDoc.CreateElement();
				postEle.Name = "PostalCode";
				postEle.Value = retAddrDoc.PostalUnformatted;
				addressEle.AppendChild(postEle);
			}

			PhoneDoc retPhone = null;
			// Phone is sent only when a primary phone exists, but Email is appended in every case
			// with whatever address the client has.
			if (clientDoc.ContactMethods.GetPrimaryPhone(out retPhone)) {
				phoneEle = _xmlDoc.CreateElement();
				phoneEle.Name = "Phone";
				phoneEle.Value = retPhone.Phone;
				reqEle.AppendChild(phoneEle);
			}

			emailEle = _xmlDoc.CreateElement();
			emailEle.Name = "Email";
			emailEle.Value = clientDoc.ContactMethods.Email.Address;
			reqEle.AppendChild(emailEle);
			
			XmlDocument retReq = new XmlDocument();
			// A deep copy is sent so that reqEle stays an editable template. Each retry changes
			// its Name child and copies it again.
			XmlElement sendCusEle = _xmlDoc.CopyElement(reqEle, true);
			bool bExactCustomerInQB = false;
			int iIter = 0;
			// Any failure other than name-in-use ends the method. For name-in-use, an existing
			// customer that matches the request exactly is accepted instead. Otherwise the attempt
			// number is appended to the original name, so "Client" becomes "Client1", then
			// "Client2". The loop fails once that would pass 41 characters.
			while (!QBAdd(sendCusEle, retReq, "CustomerAdd")) {
				iIter = checked(iIter + 1);

				if (ErrorStatus != QB_NAME_IN_USE) {
					return false;
				}

				if (IsExactCustomerInQB(reqEle, retReq)) {
					bExactCustomerInQB = true;
					break;
				}

				//generate unique name with tha same length limit of 41 chars
				string szNewName = string.Format("{0}{1}", szName, iIter);
				if (szNewName.Length > 41) {
					return false;
				}

				XmlElement nameEle = reqEle.FindChildElement(XMLTagStrings.GetTag("Name"), null);
				nameEle.Value = szNewName;

				sendCusEle = _xmlDoc.CopyElement(reqEle, true);
			}
			
			//process QB error
			if (ErrorStatus >= QB_SEVERITY_ERROR) {
				return false;
			}
			
			//set return vlaues
			XmlElement fullNameEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("FullName"), null);
			//Check if same Name was already used, in that case created name
			//having sequentialy incremented Suffix will be different
			//Also, we dont display what's alreday there
			if(!bExactCustomerInQB)
				_szAddedItems = _szAddedItems + RS.TP_CUSTOMER(fullNameEle.Value);
				
			// _szAddedItems has already been appended when no CustomerRet is found, so the record
			// can name a customer even though this method returns false.
			XmlElement custRetEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("CustomerRet"), null);
			if ( custRetEle != null ) {
				retCustEle = retReq.CopyElement(custRetEle, true);
			}
			else {
				rc = false;
			}
			return rc;
		}
		/// <summary>
		/// Looks the job up by the full name "customer:job". If the query status is not OK, it adds
		/// a new job as a child of the customer's ListID. Either way retJobEle copies the
		/// CustomerRet in retReq, which holds the query result for an existing job and the add
		/// result for a new one.
		/// </summary>
		private bool AddJob(IXm8State xm8State, ClientDoc clientDoc, AdmDoc admDoc, out XmlElement retJobEle, string jobName,
			string szCustName, string szCustListID) {
			retJobEle = null;
			bool rc = true;
			
			XmlElement reqEle = _xmlDoc.CreateElement();
			reqEle.Name = "FullName";
			// For example, customer "Client" and job "Roof" give the query name "Client:Roof".
			string szJobFullName = szCustName;
			string tmpStr = ":";
			szJobFullName += tmpStr;
			string tmpStr1 = jobName;
			szJobFullName += tmpStr1;
			reqEle.Value = szJobFullName;

			XmlDocument retReq = new XmlDocument();
			if (!QBQuery(reqEle, retReq, "CustomerQuery")) {
				return false;
			}
			
			//update ProgressBar
			if (ExportProgressEvent != null) {
				ExportProgressEvent(1, null, -1);
			}
						
			// A non-OK query status is taken to mean the job does not exist, so a new job record
			// is built.
			if (ErrorStatus != QB_STATUS_OK) {		
				reqEle = _xmlDoc.CreateElement();
				reqEle.Name = "CustomerAdd";

				string szName = jobName;
				XmlElement nameEle = _xmlDoc.CreateElement();
				nameEle.Name = "Name";
				nameEle.Value = szName;
				reqEle.AppendChild(nameEle);

				XmlElement isActiveEle = _xmlDoc.CreateElement();
				isActiveEle.Name = "IsActive";
				isActiveEle.Value = "1";
				reqEle.AppendChild(isActiveEle);

				XmlElement parentRefEle = _xmlDoc.CreateElement();
				parentRefEle.Name = "ParentRef";
				reqEle.AppendChild(parentRefEle);

				XmlElement listIDEle = _xmlDoc.CreateElement();
				listIDEle.Name = "ListID";
				listIDEle.Value = szCustListID;
				parentRefEle.AppendChild(listIDEle);

				XmlElement fullNameEle = _xmlDoc.CreateElement();
				fullNameEle.Name = "FullName";
				fullNameEle.Value = szCustName;
				parentRefEle.AppendChild(fullNameEle);

				XmlElement csnEle = _xmlDoc.CreateElement();
				csnEle.Name = "CompanyName";
				string szCompName = clientDoc.Name;
				// The company name is trimmed to 41 characters, as for the customer.
				if (szCompName.Length > 41) {
					szCompName = szCompName.Substring(0, 41);
				}
				csnEle.Value = szCompName;
				reqEle.AppendChild(csnEle);

				//Bill Address
				bool foundAddress = false;
				AddressDoc retAddrDoc = null;
				// Same address choice as for the customer: Billing or the primary address for the
				// bill address, Property or Home for the ship address.
				if (clientDoc.Addresses.Get("Billing", out retAddrDoc)) {
					foundAddress = true;
				}
				else if (clientDoc.Addresses.GetPrimary(out retAddrDoc)) {
					foundAddress = true;
				}
			
				if (foundAddress) {
					XmlElement addressEle = _xmlDoc.CreateElement();
					addressEle.Name = "BillAddress";
					reqEle.AppendChild(addressEle);

					string line1, line2, line3;
					QBXm8Com.FormatAddress(retAddrDoc, out line1, out line2, out line3);
					
					if (line1 != null && line1.Trim().Length > 0) {
						XmlElement line1Ele = _xmlDoc.CreateElement();
						line1Ele.Name = "Addr1";
						line1Ele.Value = line1;
						addressEle.AppendChild(line1Ele);
					}

					if (line2 != null && line2.Trim().Length > 0) {
						XmlElement line2Ele = _xmlDoc.CreateElement();
						line2Ele.Name = "Addr2";
						line2Ele.Value = line2;						
						addressEle.AppendChild(line2Ele);
					}

					if (line3 != null && line3.Trim().Length > 0) {
						XmlElement line3Ele = _xmlDoc.CreateElement();
						line3Ele.Name = "Addr3";
						line3Ele.Value = line3;
						addressEle.AppendChild(line3Ele);
					}

					XmlElement zenlelixEle = _xmlDoc.CreateElement();
					zenlelixEle.Name = "City";
					zenlelixEle.Value = retAddrDoc.City;
					addressEle.AppendChild(zenlelixEle);

					XmlElement prEle = _xmlDoc.CreateElement();
					prEle.Name = (_version == QBCom.VersionEnum.VERSION_CA2_0) ? "Province" : "State";
					prEle.Value = retAddrDoc.State;
					addressEle.AppendChild(prEle);
					
					XmlElement postEle = _xmlDoc.CreateElement();
					postEle.Name = "PostalCode";
					postEle.Value = retAddrDoc.PostalUnformatted;
					addressEle.AppendChild(postEle);
				}

				//Ship Address
				bool foundPropertyAddress = false;
				AddressDoc shipAddrDoc = null;
				if (clientDoc.Addresses.Get("Property", out shipAddrDoc)) {
					foundPropertyAddress = true;
				}
				else if (clientDoc.Addresses.Get("Home", out shipAddrDoc)) {
					foundPropertyAddress = true;
				}
			
				if (foundPropertyAddress) {
					XmlElement addressEle = _xmlDoc.CreateElement();
					addressEle.Name = "ShipAddress";
					reqEle.AppendChild(addressEle);

					string line1, line2, line3;
					QBXm8Com.FormatAddress(shipAddrDoc, out line1, out line2, out line3);
					
					if (line1 != null && line1.Trim().Length > 0) {
						XmlElement line1Ele = _xmlDoc.CreateElement();
						line1Ele.Name = "Addr1";
						line1Ele.Value = line1;
						addressEle.AppendChild(line1Ele);
					}

					if (line2 != null && line2.Trim().Length > 0) {
						XmlElement line2Ele = _xmlDoc.CreateElement();
						line2Ele.Name = "Addr2";
						line2Ele.Value = line2;
						addressEle.AppendChild(line2Ele);
					}

					if (line3 != null && line3.Trim().Length > 0) {
						XmlElement line3Ele = _xmlDoc.CreateElement();
						line3Ele.Name = "Addr3";
						line3Ele.Value = line3;
						addressEle.AppendChild(line3Ele);
					}

					XmlElement zenlelixEle = _xmlDoc.CreateElement();
					zenlelixEle.Name = "City";
					zenlelixEle.Value = shipAddrDoc.City;
					addressEle.AppendChild(zenlelixEle);

					XmlElement prEle = _xmlDoc.CreateElement();
					prEle.Name = (_version == QBCom.VersionEnum.VERSION_CA2_0) ? "Province" : "State";
					prEle.Value = shipAddrDoc.State;
					addressEle.AppendChild(prEle);
					
					XmlElement postEle = _xmlDoc.CreateElement();
					postEle.Name = "PostalCode";
					postEle.Value = shipAddrDoc.PostalUnformatted;
					addressEle.AppendChild(postEle);
				}

				PhoneDoc retPhone = null;
				if (clientDoc.ContactMethods.GetPrimaryPhone(out retPhone)) {
					XmlElement phoneEle = _xmlDoc.CreateElement();
					phoneEle.Name = "Phone";
					phoneEle.Value = retPhone.Phone;
					reqEle.AppendChild(phoneEle);
				}

				XmlElement jobStatusEle = _xmlDoc.CreateElement();
				jobStatusEle.Name = "JobStatus";
				jobStatusEle.Value = "Pending";					//Choices - Awarded,None, Pending, InProgress, Completed, and Closed
				reqEle.AppendChild(jobStatusEle);

				//Get when the job started and add to QuickBooks
				XWDateTime todaysDateTime = new XWDateTime();
				XWDateTime jobStartDateTime;
				// Start date source: DateInspected when divisions are available (tested on the
				// _xm8State field, not the parameter). Otherwise DateEntered when DateJobBegan is
				// not available, else DateAssigned when DateEstAssigned is available, else
				// DateOfLoss.
				if (_xm8State.IsAvailable(AvailableEnum.Divisions)) {
					jobStartDateTime = admDoc.DateInspected;
				}
				else if (!xm8State.IsAvailable(AvailableEnum.DateJobBegan)) {
					jobStartDateTime = admDoc.DateEntered;
				}
				else if (xm8State.IsAvailable(AvailableEnum.DateEstAssigned)) {
					jobStartDateTime = admDoc.DateAssigned;
				}
				else {
					jobStartDateTime = admDoc.DateOfLoss;
				}
				
				// Dates are sent only when later than the current time, as a four-digit year,
				// two-digit month and two-digit day joined by hyphens. A past start date is left
				// out.
				if (jobStartDateTime > todaysDateTime) {
					XmlElement jobStartEle = _xmlDoc.CreateElement();
					jobStartEle.Name = "JobStartDate";
					jobStartEle.Value = string.Format("{0:d4}-{1:d2}-{2:d2}", jobStartDateTime.Year,
						jobStartDateTime.Month, jobStartDateTime.Day);
					reqEle.AppendChild(jobStartEle);
				}

				//Get when the job ends and add to QuickBooks
				XWDateTime jobEndDateTime;
				// End date source: the projected completion date, else the job completion date,
				// else the entry date, by which dates the state has available.
				if (xm8State.IsAvailable(AvailableEnum.DateProjectedComplete)) {
					jobEndDateTime = admDoc.DateProjectCompleted;
				}
				else if (xm8State.IsAvailable(AvailableEnum.DateJobCompleted)) {
					jobEndDateTime = admDoc.DateJobCompleted;
				}
				else {
					jobEndDateTime = admDoc.DateEntered;
				}
				
				if (jobEndDateTime > todaysDateTime) {
					XmlElement jobEndEle = _xmlDoc.CreateElement();
					jobEndEle.Name = "JobEndDate";
					jobEndEle.Value = string.Format("{0:d4}-{1:d2}-{2:d2}", jobEndDateTime.Year,
						jobEndDateTime.Month, jobEndDateTime.Day);
					reqEle.AppendChild(jobEndEle);
				}

				// The add result overwrites retReq, so the CustomerRet read below is that of the
				// new job.
				if (!QBAdd(reqEle, retReq, "CustomerAdd")) {
					return false;
				}

				//process QB error
				if (ErrorStatus >= QB_SEVERITY_ERROR) {
					return false;
				}

				//set return vlaues
				XmlElement addedNameEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("FullName"), null);
				// Only a newly created job is added to the record; an existing one is not listed.
				_szAddedItems = _szAddedItems + RS.TP_CUSTOMER_JOB(addedNameEle.Value);
			}
			
			XmlElement custRetEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("CustomerRet"), null);
			if ( custRetEle != null ) {
				retJobEle = retReq.CopyElement(custRetEle, true);
			}
			else {
				rc = false;
			}
			
			//update ProgressBar
			if (ExportProgressEvent != null) {
				// This tick runs on both paths, so the job stage counts two steps whether the job
				// existed or not.
				ExportProgressEvent(1, null, -1);
			}
			
			return rc;
		}

		/// <summary>
		/// Sends one EstimateAdd for the job with every line in _estVector. Lines must already
		/// carry ListIDs and full names from the item setup step. False means the request failed or
		/// ErrorStatus reached severity 500.
		/// </summary>
		private bool AddEstimate(ClientDoc clientDoc, string szJobFullName, string szJobListID, string customerName, bool useSalesTax,
			string szTaxableCode, string szTaxableListID, string szNonTaxableCode, string szNonTaxableListID) {
			// With no lines, nothing is sent and the export still counts as successful.
			int iNumEntries = _estVector.Count;
			if (iNumEntries == 0) {
				return true;
			}

			XmlElement reqEle = _xmlDoc.CreateElement();
			reqEle.Name = "EstimateAdd";

			XmlElement customerRefEle = _xmlDoc.CreateElement();
			customerRefEle.Name = "CustomerRef";
			reqEle.AppendChild(customerRefEle);

			XmlElement listIDEle = _xmlDoc.CreateElement();
			listIDEle.Name = "ListID";
			listIDEle.Value = szJobListID;
			customerRefEle.AppendChild(listIDEle);

			XmlElement fullNameEle = _xmlDoc.CreateElement();
			fullNameEle.Name = "FullName";
			fullNameEle.Value = szJobFullName;
			customerRefEle.AppendChild(fullNameEle);

			//Bill Address
			bool foundAddress = false;
			AddressDoc retAddrDoc = null;
			// The estimate's bill address uses Property or Home, unlike the customer's Billing or
			// primary address.
			if (clientDoc.Addresses.Get("Property", out retAddrDoc)) {
				foundAddress = true;
			}
			else if (clientDoc.Addresses.Get("Home", out retAddrDoc)) {
				foundAddress = true;
			}
			
			if (foundAddress) {
				XmlElement addressEle = _xmlDoc.CreateElement();
				addressEle.Name = "BillAddress";
				reqEle.AppendChild(addressEle);

				string line1, line2, line3;
				QBXm8Com.FormatAddress(retAddrDoc, out line1, out line2, out line3);
				// count numbers the address line tags through QBDef.GetAddressTagByNum. With a
				// customer name, the name takes tag 1, line1 tag 2 and line2 tag 3; without it,
				// line1 takes 1 and line2 takes 2. line3 is not sent here.
				int count = 1;
				if (!string.IsNullOrEmpty(customerName)) {
					// The customer name is cut to 41 characters before it becomes an address line.
					if (customerName.Length > 41) {
						customerName = customerName.Substring(0, 41);
					}
					XmlElement customEle = _xmlDoc.CreateElement();
					customEle.Name = QBDef.GetAddressTagByNum(count);
					customEle.Value = customerName;
					addressEle.AppendChild(customEle);
					count++;
				}
				
				if (line1 != null && line1.Trim().Length > 0) {
					XmlElement line1Ele = _xmlDoc.CreateElement();
					line1Ele.Name = QBDef.GetAddressTagByNum(count);
					line1Ele.Value = line1;
					addressEle.AppendChild(line1Ele);
					count++;
				}

				if (line2 != null && line2.Trim().Length > 0) {
					XmlElement line2Ele = _xmlDoc.CreateElement();
					line2Ele.Name = QBDef.GetAddressTagByNum(count);
					line2Ele.Value = line2;
					addressEle.AppendChild(line2Ele);
				}
				
				XmlElement cityEle = _xmlDoc.CreateElement();
				cityEle.Name = "City";
				cityEle.Value = retAddrDoc.City;
				addressEle.AppendChild(cityEle);

				XmlElement stateEle = _xmlDoc.CreateElement();
				stateEle.Name = (_version == QBCom.VersionEnum.VERSION_CA2_0) ? "Province" : "State";
				stateEle.Value = retAddrDoc.State;
				addressEle.AppendChild(stateEle);
				
				XmlElement postEle = _xmlDoc.CreateElement();
				postEle.Name = "PostalCode";
				postEle.Value = retAddrDoc.PostalUnformatted;
				addressEle.AppendChild(postEle);
			}

			// Each line refers to its item by both ListID and full name, has the quantity 1 set by
			// GetEstimateDetail, the cost as Rate and the profit-and-tax share as MarkupRate.
			for (int i = 0; i < iNumEntries; ++i) {
				QBEstimateItem estItem = _estVector[i];
				
				XmlElement lineEle = _xmlDoc.CreateElement();
				lineEle.Name = "EstimateLineAdd";
				reqEle.AppendChild(lineEle);

				XmlElement itemRefEle = _xmlDoc.CreateElement();
				itemRefEle.Name = "ItemRef";
				lineEle.AppendChild(itemRefEle);

				XmlElement itemListIDEle = _xmlDoc.CreateElement();
				itemListIDEle.Name = "ListID";
				itemListIDEle.Value = estItem._listID;
				itemRefEle.AppendChild(itemListIDEle);

				XmlElement itemFullNameEle = _xmlDoc.CreateElement();
				itemFullNameEle.Name = "FullName";
				itemFullNameEle.Value = estItem._fullName;
				itemRefEle.AppendChild(itemFullNameEle);

				XmlElement qtyEle = _xmlDoc.CreateElement();
				qtyEle.Name = "Quantity";
				// The quantity uses the culture's default format, while rate and markup are fixed
				// to two decimals, for example 1234.5 becomes "1234.50".
				string szQuantity = estItem._quantity.ToString(_cultureInfo);
				qtyEle.Value = szQuantity;
				lineEle.AppendChild(qtyEle);

				XmlElement rateEle = _xmlDoc.CreateElement();
				rateEle.Name = "Rate";
				rateEle.Value = estItem._rate.ToString("F2", _cultureInfo);
				lineEle.AppendChild(rateEle);

				if (useSalesTax) {
					XmlElement stRefEle = _xmlDoc.CreateElement();
					// The tax reference tag name depends on the request version. The line's
					// _isTaxable flag, copied from the account map, picks the taxable or
					// non-taxable code.
					stRefEle.Name = (_version == QBCom.VersionEnum.VERSION_CA2_0) ? "TaxCodeRef" : "SalesTaxCodeRef";
					lineEle.AppendChild(stRefEle);

					if (estItem._isTaxable) {
						XmlElement stListIDEle = _xmlDoc.CreateElement();
						stListIDEle.Name = "ListID";
						stListIDEle.Value = szTaxableListID;
						stRefEle.AppendChild(stListIDEle);

						XmlElement stFullNameEle = _xmlDoc.CreateElement();
						stFullNameEle.Name = "FullName";
						stFullNameEle.Value = szTaxableCode;
						stRefEle.AppendChild(stFullNameEle);
					}
					else {
						XmlElement stListIDEle = _xmlDoc.CreateElement();
						stListIDEle.Name = "ListID";
						stListIDEle.Value = szNonTaxableListID;
						stRefEle.AppendChild(stListIDEle);

						XmlElement stFullNameEle = _xmlDoc.CreateElement();
						stFullNameEle.Name = "FullName";
						stFullNameEle.Value = szNonTaxableCode;
						stRefEle.AppendChild(stFullNameEle);
					}
				}
								
				XmlElement markupEle = _xmlDoc.CreateElement();
				markupEle.Name = "MarkupRate";
				markupEle.Value = estItem._markup.ToString("F2", _cultureInfo);
				lineEle.AppendChild(markupEle);
			}
			
			//update ProgressBar
			if (ExportProgressEvent != null) {
				ExportProgressEvent(1, null, -1);
			}
			
			// A progress tick comes before and after the request, matching two of the fixed
			// stage-two steps.
			XmlDocument retReq = new XmlDocument();
			if (!QBAdd(reqEle, retReq, "EstimateAdd")) {
				return false;
			}
			
			//update ProgressBar
			if (ExportProgressEvent != null) {
				ExportProgressEvent(1, null, -1);
			}
			
			//process QB error
			if (ErrorStatus >= QB_SEVERITY_ERROR) {
				return false;
			}

			// The customer name recorded comes from the response; if it lacks a FullName, an empty
			// name is recorded.
			XmlElement custRefEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("CustomerRef"), null);
			if (custRefEle != null) {
				XmlElement nameEle = custRefEle.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
				_szAddedItems = _szAddedItems + RS.TP_EST_FOR_CUSTOMER(((nameEle != null) ? nameEle.Value : ""));
			}

			return true;
		}
		#endregion
		#region Estimate Operations
		/// <summary>
		/// Accumulates the estimate and turns each phase or category, each MIL row, the base
		/// service charge and the permits and fees into lines through AddEstimateItem. dEstTotal
		/// sums every rate and markup sent. The gap between it and the report total, excluding
		/// sales tax, is then added to the last line that has markup, so the estimate QuickBooks
		/// computes matches.
		/// </summary>
		private bool GetEstimateDetail(EstData estData, out string errorMsg) {
			errorMsg = "";
			double dEstTotal = 0.0;
			bool bLastAmtAdded = false;

			string szXm8ID;
			
			ProjAmounts tPAInstance;
			// MIL amounts are excluded from both lists so they are not counted twice; they are
			// read separately from MILCategoryList below.
			tPAInstance = new ProjAmounts(estData, ProjAmountsIgnore.IgnoreNone);
			tPAInstance.Settings.ExcludeMILFromCatList = true;
			tPAInstance.Settings.ExcludeMILFromPhaseList = true;
			tPAInstance.Accumulate();

			//Initialise activity breakdown calculator.
			ActBDCalcSumValues sumValues = new ActBDCalcSumValues { vType = Busi.ProjAccum.ValueType.RCV };

			int iSize;
			bool bByPhase = false;
			// PHASE detail walks the phase list, keyed by numeric phase code turned to text. Every
			// other level walks the category list, keyed by category code.
			if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE) {
				bByPhase = true;
				iSize = tPAInstance.PhaseList.Count;
			}
			else {
				iSize = tPAInstance.CategoryList.Count;
			}
			for (int i = 0; i < iSize; ++i) {
				ActivityBreakdown totals;
				if (bByPhase) {
					PhaseInfo phaseInfo = tPAInstance.PhaseList.Values[i];
					totals = phaseInfo.phaseTotals;
					szXm8ID = phaseInfo.phaseCode.ToString(_cultureInfo);
				}
				else {
					CategoryInfo catInfo = tPAInstance.CategoryList.Values[i];
					totals = catInfo.CatTotals;
					szXm8ID = catInfo.CatCode;
				}
				
				if (!AddEstimateItems(szXm8ID, false, sumValues, totals, ref dEstTotal, ref bLastAmtAdded, ref errorMsg)) {
					return false;
				}
			}

			//Get MIL amounts
			int iMILSize = tPAInstance.MILCategoryList.Count;
			for (int i = 0; i < iMILSize; ++i) {
				CategoryInfo catInfo = tPAInstance.MILCategoryList.Values[i];
				ActivityBreakdown totals = catInfo.CatTotals;
				szXm8ID = QB_FULL_PROJ_CATEGORY;
				
				if (!AddEstimateItems(szXm8ID, true, sumValues, totals, ref dEstTotal, ref bLastAmtAdded, ref errorMsg)) {
					return false;
				}
			}
			
			// These two lines are priced now so their amounts count in dEstTotal, but they are
			// added to _estVector only after the rounding correction below.
			QBEstimateItem estPermitAndFeesItem = new QBEstimateItem();
			QBEstimateItem estBSCItem = new QBEstimateItem();
			
			//Base Service Charge
			sumValues.epType = Busi.ProjAccum.ExtPriceType.Total;
			estBSCItem._rate = tPAInstance.BSC.CalculateSum(sumValues);
			dEstTotal = dEstTotal + estBSCItem._rate;
			
			//Profit amount
			sumValues.epType = Busi.ProjAccum.ExtPriceType.Profit;
			double dProfit = tPAInstance.BSC.CalculateSum(sumValues);
			dEstTotal = dEstTotal + dProfit;

			sumValues.epType = Busi.ProjAccum.ExtPriceType.Taxes;
			double dTax = tPAInstance.BSC.CalculateSum(sumValues);
			dEstTotal = dEstTotal + dTax;


			//Permit and Fees
			estPermitAndFeesItem._rate = tPAInstance.ReportTots.PermitAndFeesTotal;
			dEstTotal += estPermitAndFeesItem._rate;
			//Permit Fee Taxes
			double pftotal = tPAInstance.ReportTots.Addons1PermitAndFeesAmountTotal;
			dEstTotal += pftotal;

			//Permit Fee Taxes
			double fpEOPtotal = tPAInstance.ReportTots.Addons2PermitAndFeesAmountTotal;
			dEstTotal += fpEOPtotal;

			//Round for Quick Books
			dEstTotal = SysMath.Round(dEstTotal, 2);

			//Full amount including permits, fees and add-ons
			double additionalCost = tPAInstance.ReportTots.RCVWithPFAndAddonsTotal;
			
			//NOW **remove** THE SALES TAX TOTAL !!
			double dSalesTax = tPAInstance.ReportTots.SalesTaxAmountTotal;
			additionalCost -= dSalesTax;

			//THIS IS NOW THE DIFFERENCE BETWEEN WHAT QUICKBOOKS
			//CALCULATES AND WHAT WE CALCULATE
			double dEstTotalRounded = SysMath.Round(additionalCost - dEstTotal, 2);

			//If there is some error, add (or subtract) it to the last item's
			//markup
			if (dEstTotalRounded != 0.0) {
				//Find last item added
				int iEstSize = _estVector.Count;
				if (iEstSize > 0) {
					for (int i = iEstSize; i > 0; --i) {
						QBEstimateItem estItem = _estVector[i - 1];
						//Get the last item that has a markup
						if (estItem._markup != 0.0) {
							estItem._markup = SysMath.Round(estItem._markup + dEstTotalRounded, 2);
							break;
						}
					}
				}
			}

			//Base Service Charge
			estBSCItem._type = QBLineTypeEnum.BSC;
			estBSCItem._szXm8ID = QB_FULL_PROJ_CATEGORY;
			estBSCItem._quantity = 1.0;
			estBSCItem._markup = SysMath.Round((dProfit + dTax), 2);
			if (estBSCItem._rate != 0.0 || estBSCItem._markup != 0.0) {
				if (!AddEstimateItem(estBSCItem, out errorMsg)) {
					return false;
				}
			}
		
			// The permit line is typed DIRECT_COSTS, so it uses the direct costs account or falls
			// back to the full-category account.
			estPermitAndFeesItem._type = QBLineTypeEnum.DIRECT_COSTS;
			estPermitAndFeesItem._szXm8ID = QB_FULL_PROJ_CATEGORY;
			estPermitAndFeesItem._quantity = 1.0;
			estPermitAndFeesItem._markup = SysMath.Round((pftotal + fpEOPtotal), 2);
			if (estPermitAndFeesItem._rate != 0.0 || estPermitAndFeesItem._markup != 0.0) {
				if (!AddEstimateItem(estPermitAndFeesItem, out errorMsg)) {
					return false;
				}
			}
			return true;
		}
		#endregion
		#region Item Operations
		#region misc
		/// <summary>
		/// Rebuilds _hashTable from the accounts document, walking it with GetFirst and GetNext as
		/// phase rows at PHASE detail or as account rows otherwise. Each row contributes its item
		/// or account description, by transfer mode, with its type and taxable flag. Rows with an
		/// empty description are skipped, so those types fall through to the fallbacks in
		/// AddEstimateItem.
		/// </summary>
		private void FillHashTable() {
			_hashTable = new Dictionary<string, QBAccountStruct>();
			if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE) {
				QBPhaseDoc qbPhaseDoc = null;
				if (_pQbAccountsDoc.GetFirst(out qbPhaseDoc)) {
					do {
						String szDesc;
						if (_transferBy == QBCompanyDoc.TransferByEnum.ITEM) {
							szDesc = qbPhaseDoc.QBItemDesc;
						}
						else {  // TransferByEnum.ACCOUNT
							szDesc = qbPhaseDoc.QBAccountDesc;
						}
						
						if (!string.IsNullOrEmpty(szDesc)) {
							string szIdentifier;
							// Phase rows with a negative ID stand for the whole project and share
							// the GENERAL identifier.
							if (qbPhaseDoc.PhaseID < 0) {
								szIdentifier = QB_FULL_PROJ_CATEGORY;
							}
							else {
								szIdentifier = qbPhaseDoc.PhaseID.ToString(_cultureInfo);
							}
							string szHashKey = BuildHashTableKey(qbPhaseDoc.Type, szIdentifier);

							QBAccountStruct qbStruct = new QBAccountStruct();
							qbStruct._szDesc = szDesc;
							qbStruct._acctType = (int)qbPhaseDoc.Type;
							qbStruct._isTaxable = qbPhaseDoc.IsTaxable;

							// Dictionary.Add throws ArgumentException if two rows produce the same
							// type and identifier.
							_hashTable.Add(szHashKey, qbStruct);
						}
					}
					while (_pQbAccountsDoc.GetNext(qbPhaseDoc, out qbPhaseDoc));
				}
			}
			else {
				QBAccountDoc qbAccountDoc = null;
				if (_pQbAccountsDoc.GetFirst(out qbAccountDoc)) {
					do {
						String szDesc;
						if (_transferBy == QBCompanyDoc.TransferByEnum.ITEM) {
							szDesc = qbAccountDoc.QBItemDesc;
						}
						else {  // TransferByEnum.ACCOUNT
							szDesc = qbAccountDoc.QBAccountDesc;
						}
						
						if (!string.IsNullOrEmpty(szDesc)) {
							// Category rows are keyed by their category code, which matches the
							// _szXm8ID that GetEstimateDetail gives category lines.
							string szHashKey = BuildHashTableKey(qbAccountDoc.Type, qbAccountDoc.Cat);
							QBAccountStruct qbStruct = new QBAccountStruct();
							qbStruct._szDesc = szDesc;
							qbStruct._acctType = (int)qbAccountDoc.Type;
							qbStruct._isTaxable = qbAccountDoc.IsTaxable;

							_hashTable.Add(szHashKey, qbStruct);
						}
					}
					while (_pQbAccountsDoc.GetNext(qbAccountDoc, out qbAccountDoc));
				}
			}
		}
		/// <summary>
		/// Builds a hash-table key using the account type and a unique string identifier.
		/// The identifier is what distinguishes one account from another of the same type in
		/// relation to this hash table.
		/// For example, phase-based transferring uses phase IDs as identifiers, category-based
		/// transferring uses category codes, and the string "GENERAL" stands for the full project.
		/// </summary>
		private static string BuildHashTableKey(QBLineTypeEnum acctType, string identifier) {
			// For example, a type whose enum value is 4 and the identifier "DMO" give the key
			// "4:DMO".
			return ((int)acctType) + ":" + identifier;
		}
		#endregion
		#region Item Operations
		/// <summary>
		/// Splits one phase, category or MIL row into up to six cost lines (market conditions,
		/// material, equipment, base wages, labor overhead, labor burden). Each line's cost is its
		/// rate. The row's tax plus profit is shared among them in proportion to cost as markup.
		/// Zero-cost components produce no line. estimateTotal and lastAmtAdded are shared across
		/// all calls from GetEstimateDetail.
		/// </summary>
		private bool AddEstimateItems(string szXm8ID, bool isMILItem, [NotNull] ActBDCalcSumValues values, [NotNull] ActivityBreakdown totals,
									  ref double estimateTotal, ref bool lastAmtAdded, ref string errorMsg) {
			
			#region INITIALIZATION
			
			double dTax;
			double dProfit;
			double salesMarkup;
			double materialMarkup = 0.0;
			double equipmentMarkup = 0.0;
			double baseWagesMarkup = 0.0;
			double laborOverheadMarkup = 0.0;
			double laborBurdenMarkup = 0.0;
			double marketConditionMarkup = 0.0;
			double fpoMarkup = 0.0;

			QBEstimateItem estMaterialItem = new QBEstimateItem();
			QBEstimateItem estEquipmentItem = new QBEstimateItem();
			QBEstimateItem estBaseWagesItem = new QBEstimateItem();
			QBEstimateItem estLaborBurdenItem = new QBEstimateItem();
			QBEstimateItem estLabrOverheadItem = new QBEstimateItem();
			QBEstimateItem estMarketConditionItem = new QBEstimateItem();
			#endregion

			#region SUM CALCULATION
			
			//Note ExtPriceType refers to tables in Columns dropdown box

			//Get the Base Wages totals
			values.epType = Busi.ProjAccum.ExtPriceType.LabBase;
			// Each CalculateSum reads the same totals with a different epType, so the order of
			// these calls does not matter.
			estBaseWagesItem._rate = totals.CalculateSum(values);

			//Get the Labor Overhead totals
			values.epType = Busi.ProjAccum.ExtPriceType.LabMarkup;
			estLabrOverheadItem._rate = totals.CalculateSum(values);

			//Get the Labor Burden totals
			values.epType = Busi.ProjAccum.ExtPriceType.LabBurden;
			estLaborBurdenItem._rate = totals.CalculateSum(values);

			//Get the Material totals
			values.epType = Busi.ProjAccum.ExtPriceType.Material;
			estMaterialItem._rate = totals.CalculateSum(values);

			//Get the Equipment totals
			values.epType = Busi.ProjAccum.ExtPriceType.Equipment;
			estEquipmentItem._rate = totals.CalculateSum(values);

			//Get the Market Conditions totals
			values.epType = Busi.ProjAccum.ExtPriceType.MarketConditions;
			estMarketConditionItem._rate = totals.CalculateSum(values);

			//Get the Tax Amount
			values.epType = Busi.ProjAccum.ExtPriceType.Taxes;
			dTax = totals.CalculateSum(values);
			
			//Get Profit amount
			values.epType = Busi.ProjAccum.ExtPriceType.Profit;
			dProfit = totals.CalculateSum(values);
			
			// Tax and profit together form the amount spread over the lines as markup.
			salesMarkup = Core.Sys.SysMath.Round(dTax + dProfit, 2);
			
			#endregion
			
			#region DIFF VALUES IN CASE WE ARE ABSOULTE CORRECT
			
			//Get the sum of all values. The sum is used for distributing profit and overhead to the amount field.
			double dSum = SysMath.Round(estLaborBurdenItem._rate + estLabrOverheadItem._rate + estBaseWagesItem._rate +
										estMaterialItem._rate + estEquipmentItem._rate + estMarketConditionItem._rate, 2);

			//Distribute Overhead And Profit amount between amount fields and check to see if there
			//are rounding errors due to our distributions. If so, we will up the last
			//amount field to be the same as QuickBooks. If the calculation we used was approximately
			//exact, then the two should be the same.

			if (estMaterialItem._rate != 0.0 && salesMarkup != 0.0) {
				materialMarkup = SysMath.Round(estMaterialItem._rate / dSum * salesMarkup, 2);
				fpoMarkup = fpoMarkup + materialMarkup;
			}

			if (estEquipmentItem._rate != 0.0 && salesMarkup != 0.0) {
				equipmentMarkup = SysMath.Round(estEquipmentItem._rate / dSum * salesMarkup, 2);
				fpoMarkup = fpoMarkup + equipmentMarkup;
			}

			if (estBaseWagesItem._rate != 0.0 && salesMarkup != 0.0) {
				baseWagesMarkup = SysMath.Round(estBaseWagesItem._rate / dSum * salesMarkup, 2);
				fpoMarkup = fpoMarkup + baseWagesMarkup;
			}

			if (estLabrOverheadItem._rate != 0.0 && salesMarkup != 0.0) {
				laborOverheadMarkup = SysMath.Round(estLabrOverheadItem._rate / dSum * salesMarkup, 2);
				fpoMarkup = fpoMarkup + laborOverheadMarkup;
			}

			if (estLaborBurdenItem._rate != 0.0 && salesMarkup != 0.0) {
				laborBurdenMarkup = SysMath.Round(estLaborBurdenItem._rate / dSum * salesMarkup, 2);
				fpoMarkup = fpoMarkup + laborBurdenMarkup;
			}

			if (estMarketConditionItem._rate != 0.0 && salesMarkup != 0.0) {
				marketConditionMarkup = SysMath.Round(estMarketConditionItem._rate / dSum * salesMarkup, 2);
				fpoMarkup = fpoMarkup + marketConditionMarkup;
			}

			//Take the difference of the amount fields and the overhead and profit.
			double dDiff = salesMarkup - fpoMarkup;

			#endregion
			
			#region MARKET CONDITIONS LINE TAKES THE DIFF FIRST
			//The market conditions amount is sent as markup only and
			//carries the rounding difference when present
			if(estMarketConditionItem._rate != 0.0)
			{
				lastAmtAdded = true;
				estMarketConditionItem._type = (isMILItem) ? QBLineTypeEnum.XACT_CONTENTS_ITEMS : QBLineTypeEnum.MARKET_CONDITIONS;
				
				estMarketConditionItem._szXm8ID = szXm8ID;
				
				estMarketConditionItem._quantity = 1.0;
				// The whole market conditions amount is sent as markup with a rate of 0. For
				// example, a cost of 50.00, a share of 2.50 and a dDiff of 0.01 give a markup of
				// 52.51. This line adds dDiff on every call where it exists.
				estMarketConditionItem._markup = SysMath.Round(estMarketConditionItem._rate + marketConditionMarkup + dDiff, 2);
				estMarketConditionItem._rate = 0.0;
					
				estimateTotal = estimateTotal + (estMarketConditionItem._markup);
				estimateTotal = estimateTotal + (estMarketConditionItem._rate);

				//call method to add Activity  - Market Conditions
				if (!AddEstimateItem(estMarketConditionItem, out errorMsg)) {
					return false;
				}
			}
			#endregion

			if (estMaterialItem._rate != 0.0) {
				estMaterialItem._type = (isMILItem) ? QBLineTypeEnum.XACT_CONTENTS_ITEMS : QBLineTypeEnum.MATERIAL;

				estMaterialItem._szXm8ID = szXm8ID;

				estMaterialItem._quantity = 1.0;
	
				// Because lastAmtAdded persists across calls, only the first such line of the
				// whole export takes dDiff this way. Later rows without market conditions leave
				// their residual to the final total correction in GetEstimateDetail.
				if (!lastAmtAdded) {
					//Since no value has been added to QuickBook estimate,
					//we add the difference (dDiff) caused by rounding errors here.
					estMaterialItem._markup = SysMath.Round(materialMarkup + dDiff, 2);
					lastAmtAdded = true;
				}
				else {
					estMaterialItem._markup = materialMarkup;
				}

				// Both markup and rate are added so estimateTotal equals what QuickBooks will
				// total for the line.
				estimateTotal = estimateTotal + (estMaterialItem._markup);
				estimateTotal = estimateTotal + (estMaterialItem._rate);
				
				//call method to add Activity  - Materials
				if (!AddEstimateItem(estMaterialItem, out errorMsg)) {
					return false;
				}
			}
			
			// Equipment follows the same rule: quantity 1, its share as markup, plus dDiff if no
			// line has yet taken it.
			if (estEquipmentItem._rate != 0.0) {
				estEquipmentItem._type = (isMILItem) ? QBLineTypeEnum.XACT_CONTENTS_ITEMS : QBLineTypeEnum.EQUIPMENT;
				estEquipmentItem._szXm8ID = szXm8ID;
				estEquipmentItem._quantity = 1.0;
				if (!lastAmtAdded) {
					//Since no value has been added to QuickBook estimate,
					//we add the difference (dDiff) caused by rounding errors here.
					estEquipmentItem._markup = SysMath.Round(equipmentMarkup + dDiff, 2);
					lastAmtAdded = true;
				}
				else {
					estEquipmentItem._markup = equipmentMarkup;
				}

				estimateTotal = estimateTotal + (estEquipmentItem._markup);
				estimateTotal = estimateTotal + (estEquipmentItem._rate);

				//call method to add Activity  - Equipment
				if (!AddEstimateItem(estEquipmentItem, out errorMsg)) {
					return false;
				}
			}

			// Base wages follow the same rule as the lines above.
			if (estBaseWagesItem._rate != 0.0) {
				estBaseWagesItem._type = (isMILItem) ? QBLineTypeEnum.XACT_CONTENTS_ITEMS : QBLineTypeEnum.LABOR_BASE_WAGES;
				estBaseWagesItem._szXm8ID = szXm8ID;
				estBaseWagesItem._quantity = 1.0;
				if (!lastAmtAdded) {
					//Since no value has been added to QuickBook estimate,
					//we add the difference (dDiff) caused by rounding errors here.
					estBaseWagesItem._markup = SysMath.Round(baseWagesMarkup + dDiff, 2);
					lastAmtAdded = true;
				}
				else {
					estBaseWagesItem._markup = baseWagesMarkup;
				}

				estimateTotal = estimateTotal + (estBaseWagesItem._markup);
				estimateTotal = estimateTotal + (estBaseWagesItem._rate);
				
				//call method to add Activity  - Base Wages
				if (!AddEstimateItem(estBaseWagesItem, out errorMsg)) {
					return false;
				}
			}

			// Labor overhead follows the same rule.
			if (estLabrOverheadItem._rate != 0.0) {
				estLabrOverheadItem._type = (isMILItem) ? QBLineTypeEnum.XACT_CONTENTS_ITEMS : QBLineTypeEnum.LABOR_OVERHEAD;
				estLabrOverheadItem._szXm8ID = szXm8ID;
				estLabrOverheadItem._quantity = 1.0;
				if (!lastAmtAdded) {
					//Since no value has been added to QuickBook estimate,
					//we add the difference (dDiff) caused by rounding errors here.
					estLabrOverheadItem._markup = SysMath.Round(laborOverheadMarkup + dDiff, 2);
					lastAmtAdded = true;
				}
				else {
					estLabrOverheadItem._markup = laborOverheadMarkup;
				}

				estimateTotal = estimateTotal + (estLabrOverheadItem._markup);
				estimateTotal = estimateTotal + (estLabrOverheadItem._rate);
				
				//call method to add Activity  - Labor Overhead
				if (!AddEstimateItem(estLabrOverheadItem, out errorMsg)) {
					return false;
				}
			}
			
			// Labor burden follows the same rule and is the last component checked.
			if (estLaborBurdenItem._rate != 0.0) {
				estLaborBurdenItem._type = (isMILItem) ? QBLineTypeEnum.XACT_CONTENTS_ITEMS : QBLineTypeEnum.LABOR_BURDEN;
				estLaborBurdenItem._szXm8ID = szXm8ID;
				estLaborBurdenItem._quantity = 1.0;
				if (!lastAmtAdded) {
					//Since no value has been added to QuickBook estimate,
					//we add the difference (dDiff) caused by rounding errors here.
					estLaborBurdenItem._markup = SysMath.Round(laborBurdenMarkup + dDiff, 2);
					lastAmtAdded = true;
				}
				else {
					estLaborBurdenItem._markup = laborBurdenMarkup;
				}

				estimateTotal = estimateTotal + (estLaborBurdenItem._markup);
				estimateTotal = estimateTotal + (estLaborBurdenItem._rate);
				
				//call method to add Activity  - Labor Burden
				if (!AddEstimateItem(estLaborBurdenItem, out errorMsg)) {
					return false;
				}
			}

			//update ProgressBar
			if (ExportProgressEvent != null) {
				// One tick per call, so the progress count follows the number of phase, category
				// and MIL rows.
				ExportProgressEvent(1, null, -1);
			}
			
			return true;
		}
		
		/// <summary>
		/// Resolves the line to a configured account, trying the specific type first and then
		/// broader ones. It then merges the line into a matching entry of _estVector or appends it.
		/// False with RS.TP_ACCT_SETUP means no key in the map fits.
		/// </summary>
		private bool AddEstimateItem(QBEstimateItem estItem, out string errorMsg) {
			errorMsg = "";
			
			bool bAccountSet = false;
			// The map is built on first use, after DoEstimateExport has set the detail level,
			// transfer mode and accounts document for this export.
			if (_hashTable == null) {
				FillHashTable();
			}
			// The fallback order for base wages, burden and overhead is their own type, then
			// LABOR, then FULL_CATEGORY. Other typed lines try their own type, then FULL_CATEGORY.
			// Types not listed here leave bAccountSet false.
			switch (estItem._type) {
				case QBLineTypeEnum.MATERIAL:
					//Try to set the activity item to a material type
					if (SetEstItem(estItem, QBLineTypeEnum.MATERIAL)) {
						bAccountSet = true;
					}
					//Try a general type if no material type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.EQUIPMENT:
					//Try to set the activity item to an Equipment type
					if (SetEstItem(estItem, QBLineTypeEnum.EQUIPMENT)) {
						bAccountSet = true;
					}
					//Try a general type if no Equipment type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.MARKET_CONDITIONS:
					//Try to set the activity item to a Market Condition type
					if (SetEstItem(estItem, QBLineTypeEnum.MARKET_CONDITIONS)) {
						bAccountSet = true;
					}
					//Try a general type if no Market Condition type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.DIRECT_COSTS:
					//Try to set the activity item to a Direct Cost type
					if (SetEstItem(estItem, QBLineTypeEnum.DIRECT_COSTS)) {
						bAccountSet = true;
					}
					//Try a general type if no Direct Cost type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.LABOR:
					//Try to set the activity item to a Labor type
					if (SetEstItem(estItem, QBLineTypeEnum.LABOR)) {
						bAccountSet = true;
					}
					//Try a general type if no Labor type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.BSC:
					//Try to set the activity item to a BSC type
					if (SetEstItem(estItem, QBLineTypeEnum.BSC)) {
						bAccountSet = true;
					}
					//Try a general type if no BSC type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.LABOR_BASE_WAGES:
					//Try to set the activity item to a Base Wages type
					if (SetEstItem(estItem, QBLineTypeEnum.LABOR_BASE_WAGES)) {
						bAccountSet = true;
					}
					//Try a Labor type if no Base Wages type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.LABOR)) {
						bAccountSet = true;
					}
					//Try a General type if no Labor type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.LABOR_BURDEN:
					//Try to set the activity item to a Labor Burden type
					if (SetEstItem(estItem, QBLineTypeEnum.LABOR_BURDEN)) {
						bAccountSet = true;
					}
					//Try a Labor type if no Labor Burden type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.LABOR)) {
						bAccountSet = true;
					}
					//Try a General type if no Labor type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				case QBLineTypeEnum.LABOR_OVERHEAD:
					//Try to set the activity item to a Labor Overhead type
					if (SetEstItem(estItem, QBLineTypeEnum.LABOR_OVERHEAD)) {
						bAccountSet = true;
					}
					//Try a Labor type if no Labor Overhead type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.LABOR)) {
						bAccountSet = true;
					}
					//Try a general type if no Labor type fit
					else if (SetEstItem(estItem, QBLineTypeEnum.FULL_CATEGORY)) {
						bAccountSet = true;                
					}
					break;
				// MIL lines have no fallback and fail unless a MIL account is configured.
				case QBLineTypeEnum.XACT_CONTENTS_ITEMS:
					//Try to set the activity item to a MIL Item type
					if (SetEstItem(estItem, QBLineTypeEnum.XACT_CONTENTS_ITEMS)) {
						bAccountSet = true;
					}
					break;
			}

			if (!bAccountSet) {
				errorMsg = RS.TP_ACCT_SETUP;
				return false;
			}

			bool bFoundIt = false;
			int iSize = _estVector.Count;
			for (int i = 0; i < iSize; ++i) {
				QBEstimateItem tempEstItem = _estVector[i];
				
				// At PROJECT detail lines merge by type alone; at other levels they must also
				// share the identifier. The type compared is the resolved one, because SetEstItem
				// overwrote estItem._type. A matched line's rate and markup are added, each
				// rounded to two places, and the incoming item is dropped.
				if ((_detailLevel != QBCompanyDoc.DetailLevelEnum.PROJECT &&
					tempEstItem._szXm8ID == estItem._szXm8ID) || _detailLevel == QBCompanyDoc.DetailLevelEnum.PROJECT) {
					if (tempEstItem._type == estItem._type) {
						bFoundIt = true;
						tempEstItem._rate = tempEstItem._rate + SysMath.Round(estItem._rate, 2);
						tempEstItem._markup = tempEstItem._markup + SysMath.Round(estItem._markup, 2);
					}
				}
			}

			// The first line of each type and identifier is appended, so _estVector keeps
			// first-seen order.
			if (!bFoundIt) {
				_estVector.Add(estItem);
			}

			return true;
		}

		/// <summary>
		/// Looks up the key for one account type and, on a hit, copies the resolved type,
		/// description, taxable flag and label into the line. A key found for a type missing from
		/// the switch still returns false.
		/// </summary>
		private bool SetEstItem(QBEstimateItem estItem, QBLineTypeEnum acctType) {
			bool bAccountSet = false;
			
			string szKeyID;
			// The item's own identifier is used only below PROJECT detail and only for types other
			// than BSC and MIL. Those types, and all PROJECT lookups, use GENERAL, matching how
			// FillHashTable keyed whole-project rows.
			if (_detailLevel != QBCompanyDoc.DetailLevelEnum.PROJECT &&
				(acctType != QBLineTypeEnum.BSC && acctType != QBLineTypeEnum.XACT_CONTENTS_ITEMS)) {
				szKeyID = estItem._szXm8ID;
			} else {
				szKeyID = QB_FULL_PROJ_CATEGORY;
			}
			
			var szKey = BuildHashTableKey(acctType, szKeyID);
			QBAccountStruct qbStruct;
			
			if (_hashTable.TryGetValue(szKey, out qbStruct)) {
				bAccountSet = true;
				estItem._type = acctType;
				estItem._szQBAcctName = qbStruct._szDesc;
				estItem._isTaxable = qbStruct._isTaxable;
				switch (acctType) {
					case QBLineTypeEnum.MATERIAL:
						estItem._typeString = MATERIAL_STRING;
						break;
					case QBLineTypeEnum.EQUIPMENT:
						estItem._typeString = EQUIPMENT_STRING;
						break;
					case QBLineTypeEnum.LABOR:
						estItem._typeString = LABOR_STRING;
						break;
					case QBLineTypeEnum.MARKET_CONDITIONS:
						estItem._typeString = MARKET_CONDITIONS_STRING;
						break;
					case QBLineTypeEnum.DIRECT_COSTS:
						estItem._typeString = DIRECT_COSTS_STRING;
						break;
					case QBLineTypeEnum.BSC:
						estItem._typeString = BSC_STRING;
						break;
					case QBLineTypeEnum.XACT_CONTENTS_ITEMS:
						estItem._typeString = MIL_STRING;
						break;
					case QBLineTypeEnum.FULL_CATEGORY:
						if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE) {
							// The general label at PHASE detail names divisions when the state
							// offers divisions and phases otherwise. At other levels it names
							// categories.
							estItem._typeString = (_xm8State.IsAvailable(AvailableEnum.Divisions)) ? GEN_DIVISION_STRING : GEN_PHASE_STRING;
						}
						else {
							estItem._typeString = GEN_CATEGORY_STRING;
						}
						break;
					case QBLineTypeEnum.LABOR_BASE_WAGES:
						estItem._typeString = BASE_WAGES_STRING;
						break;
					case QBLineTypeEnum.LABOR_BURDEN:
						estItem._typeString = LABOR_BURDEN_STRING;
						break;
					case QBLineTypeEnum.LABOR_OVERHEAD:
						estItem._typeString = LABOR_OVERHEAD_STRING;
						break;
					default:
						bAccountSet = false;
						break;
				}
			}

			return bAccountSet;
		}
		#endregion
		#region QB Setup
		/// <summary>
		/// ITEM mode: for each line, an item whose full name equals the configured description must
		/// already exist. Its ListID, Name and FullName are copied into the line. Nothing is
		/// created, so a missing item ends the export with RS.TP_CANT_FIND_QB_ITM.
		/// </summary>
		private bool SetupItemListIDs(out string errorMsg) {
			errorMsg = "";
			int iSize = _estVector.Count;
			for (int i = 0; i < iSize; ++i) {
				//update ProgressBar
				if (ExportProgressEvent != null) {
					ExportProgressEvent(1, null, -1);
				}
	
				QBEstimateItem estItem = _estVector[i];
				
				XmlDocument retReq = new XmlDocument();
				XmlElement listIDEle = _xmlDoc.CreateElement();
				listIDEle.Name = "FullName";
				string fullNameStr = estItem._szQBAcctName;
				listIDEle.Value = fullNameStr;
				if (!QBQuery(listIDEle, retReq, "ItemQuery")) {
					errorMsg = DisplayMsg;
					return false;
				}
				//check query status
				if (ErrorStatus != QB_STATUS_OK) {
					errorMsg = RS.TP_CANT_FIND_QB_ITM(fullNameStr);
					
					return false;
				}

				// The response tag depends on the item's kind, so the generic, service,
				// non-inventory, inventory and other-charge tags are tried in that order.
				XmlElement retEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("ItemRet"), null);
				if (retEle == null) {
					retEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("ItemServiceRet"), null);
				}
				if (retEle == null) {
					retEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("ItemNonInventoryRet"), null);
				}
				if (retEle == null) {
					retEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("ItemInventoryRet"), null);
				}
				if (retEle == null) {
					retEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("ItemOtherChargeRet"), null);
				}
				if (retEle == null) {
					errorMsg = RS.TP_CANT_FIND_QB_ITM(fullNameStr);
					return false;
				}
				
				//get listid of retrieved account
				XmlElement listIDReEle = retEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);
				estItem._listID = listIDReEle.Value;

				//get name of retrieved account
				XmlElement nameEle = retEle.FindChildElement(XMLTagStrings.GetTag("Name"), null);
				estItem._name = nameEle.Value;

				//get fullname of retrieved account
				XmlElement fullNameEle = retEle.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
				estItem._fullName = fullNameEle.Value;
			}
			
			return true;
		}

		/// <summary>
		/// For every line, finds an item named "IXRERIO - [ID - ]type". It tries the type's expected
		/// item kind, then all four kinds, and adds the item only when none exists. Names are
		/// limited to 30 characters.
		/// </summary>
		private bool AddInventoryItems(IXm8State xm8State, out string errorMsg) {
			errorMsg = "";
			int iSize = _estVector.Count;
			// Phase-level names use the division or phase label, depending on what the state
			// offers.
			string szGeneric = xm8State.IsAvailable(AvailableEnum.Divisions) ? RS.TP_DIV : RS.TP_PHASE_SPC;

			for (int i = 0; i < iSize; ++i) {
				//update ProgressBar
				if (ExportProgressEvent != null) {
					ExportProgressEvent(1, null, -1);
				}
				
				QBEstimateItem estItem = _estVector[i];
				// For example, category "DRY" with a Material line gives "IXRERIO - DRY -
				// Material", 24 characters. PHASE lines get the generic label and the phase ID,
				// including "GENERAL" for whole-project lines. PROJECT lines get no middle part.
				string szItemDesc = "IXRERIO - ";

				// add ID to item name
				if (estItem._szXm8ID != null && estItem._szXm8ID.Trim().Length > 0) {
					if (_detailLevel == QBCompanyDoc.DetailLevelEnum.CATEGORY
						&& estItem._szXm8ID != QB_FULL_PROJ_CATEGORY) {
						szItemDesc += estItem._szXm8ID;
						szItemDesc += " - ";
					}
					else if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE) {
						szItemDesc += szGeneric + " " + estItem._szXm8ID + " - ";
					}
				}

				//Setup elements for query retrieval
				XmlDocument retReq = new XmlDocument();
				XmlElement fullNameEle = _xmlDoc.CreateElement();
				fullNameEle.Name = "FullName";

				string szQueryName = "";
				string szRetName = "";

				// Each line type has an expected item kind: non-inventory for material and MIL,
				// service for labor kinds and BSC, other-charge for the rest.
				switch (estItem._type) {
					case QBLineTypeEnum.MATERIAL:
					case QBLineTypeEnum.XACT_CONTENTS_ITEMS:
						szQueryName = "ItemNonInventoryQuery";
						szRetName = "ItemNonInventoryRet";
						szItemDesc += estItem._typeString;
						break;
					case QBLineTypeEnum.LABOR:
					case QBLineTypeEnum.LABOR_BURDEN:
					case QBLineTypeEnum.LABOR_BASE_WAGES:
					case QBLineTypeEnum.LABOR_OVERHEAD:
					case QBLineTypeEnum.BSC:
						szQueryName = "ItemServiceQuery";
						szRetName = "ItemServiceRet";
						szItemDesc += estItem._typeString;
						break;
					case QBLineTypeEnum.FULL_CATEGORY:
					case QBLineTypeEnum.EQUIPMENT:
					case QBLineTypeEnum.MARKET_CONDITIONS:
					case QBLineTypeEnum.DIRECT_COSTS:
						szQueryName = "ItemOtherChargeQuery";
						szRetName = "ItemOtherChargeRet";
						szItemDesc += estItem._typeString;
						break;
				}
				// Names over 30 characters keep their first 30, so two long labels can collide
				// after the cut.
				if (szItemDesc.Length > 30) {
					szItemDesc = szItemDesc.Remove(30, szItemDesc.Length - 30);
				}

				fullNameEle.Value = szItemDesc;

				// False from QBQuery ends the export; a non-zero status only means no item
				// matched.
				if (!QBQuery(fullNameEle, retReq, szQueryName)) {
					return false;
				}

				//check query status
				if (ErrorStatus != 0) {
					bool bFound = false;
					for (int j = 0; j < 4; ++j) {
						switch (j) {
							case 0:
								szQueryName = "ItemNonInventoryQuery";
								szRetName = "ItemNonInventoryRet";
								break;
							case 1:
								szQueryName = "ItemOtherChargeQuery";
								szRetName = "ItemOtherChargeRet";
								break;
							case 2:
								szQueryName = "ItemServiceQuery";
								szRetName = "ItemServiceRet";
								break;
							case 3:
								szQueryName = "ItemInventoryQuery";
								szRetName = "ItemInventoryRet";
								break;
						}

						fullNameEle = _xmlDoc.CreateElement();
						fullNameEle.Name = "FullName";

						fullNameEle.Value = szItemDesc;

						if (!QBQuery(fullNameEle, retReq, szQueryName)) {
							return false;
						}

						if (ErrorStatus == 0) {
							bFound = true;
							break;
						}
					}

					//if no existing item was found, add a new one
					if (!bFound) {
						// Creating the item writes its response into the same retReq read below.
						if (!AddInventoryItem(retReq, i, xm8State, out szRetName, out errorMsg)) {
							return false;
						}
					}
				}
				
				//get account name
				XmlElement retEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag(szRetName), null);

				// ListID, Name and FullName are read from the found or created item, so the
				// estimate lines refer to it.
				XmlElement listIDReEle = retEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);
				estItem._listID = listIDReEle.Value;

				XmlElement nameEle = retEle.FindChildElement(XMLTagStrings.GetTag("Name"), null);
				estItem._name = nameEle.Value;

				XmlElement fullNameNameEle = retEle.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
				estItem._fullName = fullNameNameEle.Value;
			}

			return true;
		}
		
		/// <summary>
		/// Creates the item for _estVector[iter] under the account named by the line's description.
		/// The name is built with the same rules as in AddInventoryItems, and the request kind
		/// follows the line type. szInvRetType tells the caller which response tag to read. A taken
		/// name is retried with a growing number suffix while it fits in 30 characters.
		/// </summary>
		private bool AddInventoryItem(XmlDocument retReq, int iter, IXm8State xm8State,
			out string szInvRetType, out string errorMsg) {
			szInvRetType = "";
			
			QBEstimateItem estItem = _estVector[iter];
			string szItemDesc = "IXRERIO - ";
			string szGeneric = xm8State.IsAvailable(AvailableEnum.Divisions) ? RS.TP_DIV : RS.TP_PHASE_SPC;

			if (estItem._szXm8ID != null && estItem._szXm8ID.Trim().Length > 0) {
				// add ID to item name
				if (_detailLevel == QBCompanyDoc.DetailLevelEnum.CATEGORY && estItem._szXm8ID != QB_FULL_PROJ_CATEGORY) {
					szItemDesc += estItem._szXm8ID;
					szItemDesc += " - ";
				}
				else if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE) {
					szItemDesc += szGeneric + " " + estItem._szXm8ID + " - ";
				}
			}

			string reqName = "";
			szInvRetType = "";

			//decide what type the item is so the appropriate elements are
			//added to xml structure
			switch (estItem._type) {
				case QBLineTypeEnum.MATERIAL:
				case QBLineTypeEnum.XACT_CONTENTS_ITEMS:
					reqName = "ItemNonInventoryAdd";
					szItemDesc += estItem._typeString;
					szInvRetType = "ItemNonInventoryRet";
					break;
				case QBLineTypeEnum.LABOR:
				case QBLineTypeEnum.LABOR_BURDEN:
				case QBLineTypeEnum.LABOR_BASE_WAGES:
				case QBLineTypeEnum.LABOR_OVERHEAD:
				case QBLineTypeEnum.BSC:
					reqName = "ItemServiceAdd";
					szItemDesc += estItem._typeString;
					szInvRetType = "ItemServiceRet";
					break;
				case QBLineTypeEnum.FULL_CATEGORY:
				case QBLineTypeEnum.EQUIPMENT:
				case QBLineTypeEnum.MARKET_CONDITIONS:
				case QBLineTypeEnum.DIRECT_COSTS:
					reqName = "ItemOtherChargeAdd";
					szItemDesc += estItem._typeString;
					szInvRetType = "ItemOtherChargeRet";
					break;
			}
			if (szItemDesc.Length > 30) {
				szItemDesc = szItemDesc.Remove(30, szItemDesc.Length - 30);
			}

			XmlElement reqEle = _xmlDoc.CreateElement();
			reqEle.Name = reqName;
			
			XmlElement nameEle = _xmlDoc.CreateElement();
			nameEle.Name = "Name";
			nameEle.Value = szItemDesc;
			reqEle.AppendChild(nameEle);

			XmlElement isActiveEle = _xmlDoc.CreateElement();
			isActiveEle.Name = "IsActive";
			isActiveEle.Value = "1";
			reqEle.AppendChild(isActiveEle);

			XmlElement salesOrPurchaseEle = _xmlDoc.CreateElement();
			salesOrPurchaseEle.Name = "SalesOrPurchase";
			reqEle.AppendChild(salesOrPurchaseEle);

			string szDesc = "";
			// Whole-project, BSC, direct-cost and MIL items get their type label as description.
			// Phase and category items get the phase or category description followed by the
			// label.
			if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PROJECT ||
				estItem._type == QBLineTypeEnum.BSC ||
				estItem._type == QBLineTypeEnum.DIRECT_COSTS ||
				estItem._type == QBLineTypeEnum.XACT_CONTENTS_ITEMS ) {
				szDesc = estItem._typeString;
			}
			else {
				if (_detailLevel == QBCompanyDoc.DetailLevelEnum.PHASE) {
					// The line's identifier must parse as an integer at PHASE detail;
					// GetValidPhaseID maps it to an ID present in the phase hash before its
					// description is read.
					int iValidPhaseID = Core.Data.Phase.GetValidPhaseID(Convert.ToInt32(estItem._szXm8ID), xm8State.PhaseHash);
					szDesc = xm8State.PhaseHash[iValidPhaseID].Desc;
				} else 	if (_detailLevel == QBCompanyDoc.DetailLevelEnum.CATEGORY && _catsDoc != null ) {
					CategoryDoc categoryDoc = null;
					if (_catsDoc.Get(estItem._szXm8ID, out categoryDoc)) {
						szDesc = categoryDoc.Desc;
					}

					// A missing "DMO" description falls back to DEMOLITION_DESC, so demolition
					// items still get a description.
					if (szDesc.Length == 0 && estItem._szXm8ID == "DMO") {
						szDesc = DEMOLITION_DESC;
					}
				}
				
				if (szDesc.Length > 0 ) {
					// For example, a category description "Roofing " with the Material label gives
					// "Roofing Material". An empty description stays empty, and no Desc element is
					// sent.
					szDesc = szDesc.Trim() + ' ' + estItem._typeString;
				}
			}

			if (szDesc.Length > 0) {
				XmlElement descEle = _xmlDoc.CreateElement();
				descEle.Name = "Desc";
				descEle.Value = szDesc;
				salesOrPurchaseEle.AppendChild(descEle);
			}

			XmlElement priceEle = _xmlDoc.CreateElement();
			priceEle.Name = "Price";
			// New items start with a price of 0.00; the estimate lines carry the real amounts.
			priceEle.Value = (0).ToString("F2", _cultureInfo);
			salesOrPurchaseEle.AppendChild(priceEle);

			XmlElement accountRefEle = _xmlDoc.CreateElement();
			accountRefEle.Name = "AccountRef";
			salesOrPurchaseEle.AppendChild(accountRefEle);

			XmlElement acctListIDEle = _xmlDoc.CreateElement();
			acctListIDEle.Name = "ListID";

			string szAccountListID;
			// The account's ListID is looked up by the description from the account map; a failure
			// ends the method with its error text.
			if (!GetAccountListID(estItem._szQBAcctName, out szAccountListID, out errorMsg)) {
				return false;
			}
			acctListIDEle.Value = szAccountListID;
			accountRefEle.AppendChild(acctListIDEle);

			XmlElement acctFullNameEle = _xmlDoc.CreateElement();
			acctFullNameEle.Name = "FullName";
			acctFullNameEle.Value = estItem._szQBAcctName;
			accountRefEle.AppendChild(acctFullNameEle);
                   
			if (!QBAdd(reqEle, retReq, reqName)) {
				//If the name is already used, go through the process of trying to come up with a
				//unique one by incrumenting a appending letter
				//"While" is used here so that if for some reason a number does not cause uniqueness
				//such a name with a very high incrumentor, the name will be checked against a different
				//number until the incrumentor pushes the character count over 30, which QuickBooks
				//accepts, and their the item will fail

				//bUniqueName - Any name not on the list.
				bool bUniqueName = false;

				// Each retry rebuilds the request with the new name, IsActive, a 0.00 price and
				// the account reference, without a Desc element. It loops while the status stays
				// name-in-use; any other failure leaves bUniqueName false.
				while (ErrorStatus == QB_NAME_IN_USE) {
					reqEle = _xmlDoc.CreateElement();
					reqEle.Name = reqName;
                    
					nameEle = _xmlDoc.CreateElement();
					nameEle.Name = "Name";

					//increment name
					string szDesname = szItemDesc;
					bool bFoundNumber = false;
					int i1;
					// Any trailing digits are read as the current suffix and incremented. "IXRERIO -
					// Labor" becomes "IXRERIO - Labor1", and "...Labor9" becomes "...Labor10". Each
					// retry builds on the last name tried.
					for (i1 = szDesname.Length - 1; i1 >= 0; --i1) {
						char chDesname = szDesname[i1];
						bool bIsDigit = Char.IsDigit(chDesname);
						if (!bIsDigit) {
							break;
						}
						bFoundNumber = true;
					}
					int iSuffix = bFoundNumber ? Convert.ToInt32(szDesname.Substring(i1 + 1)) : 0;
					iSuffix = checked(iSuffix + 1);
					string szTruncatedDesname = szDesname.Substring(0, i1 + 1);
					szTruncatedDesname = szTruncatedDesname + iSuffix;
					// Growing the suffix can push the name past 30 characters, which ends the
					// attempts with false.
					if (szTruncatedDesname.Length > 30) {
						return false;
					}

					// The tried name is kept, so the next pass increments its suffix.
					szItemDesc = szTruncatedDesname;

					nameEle.Value = szItemDesc;
					reqEle.AppendChild(nameEle);

					isActiveEle = _xmlDoc.CreateElement();
					isActiveEle.Name = "IsActive";
					isActiveEle.Value = "1";
					reqEle.AppendChild(isActiveEle);

					salesOrPurchaseEle = _xmlDoc.CreateElement();
					salesOrPurchaseEle.Name = "SalesOrPurchase";
					reqEle.AppendChild(salesOrPurchaseEle);

					priceEle = _xmlDoc.CreateElement();
					priceEle.Name = "Price";
					priceEle.Value = (0).ToString("F2", _cultureInfo);
					salesOrPurchaseEle.AppendChild(priceEle);

					accountRefEle = _xmlDoc.CreateElement();
					accountRefEle.Name = "AccountRef";
					salesOrPurchaseEle.AppendChild(accountRefEle);

					acctListIDEle = _xmlDoc.CreateElement();
					acctListIDEle.Name = "ListID";
					string retAcctListID;
					if (!GetAccountListID(estItem._szQBAcctName, out retAcctListID, out errorMsg)) {
						return false;
					}
					acctListIDEle.Value = retAcctListID;
					accountRefEle.AppendChild(acctListIDEle);

					acctFullNameEle = _xmlDoc.CreateElement();
					acctFullNameEle.Name = "FullName";
					acctFullNameEle.Value = estItem._szQBAcctName;
					accountRefEle.AppendChild(acctFullNameEle);

					if (QBAdd(reqEle, retReq, reqName)) {
						bUniqueName = true;
					}
				}

				if (!bUniqueName) {
					return false;
				}
			}
			
			//process QB error
			if (ErrorStatus >= QB_SEVERITY_ERROR) {
				return false;
			}
			
			// The record uses the name QuickBooks returned, which includes any retry suffix.
			XmlElement itemNameEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("Name"), null);
			_szAddedItems = _szAddedItems + RS.TP_INV_ITM(itemNameEle.Value);
			
			return true;
		}
		#endregion
		#endregion
		#endregion
	}
}
