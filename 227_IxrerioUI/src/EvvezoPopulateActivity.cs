/*
 * Turns a two-letter process code into the list of sub-code and description pairs that belong to
 * it, all held in the one private list in _pairs. The constructor does all the work: it switches
 * on the code and either adds a few pairs inline or calls one private Populate method, which
 * appends a longer group to that same list. Nothing outside construction writes to the list, so an
 * instance's contents are fixed once the constructor returns. A code that matches no case leaves
 * the list empty instead of throwing, because the switch has no default branch.
 */
namespace Ixrerio.UI
{
	/// <summary>
	/// The Populate methods are private and are reached only through the constructor's switch.
	/// Getting the pairs for a different process code therefore means building a new instance, not
	/// calling something on an existing one.
	/// </summary>
	public class EvvezoPopulateActivity
	{
		/// <summary>
		/// The field initializer runs before the constructor body, so the switch and every Populate
		/// method can call Add without checking for null. Each pair is built with the sub-code
		/// first and the description second. Processes with no sub-codes use "N/A" as the code, so
		/// they still produce exactly one pair.
		/// </summary>
		private ActivityList _pairs = new ActivityList();
		/// <summary>
		/// The argument is matched exactly and case-sensitively against the case labels. For
		/// example, "CO" runs PopulateCO and yields 28 pairs, and "AL" adds 3 pairs inline. "co", "
		/// CO" or an unlisted code add nothing. A null string also matches no case here, so it
		/// leaves the list empty without an exception.
		/// </summary>
		public EvvezoPopulateActivity(string process)
		{
			// Of the 47 cases, 18 call a Populate method and 29 add their pairs inline, never more
			// than three. C# rejects a duplicate case label at compile time, so each process code
			// can lead to only one branch. When adding a code, check it is not already listed.
			switch (process)
			{
				// Twenty-five inline cases follow this one-pair "N/A" pattern. Only AL, RR, RS and
				// TS add real sub-codes inline.
				case "AK":
					this._pairs.Add(new ActivityDescPair("N/A", "Acknowledgement"));
					break;
				// The sub-codes here (CM, CR, IN) reuse the party codes of the contact groups, so
				// a sub-code alone does not identify an activity. Anything storing a pair also
				// needs the process code. For example, "CR" gives "Attempt to Locate Contractor"
				// here but "Contact Contractor" through PopulateCO.
				case "AL":
					this._pairs.Add(new ActivityDescPair("CM", "Attempt to Locate Claimant"));
					this._pairs.Add(new ActivityDescPair("CR", "Attempt to Locate Contractor"));
					this._pairs.Add(new ActivityDescPair("IN", "Attempt to Locate Insured"));
					break;
				// Delegates to PopulateAT, which appends 16 pairs.
				case "AT":
					this.PopulateAT();
					break;
				case "CA":
					this._pairs.Add(new ActivityDescPair("N/A", "Canvass"));
					break;
				// Process codes and sub-codes are separate sets that happen to share strings.
				// Process "CB" is a single call-back entry here, while sub-code "CB" under RV
				// means competitive bids.
				case "CB":
					this._pairs.Add(new ActivityDescPair("N/A", "Call/Fax Back"));
					break;
				case "CF":
					this._pairs.Add(new ActivityDescPair("N/A", "Conference"));
					break;
				// Delegates to PopulateCK, which appends 22 pairs.
				case "CK":
					this.PopulateCK();
					break;
				case "CL":
					this._pairs.Add(new ActivityDescPair("N/A", "Clerical"));
					break;
				// Delegates to PopulateCO, which appends 28 pairs.
				case "CO":
					this.PopulateCO();
					break;
			    // Process "CR" is a closing report and has nothing to do with the sub-code "CR"
			    // used for contractors in several groups. Process codes are matched only in this
			    // switch, so the overlap causes no conflict.
			    case "CR": 
			        this._pairs.Add(new ActivityDescPair("N/A", "Closing Report")); 
			        break; 
				// Delegates to PopulateCT, which appends 25 pairs.
				case "CT":
					this.PopulateCT();
					break;
				case "DN":
					this._pairs.Add(new ActivityDescPair("N/A", "Dictation"));
					break;
				case "DR":
					this._pairs.Add(new ActivityDescPair("N/A", "Draft/Check Request"));
					break;
				case "DT":
					this._pairs.Add(new ActivityDescPair("N/A", "Driving Time"));
					break;
				// Delegates to PopulateEV, which appends 14 pairs. Every one of those sub-codes
				// also appears in PopulateCK.
				case "EV":
					this.PopulateEV();
					break;
				case "FF":
					this._pairs.Add(new ActivityDescPair("N/A", "First & Final Report"));
					break;
				case "FR":
					this._pairs.Add(new ActivityDescPair("N/A", "First Report"));
					break;
				case "FS":
					this._pairs.Add(new ActivityDescPair("N/A", "File Reviewed by Supervisor"));
					break;
				case "IC":
					this._pairs.Add(new ActivityDescPair("N/A", "Issue Check"));
					break;
				// IP and IV are different processes: IP delegates to PopulateIP with 9 pairs, and
				// IV to PopulateIV with 11.
				case "IP":
					this.PopulateIP();
					break;
				case "IV":
					this.PopulateIV();
					break;
				// Delegates to PopulateMA, which appends only 4 pairs. All four of its sub-codes
				// also appear in PopulateMW.
				case "MA":
					this.PopulateMA();
					break;
				case "MC":
					this._pairs.Add(new ActivityDescPair("N/A", "Mount/Caption Photos"));
					break;
				case "MG":
					this._pairs.Add(new ActivityDescPair("N/A", "Meeting"));
					break;
				// Delegates to PopulateMW, which appends 27 pairs.
				case "MW":
					this.PopulateMW();
					break;
				// Delegates to PopulateNE, which appends 12 pairs.
				case "NE":
					this.PopulateNE();
					break;
				// Delegates to PopulateOB, which appends 16 pairs.
				case "OB":
					this.PopulateOB();
					break;
				case "OP":
					this._pairs.Add(new ActivityDescPair("N/A", "Obtain Photographs"));
					break;
				case "OW":
					this._pairs.Add(new ActivityDescPair("N/A", "Other Work Done"));
					break;
				// Delegates to PopulatePC, which appends 36 pairs, the largest group in the class.
				case "PC":
					this.PopulatePC();
					break;
				// PH delegates to PopulatePH with 5 pairs, and PR to PopulatePR with 19.
				case "PH":
					this.PopulatePH();
					break;
				case "PR":
					this.PopulatePR();
					break;
				// RC delegates to PopulateRC with 20 pairs, and RE to PopulateRE with 9.
				case "RC":
					this.PopulateRC();
					break;
				case "RE":
					this.PopulateRE();
					break;
				case "RF":
					this._pairs.Add(new ActivityDescPair("N/A", "Report to File"));
					break;
				// The only place the sub-code "ID" appears. It is one of two inline single-pair
				// cases that do not use "N/A"; the other is TS.
				case "RR":
					this._pairs.Add(new ActivityDescPair("ID", "Report Received Inspection Date"));
					break;
				// RS adds an insured and a witness pair. TS below adds only the insured pair, so
				// the two processes do not offer the same choices.
				case "RS":
					this._pairs.Add(new ActivityDescPair("IN", "Recorded Statement - Insured"));
					this._pairs.Add(new ActivityDescPair("WT", "Recorded Statement - Witness"));
					break;
				// RT delegates to PopulateRT with 17 pairs, and RV to PopulateRV with 23.
				case "RT":
					this.PopulateRT();
					break;
				case "RV":
					this.PopulateRV();
					break;
				case "SC":
					this._pairs.Add(new ActivityDescPair("N/A", "Scope Loss"));
					break;
				case "SR":
					this._pairs.Add(new ActivityDescPair("N/A", "Status Report"));
					break;
				case "SU":
					this._pairs.Add(new ActivityDescPair("N/A", "Statement Summary"));
					break;
				case "TH":
					this._pairs.Add(new ActivityDescPair("N/A", "Trials & Hearings"));
					break;
				case "TR":
					this._pairs.Add(new ActivityDescPair("N/A", "Transcription"));
					break;
				case "TS":
					this._pairs.Add(new ActivityDescPair("IN", "Telephone Statement - Insured"));
					break;
				case "XX":
					this._pairs.Add(new ActivityDescPair("N/A", "Administrative Charge"));
					break;
                // This case comes after XX even though the labels are otherwise alphabetical. Case
                // order has no effect on which branch a string matches, so a new case can go
                // anywhere in the switch.
                case "PS":
					this._pairs.Add(new ActivityDescPair("N/A", "Property Services Fee"));
					break;
			}
		}


		/// <summary>
		/// Appends its 16 pairs in the order written. It relies on _pairs already existing, which
		/// the field initializer guarantees before any constructor code runs. Its only caller is
		/// the "AT" case.
		/// </summary>
		private void PopulateAT()
		{
			this._pairs.Add(new ActivityDescPair("AG", "Attempt to Contact Agent"));
			this._pairs.Add(new ActivityDescPair("AT", "Attempt to Contact Attorney"));
			this._pairs.Add(new ActivityDescPair("AU", "Attempt to Contact Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Attempt to Contact Broker"));
			this._pairs.Add(new ActivityDescPair("CL", "Attempt to Contact Client"));
			this._pairs.Add(new ActivityDescPair("CM", "Attempt to Contact Claimant"));
			this._pairs.Add(new ActivityDescPair("CR", "Attempt to Contact Contractor"));
			this._pairs.Add(new ActivityDescPair("EN", "Attempt to Contact Engineer"));
			this._pairs.Add(new ActivityDescPair("FO", "Attempt to Contact Fire Official"));
			this._pairs.Add(new ActivityDescPair("IC", "Attempt to Contact Insurance Company"));
			this._pairs.Add(new ActivityDescPair("IN", "Attempt to Contact Insured"));
			this._pairs.Add(new ActivityDescPair("IO", "Attempt to Contact Investigating Officer"));
			this._pairs.Add(new ActivityDescPair("PA", "Attempt to Contact Public Adjuster"));
			this._pairs.Add(new ActivityDescPair("PU", "Attempt to Contact Public Official"));
			this._pairs.Add(new ActivityDescPair("WT", "Attempt to Contact Witness"));
				// In every party group that has the sub-code XP (here, CO, CT, MW, PC, RC and RT),
				// XP is the last pair added.
				this._pairs.Add(new ActivityDescPair("XP", "Attempt to Contact Expert"));
		}
		/// <summary>
		/// Covers all 14 sub-codes of PopulateEV plus 8 more: AL, AV, CQ, ES, MV, RI, SA and VA. In
		/// this group the sub-code "CO" means coinsurance, even though process "CO" means contact.
		/// </summary>
		private void PopulateCK()
		{
			this._pairs.Add(new ActivityDescPair("AL", "Check Additional Living Expense"));
			this._pairs.Add(new ActivityDescPair("AV", "Check Actual Cash Value"));
			this._pairs.Add(new ActivityDescPair("BI", "Check Business Interruption"));
			this._pairs.Add(new ActivityDescPair("BL", "Check Building Loss"));
			this._pairs.Add(new ActivityDescPair("CN", "Check Contents"));
			this._pairs.Add(new ActivityDescPair("CO", "Check Coinsurance"));
			this._pairs.Add(new ActivityDescPair("CQ", "Check Code Requirements"));
			this._pairs.Add(new ActivityDescPair("DE", "Check Depreciation/Betterment"));
			this._pairs.Add(new ActivityDescPair("DG", "Check Damages"));
			this._pairs.Add(new ActivityDescPair("DO", "Check Documentation"));
			this._pairs.Add(new ActivityDescPair("ES", "Check Estimate"));
			this._pairs.Add(new ActivityDescPair("IV", "Check Inventory"));
			this._pairs.Add(new ActivityDescPair("LO", "Check Loss"));
			this._pairs.Add(new ActivityDescPair("MV", "Check Market Value"));
			this._pairs.Add(new ActivityDescPair("RC", "Check Replacement Cost"));
			this._pairs.Add(new ActivityDescPair("RI", "Check Receipts/Invoices"));
			this._pairs.Add(new ActivityDescPair("RO", "Check Repair Options"));
			this._pairs.Add(new ActivityDescPair("SA", "Check Supplemental Amount"));
			this._pairs.Add(new ActivityDescPair("SC", "Check Scope of Damage"));
			this._pairs.Add(new ActivityDescPair("ST", "Check Settlement"));
			this._pairs.Add(new ActivityDescPair("SU", "Check Subrogation"));
			this._pairs.Add(new ActivityDescPair("VA", "Check Value"));
			
		}
		/// <summary>
		/// Every one of these 28 party codes also appears in PopulatePC, which adds 8 more.
		/// Changing a party code here without changing the matching pairs elsewhere would make the
		/// same code mean different parties in different processes.
		/// </summary>
		private void PopulateCO()
		{
			this._pairs.Add(new ActivityDescPair("AC", "Contact Accountant"));
			this._pairs.Add(new ActivityDescPair("AD", "Contact Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AG", "Contact Agent")); 
			this._pairs.Add(new ActivityDescPair("AT", "Contact Attorney"));
			this._pairs.Add(new ActivityDescPair("AU", "Contact Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Contact Broker"));
			this._pairs.Add(new ActivityDescPair("BY", "Contact Salvage Buyer"));
			this._pairs.Add(new ActivityDescPair("CL", "Contact Client"));
			this._pairs.Add(new ActivityDescPair("CM", "Contact Claimant"));
			this._pairs.Add(new ActivityDescPair("CR", "Contact Contractor"));
			this._pairs.Add(new ActivityDescPair("EN", "Contact Engineer"));
			this._pairs.Add(new ActivityDescPair("FO", "Contact Fire Official"));
			this._pairs.Add(new ActivityDescPair("IC", "Contact Insurance Company"));
			this._pairs.Add(new ActivityDescPair("IN", "Contact Insured"));
			this._pairs.Add(new ActivityDescPair("IO", "Contact Investigating Officer"));
			this._pairs.Add(new ActivityDescPair("IR", "Contact Investigator"));
			this._pairs.Add(new ActivityDescPair("LC", "Contact Location Personnel"));
			this._pairs.Add(new ActivityDescPair("LL", "Contact Landlord"));
			this._pairs.Add(new ActivityDescPair("MO", "Contact Mortgagee"));
			this._pairs.Add(new ActivityDescPair("OW", "Contact Owner"));
			this._pairs.Add(new ActivityDescPair("PA", "Contact Public Adjuster"));
			this._pairs.Add(new ActivityDescPair("PU", "Contact Public Official"));
			this._pairs.Add(new ActivityDescPair("SF", "Contact Supervisory Office"));
			this._pairs.Add(new ActivityDescPair("SO", "Contact Source/Supplier"));
			this._pairs.Add(new ActivityDescPair("SV", "Contact Salvor"));
			this._pairs.Add(new ActivityDescPair("TN", "Contact Tenant"));
			this._pairs.Add(new ActivityDescPair("WT", "Contact Witness"));
			this._pairs.Add(new ActivityDescPair("XP", "Contact Expert"));

		}
		/// <summary>
		/// Shares most of the CO party codes. It leaves out LC, LL, OW, TN and WT, and adds CC and
		/// RM. CC appears only here and in PopulatePC.
		/// </summary>
		private void PopulateCT()
		{
			this._pairs.Add(new ActivityDescPair("AC", "Correspondence to Accountant"));
			this._pairs.Add(new ActivityDescPair("AD", "Correspondence to Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AG", "Correspondence to Agent")); 
			this._pairs.Add(new ActivityDescPair("AT", "Correspondence to Attorney"));
			this._pairs.Add(new ActivityDescPair("AU", "Correspondence to Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Correspondence to Broker"));
			this._pairs.Add(new ActivityDescPair("BY", "Correspondence to Salvage Buyer"));
		    this._pairs.Add(new ActivityDescPair("CC", "Correspondence to Fabrikam Adjusting Branch"));
            this._pairs.Add(new ActivityDescPair("CL", "Correspondence to Client"));
            this._pairs.Add(new ActivityDescPair("CM", "Correspondence to Claimant"));
            this._pairs.Add(new ActivityDescPair("CR", "Correspondence to Contractor"));
            this._pairs.Add(new ActivityDescPair("EN", "Correspondence to Engineer"));
            this._pairs.Add(new ActivityDescPair("FO", "Correspondence to Fire Official"));
            this._pairs.Add(new ActivityDescPair("IC", "Correspondence to Insurance Company"));
            this._pairs.Add(new ActivityDescPair("IN", "Correspondence to Insured"));
            this._pairs.Add(new ActivityDescPair("IO", "Correspondence to Investigating Officer"));
		    this._pairs.Add(new ActivityDescPair("IR", "Correspondence to Investigator"));
		    this._pairs.Add(new ActivityDescPair("MO", "Correspondence to Mortgagee"));
		    this._pairs.Add(new ActivityDescPair("PA", "Correspondence to Public Adjuster"));
		    this._pairs.Add(new ActivityDescPair("PU", "Correspondence to Public Official"));
		    this._pairs.Add(new ActivityDescPair("RM", "Correspondence to Risk Manager"));
		    this._pairs.Add(new ActivityDescPair("SF", "Correspondence to Supervisory Office"));
		    this._pairs.Add(new ActivityDescPair("SO", "Correspondence to Source/Supplier"));
		    this._pairs.Add(new ActivityDescPair("SV", "Correspondence to Salvor"));           
		    this._pairs.Add(new ActivityDescPair("XP", "Correspondence to Expert"));	    
		}
        			
       	/// <summary>
       	/// All 14 sub-codes here also appear in PopulateCK with the same subject, so the same
       	/// sub-code means the same subject under either process.
       	/// </summary>
       	private void PopulateEV()
		{
			this._pairs.Add(new ActivityDescPair("BI", "Evaluate Business Interruption"));
			this._pairs.Add(new ActivityDescPair("BL", "Evaluate Building Loss"));
			this._pairs.Add(new ActivityDescPair("CN", "Evaluate Contents"));
			this._pairs.Add(new ActivityDescPair("CO", "Evaluate Coinsurance"));
			this._pairs.Add(new ActivityDescPair("DE", "Evaluate Depreciation/Betterment"));
			this._pairs.Add(new ActivityDescPair("DG", "Evaluate Damages"));
			this._pairs.Add(new ActivityDescPair("DO", "Evaluate Documentation"));
			this._pairs.Add(new ActivityDescPair("IV", "Evaluate Inventory"));
			this._pairs.Add(new ActivityDescPair("LO", "Evaluate Loss"));
			this._pairs.Add(new ActivityDescPair("RC", "Evaluate Replacement Cost"));
			this._pairs.Add(new ActivityDescPair("RO", "Evaluate Repair Options"));
			this._pairs.Add(new ActivityDescPair("SC", "Evaluate Scope of Damage"));
			this._pairs.Add(new ActivityDescPair("ST", "Evaluate Settlement"));
			this._pairs.Add(new ActivityDescPair("SU", "Evaluate Subrogation"));
		}
		/// <summary>
		/// In this group the sub-code "EV" means evidence, unlike process "EV". DG, EV, RK and RP
		/// also appear in PopulatePH with the same subjects.
		/// </summary>
		private void PopulateIP()
		{
			this._pairs.Add(new ActivityDescPair("DB", "Inspect Debris"));
			this._pairs.Add(new ActivityDescPair("DG", "Inspect Damages"));
			this._pairs.Add(new ActivityDescPair("EQ", "Inspect Equipment"));
			this._pairs.Add(new ActivityDescPair("EV", "Inspect Evidence"));
			this._pairs.Add(new ActivityDescPair("HD", "Inspect Hidden Damage"));
			this._pairs.Add(new ActivityDescPair("LO", "Inspect Loss"));
			this._pairs.Add(new ActivityDescPair("PD", "Inspect Product"));
			this._pairs.Add(new ActivityDescPair("RK", "Inspect Risk"));
			this._pairs.Add(new ActivityDescPair("RP", "Inspect Repairs"));
		}
		/// <summary>
		/// Shares CV with PopulateOB and PopulateRV, and RC, RI, RO, SC, SU and VA with PopulateCK.
		/// The subject of each matches across those groups.
		/// </summary>
		private void PopulateIV()
		{
			this._pairs.Add(new ActivityDescPair("CU", "Investigate Cause of Loss"));
			this._pairs.Add(new ActivityDescPair("CV", "Investigate Coverage"));
			this._pairs.Add(new ActivityDescPair("DG", "Investigate Damages"));
			this._pairs.Add(new ActivityDescPair("DO", "Investigate Documentation"));
			this._pairs.Add(new ActivityDescPair("LO", "Investigate Loss"));
			this._pairs.Add(new ActivityDescPair("RC", "Investigate Replacement Cost"));
			this._pairs.Add(new ActivityDescPair("RI", "Investigate Receipts/Invoices"));
			this._pairs.Add(new ActivityDescPair("RO", "Investigate Repair Options"));
			this._pairs.Add(new ActivityDescPair("SC", "Investigate Scope of Damage"));
			this._pairs.Add(new ActivityDescPair("SU", "Investigate Subrogation"));
			this._pairs.Add(new ActivityDescPair("VA", "Investigate Value"));
		}
		/// <summary>
		/// Offers only the claimant, insured, investigating officer and investigator codes, a
		/// subset of the MW party list.
		/// </summary>
		private void PopulateMA()
		{
			this._pairs.Add(new ActivityDescPair("CM", "Make Appointment with Claimant"));
			this._pairs.Add(new ActivityDescPair("IN", "Make Appointment with Insured"));
			this._pairs.Add(new ActivityDescPair("IO", "Make Appointment with Investigating Officer"));
			this._pairs.Add(new ActivityDescPair("IR", "Make Appointment with Investigator"));

		}
		/// <summary>
		/// Reuses the CO party codes except LC, LL, MO and SF, and adds CS, EM and RM. EM appears
		/// in no other group.
		/// </summary>
		private void PopulateMW()
		{
			this._pairs.Add(new ActivityDescPair("AC", "Meet with Accountant"));
			this._pairs.Add(new ActivityDescPair("AD", "Meet with Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AG", "Meet with Agent"));
			this._pairs.Add(new ActivityDescPair("AT", "Meet with Attorney"));
			this._pairs.Add(new ActivityDescPair("AU", "Meet with Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Meet with Broker"));
			this._pairs.Add(new ActivityDescPair("BY", "Meet with Salvage Buyer"));
			this._pairs.Add(new ActivityDescPair("CL", "Meet with Client"));
			this._pairs.Add(new ActivityDescPair("CM", "Meet with Claimant"));
			this._pairs.Add(new ActivityDescPair("CR", "Meet with Contractor"));
			this._pairs.Add(new ActivityDescPair("CS", "Meet with Custodian"));
			this._pairs.Add(new ActivityDescPair("EM", "Meet with Employee"));
			this._pairs.Add(new ActivityDescPair("EN", "Meet with Engineer"));
			this._pairs.Add(new ActivityDescPair("FO", "Meet with Fire Official"));
			this._pairs.Add(new ActivityDescPair("IC", "Meet with Insurance Company"));
			this._pairs.Add(new ActivityDescPair("IN", "Meet with Insured"));
			this._pairs.Add(new ActivityDescPair("IO", "Meet with Investigating Officer"));
			this._pairs.Add(new ActivityDescPair("IR", "Meet with Investigator"));
			this._pairs.Add(new ActivityDescPair("OW", "Meet with Owner"));
			this._pairs.Add(new ActivityDescPair("PA", "Meet with Public Adjuster"));
			this._pairs.Add(new ActivityDescPair("PU", "Meet with Public Official"));
			this._pairs.Add(new ActivityDescPair("RM", "Meet with Risk Manager"));
			this._pairs.Add(new ActivityDescPair("SO", "Meet with Source/Supplier"));
			this._pairs.Add(new ActivityDescPair("SV", "Meet with Salvor"));
			this._pairs.Add(new ActivityDescPair("TN", "Meet with Tenant"));
			this._pairs.Add(new ActivityDescPair("WT", "Meet with Witness"));
			this._pairs.Add(new ActivityDescPair("XP", "Meet with Expert"));
		}
		/// <summary>
		/// Four subject pairs (AJ, AL, AV, BI) come before the party pairs, so this list is not in
		/// alphabetical order by sub-code. Pairs are added in call order, so the call order decides
		/// the order in the list. All 12 sub-codes are distinct within the group.
		/// </summary>
		private void PopulateNE()
		{
			this._pairs.Add(new ActivityDescPair("AJ", "Negotiate Adjustment"));
			this._pairs.Add(new ActivityDescPair("AL", "Negotiate Additional Living Expense"));
			this._pairs.Add(new ActivityDescPair("AV", "Negotiate Actual Cash Value"));
			this._pairs.Add(new ActivityDescPair("BI", "Negotiate Business Interruption"));
			this._pairs.Add(new ActivityDescPair("AD", "Negotiate with Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AT", "Negotiate with Attorney"));
			this._pairs.Add(new ActivityDescPair("AU", "Negotiate with Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Negotiate with Broker"));
			this._pairs.Add(new ActivityDescPair("BY", "Negotiate with Salvage Buyer"));
			this._pairs.Add(new ActivityDescPair("CM", "Negotiate with Claimant"));
			this._pairs.Add(new ActivityDescPair("CR", "Negotiate with Contractor"));
			this._pairs.Add(new ActivityDescPair("IN", "Negotiate with Insured"));
		}
		/// <summary>
		/// Shares CE, DO, ES, FR, OD, PR and RI with PopulateRE, which adds CT and SB. In this
		/// group the sub-code "PR" means a police report, unlike process "PR".
		/// </summary>
		private void PopulateOB()
		{
			this._pairs.Add(new ActivityDescPair("CE", "Obtain Contractor's Estimate"));
			this._pairs.Add(new ActivityDescPair("CH", "Obtain Court House Documents"));
			this._pairs.Add(new ActivityDescPair("CV", "Obtain Coverage"));
			this._pairs.Add(new ActivityDescPair("DO", "Obtain Documentation"));
			this._pairs.Add(new ActivityDescPair("ES", "Obtain Estimate"));
			this._pairs.Add(new ActivityDescPair("FN", "Obtain Final Receipt"));
			this._pairs.Add(new ActivityDescPair("FR", "Obtain Fire Report"));
			this._pairs.Add(new ActivityDescPair("IF", "Obtain Loss Information"));
			this._pairs.Add(new ActivityDescPair("IV", "Obtain Inventory"));
			this._pairs.Add(new ActivityDescPair("LS", "Obtain Lease"));
			this._pairs.Add(new ActivityDescPair("NW", "Obtain Non-Waiver Agreement"));
			this._pairs.Add(new ActivityDescPair("OD", "Obtain Official Documents"));
			this._pairs.Add(new ActivityDescPair("PL", "Obtain Proof of Loss"));
			this._pairs.Add(new ActivityDescPair("PR", "Obtain Police Report"));
			this._pairs.Add(new ActivityDescPair("RI", "Obtain Receipts/Invoices"));
			this._pairs.Add(new ActivityDescPair("RL", "Obtain Release"));
		}
		/// <summary>
		/// A superset of the CO party list. It adds CC, CS, LP, LR, PN, RM, SH and UN, and LP, LR,
		/// PN, SH and UN appear in no other group. For example, 28 shared codes plus 8 extra codes
		/// gives the 36 pairs added here.
		/// </summary>
		private void PopulatePC()
		{
			this._pairs.Add(new ActivityDescPair("AC", "Phone Conversation with Accountant"));
			this._pairs.Add(new ActivityDescPair("AD", "Phone Conversation with Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AG", "Phone Conversation with Agent"));
			this._pairs.Add(new ActivityDescPair("AT", "Phone Conversation with Attorney"));
			this._pairs.Add(new ActivityDescPair("AU", "Phone Conversation with Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Phone Conversation with Broker"));
			this._pairs.Add(new ActivityDescPair("BY", "Phone Conversation with Salvage Buyer"));
            this._pairs.Add(new ActivityDescPair("CC", "Phone Conversation with Fabrikam Adjusting Branch"));
            this._pairs.Add(new ActivityDescPair("CL", "Phone Conversation with Client"));
            this._pairs.Add(new ActivityDescPair("CM", "Phone Conversation with Claimant"));
            this._pairs.Add(new ActivityDescPair("CR", "Phone Conversation with Contractor"));
			this._pairs.Add(new ActivityDescPair("CS", "Phone Conversation with Custodian"));
			this._pairs.Add(new ActivityDescPair("EN", "Phone Conversation with Engineer"));
			this._pairs.Add(new ActivityDescPair("FO", "Phone Conversation with Fire Official"));
			this._pairs.Add(new ActivityDescPair("IC", "Phone Conversation with Insurance Company"));
			this._pairs.Add(new ActivityDescPair("IN", "Phone Conversation with Insured"));
			this._pairs.Add(new ActivityDescPair("IO", "Phone Conversation with Investigating Officer"));
		    this._pairs.Add(new ActivityDescPair("IR", "Phone Conversation with Investigator"));
		    this._pairs.Add(new ActivityDescPair("LC", "Phone Conversation with Location Personnel"));
		    this._pairs.Add(new ActivityDescPair("LL", "Phone Conversation with Landlord"));
            this._pairs.Add(new ActivityDescPair("LP", "Phone Conversation with Loss Payee"));
		    this._pairs.Add(new ActivityDescPair("LR", "Phone Conversation with Lessor"));
		    this._pairs.Add(new ActivityDescPair("MO", "Phone Conversation with Mortgagee"));
		    this._pairs.Add(new ActivityDescPair("OW", "Phone Conversation with Owner"));
		    this._pairs.Add(new ActivityDescPair("PA", "Phone Conversation with Public Adjuster"));		
		    this._pairs.Add(new ActivityDescPair("PN", "Phone Conversation with Principal"));		
		    this._pairs.Add(new ActivityDescPair("PU", "Phone Conversation with Public Official"));
		    this._pairs.Add(new ActivityDescPair("RM", "Phone Conversation with Risk Manager"));
		    this._pairs.Add(new ActivityDescPair("SF", "Phone Conversation with Supervisory Office"));
            this._pairs.Add(new ActivityDescPair("SH", "Phone Conversation with Shop"));
		    this._pairs.Add(new ActivityDescPair("SO", "Phone Conversation with Source/Supplier"));
		    this._pairs.Add(new ActivityDescPair("SV", "Phone Conversation with Salvor"));
		    this._pairs.Add(new ActivityDescPair("TN", "Phone Conversation with Tenant"));
		    this._pairs.Add(new ActivityDescPair("UN", "Phone Conversation with Underwriter"));
		    this._pairs.Add(new ActivityDescPair("WT", "Phone Conversation with Witness"));
		    this._pairs.Add(new ActivityDescPair("XP", "Phone Conversation with Expert"));
		}
		/// <summary>
		/// SG appears only in this group. The other four sub-codes match those in PopulateIP.
		/// </summary>
		private void PopulatePH()
		{
			this._pairs.Add(new ActivityDescPair("DG", "Photograph Damages"));
			this._pairs.Add(new ActivityDescPair("EV", "Photograph Evidence"));
			this._pairs.Add(new ActivityDescPair("RK", "Photograph Risk"));
			this._pairs.Add(new ActivityDescPair("RP", "Photograph Repairs"));
			this._pairs.Add(new ActivityDescPair("SG", "Photograph Salvage"));
		}
		/// <summary>
		/// Several sub-codes here share strings with process codes but mean something else. For
		/// example, "CK" is check/draft, "RR" is regulatory reports and "SR" is a status report.
		/// The process-level "SR" case only ever produces an "N/A" pair.
		/// </summary>
		private void PopulatePR()
		{
			this._pairs.Add(new ActivityDescPair("AL", "Prepare Additional Living Expense"));
			this._pairs.Add(new ActivityDescPair("CI", "Prepare Condition Inspection"));
			this._pairs.Add(new ActivityDescPair("CK", "Prepare Check/Draft"));
			this._pairs.Add(new ActivityDescPair("DI", "Prepare Diagram"));
			this._pairs.Add(new ActivityDescPair("EF", "Prepare Employer's First Report"));
			this._pairs.Add(new ActivityDescPair("ES", "Prepare Estimate"));
			this._pairs.Add(new ActivityDescPair("FN", "Prepare Final Receipt"));
			this._pairs.Add(new ActivityDescPair("IV", "Prepare Inventory"));
			this._pairs.Add(new ActivityDescPair("NW", "Prepare Non-Waiver Agreement"));
			this._pairs.Add(new ActivityDescPair("PI", "Prepare ISO ClaimSearch"));
			this._pairs.Add(new ActivityDescPair("PL", "Prepare Proof of Loss"));
			this._pairs.Add(new ActivityDescPair("RL", "Prepare Release"));
			this._pairs.Add(new ActivityDescPair("RR", "Prepare Regulatory Reports"));
			this._pairs.Add(new ActivityDescPair("RW", "Prepare Reserve Worksheet"));
			this._pairs.Add(new ActivityDescPair("SC", "Prepare Scope of Damage"));
			this._pairs.Add(new ActivityDescPair("SL", "Prepare Statement of Loss"));
			this._pairs.Add(new ActivityDescPair("SR", "Prepare Status Report"));
			this._pairs.Add(new ActivityDescPair("TL", "Prepare Total Loss Evaluation"));
			this._pairs.Add(new ActivityDescPair("WF", "Prepare Worksheet/Forms"));
		}
		/// <summary>
		/// Every RT party code also appears here. RC adds CS, IR and PU, which have no return-call
		/// pair.
		/// </summary>
		private void PopulateRC()
		{ 
			this._pairs.Add(new ActivityDescPair("AC", "Review Correspondence from Accountant"));
			this._pairs.Add(new ActivityDescPair("AD", "Review Correspondence from Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AG", "Review Correspondence from Agent"));
			this._pairs.Add(new ActivityDescPair("AT", "Review Correspondence from Attorney"));			
			this._pairs.Add(new ActivityDescPair("AU", "Review Correspondence from Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Review Correspondence from Broker"));
			this._pairs.Add(new ActivityDescPair("CL", "Review Correspondence from Client"));
			this._pairs.Add(new ActivityDescPair("CM", "Review Correspondence from Claimant"));
			this._pairs.Add(new ActivityDescPair("CR", "Review Correspondence from Contractor"));
			this._pairs.Add(new ActivityDescPair("CS", "Review Correspondence from Custodian"));
			this._pairs.Add(new ActivityDescPair("EN", "Review Correspondence from Engineer"));
			this._pairs.Add(new ActivityDescPair("FO", "Review Correspondence from Fire Official"));
			this._pairs.Add(new ActivityDescPair("IC", "Review Correspondence from Insurance Company"));
			this._pairs.Add(new ActivityDescPair("IN", "Review Correspondence from Insured"));
			this._pairs.Add(new ActivityDescPair("IR", "Review Correspondence from Investigator"));
			this._pairs.Add(new ActivityDescPair("PA", "Review Correspondence from Public Adjuster"));
			this._pairs.Add(new ActivityDescPair("PU", "Review Correspondence from Public Official"));
			this._pairs.Add(new ActivityDescPair("SF", "Review Correspondence from Supervisory Office"));
			this._pairs.Add(new ActivityDescPair("SV", "Review Correspondence from Salvor"));
			this._pairs.Add(new ActivityDescPair("XP", "Review Correspondence from Expert"));
		}
		/// <summary>
		/// Only CT and SB are absent from PopulateOB. The other seven sub-codes appear there with
		/// the same subjects.
		/// </summary>
		private void PopulateRE()
		{
			this._pairs.Add(new ActivityDescPair("CE", "Request Contractor's Estimate"));
			this._pairs.Add(new ActivityDescPair("CT", "Request Contract"));
			this._pairs.Add(new ActivityDescPair("DO", "Request Documentation"));
			this._pairs.Add(new ActivityDescPair("ES", "Request Estimate"));
			this._pairs.Add(new ActivityDescPair("FR", "Request Fire Report"));
			this._pairs.Add(new ActivityDescPair("OD", "Request Official Documents"));
			this._pairs.Add(new ActivityDescPair("PR", "Request Police Report"));
			this._pairs.Add(new ActivityDescPair("RI", "Request Receipts/Invoices"));
			this._pairs.Add(new ActivityDescPair("SB", "Request Salvage Bids"));
		}
		/// <summary>
		/// The 17 sub-codes form a subset of the RC list, in the same relative order.
		/// </summary>
		private void PopulateRT()
		{
			this._pairs.Add(new ActivityDescPair("AC", "Return Call from Accountant"));
			this._pairs.Add(new ActivityDescPair("AD", "Return Call from Adverse Party"));
			this._pairs.Add(new ActivityDescPair("AG", "Return Call from Agent"));
			this._pairs.Add(new ActivityDescPair("AT", "Return Call from Attorney"));			
			this._pairs.Add(new ActivityDescPair("AU", "Return Call from Adjuster"));
			this._pairs.Add(new ActivityDescPair("BR", "Return Call from Broker"));		
			this._pairs.Add(new ActivityDescPair("CL", "Return Call from Client"));
			this._pairs.Add(new ActivityDescPair("CM", "Return Call from Claimant"));
			this._pairs.Add(new ActivityDescPair("CR", "Return Call from Contractor"));
			this._pairs.Add(new ActivityDescPair("EN", "Return Call from Engineer"));
			this._pairs.Add(new ActivityDescPair("FO", "Return Call from Fire Official"));
			this._pairs.Add(new ActivityDescPair("IC", "Return Call from Insurance Company"));
			this._pairs.Add(new ActivityDescPair("IN", "Return Call from Insured"));
			this._pairs.Add(new ActivityDescPair("PA", "Return Call from Public Adjuster"));
			this._pairs.Add(new ActivityDescPair("SF", "Return Call from Supervisory Office"));
			this._pairs.Add(new ActivityDescPair("SV", "Return Call from Salvor"));
			this._pairs.Add(new ActivityDescPair("XP", "Return Call from Expert"));
		}
		/// <summary>
		/// Ends with XR rather than XP, so the rule about XP coming last does not apply here. In
		/// this group "CF" means the insurance company file and "CB" means competitive bids, unlike
		/// the process codes with the same letters.
		/// </summary>
		private void PopulateRV()
		{
			this._pairs.Add(new ActivityDescPair("BF", "Review Branch File"));
			this._pairs.Add(new ActivityDescPair("BO", "Review Books and Records"));
			this._pairs.Add(new ActivityDescPair("CB", "Review Competitive Bids"));
			this._pairs.Add(new ActivityDescPair("CE", "Review Contractor's Estimate"));
			this._pairs.Add(new ActivityDescPair("CF", "Review Insurance Company File"));
			this._pairs.Add(new ActivityDescPair("CH", "Review Court House Documents"));
			this._pairs.Add(new ActivityDescPair("CT", "Review Contract"));
			this._pairs.Add(new ActivityDescPair("CV", "Review Coverage"));
			this._pairs.Add(new ActivityDescPair("DC", "Review Declarations & By Laws"));
			this._pairs.Add(new ActivityDescPair("DO", "Review Documentation"));
			this._pairs.Add(new ActivityDescPair("ES", "Review Estimate"));
			this._pairs.Add(new ActivityDescPair("FI", "Review Financial Information"));
			this._pairs.Add(new ActivityDescPair("FL", "Review File"));
			this._pairs.Add(new ActivityDescPair("FR", "Review Fire Report"));
			this._pairs.Add(new ActivityDescPair("IF", "Review Loss Information"));
			this._pairs.Add(new ActivityDescPair("IV", "Review Inventory"));
			this._pairs.Add(new ActivityDescPair("LS", "Review Lease"));
			this._pairs.Add(new ActivityDescPair("MI", "Review Medical Information"));
			this._pairs.Add(new ActivityDescPair("OD", "Review Official Documents"));
			this._pairs.Add(new ActivityDescPair("PO", "Review Policy"));
			this._pairs.Add(new ActivityDescPair("PR", "Review Police Report"));
			this._pairs.Add(new ActivityDescPair("RI", "Review Receipts/Invoices"));
			this._pairs.Add(new ActivityDescPair("XR", "Review Expert's Report"));
		}
	}
}
