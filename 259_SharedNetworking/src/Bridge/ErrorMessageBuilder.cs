using Ixrerio.Data.NetworkingModels;
using Shared.Res;

namespace Shared.Networking.Bridge
{
    /// <summary>
    /// Fills a response's ErrorMessage from its ErrorCode and parameters after every successful
    /// call through NetworkErrorBridge.
    /// </summary>
    public class ErrorMessageBuilder : IErrorMessageBuilder
    {
        /// <summary>
        /// Values that are not a BaseResponse, including null, pass through unchanged.
        /// </summary>
        public void BuildErrorMessage(object value)
        {
            var response = value as BaseResponse;
            if(response != null)
            {
                response.ErrorMessage = GetMessageFromError(response.ErrorCode, response.ErrorParams);
            }
        }

        /// <summary>
        /// Override to change the text for specific codes; the base switch covers every declared
        /// code.
        /// </summary>
        protected virtual string GetMessageFromError(ErrorCode error, object[] errorParams)
        {
            switch (error)
            {
                // An empty string here means no error, so callers cannot tell success apart by
                // message alone from the two photo-phase codes below, which also return empty.
                case ErrorCode.XactLogin_NoError:
                    return string.Empty; 
                case ErrorCode.LICENSE_SW_OUTOFDATE:
                     return RS.SOFTWARE_OUT_OF_DATE;
                case ErrorCode.LICENSE_PWD_EXPIRED:
                     return RS.PASSWORD_EXPIRED;
                case ErrorCode.LICENSE_PWD_BADSYNTAX:
                    return RS.PASSWORD_COMPLEXITY_NOT_MET;
                case ErrorCode.LICENSE_PWD_BAD:
                    return RS.LOGIN_FAILURE;
                case ErrorCode.LICENSE_PWD_EXHAUSTED:
                    return RS.EXCEEDED_MAX_LOGIN_ATTEMPTS;
                case ErrorCode.LICENSE_ACCOUNT_LOCKED:
                    return RS.ERROR_ACCOUNT_LOCKED;
                case ErrorCode.LICENSE_MOBILE_INSUF_PRIV:
                    return RS.MOBILE_INSUF_PRIV;
                case ErrorCode.LICENSE_MAX_USERS_EXCEEDED:
                    return RS.AVAILABLE_LICENSES_EXCEEDED;
                case ErrorCode.LICENSE_BAD:
                    return RS.LOGIN_FAILURE;
                case ErrorCode.LICENSE_BAD_IP:
                    return RS.INVALID_IP_RANGE1;
                case ErrorCode.USER_GUID_DOES_NOT_EXIST:
                    return RS.INVALID_USER;
                case ErrorCode.USER_GUID_PASSWORD_INVALID:
                    return RS.LOGIN_FAILURE;
                case ErrorCode.XID_NOT_EXIST:
                    return RS.XID_NOT_EXIST;
                case ErrorCode.XID_DOES_NOT_HAVE_USER:
                    return RS.XID_DOES_NOT_HAVE_USER;
                case ErrorCode.XID_REQUIRES_XID_EMAIL_VALIDATION:
                    return RS.NEED_VALIDATE_FENDANEX_ID_EMAIL;
                case ErrorCode.XID_SERVICES_FAILURE:
                    return RS.XID_SERVICE_FAILURE;
                case ErrorCode.XID_RESPONSE_ERROR:
                    return RS.XID_RESPONSE_ERROR;
                case ErrorCode.XID_FAILED_SEND_EMAIL:
                    return RS.FAILED_SEND_EMAIL;
                case ErrorCode.XID_ALREADY_EXISTS:
                    return RS.XID_ALREADY_EXISTS;
                case ErrorCode.TRIAL_LIMIT_EXCEED:
                    return RS.NO_INSTANCES_AVAILABLE;
                case ErrorCode.XNET_SDK_NOT_FOUND:
                    return RS.MISSING_HEADER_FILE;
                case ErrorCode.XNET_SDK_NOT_REGISTERED:
                    return RS.XNET_NOT_REGISTERED;
                case ErrorCode.XNET_CONNECTION_LOST:
                    return RS.XNET_CONNECTION_LOST;
                case ErrorCode.XNET_MFN_ERROR:
                    return RS.XNET_MFN_ERROR;
                case ErrorCode.XNET_ALREADY_REGISTERED:
                    return RS.ALREADY_REGISTERED;
                case ErrorCode.PL_RETRIEVELIST_FAILED:
                    return RS.FAILED_TO_RETREIVE_PL_ITEMS;
                case ErrorCode.PL_NO_PL:
                    return RS.PRICE_LIST_NOT_FOUND;
                case ErrorCode.PL_INSTANCES_NOT_FOUND:
                    // These codes show the raw enum name to the user, e.g.
                    // "PL_INSTANCES_NOT_FOUND", because they have no resource string.
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.PL_CHECKPOINT_PL_REQUIRED:
                    return RS.CHK_PL_REQUIRED;
                case ErrorCode.PL_CHECKPOINT_PL_NOT_FOUND:
                    return RS.CHECKPOINT_PL_NOT_FOUND(GetParam(errorParams, 0));
                case ErrorCode.PL_DATABASE_NOT_OPENED:
                    return RS.COULD_NOT_OPEN_PL(GetParam(errorParams, 0));
                case ErrorCode.PL_NO_TRANSLATION_DOC:
                    return RS.NO_TRANSLATION_DOC(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJECT_AUTO_RENAME_ERROR:
                    return RS.AUTO_RENAME_ERROR;
                case ErrorCode.XS_PROJECT_NOT_FOUND:
                    return RS.PROJECT_NOT_FOUND(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJECT_NO_LONGER_CHECKED_OUT:
                    return RS.PROJECT_CHECKED_OUT_WAS_RELEASED(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJECT_LOAD_FAILED:
                    return RS.PROJECT_LOAD_FAILED(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJECT_SAVE_FAILED:
                    return RS.PROJECT_SAVE_FAILED;
                case ErrorCode.XS_FILE_NOT_ASSIGNMENT:
                    return RS.FILE_NOT_ASSIGNMENT;
                case ErrorCode.XS_DELETE_FAILED:
                    // The second argument is always the generic error text, never a server
                    // parameter.
                    return RS.XS_DELETE_FAILED(GetParam(errorParams, 0), RS.ERROR);
                case ErrorCode.XS_PROJECT_CHECKED_OUT:
                    return RS.PROJECT_CHECKED_OUT(GetParam(errorParams, 0), GetParam(errorParams, 1));
                case ErrorCode.XS_PROJECT_CLOSED:
                    return RS.PROJECT_HAS_BEEN_CLOSED(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJECT_LOCK_BROKEN:
                    return RS.PROJECT_LOCK_BROKEN(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJECT_UNKNOWN_ERROR:
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.XS_PROJECT_REASSIGNED:
                    // This one message comes from a different resource class than the rest.
                    return Ixrerio.Data.Res.RS.PROJECT_HAS_BEEN_REASSIGNED(GetParam(errorParams, 0));
                case ErrorCode.XS_PROJ_FILTER_LOAD_FAILED:
                    return RS.PROJ_FILTER_LOAD_FAIL;
                case ErrorCode.XS_PROJ_FILTER_SAVE_FAILED:
                    return RS.PROJ_FILTER_UPDATE_FAIL;
                case ErrorCode.XS_ATTACH_ROOF_MEASUREMENT_FAILED:
                    return RS.ROOF_MEASUREMENT_FAIL;
                case ErrorCode.XS_ATTACH_PHOTO_FAILED_MISSING_PHASE:
                    // An empty message lets the caller fall back to its own generic error text.
                    return string.Empty; //this used ot be COULD_NOT_ADD_PHOTO and was displayed to the user. Throw a generic error message instead.
                case ErrorCode.XS_ATTACH_PHOTO_DELETE_MISSING_PHASE:
                    return string.Empty; //this used ot be COULD_NOT_ADD_PHOTO and was displayed to the user. Throw a generic error message instead.
                case ErrorCode.XS_ATTACH_PHOTO_DELETE_FAILED:
                    return RS.COULD_NOT_ADD_ATTACHMENT;
                case ErrorCode.XS_ATTACH_PHOTO_ADD_FAILED:
                    return RS.COULD_NOT_ADD_ATTACHMENT;
                case ErrorCode.XS_ATTACH_PHOTO_DELETE_NO_SEGMENTS:
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.MOBILE_RETRIEVE_ASSIGNMENTS_FAILED:
                    return RS.ASSIGNMENT_NOT_FOUND2;
                case ErrorCode.MOBILE_INVALID_ASSIGNMENT_ID:
                    return RS.ASSIGNMENT_NOT_FOUND;
                case ErrorCode.MOBILE_RETRIEVE_ASSIGNMENT_FAILED:
                    return RS.MOBILE_RETRIEVE_ASSIGNMENT_ERROR;
                case ErrorCode.MOBILE_COMPLETED_DELETE_ASSIGNMENT_FAILED:
                    return RS.GLOBAL_CANT_DEL_COMP_ASSIGNMENT(GetParam(errorParams, 0));
                case ErrorCode.MOBILE_CANNOT_DELETE_PENDING_PROJECT:
                    return RS.GLOBAL_CANT_DEL_PENDING_PROJ;
                case ErrorCode.MOBILE_NO_REJECT_REASON:
                    return RS.NO_REJECT_REASON_FILLED;
                case ErrorCode.XSERVICES_UPLOAD_FAILED:
                    return RS.XSS_UPLOAD_FAILED;
                case ErrorCode.XSERVICES_INVALID_CREDENTIALS:
                    return RS.XSS_CRED_NOT_FOUND;
                case ErrorCode.XSERVICES_SERVER_ERROR:
                    return RS.SERVER_COMMUNICATION_ERROR_SERVER_ERROR(GetParam(errorParams, 0));
                case ErrorCode.MOBILE_EXCEPTION:
                    return RS.SYSTEM_ERROR_OCCURED;
                case ErrorCode.MOBILE_INVALID_REQUEST:
                    return RS.INVALID_REQUEST;
                case ErrorCode.MOBILE_MACRO_EXISTS:
                    return RS.MACRO_ALREADY_EXISTS;
                case ErrorCode.MOBILE_REQUEST_EXPIRED:
                    return RS.REQUEST_TIMED_OUT;
                case ErrorCode.MOBILE_FILE_NOT_FOUND:
                    return RS.OBJECT_NOT_FOUND;
                case ErrorCode.MOBILE_DESERIALIZATION_EXCEPTION:
                    return RS.DESERIALIZATION_ERROR;
                case ErrorCode.UNKNOWN_ERROR:
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.SMART_GET_PROJECTINFO_FAILED:
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.SMART_ACCEPT_FAILED:
                    return RS.ACCEPT_FAILED;
                case ErrorCode.SMART_CREATE_FAILED:
                    return RS.SMARTOBJECT_CREATE_FAILED;
                case ErrorCode.SMART_CLAIMDOC_REJECT_FAILED:
                    return RS.SMARTOBJECT_REJECTION_FAILED;
                case ErrorCode.SMARTPHOTOWORKFLOW_GET_MEASUREMENTS_FAILED:
                    return RS.UNABLE_VIEW_EDIT;
                case ErrorCode.MISSING_MEASUREMENT_ZIP:
                    return RS.UNABLE_TO_ZIP;
                case ErrorCode.MISSING_MEASUREMENT_FILE:
                    return RS.FILE_DOES_NOT_EXIST;
                case ErrorCode.OPEN_ASSIGNMENT_ON_TABLET:
                    return RS.PROJECT_OPEN_IN_ONLINE;
                case ErrorCode.LOCK_DB_FAILED:
                    return RS.DATABASE_READ_LOCK;
                case ErrorCode.USER_QUOTE_MULTIPLE_CONTROLLERS:
                    return RS.MULTIPLE_CONTROLLERS;
                case ErrorCode.USER_QUOTE_SETTINGS_NOT_FOUND:
                    return RS.PROFILE_SETTINGS_NOT_FOUND;
                case ErrorCode.USER_QUOTE_ARCHIVE_FAILED:
                    return RS.ARCHIVE_VALUATION_FAILED;

                default:
                    // Undeclared codes are shown with a prefix and the number, e.g. 9999 becomes
                    // "EMB:9999" inside the unknown-code message.
                    return RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE("EMB:" + (int)error);
            }
        }

        /// <summary>
        /// Returns the localized unknown text when parameters are null or too few, so a short
        /// server payload never throws an index error.
        /// </summary>
        protected string GetParam(object[] errorParams, int index)
        {
            if(errorParams == null || errorParams.Length <= index)
            {
                return RS.UNKNOWN;
            }

            // A null element at a valid index throws here.
            return errorParams[index].ToString();
        }
    }
}
