using System;
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALL_ITEMS_HAVE_BEEN_REVIEWED
		/// </summary>
		[NotNull] public static string ALL_ITEMS_HAVE_BEEN_REVIEWED { get { return RC.GetStr("ALL_ITEMS_HAVE_BEEN_REVIEWED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALL_JURISDICTIONS
		/// </summary>
		[NotNull] public static string ALL_JURISDICTIONS { get { return RC.GetStr("ALL_JURISDICTIONS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALL_OTHER {0}
		/// </summary>
		[NotNull] public static string ALL_OTHER([NotNull] Object arg0) { return RC.GetStr("ALL_OTHER", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALL_PRICE_LISTS
		/// </summary>
		[NotNull] public static string ALL_PRICE_LISTS { get { return RC.GetStr("ALL_PRICE_LISTS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALL_PROFILES
		/// </summary>
		[NotNull] public static string ALL_PROFILES { get { return RC.GetStr("ALL_PROFILES"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALT_NO_REFERRAL_RULES
		/// </summary>
		[NotNull] public static string ALT_NO_REFERRAL_RULES { get { return RC.GetStr("ALT_NO_REFERRAL_RULES"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALT_PLUS {0}
		/// </summary>
		[NotNull] public static string ALT_PLUS([NotNull] Object arg0) { return RC.GetStr("ALT_PLUS", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALTERNATE_DISPUTE
		/// </summary>
		[NotNull] public static string ALTERNATE_DISPUTE { get { return RC.GetStr("ALTERNATE_DISPUTE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ALTERNATE_HELP_PATH_FAILURE {0}
		/// </summary>
		[NotNull] public static string ALTERNATE_HELP_PATH_FAILURE([NotNull] Object arg0) { return RC.GetStr("ALTERNATE_HELP_PATH_FAILURE", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AMAZON
		/// </summary>
		[NotNull] public static string AMAZON { get { return RC.GetStr("AMAZON"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AMOUNT_LOSS_PAYMENT
		/// </summary>
		[NotNull] public static string AMOUNT_LOSS_PAYMENT { get { return RC.GetStr("AMOUNT_LOSS_PAYMENT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AMOUNT_OF_POLICY
		/// </summary>
		[NotNull] public static string AMOUNT_OF_POLICY { get { return RC.GetStr("AMOUNT_OF_POLICY"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AMOUNT_PROBABLE_INCURRED
		/// </summary>
		[NotNull] public static string AMOUNT_PROBABLE_INCURRED { get { return RC.GetStr("AMOUNT_PROBABLE_INCURRED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AMOUNT_RESERVED
		/// </summary>
		[NotNull] public static string AMOUNT_RESERVED { get { return RC.GetStr("AMOUNT_RESERVED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AMT_EXTRACTED
		/// </summary>
		[NotNull] public static string AMT_EXTRACTED { get { return RC.GetStr("AMT_EXTRACTED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AND
		/// </summary>
		[NotNull] public static string AND { get { return RC.GetStr("AND"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ANNOTATE_IMAGE
		/// </summary>
		[NotNull] public static string ANNOTATE_IMAGE { get { return RC.GetStr("ANNOTATE_IMAGE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ANNOTATION
		/// </summary>
		[NotNull] public static string ANNOTATION { get { return RC.GetStr("ANNOTATION"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ANTICIPATED_WASTE_PERCENTAGE_LABEL
		/// </summary>
		[NotNull] public static string ANTICIPATED_WASTE_PERCENTAGE_LABEL { get { return RC.GetStr("ANTICIPATED_WASTE_PERCENTAGE_LABEL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:API_LIMIT_REACHED
		/// </summary>
		[NotNull] public static string API_LIMIT_REACHED { get { return RC.GetStr("API_LIMIT_REACHED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLICATION_DOESNT_HANDLE_SMARTOBJECT_TYPE {0} {1}
		/// </summary>
		[NotNull] public static string APPLICATION_DOESNT_HANDLE_SMARTOBJECT_TYPE([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("APPLICATION_DOESNT_HANDLE_SMARTOBJECT_TYPE", arg0,arg1); }////2///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLICATION_HELP {0}
		/// </summary>
		[NotNull] public static string APPLICATION_HELP([NotNull] Object arg0) { return RC.GetStr("APPLICATION_HELP", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLICATION_IS_IN_USE.PLEASE_HAVE_ALL_USERS_EXIT_AND_TRY_AGAIN. {0}
		/// </summary>
		[NotNull] public static string APPLICATION_IS_IN_USEDOTPLEASE_HAVE_ALL_USERS_EXIT_AND_TRY_AGAINDOT([NotNull] Object arg0) { return RC.GetStr("APPLICATION_IS_IN_USE.PLEASE_HAVE_ALL_USERS_EXIT_AND_TRY_AGAIN.", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLIES_TO_INCOMPLETE
		/// </summary>
		[NotNull] public static string APPLIES_TO_INCOMPLETE { get { return RC.GetStr("APPLIES_TO_INCOMPLETE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY
		/// </summary>
		[NotNull] public static string APPLY { get { return RC.GetStr("APPLY"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_BSC
		/// </summary>
		[NotNull] public static string APPLY_BSC { get { return RC.GetStr("APPLY_BSC"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_LATER
		/// </summary>
		[NotNull] public static string APPLY_LATER { get { return RC.GetStr("APPLY_LATER"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_LATER_CLICKED
		/// </summary>
		[NotNull] public static string APPLY_LATER_CLICKED { get { return RC.GetStr("APPLY_LATER_CLICKED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_M_AND_M
		/// </summary>
		[NotNull] public static string APPLY_M_AND_M { get { return RC.GetStr("APPLY_M_AND_M"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_NOW
		/// </summary>
		[NotNull] public static string APPLY_NOW { get { return RC.GetStr("APPLY_NOW"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_O_AND_P
		/// </summary>
		[NotNull] public static string APPLY_O_AND_P { get { return RC.GetStr("APPLY_O_AND_P"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_OP
		/// </summary>
		[NotNull] public static string APPLY_OP { get { return RC.GetStr("APPLY_OP"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_QR_REASON_CHANGED
		/// </summary>
		[NotNull] public static string APPLY_QR_REASON_CHANGED { get { return RC.GetStr("APPLY_QR_REASON_CHANGED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_SCHEDULE_TEMPLATE
		/// </summary>
		[NotNull] public static string APPLY_SCHEDULE_TEMPLATE { get { return RC.GetStr("APPLY_SCHEDULE_TEMPLATE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:IXRERIO_APPLY_TO
		/// </summary>
		[NotNull] public static string IXRERIO_APPLY_TO { get { return RC.GetStr("IXRERIO_APPLY_TO"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_TO_ACV
		/// </summary>
		[NotNull] public static string APPLY_TO_ACV { get { return RC.GetStr("APPLY_TO_ACV"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_TO_BOTH
		/// </summary>
		[NotNull] public static string APPLY_TO_BOTH { get { return RC.GetStr("APPLY_TO_BOTH"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPLY_TO_RC
		/// </summary>
		[NotNull] public static string APPLY_TO_RC { get { return RC.GetStr("APPLY_TO_RC"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPORTION_SC_NOT_EXACT
		/// </summary>
		[NotNull] public static string APPORTION_SC_NOT_EXACT { get { return RC.GetStr("APPORTION_SC_NOT_EXACT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPRAISAL
		/// </summary>
		[NotNull] public static string APPRAISAL { get { return RC.GetStr("APPRAISAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPRAISAL_FORM
		/// </summary>
		[NotNull] public static string APPRAISAL_FORM { get { return RC.GetStr("APPRAISAL_FORM"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPRAISAL_PLUS_REPORT
		/// </summary>
		[NotNull] public static string APPRAISAL_PLUS_REPORT { get { return RC.GetStr("APPRAISAL_PLUS_REPORT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPRAISAL_RECAP_REPORT
		/// </summary>
		[NotNull] public static string APPRAISAL_RECAP_REPORT { get { return RC.GetStr("APPRAISAL_RECAP_REPORT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPRAISAL_RPT_NOT_FOR_3RD_PARTY_LOSSES {0}
		/// </summary>
		[NotNull] public static string APPRAISAL_RPT_NOT_FOR_3RD_PARTY_LOSSES([NotNull] Object arg0) { return RC.GetStr("APPRAISAL_RPT_NOT_FOR_3RD_PARTY_LOSSES", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS {0}
		/// </summary>
		[NotNull] public static string APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS([NotNull] Object arg0) { return RC.GetStr("APPRAISAL_RPT_NOT_FOR_MULT_BUILDINGS", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPROVAL
		/// </summary>
		[NotNull] public static string APPROVAL { get { return RC.GetStr("APPROVAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPROVE
		/// </summary>
		[NotNull] public static string APPROVE { get { return RC.GetStr("APPROVE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPROVE_ALL_AUTO_SUGGESTED_ITEMS
		/// </summary>
		[NotNull] public static string APPROVE_ALL_AUTO_SUGGESTED_ITEMS { get { return RC.GetStr("APPROVE_ALL_AUTO_SUGGESTED_ITEMS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPROVE_ALL_SELECTED
		/// </summary>
		[NotNull] public static string APPROVE_ALL_SELECTED { get { return RC.GetStr("APPROVE_ALL_SELECTED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APPROVED
		/// </summary>
		[NotNull] public static string APPROVED { get { return RC.GetStr("APPROVED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:APS
		/// </summary>
		[NotNull] public static string APS { get { return RC.GetStr("APS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ARCHITECTS_FEES_SCHEDULE
		/// </summary>
		[NotNull] public static string ARCHITECTS_FEES_SCHEDULE { get { return RC.GetStr("ARCHITECTS_FEES_SCHEDULE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ARCHIVE
		/// </summary>
		[NotNull] public static string ARCHIVE { get { return RC.GetStr("ARCHIVE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ARE_YOU_FINISHED_ENTERING_RECEIPTS_WITH_THIS_COLLABORATION
		/// </summary>
		[NotNull] public static string ARE_YOU_FINISHED_ENTERING_RECEIPTS_WITH_THIS_COLLABORATION { get { return RC.GetStr("ARE_YOU_FINISHED_ENTERING_RECEIPTS_WITH_THIS_COLLABORATION"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ARE_YOU_SURE_YOU_DONT_WANT_TO_ADD_THE_UNCHECKED_ITEMS
		/// </summary>
		[NotNull] public static string ARE_YOU_SURE_YOU_DONT_WANT_TO_ADD_THE_UNCHECKED_ITEMS { get { return RC.GetStr("ARE_YOU_SURE_YOU_DONT_WANT_TO_ADD_THE_UNCHECKED_ITEMS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ
		/// </summary>
		[NotNull] public static string ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ { get { return RC.GetStr("ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ_WARNING
		/// </summary>
		[NotNull] public static string ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ_WARNING { get { return RC.GetStr("ASGN_NOT_FOUND_ON_UPDATE_SMART_OBJ_WARNING"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASK_MAKE_ACV_PAYMENT
		/// </summary>
		[NotNull] public static string ASK_MAKE_ACV_PAYMENT { get { return RC.GetStr("ASK_MAKE_ACV_PAYMENT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASK_ON_DUPLICATE
		/// </summary>
		[NotNull] public static string ASK_ON_DUPLICATE { get { return RC.GetStr("ASK_ON_DUPLICATE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASK_RESEQUENCE_LINE_NUMBERS
		/// </summary>
		[NotNull] public static string ASK_RESEQUENCE_LINE_NUMBERS { get { return RC.GetStr("ASK_RESEQUENCE_LINE_NUMBERS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSIGN_COVERAGE
		/// </summary>
		[NotNull] public static string ASSIGN_COVERAGE { get { return RC.GetStr("ASSIGN_COVERAGE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSIGN_COVERAGE_PROMPT
		/// </summary>
		[NotNull] public static string ASSIGN_COVERAGE_PROMPT { get { return RC.GetStr("ASSIGN_COVERAGE_PROMPT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSIGN_NOT_EXIST_ONLINE_LORDEVEX
		/// </summary>
		[NotNull] public static string ASSIGN_NOT_EXIST_ONLINE_LORDEVEX { get { return RC.GetStr("ASSIGN_NOT_EXIST_ONLINE_LORDEVEX"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSIGNMENT_REFERRAL
		/// </summary>
		[NotNull] public static string ASSIGNMENT_REFERRAL { get { return RC.GetStr("ASSIGNMENT_REFERRAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSIGNMENT_TRANSACTION_ID_NOT_FOUND
		/// </summary>
		[NotNull] public static string ASSIGNMENT_TRANSACTION_ID_NOT_FOUND { get { return RC.GetStr("ASSIGNMENT_TRANSACTION_ID_NOT_FOUND"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_CODE
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_CODE { get { return RC.GetStr("ASSM_ITEMS_CODE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_COMPONENT
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_COMPONENT { get { return RC.GetStr("ASSM_ITEMS_COMPONENT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_COMPONENT_MONEY
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_COMPONENT_MONEY { get { return RC.GetStr("ASSM_ITEMS_COMPONENT_MONEY"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_D_YIELD
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_D_YIELD { get { return RC.GetStr("ASSM_ITEMS_D_YIELD"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_DESCRIPTION
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_DESCRIPTION { get { return RC.GetStr("ASSM_ITEMS_DESCRIPTION"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_PRICE_UNIT
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_PRICE_UNIT { get { return RC.GetStr("ASSM_ITEMS_PRICE_UNIT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_SPT_EVENT
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_SPT_EVENT { get { return RC.GetStr("ASSM_ITEMS_SPT_EVENT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_TYPE
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_TYPE { get { return RC.GetStr("ASSM_ITEMS_TYPE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSM_ITEMS_YIELD
		/// </summary>
		[NotNull] public static string ASSM_ITEMS_YIELD { get { return RC.GetStr("ASSM_ITEMS_YIELD"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ASSOCIATIONS
		/// </summary>
		[NotNull] public static string ASSOCIATIONS { get { return RC.GetStr("ASSOCIATIONS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATLAS_USA_DELORME
		/// </summary>
		[NotNull] public static string ATLAS_USA_DELORME { get { return RC.GetStr("ATLAS_USA_DELORME"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACH_QUESTION_CONFIRMATION {0}
		/// </summary>
		[NotNull] public static string ATTACH_QUESTION_CONFIRMATION([NotNull] Object arg0) { return RC.GetStr("ATTACH_QUESTION_CONFIRMATION", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACH_TO_ITEM
		/// </summary>
		[NotNull] public static string ATTACH_TO_ITEM { get { return RC.GetStr("ATTACH_TO_ITEM"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACHED
		/// </summary>
		[NotNull] public static string ATTACHED { get { return RC.GetStr("ATTACHED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACHED_DOC_FILE_SIZE
		/// </summary>
		[NotNull] public static string ATTACHED_DOC_FILE_SIZE { get { return RC.GetStr("ATTACHED_DOC_FILE_SIZE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACHED_NOTE_ADD_NOTE_TOOLTIP
		/// </summary>
		[NotNull] public static string ATTACHED_NOTE_ADD_NOTE_TOOLTIP { get { return RC.GetStr("ATTACHED_NOTE_ADD_NOTE_TOOLTIP"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACHED_NOTES
		/// </summary>
		[NotNull] public static string ATTACHED_NOTES { get { return RC.GetStr("ATTACHED_NOTES"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACHEDDOCS_TOO_BIG {0} {1}
		/// </summary>
		[NotNull] public static string ATTACHEDDOCS_TOO_BIG([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("ATTACHEDDOCS_TOO_BIG", arg0,arg1); }////2///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:ATTACHING_TO {0}
		/// </summary>
		[NotNull] public static string ATTACHING_TO([NotNull] Object arg0) { return RC.GetStr("ATTACHING_TO", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_5X_CONVERT
		/// </summary>
		[NotNull] public static string AUDIT_5X_CONVERT { get { return RC.GetStr("AUDIT_5X_CONVERT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ACT_DEFAULT
		/// </summary>
		[NotNull] public static string AUDIT_ACT_DEFAULT { get { return RC.GetStr("AUDIT_ACT_DEFAULT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ACT_PL_DEFAULTS
		/// </summary>
		[NotNull] public static string AUDIT_ACT_PL_DEFAULTS { get { return RC.GetStr("AUDIT_ACT_PL_DEFAULTS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ADVANCE_PAYMENT_MADE {0}
		/// </summary>
		[NotNull] public static string AUDIT_ADVANCE_PAYMENT_MADE([NotNull] Object arg0) { return RC.GetStr("AUDIT_ADVANCE_PAYMENT_MADE", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ADVANCE_PAYMENTS_CHANGED
		/// </summary>
		[NotNull] public static string AUDIT_ADVANCE_PAYMENTS_CHANGED { get { return RC.GetStr("AUDIT_ADVANCE_PAYMENTS_CHANGED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ASSIGNED
		/// </summary>
		[NotNull] public static string AUDIT_ASSIGNED { get { return RC.GetStr("AUDIT_ASSIGNED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CATASTROPHE
		/// </summary>
		[NotNull] public static string AUDIT_CATASTROPHE { get { return RC.GetStr("AUDIT_CATASTROPHE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CC_ADDL_INFO_RCVD {0}
		/// </summary>
		[NotNull] public static string AUDIT_CC_ADDL_INFO_RCVD([NotNull] Object arg0) { return RC.GetStr("AUDIT_CC_ADDL_INFO_RCVD", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CC_INV_SUBMITTED {0}
		/// </summary>
		[NotNull] public static string AUDIT_CC_INV_SUBMITTED([NotNull] Object arg0) { return RC.GetStr("AUDIT_CC_INV_SUBMITTED", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CHANGED_FROM {0} {1} {2}
		/// </summary>
		[NotNull] public static string AUDIT_CHANGED_FROM([NotNull] Object arg0, [NotNull] Object arg1, [NotNull] Object arg2) { return RC.GetStr("AUDIT_CHANGED_FROM", arg0,arg1,arg2); }////3///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CHECKPOINT_PL
		/// </summary>
		[NotNull] public static string AUDIT_CHECKPOINT_PL { get { return RC.GetStr("AUDIT_CHECKPOINT_PL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CLAIM_NUMBER
		/// </summary>
		[NotNull] public static string AUDIT_CLAIM_NUMBER { get { return RC.GetStr("AUDIT_CLAIM_NUMBER"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_COMPLETED
		/// </summary>
		[NotNull] public static string AUDIT_COMPLETED { get { return RC.GetStr("AUDIT_COMPLETED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO {0} {1}
		/// </summary>
		[NotNull] public static string AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("AUDIT_COMPONENT_PRICE_CHANGE_FROM_TO", arg0,arg1); }////2///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CONTENTS_EXCEL_IMPORT {0}
		/// </summary>
		[NotNull] public static string AUDIT_CONTENTS_EXCEL_IMPORT([NotNull] Object arg0) { return RC.GetStr("AUDIT_CONTENTS_EXCEL_IMPORT", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CONTENTS_SCOPE_INVENTORY_IMPORT {0}
		/// </summary>
		[NotNull] public static string AUDIT_CONTENTS_SCOPE_INVENTORY_IMPORT([NotNull] Object arg0) { return RC.GetStr("AUDIT_CONTENTS_SCOPE_INVENTORY_IMPORT", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_COPIED
		/// </summary>
		[NotNull] public static string AUDIT_COPIED { get { return RC.GetStr("AUDIT_COPIED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_COPY_FROM {0}
		/// </summary>
		[NotNull] public static string AUDIT_COPY_FROM([NotNull] Object arg0) { return RC.GetStr("AUDIT_COPY_FROM", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CREATE
		/// </summary>
		[NotNull] public static string AUDIT_CREATE { get { return RC.GetStr("AUDIT_CREATE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CUM_OP
		/// </summary>
		[NotNull] public static string AUDIT_CUM_OP { get { return RC.GetStr("AUDIT_CUM_OP"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CUM_OP_TURNED_OFF
		/// </summary>
		[NotNull] public static string AUDIT_CUM_OP_TURNED_OFF { get { return RC.GetStr("AUDIT_CUM_OP_TURNED_OFF"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_CUM_OP_TURNED_ON
		/// </summary>
		[NotNull] public static string AUDIT_CUM_OP_TURNED_ON { get { return RC.GetStr("AUDIT_CUM_OP_TURNED_ON"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEDUCT_ACROSS
		/// </summary>
		[NotNull] public static string AUDIT_DEDUCT_ACROSS { get { return RC.GetStr("AUDIT_DEDUCT_ACROSS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEDUCT_SPECIFIC
		/// </summary>
		[NotNull] public static string AUDIT_DEDUCT_SPECIFIC { get { return RC.GetStr("AUDIT_DEDUCT_SPECIFIC"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEDUCTIBLE
		/// </summary>
		[NotNull] public static string AUDIT_DEDUCTIBLE { get { return RC.GetStr("AUDIT_DEDUCTIBLE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEFAULT_DEPR_NONRECOVERABLE
		/// </summary>
		[NotNull] public static string AUDIT_DEFAULT_DEPR_NONRECOVERABLE { get { return RC.GetStr("AUDIT_DEFAULT_DEPR_NONRECOVERABLE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEFAULT_DEPR_RECOVERABLE
		/// </summary>
		[NotNull] public static string AUDIT_DEFAULT_DEPR_RECOVERABLE { get { return RC.GetStr("AUDIT_DEFAULT_DEPR_RECOVERABLE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEPR_DEFAULT
		/// </summary>
		[NotNull] public static string AUDIT_DEPR_DEFAULT { get { return RC.GetStr("AUDIT_DEPR_DEFAULT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEPR_MATERIAL
		/// </summary>
		[NotNull] public static string AUDIT_DEPR_MATERIAL { get { return RC.GetStr("AUDIT_DEPR_MATERIAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEPR_NON_MATERIAL
		/// </summary>
		[NotNull] public static string AUDIT_DEPR_NON_MATERIAL { get { return RC.GetStr("AUDIT_DEPR_NON_MATERIAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEPR_OP
		/// </summary>
		[NotNull] public static string AUDIT_DEPR_OP { get { return RC.GetStr("AUDIT_DEPR_OP"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEPR_SALES
		/// </summary>
		[NotNull] public static string AUDIT_DEPR_SALES { get { return RC.GetStr("AUDIT_DEPR_SALES"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DEPRECIATE_REMOVAL
		/// </summary>
		[NotNull] public static string AUDIT_DEPRECIATE_REMOVAL { get { return RC.GetStr("AUDIT_DEPRECIATE_REMOVAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DIST_MKT_COND
		/// </summary>
		[NotNull] public static string AUDIT_DIST_MKT_COND { get { return RC.GetStr("AUDIT_DIST_MKT_COND"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DO_NOT_DEPR_MATERIAL
		/// </summary>
		[NotNull] public static string AUDIT_DO_NOT_DEPR_MATERIAL { get { return RC.GetStr("AUDIT_DO_NOT_DEPR_MATERIAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DO_NOT_DEPR_NON_MATERIAL
		/// </summary>
		[NotNull] public static string AUDIT_DO_NOT_DEPR_NON_MATERIAL { get { return RC.GetStr("AUDIT_DO_NOT_DEPR_NON_MATERIAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DO_NOT_DEPR_OP
		/// </summary>
		[NotNull] public static string AUDIT_DO_NOT_DEPR_OP { get { return RC.GetStr("AUDIT_DO_NOT_DEPR_OP"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DO_NOT_DEPR_SALES
		/// </summary>
		[NotNull] public static string AUDIT_DO_NOT_DEPR_SALES { get { return RC.GetStr("AUDIT_DO_NOT_DEPR_SALES"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DO_NOT_DEPRECIATE_REMOVAL
		/// </summary>
		[NotNull] public static string AUDIT_DO_NOT_DEPRECIATE_REMOVAL { get { return RC.GetStr("AUDIT_DO_NOT_DEPRECIATE_REMOVAL"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DO_NOT_DIST_MKT_COND
		/// </summary>
		[NotNull] public static string AUDIT_DO_NOT_DIST_MKT_COND { get { return RC.GetStr("AUDIT_DO_NOT_DIST_MKT_COND"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_DOWNLOADED
		/// </summary>
		[NotNull] public static string AUDIT_DOWNLOADED { get { return RC.GetStr("AUDIT_DOWNLOADED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ESTIMATE_MERGED
		/// </summary>
		[NotNull] public static string AUDIT_ESTIMATE_MERGED { get { return RC.GetStr("AUDIT_ESTIMATE_MERGED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ESTIMATE_TOTAL_CHANGED
		/// </summary>
		[NotNull] public static string AUDIT_ESTIMATE_TOTAL_CHANGED { get { return RC.GetStr("AUDIT_ESTIMATE_TOTAL_CHANGED"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_EXPORTED_TO_JOBVIEW {0}
		/// </summary>
		[NotNull] public static string AUDIT_EXPORTED_TO_JOBVIEW([NotNull] Object arg0) { return RC.GetStr("AUDIT_EXPORTED_TO_JOBVIEW", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_EXPORTED_TO_PSARC
		/// </summary>
		[NotNull] public static string AUDIT_EXPORTED_TO_PSARC { get { return RC.GetStr("AUDIT_EXPORTED_TO_PSARC"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_FACTOR
		/// </summary>
		[NotNull] public static string AUDIT_FACTOR { get { return RC.GetStr("AUDIT_FACTOR"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_FEES
		/// </summary>
		[NotNull] public static string AUDIT_FEES { get { return RC.GetStr("AUDIT_FEES"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_GLOBAL_CHANGE_AND_OPTION {0}
		/// </summary>
		[NotNull] public static string AUDIT_GLOBAL_CHANGE_AND_OPTION([NotNull] Object arg0) { return RC.GetStr("AUDIT_GLOBAL_CHANGE_AND_OPTION", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_GROUPINGS
		/// </summary>
		[NotNull] public static string AUDIT_GROUPINGS { get { return RC.GetStr("AUDIT_GROUPINGS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO {0} {1}
		/// </summary>
		[NotNull] public static string AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO([NotNull] Object arg0, [NotNull] Object arg1) { return RC.GetStr("AUDIT_IGNORE_DEPR_LESS_THAN_FROM_TO", arg0,arg1); }////2///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_INCLUDE_ADV_PAY_OFF
		/// </summary>
		[NotNull] public static string AUDIT_INCLUDE_ADV_PAY_OFF { get { return RC.GetStr("AUDIT_INCLUDE_ADV_PAY_OFF"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_INCLUDE_ADV_PAY_ON
		/// </summary>
		[NotNull] public static string AUDIT_INCLUDE_ADV_PAY_ON { get { return RC.GetStr("AUDIT_INCLUDE_ADV_PAY_ON"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_IS_MARGIN
		/// </summary>
		[NotNull] public static string AUDIT_IS_MARGIN { get { return RC.GetStr("AUDIT_IS_MARGIN"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_IS_MARGIN_FALSE
		/// </summary>
		[NotNull] public static string AUDIT_IS_MARGIN_FALSE { get { return RC.GetStr("AUDIT_IS_MARGIN_FALSE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_IS_MARGIN_TRUE
		/// </summary>
		[NotNull] public static string AUDIT_IS_MARGIN_TRUE { get { return RC.GetStr("AUDIT_IS_MARGIN_TRUE"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_LANNERA_UPDATE_PROCESSED {0}
		/// </summary>
		[NotNull] public static string AUDIT_LANNERA_UPDATE_PROCESSED([NotNull] Object arg0) { return RC.GetStr("AUDIT_LANNERA_UPDATE_PROCESSED", arg0); }////1///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_ITEMS
		/// </summary>
		[NotNull] public static string AUDIT_ITEMS { get { return RC.GetStr("AUDIT_ITEMS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_JURIS
		/// </summary>
		[NotNull] public static string AUDIT_JURIS { get { return RC.GetStr("AUDIT_JURIS"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_LAB_EFF
		/// </summary>
		[NotNull] public static string AUDIT_LAB_EFF { get { return RC.GetStr("AUDIT_LAB_EFF"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_LIN_ACT
		/// </summary>
		[NotNull] public static string AUDIT_LIN_ACT { get { return RC.GetStr("AUDIT_LIN_ACT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_LIN_CAT
		/// </summary>
		[NotNull] public static string AUDIT_LIN_CAT { get { return RC.GetStr("AUDIT_LIN_CAT"); } }////0///

 
		/// <summary>
		/// [[Res_Display_Text]]
		/// English:AUDIT_LIN_DEPR
		/// </summary>
		[NotNull] public static string AUDIT_LIN_DEPR { get { return RC.GetStr("AUDIT_LIN_DEPR"); } }////0///

	}
}
