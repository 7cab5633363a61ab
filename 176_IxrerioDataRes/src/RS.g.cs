namespace Ixrerio.Data.Res
{
  using Core.Sys;
  
  /// <summary>
  /// Represents access point to localized string resources.
  /// </summary>
  public static partial class RS
  {
    
    [NotNull]
    public static string COND_CONV_POST_CONVEYANCE { get { return RC.GetStr("COND_CONV_POST_CONVEYANCE"); } }
    
    [NotNull]
    public static string COND_CONV_ROOFING { get { return RC.GetStr("COND_CONV_ROOFING"); } }
    
    [NotNull]
    public static string COND_CONV_SAFETY { get { return RC.GetStr("COND_CONV_SAFETY"); } }
    
    [NotNull]
    public static string COND_CONV_SANITARY { get { return RC.GetStr("COND_CONV_SANITARY"); } }
    
    [NotNull]
    public static string CONFIG_RECS_MENU { get { return RC.GetStr("CONFIG_RECS_MENU"); } }
    
    [NotNull]
    public static string CONFLICT_INSTRUCTIONS([NotNull] object arg0)
    {
      return RC.GetStr("CONFLICT_INSTRUCTIONS", arg0);
    }
    
    [NotNull]
    public static string CONFLICT_INSTRUCTIONS_RESOURCE { get { return RC.GetStr("CONFLICT_INSTRUCTIONS_RESOURCE"); } }
    
    [NotNull]
    public static string CONFLICT_RESOLUTION { get { return RC.GetStr("CONFLICT_RESOLUTION"); } }
    
    [NotNull]
    public static string CONNECTION_STATUS { get { return RC.GetStr("CONNECTION_STATUS"); } }
    
    [NotNull]
    public static string CONT_ALT { get { return RC.GetStr("CONT_ALT"); } }
    
    [NotNull]
    public static string CONT_BILLING { get { return RC.GetStr("CONT_BILLING"); } }
    
    [NotNull]
    public static string CONT_BUSINESS { get { return RC.GetStr("CONT_BUSINESS"); } }
    
    [NotNull]
    public static string CONT_CELLULAR { get { return RC.GetStr("CONT_CELLULAR"); } }
    
    [NotNull]
    public static string CONT_FAX { get { return RC.GetStr("CONT_FAX"); } }
    
    [NotNull]
    public static string CONT_HOME { get { return RC.GetStr("CONT_HOME"); } }
    
    [NotNull]
    public static string CONT_PAGER { get { return RC.GetStr("CONT_PAGER"); } }
    
    [NotNull]
    public static string CONT_PROPERTY { get { return RC.GetStr("CONT_PROPERTY"); } }
    
    [NotNull]
    public static string CONTACT_ADD_([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_ADD_", arg0);
    }
    
    [NotNull]
    public static string CONTACT_ADD_ADDRESS_TYPE { get { return RC.GetStr("CONTACT_ADD_ADDRESS_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_ADD_AGENCY { get { return RC.GetStr("CONTACT_ADD_AGENCY"); } }
    
    [NotNull]
    public static string CONTACT_ADD_COMPANY { get { return RC.GetStr("CONTACT_ADD_COMPANY"); } }
    
    [NotNull]
    public static string CONTACT_ADD_CONTACT { get { return RC.GetStr("CONTACT_ADD_CONTACT"); } }
    
    [NotNull]
    public static string CONTACT_ADD_CONTRACTOR { get { return RC.GetStr("CONTACT_ADD_CONTRACTOR"); } }
    
    [NotNull]
    public static string CONTACT_ADD_CR { get { return RC.GetStr("CONTACT_ADD_CR"); } }
    
    [NotNull]
    public static string CONTACT_ADD_DATA_TYPE { get { return RC.GetStr("CONTACT_ADD_DATA_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_ADD_ESTIMATOR { get { return RC.GetStr("CONTACT_ADD_ESTIMATOR"); } }
    
    [NotNull]
    public static string CONTACT_ADD_GROUP { get { return RC.GetStr("CONTACT_ADD_GROUP"); } }
    
    [NotNull]
    public static string CONTACT_ADD_INS { get { return RC.GetStr("CONTACT_ADD_INS"); } }
    
    [NotNull]
    public static string CONTACT_ADD_PHONE_TYPE { get { return RC.GetStr("CONTACT_ADD_PHONE_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_ADD_PHOTO { get { return RC.GetStr("CONTACT_ADD_PHOTO"); } }
    
    [NotNull]
    public static string CONTACT_ADD_REF { get { return RC.GetStr("CONTACT_ADD_REF"); } }
    
    [NotNull]
    public static string CONTACT_ADD_REL_TYPE { get { return RC.GetStr("CONTACT_ADD_REL_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_ADD_SOURCE { get { return RC.GetStr("CONTACT_ADD_SOURCE"); } }
    
    [NotNull]
    public static string CONTACT_ADD_STATUS { get { return RC.GetStr("CONTACT_ADD_STATUS"); } }
    
    [NotNull]
    public static string CONTACT_ADD_TO_LIST([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_ADD_TO_LIST", arg0);
    }
    
    [NotNull]
    public static string CONTACT_ADD_TYPE { get { return RC.GetStr("CONTACT_ADD_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_ADDRESS { get { return RC.GetStr("CONTACT_ADDRESS"); } }
    
    [NotNull]
    public static string CONTACT_ADDRESS_INCOMPLETE { get { return RC.GetStr("CONTACT_ADDRESS_INCOMPLETE"); } }
    
    [NotNull]
    public static string CONTACT_ADDRESS_SAME_MODIFY([NotNull] object arg0, [NotNull] object arg1)
    {
      return RC.GetStr("CONTACT_ADDRESS_SAME_MODIFY", arg0, arg1);
    }
    
    [NotNull]
    public static string CONTACT_AG_CANCEL_TEXT { get { return RC.GetStr("CONTACT_AG_CANCEL_TEXT"); } }
    
    [NotNull]
    public static string CONTACT_AG_DESC { get { return RC.GetStr("CONTACT_AG_DESC"); } }
    
    [NotNull]
    public static string CONTACT_AG_EDIT([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_AG_EDIT", arg0);
    }
    
    [NotNull]
    public static string CONTACT_AG_GROUPS { get { return RC.GetStr("CONTACT_AG_GROUPS"); } }
    
    [NotNull]
    public static string CONTACT_AG_NAME_ERROR([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_AG_NAME_ERROR", arg0);
    }
    
    [NotNull]
    public static string CONTACT_AG_VIEW([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_AG_VIEW", arg0);
    }
    
    [NotNull]
    public static string CONTACT_AG_XN_ADDR { get { return RC.GetStr("CONTACT_AG_XN_ADDR"); } }
    
    [NotNull]
    public static string CONTACT_AGENCY { get { return RC.GetStr("CONTACT_AGENCY"); } }
    
    [NotNull]
    public static string CONTACT_AGENCY_SL { get { return RC.GetStr("CONTACT_AGENCY_SL"); } }
    
    [NotNull]
    public static string CONTACT_ALREADY_EXISTS([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_ALREADY_EXISTS", arg0);
    }
    
    [NotNull]
    public static string CONTACT_BUSINESS { get { return RC.GetStr("CONTACT_BUSINESS"); } }
    
    [NotNull]
    public static string CONTACT_CANCEL { get { return RC.GetStr("CONTACT_CANCEL"); } }
    
    [NotNull]
    public static string CONTACT_CANT_DEL_PREDEFINED_ADDR { get { return RC.GetStr("CONTACT_CANT_DEL_PREDEFINED_ADDR"); } }
    
    [NotNull]
    public static string CONTACT_CANT_OPEN_IMAGE { get { return RC.GetStr("CONTACT_CANT_OPEN_IMAGE"); } }
    
    [NotNull]
    public static string CONTACT_CHOOSE_DIFFERENT_QC([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_CHOOSE_DIFFERENT_QC", arg0);
    }
    
    [NotNull]
    public static string CONTACT_CITY { get { return RC.GetStr("CONTACT_CITY"); } }
    
    [NotNull]
    public static string CONTACT_CLAIM_REP_EST_SL { get { return RC.GetStr("CONTACT_CLAIM_REP_EST_SL"); } }
    
    [NotNull]
    public static string CONTACT_CLAIM_REP_SL { get { return RC.GetStr("CONTACT_CLAIM_REP_SL"); } }
    
    [NotNull]
    public static string CONTACT_CLOSE { get { return RC.GetStr("CONTACT_CLOSE"); } }
    
    [NotNull]
    public static string CONTACT_COMPANY { get { return RC.GetStr("CONTACT_COMPANY"); } }
    
    [NotNull]
    public static string CONTACT_COMPANY_NOT_FOUND([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_COMPANY_NOT_FOUND", arg0);
    }
    
    [NotNull]
    public static string CONTACT_COMPANY_SL { get { return RC.GetStr("CONTACT_COMPANY_SL"); } }
    
    [NotNull]
    public static string CONTACT_CONT_SL { get { return RC.GetStr("CONTACT_CONT_SL"); } }
    
    [NotNull]
    public static string CONTACT_CONTACT { get { return RC.GetStr("CONTACT_CONTACT"); } }
    
    [NotNull]
    public static string CONTACT_CONTACT_INFO_NOT_UNIQUE { get { return RC.GetStr("CONTACT_CONTACT_INFO_NOT_UNIQUE"); } }
    
    [NotNull]
    public static string CONTACT_CONTACT_INFO_TOO_BIG { get { return RC.GetStr("CONTACT_CONTACT_INFO_TOO_BIG"); } }
    
    [NotNull]
    public static string CONTACT_CONTACT_SL { get { return RC.GetStr("CONTACT_CONTACT_SL"); } }
    
    [NotNull]
    public static string CONTACT_CONTRACTOR { get { return RC.GetStr("CONTACT_CONTRACTOR"); } }
    
    [NotNull]
    public static string CONTACT_CONTRACTOR_SL { get { return RC.GetStr("CONTACT_CONTRACTOR_SL"); } }
    
    [NotNull]
    public static string CONTACT_COUNTRY { get { return RC.GetStr("CONTACT_COUNTRY"); } }
    
    [NotNull]
    public static string CONTACT_CR_SL { get { return RC.GetStr("CONTACT_CR_SL"); } }
    
    [NotNull]
    public static string CONTACT_CUSTOM_SELECTION { get { return RC.GetStr("CONTACT_CUSTOM_SELECTION"); } }
    
    [NotNull]
    public static string CONTACT_DEFAULT_TYPE { get { return RC.GetStr("CONTACT_DEFAULT_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_DESC_EXISTS { get { return RC.GetStr("CONTACT_DESC_EXISTS"); } }
    
    [NotNull]
    public static string CONTACT_DESCRIPTION { get { return RC.GetStr("CONTACT_DESCRIPTION"); } }
    
    [NotNull]
    public static string CONTACT_DETAIL { get { return RC.GetStr("CONTACT_DETAIL"); } }
    
    [NotNull]
    public static string CONTACT_DUPLICATE_([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_DUPLICATE_", arg0);
    }
    
    [NotNull]
    public static string CONTACT_EDIT_([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_EDIT_", arg0);
    }
    
    [NotNull]
    public static string CONTACT_EDIT_ADDRESS_TYPE { get { return RC.GetStr("CONTACT_EDIT_ADDRESS_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_AGENCY { get { return RC.GetStr("CONTACT_EDIT_AGENCY"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_COMPANY { get { return RC.GetStr("CONTACT_EDIT_COMPANY"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_CONTACT { get { return RC.GetStr("CONTACT_EDIT_CONTACT"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_CONTRACTOR { get { return RC.GetStr("CONTACT_EDIT_CONTRACTOR"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_CR { get { return RC.GetStr("CONTACT_EDIT_CR"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_DATA_TYPE { get { return RC.GetStr("CONTACT_EDIT_DATA_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_ESTIMATOR { get { return RC.GetStr("CONTACT_EDIT_ESTIMATOR"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_GROUP { get { return RC.GetStr("CONTACT_EDIT_GROUP"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_INS { get { return RC.GetStr("CONTACT_EDIT_INS"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_PH_TYPE { get { return RC.GetStr("CONTACT_EDIT_PH_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_PHOTO { get { return RC.GetStr("CONTACT_EDIT_PHOTO"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_REF { get { return RC.GetStr("CONTACT_EDIT_REF"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_REL_TYPE { get { return RC.GetStr("CONTACT_EDIT_REL_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_SALES_REP { get { return RC.GetStr("CONTACT_EDIT_SALES_REP"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_SOURCE { get { return RC.GetStr("CONTACT_EDIT_SOURCE"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_STATUS { get { return RC.GetStr("CONTACT_EDIT_STATUS"); } }
    
    [NotNull]
    public static string CONTACT_EDIT_TYPE { get { return RC.GetStr("CONTACT_EDIT_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_EMPTY_NAME { get { return RC.GetStr("CONTACT_EMPTY_NAME"); } }
    
    [NotNull]
    public static string CONTACT_EMPTY_QC { get { return RC.GetStr("CONTACT_EMPTY_QC"); } }
    
    [NotNull]
    public static string CONTACT_EST { get { return RC.GetStr("CONTACT_EST"); } }
    
    [NotNull]
    public static string CONTACT_EST_SL { get { return RC.GetStr("CONTACT_EST_SL"); } }
    
    [NotNull]
    public static string CONTACT_EXT { get { return RC.GetStr("CONTACT_EXT"); } }
    
    [NotNull]
    public static string CONTACT_EXT_ { get { return RC.GetStr("CONTACT_EXT_"); } }
    
    [NotNull]
    public static string CONTACT_GOES_BY { get { return RC.GetStr("CONTACT_GOES_BY"); } }
    
    [NotNull]
    public static string CONTACT_GROUP_NOT_FOUND([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_GROUP_NOT_FOUND", arg0);
    }
    
    [NotNull]
    public static string CONTACT_HOME { get { return RC.GetStr("CONTACT_HOME"); } }
    
    [NotNull]
    public static string CONTACT_INS { get { return RC.GetStr("CONTACT_INS"); } }
    
    [NotNull]
    public static string CONTACT_INS_REF { get { return RC.GetStr("CONTACT_INS_REF"); } }
    
    [NotNull]
    public static string CONTACT_INS_REF_SL { get { return RC.GetStr("CONTACT_INS_REF_SL"); } }
    
    [NotNull]
    public static string CONTACT_INS_SL { get { return RC.GetStr("CONTACT_INS_SL"); } }
    
    [NotNull]
    public static string CONTACT_INVALID_PH_NUM { get { return RC.GetStr("CONTACT_INVALID_PH_NUM"); } }
    
    [NotNull]
    public static string CONTACT_LAST_FIRST_NAME { get { return RC.GetStr("CONTACT_LAST_FIRST_NAME"); } }
    
    [NotNull]
    public static string CONTACT_LETTER { get { return RC.GetStr("CONTACT_LETTER"); } }
    
    [NotNull]
    public static string CONTACT_LETTER_TEMPLATE([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_LETTER_TEMPLATE", arg0);
    }
    
    [NotNull]
    public static string CONTACT_LETTER_TEMPLATES { get { return RC.GetStr("CONTACT_LETTER_TEMPLATES"); } }
    
    [NotNull]
    public static string CONTACT_MANAGER { get { return RC.GetStr("CONTACT_MANAGER"); } }
    
    [NotNull]
    public static string CONTACT_NAME { get { return RC.GetStr("CONTACT_NAME"); } }
    
    [NotNull]
    public static string CONTACT_NO_XNET_ADDR { get { return RC.GetStr("CONTACT_NO_XNET_ADDR"); } }
    
    [NotNull]
    public static string CONTACT_NOT_IN_LIST([NotNull] object arg0, [NotNull] object arg1)
    {
      return RC.GetStr("CONTACT_NOT_IN_LIST", arg0, arg1);
    }
    
    [NotNull]
    public static string CONTACT_ONLY_1_PIC { get { return RC.GetStr("CONTACT_ONLY_1_PIC"); } }
    
    [NotNull]
    public static string CONTACT_ONLY_1_ROW { get { return RC.GetStr("CONTACT_ONLY_1_ROW"); } }
    
    [NotNull]
    public static string CONTACT_ONLY_SEL_1_ROW { get { return RC.GetStr("CONTACT_ONLY_SEL_1_ROW"); } }
    
    [NotNull]
    public static string CONTACT_OPEN { get { return RC.GetStr("CONTACT_OPEN"); } }
    
    [NotNull]
    public static string CONTACT_PH_NUM { get { return RC.GetStr("CONTACT_PH_NUM"); } }
    
    [NotNull]
    public static string CONTACT_PHONE { get { return RC.GetStr("CONTACT_PHONE"); } }
    
    [NotNull]
    public static string CONTACT_PHOTO_DESC_REQ { get { return RC.GetStr("CONTACT_PHOTO_DESC_REQ"); } }
    
    [NotNull]
    public static string CONTACT_PHOTO_REQUIRED { get { return RC.GetStr("CONTACT_PHOTO_REQUIRED"); } }
    
    [NotNull]
    public static string CONTACT_POSITION { get { return RC.GetStr("CONTACT_POSITION"); } }
    
    [NotNull]
    public static string CONTACT_POSTAL_CODE_INCOMPLETE { get { return RC.GetStr("CONTACT_POSTAL_CODE_INCOMPLETE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_ADDR_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_ADDR_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_AGENCY_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_AGENCY_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_COMPANY_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_COMPANY_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_CONTACT_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_CONTACT_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_CONTRACTOR_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_CONTRACTOR_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_CR { get { return RC.GetStr("CONTACT_PREDEFINED_CR"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_ESTIMATOR_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_ESTIMATOR_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_GRP_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_GRP_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_IMPORTANT_DATES_TYPES { get { return RC.GetStr("CONTACT_PREDEFINED_IMPORTANT_DATES_TYPES"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_INSURER_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_INSURER_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_PH_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_PH_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_PHOTO { get { return RC.GetStr("CONTACT_PREDEFINED_PHOTO"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_REF_TYPES { get { return RC.GetStr("CONTACT_PREDEFINED_REF_TYPES"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_REL_TYPES { get { return RC.GetStr("CONTACT_PREDEFINED_REL_TYPES"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_SOURCE { get { return RC.GetStr("CONTACT_PREDEFINED_SOURCE"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_STATUS { get { return RC.GetStr("CONTACT_PREDEFINED_STATUS"); } }
    
    [NotNull]
    public static string CONTACT_PREDEFINED_TYPE { get { return RC.GetStr("CONTACT_PREDEFINED_TYPE"); } }
    
    [NotNull]
    public static string CONTACT_PROPERTY { get { return RC.GetStr("CONTACT_PROPERTY"); } }
    
    [NotNull]
    public static string CONTACT_PUBLIC { get { return RC.GetStr("CONTACT_PUBLIC"); } }
    
    [NotNull]
    public static string CONTACT_REF { get { return RC.GetStr("CONTACT_REF"); } }
    
    [NotNull]
    public static string CONTACT_REF_SL { get { return RC.GetStr("CONTACT_REF_SL"); } }
    
    [NotNull]
    public static string CONTACT_REP { get { return RC.GetStr("CONTACT_REP"); } }
    
    [NotNull]
    public static string CONTACT_REP_EST { get { return RC.GetStr("CONTACT_REP_EST"); } }
    
    [NotNull]
    public static string CONTACT_REP_SL { get { return RC.GetStr("CONTACT_REP_SL"); } }
    
    [NotNull]
    public static string CONTACT_SALES_REP { get { return RC.GetStr("CONTACT_SALES_REP"); } }
    
    [NotNull]
    public static string CONTACT_SALES_REP_SL { get { return RC.GetStr("CONTACT_SALES_REP_SL"); } }
    
    [NotNull]
    public static string CONTACT_SAME_ADDRESS { get { return RC.GetStr("CONTACT_SAME_ADDRESS"); } }
    
    [NotNull]
    public static string CONTACT_SAME_AS([NotNull] object arg0)
    {
      return RC.GetStr("CONTACT_SAME_AS", arg0);
    }
    
    [NotNull]
    public static string CONTACT_SAME_AS_ { get { return RC.GetStr("CONTACT_SAME_AS_"); } }
    
    [NotNull]
    public static string CONTACT_SAME_PHONE { get { return RC.GetStr("CONTACT_SAME_PHONE"); } }
    
    [NotNull]
    public static string CONTACT_SAME_PHONE_MODIFY([NotNull] object arg0, [NotNull] object arg1)
    {
      return RC.GetStr("CONTACT_SAME_PHONE_MODIFY", arg0, arg1);
    }
    
    [NotNull]
    public static string CONTACT_SEL_1_ROW { get { return RC.GetStr("CONTACT_SEL_1_ROW"); } }
  }
}
