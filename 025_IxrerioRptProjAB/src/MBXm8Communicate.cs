/*
 * Sends an estimate's data to an external accounting system through the request methods inherited
 * from MBXm8Setup (MBSQL, MBQuery, MBAdd, MBModify, MBDel), building element trees in the shared
 * _xmlDoc. Public methods look up or add clients and jobs, give phase list entries remote phase
 * IDs (SetMBPhases) and send transfers (DoTransfer), which reads the MBObjectID values SetMBPhases
 * writes. DoTransfer fills one header element with either takeoff lines (BuildTKFPhases) or
 * budget/proposal lines (BuildBPDoc) and sends it with a single add. The budget/proposal path
 * folds tax, overhead and profit into amounts through AddTaxesAndOP, whose running totals feed the
 * header memo. Unmappable items are reported through MBExportMessageEvent and set
 * _itemNotTransferred, which turns a successful send into a partial result.
 */
using System.Collections.Generic;

using Core.Data;
using Core.Data.ThirdPartyApps;
using static Core.Data.ThirdPartyApps.MBDef;
using Core.Sys;
using Core.Sys.ScaledXML;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;

using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
	
namespace Ixrerio.Rpt.ProjAB {
	/// <summary>
	/// Instance fields carry per-transfer state set by DoTransfer and BuildBPDoc, so transfers
	/// running at the same time on one instance would share it.
	/// </summary>
	public class MBXm8Communicate : MBXm8Setup {
		#region Constants - defines for MAS170 tags used in this communication
		/// <summary>
		/// Written to the message event at the start of each transfer so that runs are separated in
		/// the message output.
		/// </summary>
		public const string MESSAGE_SEPERATOR = "_____________________________";

		/// <summary>
		/// Fallback phase for activities whose PhaseID is zero or less outside category mode; both
		/// the takeoff path and the budget/proposal path look it up in the phase lists and the
		/// master phases.
		/// </summary>
		private const int MISC_PHASE_ID = 112;

		/// <summary>
		/// Attribute names read from SalesTaxDistrict rows in GetMBTaxes; each flag feeds
		/// MBTaxInfo.SetTaxable for one cost division, or SetTaxOP.
		/// </summary>
		private static readonly XMLTag ATTR_IS_MATERIAL_TAXABLE			= XMLTagStrings.GetTag("IsMaterialTaxable");
		private static readonly XMLTag ATTR_IS_LABOR_TAXABLE			= XMLTagStrings.GetTag("IsLaborTaxable");
		private static readonly XMLTag ATTR_IS_EQUIPMENT_TAXABLE		= XMLTagStrings.GetTag("IsEquipmentTaxable");
		private static readonly XMLTag ATTR_IS_OTHER_TAXABLE			= XMLTagStrings.GetTag("IsOtherTaxable");
		private static readonly XMLTag ATTR_IS_PROFIT_TAXED				= XMLTagStrings.GetTag("IsProfitTaxed");
		/// <summary>
		/// Read both as an attribute of SQL result rows and as an element tag in the add responses
		/// handled by AddJob and AddClient.
		/// </summary>
		private static readonly XMLTag ATTR_OBJECT_ID					= XMLTagStrings.GetTag("ObjectID");
		private static readonly XMLTag ATTR_DESC						= XMLTagStrings.GetTag("Desc");
		/// <summary>
		/// Read from phase rows by SetMBPhases to reuse an existing phase, and by GetAvailPhaseID
		/// to find the highest ID in use.
		/// </summary>
		private static readonly XMLTag ATTR_PHASE_ID					= XMLTagStrings.GetTag("PhaseID");
		#endregion
	
		#region fields / properties
		/// <summary>
		/// Estimate that every build step reads; set once by the constructor.
		/// </summary>
		private EstData					_pED			= null;

		/// <summary>
		/// Sales tax district IDs for taxable and exempt items, copied from the company document at
		/// the start of DoTransfer and written into each takeoff line by BuildTKFLine.
		/// </summary>
		private string					_taxMBID;
		private string					_exemptMBID;

		/// <summary>
		/// Set whenever an item, activity or line is skipped; DoTransfer clears it and uses it to
		/// return TRANSFERED_SOME_EXCLUSIONS instead of TRANSFERED.
		/// </summary>
		private bool					_itemNotTransferred;

		/// <summary>
		/// Running totals added to by each AddTaxesAndOP call; BuildBPDoc zeroes them and, once all
		/// summaries are built, prints them in the header Memo.
		/// </summary>
		private double					_overheadTotal;
		private double					_profitTotal;
		private double					_taxTotal;

		#region projAB property
		ProjAB							_projAB = null;
		/// <summary>
		/// Built and accumulated on first read, then reused by later reads on the same instance;
		/// here it only supplies the permit and fees total.
		/// </summary>
		private ProjAB ProjAB {
			get {
				if (_projAB == null) {
					_projAB = new ProjAB(_pED, ProjAmountsIgnore.IGNORENOTHING);
					_projAB.AccumulateProjAmounts();
				}
				return _projAB;
			}
		}
		#endregion
	
		#region events
		/// <summary>
		/// Raised by MBDisplayMessage with the finished text; with no subscriber, messages are
		/// dropped.
		/// </summary>
		public event ExportMessageEventHandler MBExportMessageEvent;
		/// <summary>
		/// Raised by StepProgressBar with the step count, null and -1.
		/// </summary>
		public event ExportProgressEventHandler MBExportProgressEvent;
		#endregion

		#endregion

		#region constructors / public
		#region MBXm8Communicate ctor
		/// <summary>
		/// Credentials and the estimate's Xm8State go to the base class, and the estimate is kept
		/// for all later building.
		/// </summary>
		public MBXm8Communicate(string companyName, string userName, string password, EstData ed2) : 
			base(companyName, userName, password, ed2.Xm8State) {
			_pED = ed2;
		}
		#endregion

		#region DoTransfer
		/// <summary>
		/// Returns NOT_TRANSFERED if the final add fails. Otherwise it returns
		/// TRANSFERED_SOME_EXCLUSIONS when any builder set _itemNotTransferred, and TRANSFERED when
		/// none did.
		/// </summary>
		public MBTransferResultEnum DoTransfer(string jobMBID, MBCompanyDoc companyDoc, TransferTypeEnum transType) {
			string transferTypeStr = MBDef.GetTransferTypeName(transType);
			string transferTypeTag = MBDef.GetTransferTypeDocTag(transType);

			// Cleared here for each transfer because the builders only ever set it.
			_itemNotTransferred = false;
			
			//send my begin seperator
			MBDisplayMessage(MESSAGE_SEPERATOR);
			MBDisplayMessage(RS.TP_PREPARING(transferTypeStr));
			
			// Stored in fields because BuildTKFLine reads them for every takeoff line instead of
			// taking them as parameters.
			_taxMBID		= companyDoc.TaxID;
			_exemptMBID		= companyDoc.ExemptID;
		
            MBPhaseListsDoc		mbPhaseLists	= companyDoc.MBPhaseLists;

			//build transfer type header section of MAS170 document
			Element				transferTypeEle	= _xmlDoc.CreateElement(XMLTagStrings.GetTag(transferTypeTag));
			// The header refers to the remote job by jobMBID, and every line builder appends its
			// child elements to this header.
			MBCom.FormatRefElement(_xmlDoc, transferTypeEle, "ObjectRef", "ObjectID", jobMBID);
	
			PrmDoc				prmDoc			= _pED.Prm;
			// The estimate's overhead and profit percentages overwrite the company document's
			// values before any builder reads them.
			companyDoc.Overhead = prmDoc.Overhead;
			companyDoc.Profit	= prmDoc.Profit;
			var cumulativeOP	= prmDoc.CumulativeOP;

			// Takeoffs pass the profit and overhead rates through to each line. Budgets and
			// proposals get the rates folded into their amounts by BuildBPDoc, which zeroes them
			// for budgets.
			if (transType == TransferTypeEnum.TAKEOFFS) { //takeoffs
				if (!cumulativeOP) 
					MBDisplayMessage(RS.TP_OP_TAKEOFFS(ApplicationData.GetApplicationForDisplay()));
				BuildTKFPhases(mbPhaseLists, transferTypeEle, companyDoc.Profit, companyDoc.Overhead, companyDoc.UseCategories);
			} else if (transType == TransferTypeEnum.BUDGETS) { //budgets
				BuildBPDoc(companyDoc, transferTypeEle, TransferTypeEnum.BUDGETS, cumulativeOP);
			} else if (transType == TransferTypeEnum.PROPOSALS) { //proposals
				MBCom.FormatElement(_xmlDoc, transferTypeEle, "ProposalBasis", "1"); // line item pricing proposal
				BuildBPDoc(companyDoc, transferTypeEle, TransferTypeEnum.PROPOSALS, cumulativeOP);
			}
		
			MBDisplayMessage(RS.TP_TRANSFER_TO_MB(transferTypeStr));
	
			Document ScaledXMLDoc = new Document();
			// The result depends only on the add's success flag and the exclusion flag; the
			// response document is not read.
			if (base.MBAdd(transferTypeEle, ScaledXMLDoc, transferTypeTag)) {
				if (_itemNotTransferred) 
					return MBTransferResultEnum.TRANSFERED_SOME_EXCLUSIONS;
				return MBTransferResultEnum.TRANSFERED;
			}
			return MBTransferResultEnum.NOT_TRANSFERED;
		}
		#endregion

		#region DeleteTransferType
		/// <summary>
		/// Sends a delete for the job's transfer-type object, with objectTag naming both the
		/// element and the request, and returns the MBDel result.
		/// </summary>
		public bool DeleteTransferType(string jobID, string objectTag) {
			Element transferTypeEle = _xmlDoc.CreateElement(XMLTagStrings.GetTag(objectTag));
			MBCom.FormatRefElement(_xmlDoc, transferTypeEle, "ObjectRef", "ObjectID", jobID);
	
			Document	delRetDoc = new Document();
			return base.MBDel(transferTypeEle, delRetDoc, objectTag);
		}
		#endregion

		#region GetMBTaxes / GetTaxEntityRate
		/// <summary>
		/// Loads one sales tax district: its per-division taxable flags, whether profit is taxed,
		/// and the sum of up to five tax entity rates. ID "0" means no district and returns false
		/// with taxInfo null, as does a missing row. A failed entity lookup makes the result false,
		/// but taxInfo still holds the sum of the other entities.
		/// </summary>
		private bool GetMBTaxes(string mbTaxId, out MBTaxInfo taxInfo) {
			taxInfo = null;
			if (mbTaxId == "0")
				return false;

			var success		= true;
			var sqlStr		= "SELECT TaxEntity1Ref, TaxEntity2Ref, TaxEntity3Ref, TaxEntity4Ref, TaxEntity5Ref, IsMaterialTaxable, IsLaborTaxable, IsEquipmentTaxable, IsOtherTaxable, IsProfitTaxed FROM SalesTaxDistrict WHERE ObjectID = " + mbTaxId;
			var retDoc		= new Document();
			if (!MBSQL(sqlStr, retDoc)) {
				success		= false;
			} else {
				StepProgressBar();
				var rowEle	= retDoc.FindXMLChildElement(XMLTagStrings.GetTag("z:row"), null);
				if (rowEle != null) {
					taxInfo = new MBTaxInfo();
					taxInfo.SetTaxable(CostDivTypeEnum.MATERIAL, rowEle.GetAttributeValue(ATTR_IS_MATERIAL_TAXABLE));
					taxInfo.SetTaxable(CostDivTypeEnum.LABOR, rowEle.GetAttributeValue(ATTR_IS_LABOR_TAXABLE));
					taxInfo.SetTaxable(CostDivTypeEnum.EQUIPMENT, rowEle.GetAttributeValue(ATTR_IS_EQUIPMENT_TAXABLE));
					taxInfo.SetTaxable(CostDivTypeEnum.OTHERS, rowEle.GetAttributeValue(ATTR_IS_OTHER_TAXABLE));
					taxInfo.SetTaxOP(rowEle.GetAttributeValue(ATTR_IS_PROFIT_TAXED));

					//add up the rates of all tax entities in this district
					var totalRate		= 0.0;
					// Empty and "0" entity references are skipped, and the rates are summed as
					// percentages. For example, entities at 6.0 and 1.5 give 7.5, which
					// AddTaxesAndOP later divides by 100.
					for (var entity = 1; entity <= 5; entity++) {
						var entityTag	= "TaxEntity" + string.Format("{0}", entity) + "Ref";
						var entityID	= rowEle.GetAttributeValue(XMLTagStrings.GetTag(entityTag));
						if (!MBCom.IsEmpty(entityID) && entityID != "0") {
							double entityRate;
							if (GetTaxEntityRate(entityID, out entityRate))
								totalRate	+= entityRate;
							else
								success		= false;
						}
					}
					taxInfo.SetRate(totalRate);
				} else {
					success	= false;
				}
			}
			return success;
		}

		/// <summary>
		/// Queries one TaxEntity object by ID and parses its TaxRate element. Returns false if the
		/// query fails, with rate left at 0, or if the text does not parse.
		/// </summary>
		private bool GetTaxEntityRate(string mbEntityObjectId, out double rate) {
			rate = 0;
			var queryEle	= _xmlDoc.CreateElement(XMLTagStrings.GetTag("ObjectRef"));
			MBCom.FormatRefElement(_xmlDoc, queryEle, "ObjectRef", "ObjectID", mbEntityObjectId);

			var retDoc		= new Document();
			if (!MBQuery(queryEle, retDoc, "TaxEntity"))
				return false;

			var rateEle		= retDoc.FindXMLChildElement(XMLTagStrings.GetTag("TaxRate"), null);
			var rateStr		= rateEle.Value;
			return MBCom.ToDouble(rateStr, out rate);
		}
		#endregion

		#region SQLText
		/// <summary>
		/// Wraps the value in double quotes and doubles any quotes inside it, so Bob "B" becomes
		/// "Bob ""B""". Null is treated as empty and gives just the two quote characters.
		/// </summary>
		private static string SQLText(string value) {
			return "\"" + (value ?? "").Replace("\"", "\"\"") + "\"";
		}
		#endregion

		#region CheckForExistingMBJob
		/// <summary>
		/// Looks for a Job with the same name and, when the client has a Property address or else a
		/// Home address, the same address lines and city. Parts that come out empty are left out of
		/// the WHERE clause. Only the first row is used: on FOUND, existingID is its ObjectID and
		/// the text lists the ID, the name and the non-empty address parts. On ERROR or NOT_FOUND,
		/// existingID is "JobID_Error".
		/// </summary>
		public MBExistingObjectResultEnum CheckForExistingMBJob(string jobNameStr, out string existingID, out string jobNameAddressFormated) {
			existingID				= "JobID_Error";
			jobNameAddressFormated	= "";
			string	addr1			= "";
			string	addr2			= "";
			string	city			= "";

			var		foundAddr		= false;
			AddressDoc addrDoc;
			ClientDoc client		= _pED.Client;
			if (client.Addresses.Get("Property", out addrDoc))
				foundAddr			= true;
			else if (client.Addresses.Get("Home", out addrDoc))
				foundAddr			= true;

			if (foundAddr)
				FormatAddress(addrDoc, out addr1, out addr2, out city);

			// The address values come from FormatAddress, so they match the split and truncated
			// lines that AddJob stores through BuildAddress.
			var sqlStr				= "SELECT ObjectID, Name, City, State FROM Job WHERE Name =" + SQLText(jobNameStr);
			if (!MBCom.IsEmpty(addr1))
				sqlStr				+= " AND Addr1 =" + SQLText(addr1);
			if (!MBCom.IsEmpty(addr2))
				sqlStr				+= " AND Addr2 =" + SQLText(addr2);
			if (!MBCom.IsEmpty(city))
				sqlStr				+= " AND City = " + SQLText(city);

			var retDoc				= new Document();
			if (!MBSQL(sqlStr, retDoc))
				return MBExistingObjectResultEnum.ERROR;

			var rowEle				= retDoc.FindXMLChildElement(XMLTagStrings.GetTag("z:row"), null);
			if (rowEle != null) {
				StepProgressBar();
				var foundID			= rowEle.GetAttributeValue(ATTR_OBJECT_ID);
				existingID			= foundID;
				var dispStr			= RS.TP_MB_TITLE(foundID, jobNameStr);
				if (!MBCom.IsEmpty(addr1))
					dispStr			+= RS.TP_MB_ADDR(addr1);
				if (!MBCom.IsEmpty(addr2))
					dispStr			+= RS.TP_MB_ADDR(addr2);
				if (!MBCom.IsEmpty(city))
					dispStr			+= RS.TP_MB_CITY(city);
				jobNameAddressFormated = dispStr;
				return MBExistingObjectResultEnum.FOUND;
			}
			existingID				= "JobID_Error";
			return MBExistingObjectResultEnum.NOT_FOUND;
		}
		#endregion

		#region AddJob
		/// <summary>
		/// Builds a Job element from the estimate and adds it. addedJobID comes from the ObjectID
		/// in the add response, not from the ID computed here. Returns false if the next-ID query
		/// fails, if the add fails, or if the response has no non-empty ObjectID.
		/// </summary>
		public bool AddJob(string jobNameStr, string clientMBIDStr, out string addedJobID) {
			addedJobID			= "";
			var retDoc			= new Document();
			// The next ID is one more than the largest existing Job ObjectID; -1 means the query
			// failed.
			var nextID			= GetNextObjectID("SELECT ObjectID FROM Job", "ObjectID");
			if (nextID < 0)
				return false;

			var jobIDStr		= string.Format("{0}", nextID);
			Element jobEle		= _xmlDoc.CreateElement();
			jobEle.Name			= "Job";
			MBCom.FormatRefElement(_xmlDoc, jobEle, "ObjectRef", "ObjectID", jobIDStr, 15);
			MBCom.FormatElement(_xmlDoc, jobEle, "Name", jobNameStr, 30);
			MBCom.FormatElement(_xmlDoc, jobEle, "ShortName", jobNameStr, 15);
			MBCom.FormatRefElement(_xmlDoc, jobEle, "ClientRef", "ObjectID", clientMBIDStr, 15);

			var foundAddr		= false;
			AddressDoc addrDoc;
			ClientDoc client	= _pED.Client;
			// Property is preferred and Home is the fallback, the same choice
			// CheckForExistingMBJob makes, so its search can find a job added here again.
			if (client.Addresses.Get("Property", out addrDoc))
				foundAddr		= true;
			else if (client.Addresses.Get("Home", out addrDoc))
				foundAddr		= true;
			if (foundAddr)
				BuildAddress(addrDoc, jobEle, "");

			PhoneDoc phoneDoc	= null;
			client.ContactMethods.GetPrimaryPhone(ref phoneDoc);
			if (phoneDoc != null)
				MBCom.FormatElement(_xmlDoc, jobEle, "Phone", phoneDoc.Phone);

			AdmDoc admDoc		= _pED.Adm;
			var dateEntered		= admDoc.DateEntered;
			var dateReceived	= admDoc.DateReceived;
			var dateInspected	= admDoc.DateInspected;
			var dateCompleted	= admDoc.DateJobCompleted;
			// The estimate's entered, received, inspected and completed dates fill the job's
			// plans-received, contract, start and end dates, in that order.
			MBCom.FormatElement(_xmlDoc, jobEle, "PlansReceivedDate", MBCom.FormatDate(dateEntered.Year, dateEntered.Month, dateEntered.Day));
			MBCom.FormatElement(_xmlDoc, jobEle, "ContractDate", MBCom.FormatDate(dateReceived.Year, dateReceived.Month, dateReceived.Day));
			MBCom.FormatElement(_xmlDoc, jobEle, "StartDate", MBCom.FormatDate(dateInspected.Year, dateInspected.Month, dateInspected.Day));
			MBCom.FormatElement(_xmlDoc, jobEle, "EndDate", MBCom.FormatDate(dateCompleted.Year, dateCompleted.Month, dateCompleted.Day));
			MBCom.FormatElement(_xmlDoc, jobEle, "JobStatus", "1");

			if (!MBAdd(jobEle, retDoc, "Job"))
				return false;

			StepProgressBar();
			var idEle			= retDoc.FindXMLChildElement(ATTR_OBJECT_ID, null);
			if (idEle != null) {
				StepProgressBar();
				var idStr		= idEle.Value;
				if (!MBCom.IsEmpty(idStr)) {
					addedJobID	= idStr;
					return true;
				}
				return false;
			}
			return false;
		}
		#endregion

		#region JobModClient
		/// <summary>
		/// Points an existing job at another client with a single Job modify request.
		/// </summary>
		public bool JobModClient(string mbJobID, string mbClientID) {
			Element jobEle = _xmlDoc.CreateElement(XMLTagStrings.GetTag("Job"));
			MBCom.FormatRefElement(_xmlDoc, jobEle, "ObjectRef", "ObjectID", mbJobID);
			MBCom.FormatRefElement(_xmlDoc, jobEle, "ClientRef", "ObjectID", mbClientID);
			return MBModify(jobEle, _xmlDoc, "Job");
		}
		#endregion

		#region SetMBPhases
		/// <summary>
		/// Gives each phase list entry whose MBObjectID is not "0" a remote phase ID for the job.
		/// An existing phase with a matching description keeps its PhaseID; otherwise a PhaseAdd
		/// with the next free ID is queued. All PhaseAdd children go out in one Job modify at the
		/// end.
		/// </summary>
		public MBSetPhasesResultEnum SetMBPhases(MBPhaseListsDoc phaseLstsDoc, string mbJobID) {
			Element jobEle			= _xmlDoc.CreateElement(XMLTagStrings.GetTag("Job"));
			MBCom.FormatRefElement(_xmlDoc, jobEle, "ObjectRef", "ObjectID", mbJobID);

			var phasesDoc			= new Document();
			// Besides returning the next free ID (0 if the query fails), this fills phasesDoc with
			// the job's current phases, which the loop below searches by description.
			var nextPhaseID			= GetAvailPhaseID(mbJobID, phasesDoc);
			if (nextPhaseID < 1)
				return MBSetPhasesResultEnum.FAIL_NO_ID_AVAILABLE;

			MBPhaseListDoc phaseListDoc = new MBPhaseListDoc();
			bool success			= phaseLstsDoc.GetFirst(phaseListDoc);
			while (success) {
				// Entries whose MBObjectID is "0" are passed over unchanged.
				if (phaseListDoc.MBObjectID == "0") {
					success			= phaseLstsDoc.GetNext(phaseListDoc, phaseListDoc);
				} else {
					var phaseDesc	= phaseListDoc.MBDesc;

					//look for an existing phase with the same description
					var found		= false;
					var rowEle		= phasesDoc.FindXMLChildElement(XMLTagStrings.GetTag("z:row"), null);
					while (rowEle != null && !found) {
						var rowDesc	= rowEle.GetAttributeValue(ATTR_DESC);
						// Trailing whitespace is trimmed only from the stored description, so a
						// list description that ends in spaces will not match.
						rowDesc		= rowDesc.TrimEnd(MBDef.WHITE_SPACE_CHARS);
						if (rowDesc == phaseDesc)
							found	= true;
						else
							rowEle	= rowEle.NextSib;
					}

					// A matching row that has no PhaseID value counts as not found, so a new phase
					// is added instead.
					if (found) {
						var phaseIDStr = rowEle.GetAttributeValue(ATTR_PHASE_ID);
						if (!MBCom.IsEmpty(phaseIDStr))
							phaseListDoc.MBObjectID = phaseIDStr;
						else
							found	= false;
					}

					// New IDs run on from nextPhaseID: with existing phases 3 and 7, the first new
					// phase gets 8 and the next gets 9. Because phasesDoc is not updated, two
					// entries with the same unmatched description each get a new phase.
					if (!found) {
						//add a new phase
						var newIDStr = string.Format("{0}", nextPhaseID);
						nextPhaseID++;
						phaseListDoc.MBObjectID = newIDStr;
						var phaseAddEle = _xmlDoc.CreateElement(XMLTagStrings.GetTag("PhaseAdd"));
						MBCom.FormatRefElement(_xmlDoc, phaseAddEle, "ObjectRef", "PhaseID", newIDStr);
						// Only the local description is replaced with the resource prompt text;
						// the entry's MBDesc is left as it was.
						if (MBCom.IsEmpty(phaseDesc))
							phaseDesc = RS.TP_ENTER_PHASE;
						var descEle	= _xmlDoc.CreateElement(XMLTagStrings.GetTag("Desc"));
						descEle.Value = phaseDesc;
						phaseAddEle.AppendChild(descEle);
						jobEle.AppendChild(phaseAddEle);
					}
					success			= phaseLstsDoc.GetNext(phaseListDoc, phaseListDoc);
				}
			}

			if (MBModify(jobEle, _xmlDoc, "Job"))
				return MBSetPhasesResultEnum.SUCCESS;
			return MBSetPhasesResultEnum.FAIL;
		}
		#endregion

		#region CheckForExistingMBClient
		/// <summary>
		/// Runs the same search as CheckForExistingMBJob against Client, using the contact's
		/// primary address. On FOUND, each non-empty address part is appended to the text followed
		/// by a newline. On ERROR or NOT_FOUND, foundClientID stays empty.
		/// </summary>
		public MBExistingObjectResultEnum CheckForExistingMBClient(string clientNameStr, out string foundClientID, out string nameAddressFormated) {
			foundClientID			= "";
			nameAddressFormated		= "";
			ClientDoc client		= _pED.Contacts.Client;

			string	addr1;
			string	addr2;
			string	city;
			AddressDoc addrDoc;
			client.Addresses.GetPrimary(out addrDoc);
			FormatAddress(addrDoc, out addr1, out addr2, out city);

			var sqlStr				= "SELECT ObjectID, Name, City, State FROM Client WHERE Name =" + SQLText(clientNameStr);
			if (!MBCom.IsEmpty(addr1))
				sqlStr				+= " AND Addr1 =" + SQLText(addr1);
			if (!MBCom.IsEmpty(addr2))
				sqlStr				+= " AND Addr2 =" + SQLText(addr2);
			if (!MBCom.IsEmpty(city))
				sqlStr				+= " AND City = " + SQLText(city);

			var retDoc				= new Document();
			if (!MBSQL(sqlStr, retDoc))
				return MBExistingObjectResultEnum.ERROR;

			var rowEle				= retDoc.FindXMLChildElement(XMLTagStrings.GetTag("z:row"), null);
			if (rowEle != null) {
				var clientID		= rowEle.GetAttributeValue(ATTR_OBJECT_ID);
				var dispStr			= RS.TP_MB_CLIENT(clientID, clientNameStr);
				if (!MBCom.IsEmpty(addr1))
					dispStr			= dispStr + addr1 + "\n";
				if (!MBCom.IsEmpty(addr2))
					dispStr			= dispStr + addr2 + "\n";
				if (!MBCom.IsEmpty(city))
					dispStr			= dispStr + city + "\n";
				nameAddressFormated	= dispStr;
				foundClientID		= clientID;
				return MBExistingObjectResultEnum.FOUND;
			}
			return MBExistingObjectResultEnum.NOT_FOUND;
		}
		#endregion

		#region AddClient
		/// <summary>
		/// Builds a Client element with primary, billing and shipping addresses, phones, email and
		/// a status reference of 1, then adds it. As in AddJob, the returned ID is the one in the
		/// add response.
		/// </summary>
		public bool AddClient(string clientNameStr, out string addedClientID) {
			addedClientID		= "";
			ClientDoc client	= _pED.Contacts.Client;
			var nextID			= GetNextObjectID("SELECT ObjectID FROM Client", "ObjectID");
			if (nextID < 0)
				return false;

			var clientIDStr		= string.Format("{0}", nextID);
			Element clientEle	= _xmlDoc.CreateElement();
			clientEle.Name		= "Client";
			MBCom.FormatRefElement(_xmlDoc, clientEle, "ObjectRef", "ObjectID", clientIDStr, 15);
			MBCom.FormatElement(_xmlDoc, clientEle, "ShortName", clientNameStr, 15);
			MBCom.FormatElement(_xmlDoc, clientEle, "Name", clientNameStr, 30);

			AddressDoc primaryAddr;
			client.Addresses.GetPrimary(out primaryAddr);
			// BuildAddress accepts a null address, adding no elements for it, so a missing primary
			// or billing address only leaves those fields out.
			BuildAddress(primaryAddr, clientEle, "");

			AddressDoc billingAddr;
			client.Addresses.Get("Billing", out billingAddr);
			BuildAddress(billingAddr, clientEle, "Billing");

			var foundShipping	= false;
			AddressDoc shippingAddr;
			// Shipping prefers Property and falls back to Home, the same choice used for job
			// addresses.
			if (client.Addresses.Get("Property", out shippingAddr))
				foundShipping	= true;
			else if (client.Addresses.Get("Home", out shippingAddr))
				foundShipping	= true;
			if (foundShipping)
				BuildAddress(shippingAddr, clientEle, "Shipping");

			PhoneDoc phoneDoc	= null;
			client.ContactMethods.GetPrimaryPhone(ref phoneDoc);
			if (phoneDoc != null) {
				MBCom.FormatElement(_xmlDoc, clientEle, "Phone1", phoneDoc.Phone);
				MBCom.FormatElement(_xmlDoc, clientEle, "PhoneExtension1", phoneDoc.Extension, 6);
			}

			PhoneDoc faxDoc		= null;
			client.ContactMethods.GetPhone("Fax", ref faxDoc);
			if (faxDoc != null)
				MBCom.FormatElement(_xmlDoc, clientEle, "Fax1", faxDoc.Phone);

			PhoneDoc cellDoc	= null;
			client.ContactMethods.GetPhone("Cellular", ref cellDoc);
			if (cellDoc != null)
				MBCom.FormatElement(_xmlDoc, clientEle, "Mobile1", cellDoc.Phone);

			PhoneDoc pagerDoc	= null;
			client.ContactMethods.GetPhone("Pager", ref pagerDoc);
			if (pagerDoc != null)
				MBCom.FormatElement(_xmlDoc, clientEle, "Pager1", pagerDoc.Phone);

			MBCom.FormatElement(_xmlDoc, clientEle, "Email1", client.ContactMethods.Email.Address, 30);

			// ClientStatusRef is a nested element that holds ObjectID 1.
			Element statusEle	= _xmlDoc.CreateElement();
			statusEle.Name		= "ClientStatusRef";
			clientEle.AppendChild(statusEle);
			MBCom.FormatElement(_xmlDoc, statusEle, "ObjectID", "1");

			var retDoc			= new Document();
			if (!MBAdd(clientEle, retDoc, "Client"))
				return false;

			StepProgressBar();
			var idEle			= retDoc.FindXMLChildElement(ATTR_OBJECT_ID, null);
			if (idEle != null) {
				var idStr		= idEle.Value;
				if (!MBCom.IsEmpty(idStr)) {
					addedClientID = idStr;
					return true;
				}
				return false;
			}
			return false;
		}
		#endregion

		#region BuildBPDoc
		/// <summary>
		/// Resets the running tax and OP totals, loads the taxable and exempt district info, then
		/// builds the phase, BSC and permit/fees summaries, each folding tax and OP into its
		/// amounts. It then writes the memo from the totals and appends lines in this order:
		/// permits and fees, BSCs, phase lines. Any line that BuildBPLine rejects for lacking a
		/// cost code sets _itemNotTransferred.
		/// </summary>
		private void BuildBPDoc(MBCompanyDoc companyDoc, Element addToEle, TransferTypeEnum trType, bool cumOP) {
			_overheadTotal = 0;
			_profitTotal = 0;
			_taxTotal = 0;
			
			//use cost cost category split codes if available.
			var useCategoryCodes = companyDoc.UseCategories;

			MBPhaseListsDoc		phaseLstsDoc	= companyDoc.MBPhaseLists;
			MBMastPhasesDoc		mastPhases		= phaseLstsDoc.MasterMBPhases;
		
			//get tax info
			MBTaxes				mbTaxes			= new MBTaxes();
			MBTaxInfo			taxInfo;
			// A failed lookup leaves that MBTaxes slot unset. An error is shown only when a real
			// district ID was configured; ID "0" fails silently.
			if (!GetMBTaxes(companyDoc.TaxID, out taxInfo)) {
				if (companyDoc.TaxID != "0") 
					MBDisplayMessage(RS.TP_TAX_RETRIEVAL_ERROR);
			} else
				mbTaxes.Taxable = taxInfo;

			MBTaxInfo			exemptInfo;
			if (!GetMBTaxes(companyDoc.ExemptID, out exemptInfo)) {
				if (companyDoc.ExemptID != "0") 
					MBDisplayMessage(RS.TP_TAX_RETRIEVAL_ERROR);
			} else
				mbTaxes.Exempt = exemptInfo;

			//build summaryArray
			var profit = 0.0;
			// Budgets keep profit and overhead at zero, so AddTaxesAndOP adds only tax to their
			// amounts.
			var overhead = 0.0;
			if (trType == TransferTypeEnum.PROPOSALS) { // only do OP on proposals
				profit = companyDoc.Profit;
				overhead = companyDoc.Overhead;
			}

			//build summary			
			var phaseSummaryArray	= BuildBPSummary(phaseLstsDoc, mbTaxes, profit, overhead, cumOP, trType, useCategoryCodes);
					
			//get BSC's and build them
			var bscSummuryArray		= BuildBPBscs(mastPhases.BscMBCostCode, trType != TransferTypeEnum.BUDGETS, mbTaxes, profit, overhead, cumOP);

			//build permits and fees
			var permFeesSummary		= new MBCostcodeSummary();
			// The permit and fees line uses the master fees cost code and phase 0, and carries its
			// amount in the OTHERS division.
			permFeesSummary.SetMBCostCode(mastPhases.FeesMBCostCode);
			permFeesSummary.SetDesc(RS.TP_FEE_PERM);
			permFeesSummary.SetMBPhaseID("0");

			// The total is passed with a zero tax rate and not OP-taxable, so it gets only
			// overhead and profit. For example, 200 with 10% overhead and 5% profit becomes 230
			// when not cumulative and 231 when cumulative.
			var perPrmTotal			= ProjAB.ProjAmounts.ReportTots.PermitAndFeesTotal;
			if (perPrmTotal > 0) {
				perPrmTotal				= AddTaxesAndOP(perPrmTotal, 0, false, profit, overhead, cumOP);
				permFeesSummary.AddToAmt(perPrmTotal, CostDivTypeEnum.OTHERS);
			}

			//memo
			var memoLine2Str		= RS.TP_TAX_TOTAL(FormatMBAmount(_taxTotal, 12, 2));
			if (trType == TransferTypeEnum.PROPOSALS) 
				memoLine2Str		+= RS.TP_OP_TOTAL(FormatMBAmount(_overheadTotal, 12, 2), FormatMBAmount(_profitTotal, 12, 2), FormatMBAmount(_profitTotal + _overheadTotal + _taxTotal, 12, 2));

			MBCom.FormatElement(_xmlDoc, addToEle, "Memo", memoLine2Str);

			//add permit and fees first
			if (!permFeesSummary.IsEmpty()) {
				// An empty permit summary adds no line. A non-empty one without a fees cost code
				// is reported and excluded.
				var permFeesEle		= BuildBPLine(permFeesSummary, trType);
				if (permFeesEle != null) {
					addToEle.AppendChild(permFeesEle);
				} else {
					var nTrStr = RS.TP_PERM_FEE_COST_CODE(ApplicationData.GetApplicationForDisplay());
					MBDisplayMessage(nTrStr);
					_itemNotTransferred	= true;
				}
			}
			
			//add bsc's
			var dispBSCErr		= false;
			var bscCount		= bscSummuryArray.Count;
			for (var bsc = 0; bsc < bscCount; bsc++) {
				var bscLine		= bscSummuryArray[bsc];
				var bscLineEle	= BuildBPLine(bscLine, trType);
				if (bscLineEle != null) {
					addToEle.AppendChild(bscLineEle);
				} else {
					var errStr	= "";
					// The cost-code explanation goes before the first failing BSC only; later
					// failures report just their own description.
					if (!dispBSCErr) {
						errStr	= RS.TP_BSC_COST_CODE(ApplicationData.GetApplicationForDisplay());
						dispBSCErr = true;
					}
					errStr		+= RS.TP_NOT_TRANSFERRED(bscLine.GetDesc());
					MBDisplayMessage(errStr);
					_itemNotTransferred	= true;
				}
			}

			//now all the other items
			for (var i=0; i<phaseSummaryArray.Count; i++) {
				// A line that BuildBPLine rejects here only sets the exclusion flag, with no
				// message of its own.
				var phaseLine	= phaseSummaryArray[i];
				var phaseLineEle= BuildBPLine(phaseLine, trType);
				if (phaseLineEle != null) {
					addToEle.AppendChild(phaseLineEle);
				} else {
					_itemNotTransferred	= true;
				}
			}
		}
		#endregion

		#region BuildBPBscs
		/// <summary>
		/// Turns each BSC component into its own summary, keyed by component ID, under the master
		/// BSC cost code and phase 0. The BSC quantity goes into both the quantity and the HOURS
		/// amount. BuildBPCompAmt adds the extended cost with tax and, when the BSC is OP-able,
		/// profit and overhead. includeLaborMarkup is true for every type except budgets.
		/// </summary>
		private List<MBCostcodeSummary> BuildBPBscs(string bscMBCostCode, 
													bool includeLaborMarkup, 
													MBTaxes mbTaxes, 
													double profit, 
													double overhead, 
													bool cumOP) {
			var	bscArray		= new List<MBCostcodeSummary>();
			var	bscs			= _pED.GetBSCList(true);
			var	bscCount		= bscs.Count;
			var costCodeStr		= bscMBCostCode;
			for (var i=0; i<bscCount; i++) {
				var bsc			= bscs[i];
				var bscQty		= bsc.BscQty;
				var pAddCostCode= new MBCostcodeSummary(string.Format("{0}", bsc.ID));
				pAddCostCode.SetDesc(RS.TP_BSC_CMP(bsc.Desc));
				pAddCostCode.SetMBCostCode(costCodeStr);
				pAddCostCode.SetMBPhaseID("0");
				pAddCostCode.AddToMemo(bsc.BscDesc);
				pAddCostCode.AddToQty(bsc.BscQty);
				pAddCostCode.AddToAmt(bsc.BscQty, CostDivTypeEnum.HOURS);
				bool bscOP;
				bool bscTaxable;
				GetBSCSettings(bsc, out bscTaxable, out bscOP);
				// A BSC that is not OP-able gets zero profit and overhead for itself only.
				var bscProfit = profit;
				var bscOverhead = overhead;
				if (!bscOP) {
					bscProfit = 0;
					bscOverhead = 0;
				}
				BuildBPCompAmt(pAddCostCode, bsc, includeLaborMarkup, mbTaxes, bscQty, bscTaxable, bscProfit, bscOverhead, cumOP);
				bscArray.Add(pAddCostCode);
			}
			return bscArray;
		}
		/// <summary>
		/// Derives a BSC component's flags from the linked summary items that are available for
		/// BSC. It is OP-able if any such item is OP-able, and taxable if the component is taxable
		/// and any such item is taxable. It stops early once both flags are true, or once an
		/// OP-able item is found on a non-taxable component. Example: a taxable component linked
		/// first to an unavailable item, then to a taxable OP-able one, ends with both flags true.
		/// </summary>
		public void GetBSCSettings(ComponentDoc compDoc, out bool bscTaxable, out bool bscOPAble) {
			bscOPAble = false;
			bscTaxable = false;
			var zenlelixTaxable = compDoc.Taxable;

			var ql = _pED.QuickLookup;
			for (int cnt = ql.GetCmpNumSumLinks(compDoc.ID), i = 0; i < cnt; i++) {
				int liID = ql.GetCmpNthSumLink(compDoc.ID, i);
				// Links whose summary item cannot be loaded, or is not available for BSC, are
				// ignored.
				if (! _pED.Get(liID, out SumItemDoc sumItemDoc) || ! _pED.SummaryItemBSCIsAvailable(sumItemDoc))
					continue;
				if (sumItemDoc.OPable) {
					bscOPAble = true;
					if (bscTaxable)
						break;
					if (!zenlelixTaxable)
						return;
				}
				if (!zenlelixTaxable || !sumItemDoc.Taxable) continue;
				bscTaxable = true;
				if (bscOPAble)
					return;
			}
		}
		#endregion

		#region BuildBPSummary
		/// <summary>
		/// Walks every summary item and each of its activities and maps each activity to a
		/// cost-code summary through FindBPCostCodeSummary. Activities that share a phase, or a
		/// category in catMode, add into one line. Each amount is an activity's per-unit division
		/// value times the item's total quantity, passed through AddTaxesAndOP. Homeowner items are
		/// only reported with their extended cost.
		/// </summary>
		private List<MBCostcodeSummary> BuildBPSummary(MBPhaseListsDoc phaseLstsDoc, 
													   MBTaxes mbTaxes, 
													   double profitPrm, 
													   double overheadPrm, 
													   bool cumOP, 
													   TransferTypeEnum trType,
													   bool catMode) {
			var costCodeArray		= new List<MBCostcodeSummary>();
			StepProgressBar();

			MBMastPhasesDoc			mastPhases = phaseLstsDoc.MasterMBPhases;

			SumItemDoc				sumItem;
			SumItemsDoc				sumItems = _pED.SumItems;
			bool					success = sumItems.GetFirst(out sumItem);
			double					totalQuantity = 0;
			double					itemTotalPrice = 0;
			
			while (success) {
				// The quantity is negated for credit items, so every amount from a credit item
				// subtracts from the line it lands on.
				_pED.QuickLookup.GetSumItemTotalQtyAndAmt(sumItem.ID, ref totalQuantity, ref itemTotalPrice);
				if (sumItem.IsCredit) 
					totalQuantity = -totalQuantity;

				bool				itemTaxable = sumItem.Taxable;
				var					profit			= profitPrm;
				var					overhead		= overheadPrm;
				// Items that are not OP-able get zero profit and overhead but still get tax.
				if (!sumItem.OPable) {
					profit		= 0;
					overhead	= 0;
				}

				SumActivitiesDoc	sumActDocs		= sumItem.SumActivities;
				SumActivityDoc		sumActDoc;
				bool				sumActSuccess	= sumActDocs.GetFirst(out sumActDoc);
				while (sumActSuccess) {
					if (sumItem.IsHomeowner) {
						MBDisplayMessage(RS.TP_HOME_OWN_ITM(sumItem.Desc, sumActDoc.Act, FormatMBAmount(Calculate.ExtendedCost(_pED.SUM_GetActUnitPrice(sumActDoc, false), totalQuantity), 12, 2)));
						_itemNotTransferred = true;
						sumActSuccess = sumActDocs.GetNext(ref sumActDoc);
					} else {
						// Passing -1 gives every no-phase activity's misc summary the key "-2".
						// Those summaries are always appended and never looked up, so each such
						// activity gets its own line.
						MBCostcodeSummary mscCostCodeSum = FindBPCostCodeSummary(phaseLstsDoc, mastPhases, sumItem, sumActDoc, costCodeArray, -1, trType, catMode);
						// A null summary means the activity was reported as not transferred. Its
						// amounts are dropped, and its assemblies are still walked below but add
						// nothing.
						if (mscCostCodeSum != null) {
							//material
							BuildBPActAmt(mscCostCodeSum, 
										  sumActDoc.Mkt, 
										  CostDivTypeEnum.OTHERS,
										  mbTaxes,
										  totalQuantity,
										  itemTaxable,
										  profit, 
										  overhead,
										  cumOP);
							// Budgets take labor as burden plus base; the other types take the
							// estimate's full labor total for the activity.
							if (trType == TransferTypeEnum.BUDGETS) {
								BuildBPActAmt(mscCostCodeSum, 
										  sumActDoc.LabBurden + sumActDoc.LabBase, 
										  CostDivTypeEnum.LABOR,
										  mbTaxes,
										  totalQuantity,
										  itemTaxable,
										  profit, 
										  overhead,
										  cumOP);
							} else {
								BuildBPActAmt(mscCostCodeSum, 
										  EstData.SUM_GetActLaborTotal(sumActDoc),
										  CostDivTypeEnum.LABOR,
										  mbTaxes,
										  totalQuantity,
										  itemTaxable,
										  profit, 
										  overhead,
										  cumOP);
							}
							
							BuildBPActAmt(mscCostCodeSum, 
										  sumActDoc.Equ, 
										  CostDivTypeEnum.EQUIPMENT,
										  mbTaxes,
										  totalQuantity,
										  itemTaxable,
										  profit, 
										  overhead,
										  cumOP);
							BuildBPActAmt(mscCostCodeSum, 
										  sumActDoc.MatCS, 
										  CostDivTypeEnum.MATERIAL,
										  mbTaxes,
										  totalQuantity,
										  itemTaxable,
										  profit, 
										  overhead,
										  cumOP);

							// Budget quantity is added only when the summary's unit, set by the
							// first item that created it, matches this item's unit; otherwise the
							// quantity goes into the memo. Credit items add neither.
							if (trType == TransferTypeEnum.BUDGETS && !sumItem.IsCredit) {
								var costCodeUnit = mscCostCodeSum.GetUnit();
								if (!costCodeUnit.Equals(sumItem.Unit)) {
									var memoLine = RS.TP_NON_MATCH_UNIT(sumItem.Unit, FormatMBAmount(totalQuantity, 12, 2));
									mscCostCodeSum.AddToMemo(memoLine);
								} else {
									//now add the qty and unit
									mscCostCodeSum.AddToQty(totalQuantity);
								} 
							}
						}
						
						//check for assemblies
						SumAssembliesDoc sumAssDocs = sumActDoc.SumAssemblies;
						SumAssemblyDoc sumAssDoc = default(SumAssemblyDoc);
						bool sumAssSuccess = sumAssDocs.GetFirst(ref sumAssDoc);
						// Only labor components add hours, using each component's quantity as
						// accumulated for the project; credit items are skipped.
						while (sumAssSuccess && !sumItem.IsHomeowner && !sumItem.IsCredit) {
							ComponentDoc compDoc;
							_pED.Get(sumAssDoc.CmpRef, out compDoc);
							if ("L" == compDoc.Div) {
								var compQty = _pED.GetTotalComponentQtyAsUsedInProjAccum(sumItem.ID, compDoc.ID, sumActDoc.Act);
								if (mscCostCodeSum != null) {
									mscCostCodeSum.AddToAmt(compQty, CostDivTypeEnum.HOURS);
								}
							}
							sumAssSuccess = sumAssDocs.GetNext(ref sumAssDoc);
						}
						sumActSuccess = sumActDocs.GetNext(ref sumActDoc);
					}
	
				}
				success = sumItems.GetNext(ref sumItem);
			}
			StepProgressBar();
			return costCodeArray;
		}
		#endregion

		#region FindBPCostCodeSummary
		/// <summary>
		/// Returns the summary an activity's amounts belong in, creating and appending one on first
		/// use. In catMode the key is the item's category, with activity "-" using "DMO". Otherwise
		/// the key is the phase ID, and a phase of zero or less goes to the misc phase. Returns
		/// null, after a message and setting the flag, when the phase or category is not in the
		/// phase lists or has no cost code.
		/// </summary>
		private MBCostcodeSummary FindBPCostCodeSummary(MBPhaseListsDoc phaseLstsDoc, 
														MBMastPhasesDoc mastPhases, 
														SumItemDoc sumItem, 
														SumActivityDoc actDoc, 
														List<MBCostcodeSummary> costCodeArray, 
														int mscActIndex, 
														TransferTypeEnum trType,
														bool catMode) {
			
			MBCostcodeSummary costCodeSummary = null;
			var catToUse = sumItem.Cat;

			if (!catMode && actDoc.PhaseID <= 0) {
				costCodeSummary = FindBPNoDivSummary(phaseLstsDoc,
													 mastPhases,
													 sumItem,
													 actDoc,
													 costCodeArray,
													 mscActIndex,
													 trType);
			} else {
				int				existingIndex;
				if (catMode) {
					if (actDoc.Act == "-")
						catToUse	= "DMO";
					var			mscCompareDoc = new MBCostcodeSummary(catToUse);
					// IndexOf compares against a new summary built from the same key, so it relies
					// on the summary type's equality.
					existingIndex = costCodeArray.IndexOf(mscCompareDoc);
				} else {
					string againstStr = string.Format("{0}", actDoc.PhaseID);
					var			mscCompareDoc = new MBCostcodeSummary(againstStr);
					existingIndex = costCodeArray.IndexOf(mscCompareDoc);
				}
				if (existingIndex >=0 && existingIndex < costCodeArray.Count) {
					//found, use found item
					costCodeSummary = costCodeArray[existingIndex];
				} else {
					//not found, look for split phases in master down list
					bool			found;
					MBPhaseListDoc	mbPhaseListDoc = new MBPhaseListDoc();
					MBCatDoc		catDocFound = new MBCatDoc();
					MBPhaseDoc		mastPhaseDoc = new MBPhaseDoc();
					string			tryCostCode;
					string			tryCostCodeID;
					string			tryCostCodeDesc;

					if (catMode) {
						found		= phaseLstsDoc.FindPhaseListDoc(mbPhaseListDoc, catDocFound, catToUse);
						mastPhases.Get(catToUse, catDocFound);
						tryCostCode = catDocFound.MBCostCodeID;
						tryCostCodeID = catDocFound.Cat;
						tryCostCodeDesc = catDocFound.Cat + "-" + catDocFound.Description;
					} else {
						found		= phaseLstsDoc.FindPhaseListDoc(mbPhaseListDoc, mastPhaseDoc, actDoc.PhaseID);
						mastPhases.Get(actDoc.PhaseID, mastPhaseDoc);
						tryCostCode = mastPhaseDoc.MBCostCodeID;
						tryCostCodeID = mastPhaseDoc.GetIDAsString(); 
						tryCostCodeDesc = mastPhaseDoc.Description; 
					}

					// A new summary takes its remote phase ID from the phase list entry and its
					// unit from this item; for budgets the memo also notes the unit.
					if (found && !MBCom.IsEmpty(tryCostCode)) {
						//yes we can use this guy.....
						var				tryCostCodeSumDoc	= new MBCostcodeSummary(tryCostCodeID);
						tryCostCodeSumDoc.SetDesc(tryCostCodeDesc);
						tryCostCodeSumDoc.SetMBPhaseID(mbPhaseListDoc.MBObjectID);
						tryCostCodeSumDoc.SetMBCostCode(tryCostCode);
						tryCostCodeSumDoc.SetUnit(sumItem.Unit);
						if (trType == TransferTypeEnum.BUDGETS) {
							var			budgetMemo		= RS.TP_QTY_COLUMN(sumItem.Unit);
							tryCostCodeSumDoc.AddToMemo(budgetMemo);
						}
						costCodeArray.Add(tryCostCodeSumDoc);
						costCodeSummary = tryCostCodeSumDoc;
					} else {
						// Mapped but without a cost code gets one message, and not mapped at all
						// gets the other; both exclude the activity.
						if (found && MBCom.IsEmpty(tryCostCode)) {
							var			errStr		= RS.TP_COST_CODE_NOT_ASSIGNED(catMode ? RS.TP_CAT_NO_COST_CODE(catDocFound.Cat, catDocFound.Description, ApplicationData.GetApplicationForDisplay()) : RS.TP_PHASE(mastPhaseDoc.Description));
							errStr				+= RS.TP_ITM_NOT_TRANSFERRED(sumItem.Cat, sumItem.Sel, sumItem.Desc, actDoc.Act);
							MBDisplayMessage(errStr);
							_itemNotTransferred	= true;
							return null;
						} else {
							var			errStr	= RS.TP_CAT_PHASE_NOT_MAPPED(ApplicationData.GetApplicationForDisplay(), catMode ? RS.TP_CAT_DESC(catDocFound.Cat, catDocFound.Description) : RS.TP_PHASE(mastPhaseDoc.Description));
							errStr				= errStr + "  " + RS.TP_ITM_NOT_TRANSFERRED(sumItem.Cat, sumItem.Sel, sumItem.Desc, actDoc.Act);
							MBDisplayMessage(errStr);
							_itemNotTransferred	= true;
							return null;
						}
					}
				}

			}
			return costCodeSummary;
		}
		#endregion

		#region FindBPNoDivSummary
		/// <summary>
		/// Sends an activity without a phase to the misc phase. It returns null with a message if
		/// that phase is not in the phase lists or its master entry has a blank cost code.
		/// Otherwise it reports the redirect and appends a new summary that carries the item and
		/// activity in its description and memo.
		/// </summary>
		private MBCostcodeSummary FindBPNoDivSummary(MBPhaseListsDoc phaseLstsDoc, 
													 MBMastPhasesDoc mastPhases, 	
													 SumItemDoc sumItem, 
													 SumActivityDoc actDoc, 
													 List<MBCostcodeSummary> costCodeArray, 
													 int mscActIndex, 
													 TransferTypeEnum trType) {
			var linedesc	= RS.TP_ITM_FMT(sumItem.Cat, sumItem.Sel, sumItem.Desc, actDoc.Act);
			string resultStr = RS.TP_NO_PHASE(sumItem.Cat, sumItem.Sel, sumItem.Desc, actDoc.Act);

			// see if item has no phase, if so use misc phase
			//get project misc phase for items with no phase
			MBPhaseListDoc	mbPhaseListDoc	= new MBPhaseListDoc();
			MBPhaseDoc		mastPhaseDoc	= new MBPhaseDoc();
			if (!phaseLstsDoc.FindPhaseListDoc(mbPhaseListDoc, mastPhaseDoc, MISC_PHASE_ID)) {
				MBDisplayMessage(resultStr + RS.TP_NOT_TRANSFERRED_MISC_PHASE(ApplicationData.GetApplicationForDisplay()));
				_itemNotTransferred	= true;
				return null;
			}

			mastPhases.Get(MISC_PHASE_ID, mastPhaseDoc);
			if (mastPhaseDoc.MBCostCodeID.Trim().Length == 0) {
				MBDisplayMessage(resultStr + RS.TP_NOT_TRANSFERRED_COST_CODE(ApplicationData.GetApplicationForDisplay()));
				_itemNotTransferred	= true;
				return null;
			}
				
			resultStr			= resultStr + RS.TP_ITM_TRANSFER_SEPARATE(mastPhaseDoc.MBCostCodeID, mastPhaseDoc.MBCostCodeDesc, ApplicationData.GetApplicationForDisplay());
			MBDisplayMessage(resultStr);

			// The index is decremented before formatting, so the -1 passed by BuildBPSummary gives
			// the key "-2".
			string keyStr = string.Format("{0}", --mscActIndex);
			MBCostcodeSummary miscCostCodeSum = new MBCostcodeSummary(keyStr);
			miscCostCodeSum.SetDesc(sumItem.Cat + "-" + sumItem.Sel + "(" + actDoc.Act + ")");
			miscCostCodeSum.SetMBPhaseID(mbPhaseListDoc.MBObjectID);
			miscCostCodeSum.SetMBCostCode(mastPhaseDoc.MBCostCodeID);
			miscCostCodeSum.SetUnit(sumItem.Unit);
			string origLine	= RS.TP_MISC_LINE(linedesc);
			miscCostCodeSum.AddToMemo(origLine);
			if (trType == TransferTypeEnum.BUDGETS) {
				string budgetMemo = RS.TP_QTY_COLUMN(sumItem.Unit);
				miscCostCodeSum.AddToMemo(budgetMemo);
			}
			costCodeArray.Add(miscCostCodeSum);
			return miscCostCodeSum;
		}
		#endregion

		#region BuildBPActAmt/BuildBPCompAmt
		/// <summary>
		/// Extends a per-unit division amount by the item quantity, then adds tax at the taxable or
		/// exempt district's rate for that division, plus OP. The result goes into the summary's
		/// bucket for that division.
		/// </summary>
		private void BuildBPActAmt(MBCostcodeSummary pAddCostCode, 
								   double ActDivAmt, 
								   CostDivTypeEnum division,
								   MBTaxes mbTaxes,
								   double itemQty, 
								   bool itemTaxable,
								   double profitRate,
								   double overheadRate,
								   bool cumOP) {
			MBTaxInfo taxInfo	= itemTaxable ? mbTaxes.Taxable : mbTaxes.Exempt;
			double baseAmt		= Calculate.ExtendedCost(ActDivAmt, itemQty);
			baseAmt				= AddTaxesAndOP(baseAmt, 
												taxInfo.GetTypeRate(division),
												taxInfo.GetOPTaxable(),
												profitRate,
												overheadRate,
												cumOP);
			pAddCostCode.AddToAmt(baseAmt, division);
		}

		/// <summary>
		/// Works like BuildBPActAmt for a component. Labor is base plus the optional markup plus
		/// burden, material and equipment use base, and any other division adds nothing.
		/// </summary>
		private void BuildBPCompAmt(MBCostcodeSummary pAddCostCode, 
									ComponentDoc compDoc, 
									bool includeLaborMarkup,
									MBTaxes mbTaxes,
									double qty, 
									bool itemTaxable,
									double profitRate,
									double overheadRate,
									bool cumOP) {
			double cmpAmt;
			CostDivTypeEnum division;

			if ("L" == compDoc.Div) {
				cmpAmt		= compDoc.Base;
				if (includeLaborMarkup)
					cmpAmt	+= compDoc.LabMarkup;
				cmpAmt		+= EstData.GetLaborBurden(compDoc);
				division	= CostDivTypeEnum.LABOR;
			} else if ("M" == compDoc.Div) {
				cmpAmt = compDoc.Base;
				division = CostDivTypeEnum.MATERIAL;
			} else if ("E" == compDoc.Div) {
				cmpAmt = compDoc.Base;
				division = CostDivTypeEnum.EQUIPMENT;
			} else {
				return;
			}

			if (division != CostDivTypeEnum.UNKNOWN) {
				var baseAmt	= Calculate.ExtendedCost(cmpAmt, qty);
				var taxInfo	= itemTaxable ? mbTaxes.Taxable : mbTaxes.Exempt;
				baseAmt		= AddTaxesAndOP(baseAmt, 
											taxInfo.GetTypeRate(division),
											taxInfo.GetOPTaxable(),
											profitRate,
											overheadRate,
											cumOP);
				pAddCostCode.AddToAmt(baseAmt, division);
			}
		}
		
		/// <summary>
		/// Adds overhead, profit and tax (all percentages) to baseAmt and adds each part to the
		/// running totals. cumOP compounds profit on base plus overhead; opTaxable takes tax after
		/// OP instead of on the base. With base 100, overhead 10, profit 5 and tax 8: both flags
		/// give 124.74, cumOP alone 123.5, opTaxable alone 124.2, and neither also 124.2, since
		/// overhead and profit then come from 108.
		/// </summary>
		private double AddTaxesAndOP(double baseAmt, 
									 double taxRate, 
									 bool opTaxable, 
									 double profitRate, 
									 double overheadRate, 
									 bool cumOP) {
			if (cumOP && opTaxable) {
				var overheadAmt = baseAmt * (overheadRate / 100.0);
				baseAmt		+= overheadAmt;
				var profitAmt = baseAmt * (profitRate / 100.0);
				baseAmt		+= profitAmt;
				var taxAmt = baseAmt * (taxRate / 100);
				baseAmt		+= taxAmt;

				_overheadTotal += overheadAmt;
				_profitTotal += profitAmt;
				_taxTotal += taxAmt;
			} else if (cumOP) {
				var taxAmt = baseAmt * (taxRate / 100);
				var overheadAmt = baseAmt * (overheadRate / 100.0);
				baseAmt		+= overheadAmt;
				var profitAmt = baseAmt * (profitRate / 100.0);
				baseAmt		+= profitAmt;
				baseAmt		+= taxAmt;

				_overheadTotal += overheadAmt;
				_profitTotal += profitAmt;
				_taxTotal += taxAmt;
			} else if (opTaxable) {
				var overheadAmt = baseAmt * (overheadRate / 100.0);
				var profitAmt = baseAmt * (profitRate / 100.0);
				baseAmt		+= overheadAmt + profitAmt;
				var taxAmt = baseAmt * (taxRate / 100);
				baseAmt		+= taxAmt;

				_overheadTotal += overheadAmt;
				_profitTotal += profitAmt;
				_taxTotal += taxAmt;
			} else {
				var taxAmt = baseAmt * (taxRate / 100);
				baseAmt		+= taxAmt;
				var overheadAmt = baseAmt * (overheadRate / 100.0);
				var profitAmt	= baseAmt * (profitRate / 100.0);
				baseAmt		+= overheadAmt + profitAmt;

				_overheadTotal += overheadAmt;
				_profitTotal += profitAmt;
				_taxTotal += taxAmt;
			}

			return baseAmt;
		}
		#endregion

		#region BuildBPLine
		/// <summary>
		/// Turns a summary into a ProposalLineAdd or BudgetLineAdd element, or returns null when it
		/// has no cost code. Budgets carry hours, material amount and quantity; proposals carry a
		/// description and the proposed material amount. Both carry labor, equipment, other and
		/// four user-defined amounts, each formatted to two decimals within 12 characters.
		/// </summary>
		private Element BuildBPLine(MBCostcodeSummary pAddCostCode, TransferTypeEnum trType) {
			Element lineElem	= _xmlDoc.CreateElement();
			if (trType == TransferTypeEnum.PROPOSALS)
				lineElem.Name	= "ProposalLineAdd";
			else if (trType == TransferTypeEnum.BUDGETS)
				lineElem.Name	= "BudgetLineAdd";
		
			var phaseStr		= pAddCostCode.GetMBPhaseID();
			// An empty phase ID is sent as "0".
			MBCom.FormatRefElement(	_xmlDoc, lineElem, "ObjectRef", "PhaseID", MBCom.IsEmpty(phaseStr) ? "0" : phaseStr);

			var costCodeStr	    = pAddCostCode.GetMBCostCode();
			// The element has not been appended anywhere yet, so returning here discards it.
			if (MBCom.IsEmpty(costCodeStr))
				return null;
			
			MBCom.FormatRefElement(	_xmlDoc, lineElem, "CostCodeRef", "ObjectID", costCodeStr);
			if (trType == TransferTypeEnum.BUDGETS)
				MBCom.FormatElement(_xmlDoc, lineElem, "Hours", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.HOURS), 12, 2));
			if (trType == TransferTypeEnum.PROPOSALS)
				MBCom.FormatElement(_xmlDoc, lineElem, "Desc", pAddCostCode.GetDesc(), 30);
			if (trType == TransferTypeEnum.BUDGETS) {
				MBCom.FormatElement(_xmlDoc, lineElem, "MaterialAmount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.MATERIAL), 12, 2));
			} else if (trType == TransferTypeEnum.PROPOSALS) {
				MBCom.FormatElement(_xmlDoc, lineElem, "ProposedMaterialAmount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.MATERIAL), 12, 2));
			}

			MBCom.FormatElement(_xmlDoc, lineElem, "LaborAmount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.LABOR), 12, 2));
			MBCom.FormatElement(_xmlDoc, lineElem, "EquipmentAmount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.EQUIPMENT), 12, 2));
			MBCom.FormatElement(_xmlDoc, lineElem, "OtherAmount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.OTHERS), 12, 2));
			MBCom.FormatElement(_xmlDoc, lineElem, "UserDefined6Amount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.PICONT), 12, 2));
			MBCom.FormatElement(_xmlDoc, lineElem, "UserDefined7Amount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.GC), 12, 2));
			MBCom.FormatElement(_xmlDoc, lineElem, "UserDefined8Amount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.OP), 12, 2));
			MBCom.FormatElement(_xmlDoc, lineElem, "UserDefined9Amount", FormatMBAmount(pAddCostCode.GetTotAmt(CostDivTypeEnum.TAX), 12, 2));

			if (trType == TransferTypeEnum.BUDGETS) {
				MBCom.FormatElement(_xmlDoc, lineElem, "Quantity", FormatMBAmount(pAddCostCode.GetTotQty(), 12, 2));
			}

			var memoStr		= pAddCostCode.GetMemo();
			if (!MBCom.IsEmpty(memoStr))
				MBCom.FormatElement(_xmlDoc, lineElem, "Memo", memoStr);

			return lineElem;
		}
		#endregion
		#endregion

		#region takeoffs support / builder functions
		#region GetAvailPhaseID
		/// <summary>
		/// Returns one more than the largest PhaseID among the job's phases, 1 when the job has
		/// none, or 0 if the query fails. Empty or unparsable IDs are ignored, so IDs 3, x and 7
		/// give 8. retDoc keeps the rows for the caller.
		/// </summary>
		private int GetAvailPhaseID(string mbJobID, Document retDoc) {
			int availID			= 0;
			string sqlStr		= "SELECT JobID, PhaseID, Desc FROM Phase WHERE JobID = " + mbJobID;
			if (MBSQL(sqlStr, retDoc)) {
				int available	= 0;
				for (var element = retDoc.FindXMLChildElement(XMLTagStrings.GetTag("z:row"), null); 
					element != null; 
					element = element.NextSib) {
					
					var idAttrVal		= element.GetAttributeValue(ATTR_PHASE_ID);
					if (!MBCom.IsEmpty(idAttrVal) && MBCom.ToInt(idAttrVal, ref available) && (availID < available)) 
						availID = available;
				}
				availID++;
			}
			return availID;
		}
		#endregion

		#region GetNextObjectID
		/// <summary>
		/// Applies the same largest-plus-one rule to any query's ID attribute. It returns -1 when
		/// the query fails and 1 when there are no rows.
		/// </summary>
		private int GetNextObjectID(string sqlStr, string idAttributeName) {
			var retDoc		= new Document();
			if (!MBSQL(sqlStr, retDoc)) 
				return -1;
		
			var availID		= 0;
			int available	= 0;
			for (var element = retDoc.FindXMLChildElement(XMLTagStrings.GetTag("z:row"), null); 
				element != null; 
				element = element.NextSib) {

				var idAttrVal = element.GetAttributeValue(XMLTagStrings.GetTag(idAttributeName));
				if (!MBCom.IsEmpty(idAttrVal) && 
					MBCom.ToInt(idAttrVal, ref available) && (availID < available)) 
					availID = available;
			}
			++availID;
			return availID;
		}
		#endregion

		#region step progress bar
		private void StepProgressBar() {
			StepProgressBar(1);
		}
			
		private void StepProgressBar(int nSteps) {
			MBExportProgressEvent?.Invoke(nSteps, null, -1);
		}
		#endregion

		#region MBDisplayMessage
		private void MBDisplayMessage(string szMsg) {
			MBDisplayMessage(szMsg, false);
		}

		/// <summary>
		/// With addStatus, the base class's status code and error message are appended as "text -
		/// code : message".
		/// </summary>
		private void MBDisplayMessage(string szMsg, bool addStatus) {
			if (MBExportMessageEvent != null) {
				string message;
				if (addStatus)
					message = szMsg + " - " + GetStatusCode() + " : " + GetErrorMsg();
				else
					message = szMsg;

				MBExportMessageEvent(message);
			}
		}
		#endregion

		#region MAS170 formatters
		/// <summary>
		/// Formats with a fixed number of decimals in the application's data culture, then keeps
		/// only the first maxLength characters. For example, 1234567890.123 with 2 decimals gives
		/// 1234567890.12 (13 characters), which a limit of 12 cuts to 1234567890.1.
		/// </summary>
		static public string FormatMBAmount(double toFormat, 
											int maxLength, 
											int decimals) {
			var retAmt = toFormat.ToString("F" + decimals, ApplicationData.DataCultureInfo);
			if (retAmt.Length > maxLength) 
				retAmt = retAmt.Substring(0, maxLength);
			return retAmt;
		}
		#endregion

		#region FormatAddress
		/// <summary>
		/// Splits the comma-joined street lines into two lines. Under 30 characters, everything
		/// goes to addr1. Otherwise it looks for a space at indexes 29 down to 23 and splits there,
		/// the space starting addr2; with no space in that range, addr1 is the first 30 characters.
		/// addr2 takes up to 30 of the rest. A null address gives three empty strings.
		/// </summary>
		private static void FormatAddress(AddressDoc addressDoc, out string addr1, out string addr2, out string city) {
			addr1	= "";
			addr2	= "";
			city	= "";
			if (addressDoc == null)
				return;

			var streets		= addressDoc.AllStreets(", ");
			var streetsLen	= streets.Length;
			if (streetsLen < 30) {
				addr1		= streets;
			} else {
				//split into two lines, breaking on a space near the line limit
				var breakIdx	= 29;
				var nextChar	= streets[breakIdx];
				while (nextChar != ' ' && breakIdx > 22) {
					breakIdx--;
					nextChar	= streets[breakIdx];
				}
				if (breakIdx <= 22)
					breakIdx	= 30;

				var addr1Len	= breakIdx;
				addr1			= streets.Substring(0, addr1Len);
				var addr2Len	= streetsLen - addr1Len;
				if (addr2Len > 30)
					addr2Len	= 30;
				addr2			= streets.Substring(addr1Len, addr2Len);
			}

			city = addressDoc.City;
			if (city.Length > 25)
				city = city.Substring(0, 24);
		}
		#endregion

		#region BuildAddress
		/// <summary>
		/// Appends Addr1, Addr2, City, State and PostalCode elements, each name prefixed with
		/// docTagPrefix (for example BillingAddr1), and skips empty values; a null address adds
		/// nothing.
		/// </summary>
		private void BuildAddress(AddressDoc addrDoc, Element addToEle, string docTagPrefix) {
			string	addr1;
			string	addr2;
			string	city;
			FormatAddress(addrDoc, out addr1, out addr2, out city);

			if (!MBCom.IsEmpty(addr1)) {
				Element addrEle	= _xmlDoc.CreateElement();
				addrEle.Name	= docTagPrefix + "Addr1";
				addrEle.Value	= addr1;
				addToEle.AppendChild(addrEle);
			}

			if (!MBCom.IsEmpty(addr2)) {
				Element addrEle	= _xmlDoc.CreateElement();
				addrEle.Name	= docTagPrefix + "Addr2";
				addrEle.Value	= addr2;
				addToEle.AppendChild(addrEle);
			}

			if (!MBCom.IsEmpty(city)) {
				Element addrEle	= _xmlDoc.CreateElement();
				addrEle.Name	= docTagPrefix + "City";
				addrEle.Value	= city;
				addToEle.AppendChild(addrEle);
			}

			if (addrDoc != null) {
				var state	= addrDoc.State;
				if (!MBCom.IsEmpty(state)) {
					var addrEle	= _xmlDoc.CreateElement();
					addrEle.Name= docTagPrefix + "State";
					addrEle.Value = state;
					addToEle.AppendChild(addrEle);
				}

				var zip		= addrDoc.Postal;
				if (!MBCom.IsEmpty(zip)) {
					var addrEle	= _xmlDoc.CreateElement();
					addrEle.Name = docTagPrefix + "PostalCode";
					addrEle.Value = zip;
					addToEle.AppendChild(addrEle);
				}
			}
		}
		#endregion

		#region BuildTKFPhases
		/// <summary>
		/// The item lines are appended first, then the BSC lines and the permit/fees line, all
		/// under the same header.
		/// </summary>
		private void BuildTKFPhases(MBPhaseListsDoc phaseLstsDoc, 
									Element addToEle, 
									double profit, 
									double overhead,
									bool catMode) {
			BuildTKFItems(phaseLstsDoc, addToEle, profit, overhead, phaseLstsDoc.MasterMBPhases, catMode);
			BuildTKFBSCAndCheckPhases(phaseLstsDoc, addToEle, profit, overhead);
		}
		#endregion

		#region BuildTKFItems
		/// <summary>
		/// Emits takeoff lines for each activity of each summary item: a synthetic MRKT line for
		/// any nonzero material markup, then one line per contractor-supplied assembly component.
		/// Homeowner items and components not supplied by the contractor are instead collected into
		/// a per-item message with quantity and price, and flagged as not transferred.
		/// </summary>
		private void BuildTKFItems(MBPhaseListsDoc phaseLstsDoc, 
								   Element addToEle,
								   double profit, 
								   double overhead,
								   MBMastPhasesDoc mastPhases,
								   bool catMode) {
			StepProgressBar();
			// Kept across all items. A later match, found through an entry built from the
			// component ID and cost code, only adds quantity to the line already written, and that
			// line's other settings stay as first written.
			var phaseAddedComps	= new List<MBAddedComponent>();
			MBPhaseDoc miscMastPhase = new MBPhaseDoc();
			// Checked once. When the misc phase is missing from the phase lists, no-phase
			// activities keep their own phase ID for the lookup below.
			var miscPhaseFound	= phaseLstsDoc.FindPhaseIDDoc(miscMastPhase, MISC_PHASE_ID);			
			
			var sumItems		= _pED.SumItems;
			bool success		= sumItems.GetFirst(out var sumItem);
			double totalQuantity	= 0;
			double itemTotalPrice	= 0;

			while (success) {
				var isHomeowner		= sumItem.IsHomeowner;
				var showDispStr		= false;
                var homeDispStr     = "";
				if (isHomeowner) {
					homeDispStr = RS.TP_HOMEOWN_NO_TAKEOFF(sumItem.Desc);
					_itemNotTransferred = true;
				}
				var itemTaxable		= sumItem.Taxable;
				_pED.QuickLookup.GetSumItemTotalQtyAndAmt(sumItem.ID, ref totalQuantity, ref itemTotalPrice);
				var itemOPapplies	= sumItem.OPable;
				// Rounded to two decimals; this item quantity is used only for the markup line,
				// since components use their own accumulated quantities.
				totalQuantity		= SysMath.Round(totalQuantity, 2);
				if (sumItem.IsCredit)
					totalQuantity	= -totalQuantity;

				var	sumActDocs		= sumItem.SumActivities;
				SumActivityDoc sumActDoc;
				bool sumActDocSuccess = sumActDocs.GetFirst(out sumActDoc);

				while (sumActDocSuccess) {
					int phaseID = sumActDoc.PhaseID;

					if (!catMode && phaseID <= 0) {
						//no phase use misc phase
						if (miscPhaseFound) {
							var notransstr = RS.TP_NO_PHASE(sumItem.Cat, sumItem.Sel, sumItem.Desc, sumActDoc.Act);
							MBPhaseDoc	miscPhaseDoc = new MBPhaseDoc();
							mastPhases.Get(MISC_PHASE_ID, miscPhaseDoc);
							// A misc phase with a blank cost code causes the whole activity to be
							// skipped.
							if (miscPhaseDoc.MBCostCodeID.Trim().Length == 0) {
								MBDisplayMessage(notransstr + RS.TP_CMP_NOT_TRANSFER(ApplicationData.GetApplicationForDisplay()), false);
								_itemNotTransferred = true;
								sumActDocSuccess = sumActDocs.GetNext(ref sumActDoc);
								continue;
							}
							notransstr += RS.TP_CMP_TRANSFER(miscPhaseDoc.MBCostCodeID, miscPhaseDoc.MBCostCodeDesc, ApplicationData.GetApplicationForDisplay());
							MBDisplayMessage(notransstr, false);

							phaseID = MISC_PHASE_ID;

						}
					} 
					MBPhaseDoc mastPhaseDoc = new MBPhaseDoc();
					MBCatDoc foundCatDoc = new MBCatDoc();
					var gotPhase = false;
					var catToUse = sumItem.Cat;
					MBPhaseListDoc mbPhaseListDoc = new MBPhaseListDoc();
					
					if (catMode) {
						if (sumActDoc.Act == "-")
							catToUse			= "DMO";
						gotPhase				= phaseLstsDoc.FindPhaseListDoc(mbPhaseListDoc, foundCatDoc, catToUse);
					} else {
						gotPhase				= phaseLstsDoc.FindPhaseListDoc(mbPhaseListDoc, mastPhaseDoc, phaseID);
					}

					if (gotPhase) {
						if (catMode) {
							// In catMode the category's cost code is copied onto mastPhaseDoc, so
							// the lines below always read the cost code from mastPhaseDoc.
							gotPhase			= mastPhases.Get(catToUse, foundCatDoc);
							mastPhaseDoc.MBCostCodeID = foundCatDoc.MBCostCodeID;
						} else {
							gotPhase			= mastPhases.Get(mastPhaseDoc.ID, mastPhaseDoc);
						}
						var matMarkup		= sumActDoc.Mkt;
						//add mat markup
						if (matMarkup != 0) {
							if (isHomeowner) {
								showDispStr = true;
								homeDispStr += RS.TP_MC_ADJ_ACT(sumActDoc.Act, FormatMBAmount(matMarkup, 12, 2));
							} else {
								//add component as is
								var mCompDoc			= new ComponentDoc();
								var mAddDesc			= RS.TP_ADJ_MC(sumActDoc.Act, sumItem.Desc);
								mCompDoc.Desc			= mAddDesc;
								mCompDoc.Taxable		= itemTaxable;
								mCompDoc.Code			= "MRKT";
								mCompDoc.BscApplies		= false;
								mCompDoc.Unit			= sumItem.Unit;
								mCompDoc.Base			= matMarkup;
								BuildTKFLine(mCompDoc, addToEle, itemOPapplies, "0", mbPhaseListDoc.MBObjectID, mastPhaseDoc.MBCostCodeID, totalQuantity, profit, overhead, itemTaxable);
							}
						}
						
						//add assemblies
						var	sumAssDocs			= sumActDoc.SumAssemblies;
						// Reset for each activity, so a component listed twice in one activity's
						// assemblies is handled once, with its total accumulated quantity.
						var knownAsses			= new List<int>();
						SumAssemblyDoc sumAssDoc = default(SumAssemblyDoc);
						bool sumAssDocSuccess	= sumAssDocs.GetFirst(ref sumAssDoc);
						while (sumAssDocSuccess) {
							ComponentDoc compDoc;
							_pED.Get(sumAssDoc.CmpRef, out compDoc);
							if (knownAsses.Contains(compDoc.ID)) {
								sumAssDocSuccess = sumAssDocs.GetNext(ref sumAssDoc);
								continue;
							}

							knownAsses.Add(compDoc.ID);
							var totalCompQty	= _pED.GetTotalComponentQtyAsUsedInProjAccum(sumItem.ID, compDoc.ID, sumActDoc.Act);

							// Such components are only described in the message, with the quantity
							// to four decimals and the unit price times the quantity, both
							// rounded, as the extended price.
							if (isHomeowner || !compDoc.ContractorSupplied) {
								_itemNotTransferred = true;
								showDispStr = true;
								if (isHomeowner)
									homeDispStr += compDoc.Desc + ":";
								else
									homeDispStr	+= RS.TP_CMP_NOT_CONT(compDoc.Desc);
								
								homeDispStr += " " + RS.TP_QTY_CALC(FormatMBAmount(totalCompQty, 12, 4));
								var unitPrice = EstData.GetComponentUnitPrice(compDoc);
								homeDispStr	+= " " + RS.TP_PRICE(FormatMBAmount(unitPrice, 12, 2), FormatMBAmount(Calculate.ExtendedCost(SysMath.Round(unitPrice, 2), SysMath.Round(totalCompQty, 4)), 12, 2));
							} else {
								var	newComp		= new MBAddedComponent(compDoc.ID, mastPhaseDoc.MBCostCodeID, null);
								var found		= phaseAddedComps.IndexOf(newComp);
								if (found >= 0 && found < phaseAddedComps.Count) {
									newComp		= phaseAddedComps[found];
									var compQty	= newComp.GetQty();
									compQty		+= totalCompQty;
									newComp.SetQty(compQty);
									// The Quantity element already in the document is rewritten.
									// Its sign is flipped when the unit price is negative, to
									// match the flip BuildTKFLine applied.
									newComp.GetQtyElement().Value = FormatMBAmount(SysMath.IsNegative(EstData.GetComponentUnitPrice(compDoc)) ? -compQty : compQty, 12, 4);
								} else {
									var	qtyEle	= BuildTKFLine(compDoc, addToEle, itemOPapplies, "0", mbPhaseListDoc.MBObjectID, mastPhaseDoc.MBCostCodeID, totalCompQty, profit, overhead, itemTaxable);
									newComp.SetQtyElement(qtyEle);
									newComp.SetQty(totalCompQty);
									phaseAddedComps.Add(newComp);
								}
							}
							sumAssDocSuccess = sumAssDocs.GetNext(ref sumAssDoc);
						}
					} else {
					   // Reached when the phase or category is not found in the phase lists; the
					   // whole activity is skipped.
					   var compNotTrans = RS.TP_CMP_ITM_NOT_TRANSFER(sumItem.Cat, sumItem.Sel, sumItem.Desc, sumActDoc.Act, catMode ? RS.TP_CAT(catToUse) : RS.TP_PHASE(mastPhaseDoc.Description));
					   MBDisplayMessage(compNotTrans, false);

						_itemNotTransferred = true;
					}						
						
					sumActDocSuccess = sumActDocs.GetNext(ref sumActDoc);
				}
				// The collected message is shown once per item, after all of its activities;
				// homeowner items end it with the item total.
				if (showDispStr) {
					if (isHomeowner)
						homeDispStr += RS.TP_ITM_TOTAL(FormatMBAmount(itemTotalPrice, 12, 2));
					MBDisplayMessage(homeDispStr, false);
					
					_itemNotTransferred = true;
				}
				success				= sumItems.GetNext(ref sumItem);
			}
			StepProgressBar();
		}
		#endregion

		#region BuildTKFLine/BuildTKFComment
		/// <summary>
		/// Appends one TakeoffLineAdd for a component and returns its Quantity element so that
		/// BuildTKFItems can change the quantity later. The taxable district is used only when both
		/// the component and the item are taxable. Overhead and profit rates are written only when
		/// applyOP is set and the rate is positive. Empty bid or phase IDs become "0".
		/// </summary>
		private Element BuildTKFLine(ComponentDoc compDoc, 
									 Element addToEle, 
									 bool applyOP, 
									 string mbBidID, 
									 string mbPhaseID, 
									 string mbCostCodeID, 
									 double qty, 
									 double profit, 
									 double overhead,
									 bool itemTaxable) {
			var unitPrice	= EstData.GetComponentUnitPrice(compDoc);
			var takeoffEle	= _xmlDoc.CreateElement(XMLTagStrings.GetTag("TakeoffLineAdd"));

			var objectRefEle = _xmlDoc.CreateElement(XMLTagStrings.GetTag("ObjectRef"));
			if (MBCom.IsEmpty(mbBidID))
				mbBidID = "0";
			MBCom.FormatElement(_xmlDoc, objectRefEle, "BidItemID", mbBidID);
			if (MBCom.IsEmpty(mbPhaseID))
				mbPhaseID = "0";
			MBCom.FormatElement(_xmlDoc, objectRefEle, "PhaseID", mbPhaseID);
			takeoffEle.AppendChild(objectRefEle);
			
			var descStr	= compDoc.Desc;
			if (MBCom.IsEmpty(descStr))
				descStr	= RS.TP_NO_DESC;
			MBCom.FormatElement(_xmlDoc, takeoffEle, "Desc", descStr, 75);
			MBCom.FormatElement(_xmlDoc, takeoffEle, "AlphaPart", compDoc.Code);
			MBCom.FormatElement(_xmlDoc, takeoffEle, "Unit", compDoc.Unit);
	
			// A negative unit price is sent as positive with the quantity negated, which keeps the
			// extended amount: quantity 3 at -2.00 becomes -3 at 2.00, still -6.
			if (SysMath.IsNegative(unitPrice)) {
				qty *= -1;
				unitPrice *= -1;
			}

			var qtyEle		= MBCom.FormatElement(_xmlDoc, takeoffEle, "Quantity", FormatMBAmount(qty, 12, 4));
			MBCom.FormatElement(_xmlDoc, takeoffEle, "UnitPrice", FormatMBAmount(unitPrice, 12, 4));
			if (compDoc.Taxable && itemTaxable)
				MBCom.FormatRefElement(_xmlDoc, takeoffEle, "SalesTaxDistrictRef", "ObjectID", _taxMBID);
			else
				MBCom.FormatRefElement(_xmlDoc, takeoffEle, "SalesTaxDistrictRef", "ObjectID", _exemptMBID);
			if (applyOP && overhead > 0) 
				MBCom.FormatElement(_xmlDoc, takeoffEle, "OverheadRate", FormatMBAmount(overhead, 6, 2));
			if (applyOP && profit > 0)
				MBCom.FormatElement(_xmlDoc, takeoffEle, "ProfitRate", FormatMBAmount(profit, 6, 2));
			MBCom.FormatRefElement(	_xmlDoc, takeoffEle, "CostCodeRef", "ObjectID", mbCostCodeID);

			// Cost types: M is 1, L is 2, E is 3, and any other division is 5.
			string costType;
			if ("M" == compDoc.Div)
				costType = "1";
			else if ("L" == compDoc.Div)
				costType = "2";
			else if ("E" == compDoc.Div)
				costType = "3";
			else
				costType = "5";

			MBCom.FormatRefElement(	_xmlDoc, takeoffEle, "CostTypeRef", "ObjectID", costType);

			addToEle.AppendChild(takeoffEle);
			return qtyEle;
		}

		/// <summary>
		/// Writes text as description-only TakeoffLineAdd rows of at most 75 characters. Text under
		/// 75 characters goes in one row, and an empty string gives one empty row. Longer text is
		/// cut at the last space within 20 characters before the 75-character mark, with the space
		/// ending the piece; without one, the cut is a hard 75. Example: 100 characters with a
		/// space at index 70 give pieces 0–70 and 71–99.
		/// </summary>
		private void BuildTKFComment(Element addToEle, 
									 string bidID, 
									 string phaseID, 
									 string commentPrm) {
			var	comment				= commentPrm;
			var commentLen			= comment.Length;
			var	startIdx			= 0;
			do {
				string	parseOut;
				if (commentLen < 75) {
					parseOut		= comment;
					startIdx		= commentLen;
				} else { //must break into MESS_SIZE pieces, remember to break on space
					var endIdx		= startIdx + 75 - 1;
					// The end index of the last piece is clamped to the end of the text, and the
					// loop condition then skips the backward search for it.
					if (endIdx >= commentLen - 1)
						endIdx = commentLen - 1;
					var searchBack	= 0;
					bool falure		= false;
					var nextChar	= comment[endIdx];
					while (nextChar != ' ' && endIdx < commentLen - 1 && !falure) {
						endIdx--;
						nextChar	= comment[endIdx];
						searchBack++;
						if (searchBack > 20) {
							falure	= true;
							endIdx	= startIdx + 75 - 1;
						}
					}

					parseOut		= comment.Substring(startIdx, endIdx - startIdx + 1);
					startIdx		= endIdx + 1;
				}

				//format and add to takeoff
				var takeoffEle		= _xmlDoc.CreateElement(XMLTagStrings.GetTag("TakeoffLineAdd"));
				var objectRefEle	= _xmlDoc.CreateElement(XMLTagStrings.GetTag("ObjectRef"));
				var bidIDEle		= _xmlDoc.CreateElement(XMLTagStrings.GetTag("BidItemID"));
				bidIDEle.Value		= bidID;
				objectRefEle.AppendChild(bidIDEle);
				var phaseIDEle      = _xmlDoc.CreateElement(XMLTagStrings.GetTag("PhaseID"));
				phaseIDEle.Value	= phaseID;
				objectRefEle.AppendChild(phaseIDEle);
				takeoffEle.AppendChild(objectRefEle);
                var descEle			= _xmlDoc.CreateElement(XMLTagStrings.GetTag("Desc"));
				descEle.Value		= parseOut;
				takeoffEle.AppendChild(descEle);
				addToEle.AppendChild(takeoffEle);
			} while (startIdx < commentLen);		
		}
		#endregion

		#region BuildTKFBSCAndCheckPhases
		/// <summary>
		/// Appends the BSC lines between two comment rows. If the project's permit and fees total
		/// is positive, it then adds a comment row, one non-taxable line of quantity 1 at that
		/// total under the fees cost code, and a closing row of asterisks. Neither pair of comment
		/// rows is written when its section is empty.
		/// </summary>
		private void BuildTKFBSCAndCheckPhases(MBPhaseListsDoc phaseLstsDoc, 
											   Element addToEle, 
											   double profit, 
											   double overhead) {
			var mastPhases			= phaseLstsDoc.MasterMBPhases;
			var commentAdded		= false;
			var bscArray			= _pED.GetBSCList(true);
			var arrayCount			= bscArray.Count;
			var bscCostCode			= mastPhases.BscMBCostCode;
			for (var pos = 0; pos < arrayCount; pos++) {
				var bscComp			= bscArray[pos];
				var bscQty			= bscComp.BscQty;

				if (!commentAdded) {
					BuildTKFComment(addToEle, "0", "0", RS.TP_BSC_ALL_PHASES);
					commentAdded	= true;
				}

				GetBSCSettings(bscComp, out var bscTaxable, out var bscOPAble);
				// As in BuildBPBscs, a BSC that is not OP-able gets zero profit and overhead for
				// itself only.
				var bscProfit		= profit;
				var bscOverhead		= overhead;
				if (!bscOPAble) {
					bscProfit	= 0;
					bscOverhead	= 0;
				}

				// BSC lines go under phase 0 with the master BSC cost code and each BSC's own
				// quantity.
				BuildTKFLine(bscComp, addToEle, bscOPAble, "0", "0", bscCostCode, bscQty, bscProfit, bscOverhead, bscTaxable);
			}
			if (commentAdded) {
				BuildTKFComment(addToEle, "0", "0", RS.TP_END_BSC);
			}
				
			var permTotal			= ProjAB.ProjAmounts.ReportTots.PermitAndFeesTotal;
			var addedComment		= false;
			if (permTotal > 0) {
				BuildTKFComment(addToEle, "0", "0", RS.TP_PERM_FEE);
				addedComment		= true;
				var comp			= new ComponentDoc();
				comp.Desc			= RS.TP_PERM_DESC;
				comp.Taxable		= false;
				comp.Code			= RS.TP_PERM_CODE;
				comp.BscApplies		= false;
				comp.Unit			= "EA";
				comp.Base			= permTotal;
				// Unlike the BSC lines, this line always passes applyOP as true, so positive
				// profit and overhead rates are written to it.
				BuildTKFLine(comp, addToEle, true, "0", "0", mastPhases.FeesMBCostCode, 1, profit, overhead, false);
			}
			if (addedComment) 
				BuildTKFComment(addToEle, "0", "0", "********************");
		}
		#endregion
		#endregion
	}
}
