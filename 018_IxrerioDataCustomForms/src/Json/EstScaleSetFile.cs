/*
 * Maps form token names to locations in a hierarchical document, each paired with the data type
 * its value is tagged with. EstPath bundles one dotted path string with an EstDataType, and
 * EstDataPath holds a single static dictionary from token to EstPath, filled once when the class
 * is first used and then shared by every caller. Callers look a token up by its exact key and get
 * back the path and type together. Nothing here reads, walks or converts the document itself; the
 * lookup only supplies where a value sits and what kind it is.
 */
using System.Collections.Generic;
using Ixrerio.Data.CustomForms.Json.Enums;

namespace Ixrerio.Data.CustomForms.Json {
	/// <summary>
	/// Pairs a path string with the EstDataType for the value at that location. Both properties
	/// have public setters, so an instance held in the shared lookup can be changed after
	/// construction. The dictionary stores the object reference, so such a change is seen by every
	/// later lookup of that token.
	/// </summary>
	public class EstPath {
		public string Path { get; set; }
		/// <summary>
		/// Names the kind of value at Path; the entries use Bool, Currency, Date, DateTime, Int,
		/// Measurement and String. The type is set per entry and is not inferred from the token
		/// name. For example XW_FEMA_PLim_Num_Flrs_Incld_Bsmt is String, while the three other
		/// XW_FEMA_PLim_Num_* tokens for worksheet and narrative counts are Int.
		/// </summary>
		public EstDataType Type { get; set; }
		/// <summary>
		/// Stores both arguments as given with no checks, so a null or empty path and any
		/// EstDataType value are accepted.
		/// </summary>
		public EstPath(string path, EstDataType type) {
			Path = path;
			Type = type;
		}
	}
	/// <summary>
	/// Static holder with no methods, so callers read PathByTokenLookup directly. readonly only
	/// fixes the field's reference; the dictionary itself can still have entries added, removed or
	/// replaced at runtime, and any such change affects every user. Dictionary supports concurrent
	/// reads but not modification while other threads read it.
	/// </summary>
	public static class EstDataPath {
		/// <summary>
		/// The collection initializer calls Add for each pair during type initialization. A token
		/// listed twice makes Add throw ArgumentException, which surfaces as a
		/// TypeInitializationException on the first access to EstDataPath, so every new key must be
		/// unique. Keys use the default ordinal, case-sensitive comparer, so a token must match
		/// exactly, prefix and casing included. The indexer throws KeyNotFoundException for an
		/// unknown token, while TryGetValue returns false. The grouping of entries by data type is
		/// only layout, since lookup does not depend on order.
		/// </summary>
		public static readonly Dictionary<string, EstPath> PathByTokenLookup = new Dictionary<string, EstPath>() {
			{ "XW_FEMA_PLim_Adv_Pay_Requested", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ADVANCE.@requested", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Bldg_Elevated", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BASEMENT.@elevated", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Bsmt_Floodproof", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BASEMENT.@floodproofed", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_HH", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@household", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_Loc_1st_Flr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@firstFloor", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_Loc_1st_Flr_Plus", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@firstFloorAbove", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_Loc_2nd_Flr_Plus", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@secondFloorAbove", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_Loc_Bsmt", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@basement", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_Loc_Bsmt_1st_Flr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@basementFirst", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Cont_OT_HH", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@otherThanHousehold", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Dam_Etc_Fail", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@damFailure", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Structure_Brick_Stone", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@brickStone", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Structure_Concr_Block", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@concBlock", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Structure_Other", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@other", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Structure_Reinf_Concr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@reinfConc", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Structure_Steel_Glass", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@steelGlass", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Structure_Wood_Stud", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@woodStud", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Metal_Sheath_Siding", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@metal", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Other", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@other", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Stone_Brick_Vaneer", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@stoneBrick", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Stucco", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@stucco", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Unfinished", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@unfinished", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Vinyl_Sheath_Siding", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@vinyl", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Wood_Siding", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@wood", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piers_Brick", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PIERS.@brick", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piers_Other", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PIERS.@other", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piers_Reinf_Block", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PIERS.@reinfBlock", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piers_Reinf_Concr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PIERS.@reinfConc", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piers_Unreinf_Block", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PIERS.@block", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piles_Concr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PILES.@concrete", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piles_Concr_Slab", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.OTHER.@concSlab", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piles_Other", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PILES.@other", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piles_Steel", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PILES.@steel", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piles_Wood", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PILES.@wood", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Piles_Wood_Post", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.OTHER.@woodPosts", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Walls_Block", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@block", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Walls_Brick", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@brick", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Walls_Other", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@other", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Walls_Reinf_Concr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@reinfConc", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Walls_Reinf_Concr_Shear", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@concShear", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Foundation_Walls_Treated_Plywood", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@plywood", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Mult_Occ_1st_Flr_Occupied", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.OCCUPANCY.@first", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Mult_Occ_2ndPlus_Flr_Occupied", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.OCCUPANCY.@second", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Mult_Occ_Bsmt_Occupied", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.OCCUPANCY.@basement", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Post_FIRM", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@postFirm", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Pre_FIRM", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@preFirm", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Proof_Loss", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@proof", EstDataType.Bool) },
			{ "XW_FEMA_PLim_RC_Proof", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@rcProof", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Split_Lvl", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.OCCUPANCY.@splitLevel", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Title_Verified", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@verified", EstDataType.Bool) },
			{ "XW_FEMA_PLim_Unnat_Cause", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@unnatural", EstDataType.Bool) },
			
			{ "XW_FEMA_PLim_Adv_Pay_Bldg", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ADVANCE.@building", EstDataType.Currency) },
			{ "XW_FEMA_PLim_Adv_Pay_Cont", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ADVANCE.@contents", EstDataType.Currency) },
			{ "XW_Policy_deductible", new EstPath("ADM.COVERAGE_LOSS.COVERAGES.COVERAGE.@deductible", EstDataType.Currency) },
			{ "XW_Policy_limit_dwelling_coverage", new EstPath("ADM.COVERAGE_LOSS.COVERAGES.COVERAGE!covName=Dwelling.@policyLimit", EstDataType.Currency) },
			{ "XW_Policy_reserve_amount_dwelling_coverage", new EstPath("ADM.COVERAGE_LOSS.COVERAGES.COVERAGE!covName=Dwelling.@reserveAmt", EstDataType.Currency) },
			
			{ "XW_FEMA_PLim_Date_Constr", new EstPath("CLAIM_INFO.FINAL_RPT.@dateConstructed", EstDataType.Date) },
			{ "XW_FEMA_PLim_Date_FIRM", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@firmDate", EstDataType.Date) },
			{ "XW_FEMA_PLim_Date_Ins_1st_Premises", new EstPath("CLAIM_INFO.FINAL_RPT.@dateInsuredAtPremise", EstDataType.Date) },
			{ "XW_FEMA_PLim_Date_Report", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.@date", EstDataType.Date) },
			{ "XW_Inspection_date", new EstPath("ADM.@dateInspected", EstDataType.Date) },
			{ "XW_Policy_inception_date", new EstPath("ADM.COVERAGE_LOSS.@dateInitCov", EstDataType.Date) },
			{ "XW_Policy_end_date", new EstPath("ADM.COVERAGE_LOSS.@policyEnd", EstDataType.Date) },
			{ "XW_Policy_start_date", new EstPath("ADM.COVERAGE_LOSS.@policyStart", EstDataType.Date) },

			{ "XW_FEMA_PLim_DateT_Loss_Assgn", new EstPath("ADM.@dateAssigned", EstDataType.DateTime) },
			{ "XW_FEMA_PLim_DateT_Water_Belrinex", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@entered", EstDataType.DateTime) },
			{ "XW_FEMA_PLim_DateT_Water_Rec", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@receeded", EstDataType.DateTime) },
			{ "XW_Loss_date", new EstPath("ADM.@dateOfLoss", EstDataType.DateTime) },
			
			{ "XW_FEMA_PLim_Num_Bldg_Wrkshts", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@bldgWks", EstDataType.Int) },
			{ "XW_FEMA_PLim_Num_Cont_Wrkshts", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@cntsWks", EstDataType.Int) },
			{ "XW_FEMA_PLim_Num_Narratives", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@narratives", EstDataType.Int) },
			
			{ "XW_FEMA_PLim_W_Hi_Appt_Ext", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@apptExt", EstDataType.Measurement) },
			{ "XW_FEMA_PLim_W_Hi_Appt_Int", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@apptInt", EstDataType.Measurement) },
			{ "XW_FEMA_PLim_W_Hi_Main_Ext", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@mainExt", EstDataType.Measurement) },
			{ "XW_FEMA_PLim_W_Hi_Main_Int", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@mainInt", EstDataType.Measurement) },

			{ "XW_Claim_number", new EstPath("ADM.COVERAGE_LOSS.@claimNumber", EstDataType.String) },
			{ "XW_Claim_rep_name", new EstPath("CONTACTS.CONTACT?ClaimRep.@name", EstDataType.String) },
			{ "XW_Estimator_email_address", new EstPath("CONTACTS.CONTACT?Estimator.CONTACTMETHODS.EMAIL.@address", EstDataType.String) },
			{ "XW_Estimator_name", new EstPath("CONTACTS.CONTACT?Estimator.@name", EstDataType.String) },
			{ "XW_Estimator_phone_number", new EstPath("CONTACTS.CONTACT?Estimator.CONTACTMETHODS.PHONE!primary=1.@number", EstDataType.String) },
			{ "XW_FEMA_PLim_Bldg_Type", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@type", EstDataType.String) },
			{ "XW_FEMA_PLim_Bsmt_Type", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BASEMENT.@type", EstDataType.String) },
			{ "XW_FEMA_PLim_Distance", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.@distance", EstDataType.String) },
			{ "XW_FEMA_PLim_Ext_Structure_Other_Desc", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTSTRUCT.@desc", EstDataType.String) },
			{ "XW_FEMA_PLim_Ext_Wall_Surface_Other_Desc", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.EXTWALLS.@desc", EstDataType.String) },
			{ "XW_FEMA_PLim_Flood_Zone", new EstPath("CLAIM_INFO.ICC_ADJ_REPORT.@iccAdjFloodZone", EstDataType.String) },
			{ "XW_FEMA_PLim_Form", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.@form", EstDataType.String) },
			{ "XW_FEMA_PLim_Foundation_Encl", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BASEMENT.@enclosure", EstDataType.String) },
			{ "XW_FEMA_PLim_Foundation_Piers_Other_Desc", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PIERS.@otherDesc", EstDataType.String) },
			{ "XW_FEMA_PLim_Foundation_Piles_Other_Desc", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.PILES.@otherDesc", EstDataType.String) },
			{ "XW_FEMA_PLim_Foundation_Walls_Other_Desc", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.FOUNDATION.WALLS.@otherDesc", EstDataType.String) },
			{ "XW_FEMA_PLim_Gen_and_Tmp_Flooding", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@flooding", EstDataType.String) },
			{ "XW_FEMA_PLim_MHome_Make", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@make", EstDataType.String) },
			{ "XW_FEMA_PLim_MHome_Model", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@model", EstDataType.String) },
			{ "XW_FEMA_PLim_MHome_Serial_No", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@serialNo", EstDataType.String) },
			{ "XW_FEMA_PLim_Nearest_Water", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.@water", EstDataType.String) },
			{ "XW_FEMA_PLim_Num_Flrs_Incld_Bsmt", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.OCCUPANCY.@floors", EstDataType.String) },
			{ "XW_FEMA_PLim_Occupancy", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@occupancy", EstDataType.String) },
			{ "XW_FEMA_PLim_Othr_1", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@other1", EstDataType.String) },
			{ "XW_FEMA_PLim_Othr_2", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.DOCUMENTS.@other2", EstDataType.String) },
			{ "XW_FEMA_PLim_Prior_Cond_Bldg", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@condition", EstDataType.String) },
			{ "XW_FEMA_PLim_Prior_Cond_Cont", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.CONTENTS.@condition", EstDataType.String) },
			{ "XW_FEMA_PLim_Program", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.@program", EstDataType.String) },
			{ "XW_FEMA_PLim_Residency", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@residency", EstDataType.String) },
			{ "XW_FEMA_PLim_Src_Of_Cov_Verif", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.@verified", EstDataType.String) },
			{ "XW_FEMA_PLim_Src_Title_Ver", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@source", EstDataType.String) },
			{ "XW_FEMA_PLim_Tmp_Cause", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@cause", EstDataType.String) },
			{ "XW_FEMA_PLim_Tmp_Charact", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.ORIGIN.@characteristics", EstDataType.String) },
			{ "XW_FEMA_PLim_Under_Constr", new EstPath("CLAIM_INFO.PRELIMINARY_RPT.BUILDING.@underConstruction", EstDataType.String) },
			{ "XW_Insured_address_city", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Home.@city", EstDataType.String) },
			{ "XW_Insured_address_postal", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Home.@postal", EstDataType.String) },
			{ "XW_Insured_address_state", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Home.@state", EstDataType.String) },
			{ "XW_Insured_address_street_1", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Home.@street", EstDataType.String) },
			{ "XW_Insured_address_street_2", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Home.@street2", EstDataType.String) },
			{ "XW_Insured_name", new EstPath("CONTACTS.CONTACT?Client.@name", EstDataType.String) },
			{ "XW_Insured_phone_number", new EstPath("CONTACTS.CONTACT?Client.CONTACTMETHODS.PHONE!primary=1.@number", EstDataType.String) },
			{ "XW_Loss_address_city", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@city", EstDataType.String) },
			{ "XW_Loss_address_postal", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal", EstDataType.String) },
			{ "XW_Loss_address_state", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@state", EstDataType.String) },
			{ "XW_Loss_address_street_1", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@street", EstDataType.String) },
			{ "XW_Loss_address_street_2", new EstPath("CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@street2", EstDataType.String) },
			{ "XW_Loss_cause", new EstPath("ADM.COVERAGE_LOSS.TOL.COL.@desc", EstDataType.String) },
			{ "XW_Loss_type", new EstPath("ADM.COVERAGE_LOSS.TOL.@desc", EstDataType.String) },
			{ "XW_Policy_number", new EstPath("ADM.COVERAGE_LOSS.@policyNumber", EstDataType.String) },
			{ "XW_Policy_type", new EstPath("ADM.COVERAGE_LOSS.@policyType", EstDataType.String) }
		};
	}
}
