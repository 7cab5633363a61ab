/*
 * Turns a server response's error code and parameters into a message the user can read.
 * BuildErrorMessage accepts any object but only acts on a BaseResponse. It writes the text back
 * into that response's ErrorMessage, so callers read the result from the object they passed in.
 * GetMessageFromError does the lookup with one switch over ErrorCode. It takes text from the RS
 * resource class and fills placeholders through GetParam, which uses RS.UNKNOWN for any missing
 * parameter. GetMessageFromError is virtual, so a subclass can change the mapping while
 * BuildErrorMessage and GetParam stay the same.
 */
using Shared.Res;
using System;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Bridge
{
    /// <summary>
    /// Implements IErrorMessageBuilder. An instance is reached through
    /// HttpConfiguration.ErrorMessageBuilder, which ProjectNotesDeserializer calls on its JSON
    /// error path before it throws.
    /// </summary>
    public class ErrorMessageBuilder : IErrorMessageBuilder
    {
        /// <summary>
        /// Changes its argument instead of returning a value. Each time a BaseResponse is passed,
        /// its existing ErrorMessage is overwritten, even with an empty string when ErrorCode is
        /// None.
        /// </summary>
        public void BuildErrorMessage(object value)
        {
            // A null argument, or any type that does not derive from BaseResponse, gives null
            // here. The method then returns without doing anything or throwing.
            var response = value as BaseResponse;

            if (response != null)
            {
                response.ErrorMessage = GetMessageFromError(response.ErrorCode, response.ErrorParams);
            }
        }

        /// <summary>
        /// Returns the message for one code. errorParams may be null or shorter than a message
        /// needs. Only codes whose text has placeholders read it, and they do so through GetParam,
        /// so they never index past the end of the array.
        /// </summary>
        protected virtual string GetMessageFromError(ErrorCode error, object[] errorParams)
        {
            // Every branch, including default, assigns result, so this first value is never the
            // one returned.
            var result = String.Empty;
            switch (error)
            {
                // None, and also ProjectDoesNotExist and AssignmentDoesNotExist further down, give
                // an empty string. A response carrying any of these gets a blank ErrorMessage
                // instead of text.
                case ErrorCode.None:
                    result = String.Empty;
                    break;
                case ErrorCode.SoftwareOutOfDate: // x-sync is out of date, need to update to login
                    result = RS.SOFTWARE_OUT_OF_DATE;
                    break;
                case ErrorCode.ExpiredPassword:
                    result = RS.PASSWORD_EXPIRED;
                    break;
                case ErrorCode.PasswordComplxity:
                    result = RS.PASSWORD_COMPLEXITY_NOT_MET;
                    break;
                // PasswordFailed, NoWebLicension and LoginFailed all map to the same
                // RS.LOGIN_FAILURE text, so the message alone does not show which of the three
                // happened.
                case ErrorCode.PasswordFailed:
                    result = RS.LOGIN_FAILURE;
                    break;
                case ErrorCode.ExceededMaxLogins:
                    result = RS.EXCEEDED_MAX_LOGIN_ATTEMPTS;
                    break;
                case ErrorCode.AccountLockedOut:
                    result = RS.ERROR_ACCOUNT_LOCKED;
                    break;
                case ErrorCode.MobileInsufPriv:
                    result = RS.MOBILE_INSUF_PRIV;
                    break;
                case ErrorCode.ExceededLicenseExpire:
                    result = RS.AVAILABLE_LICENSES_EXCEEDED;
                    break;
                case ErrorCode.NoWebLicension:
                    result = RS.LOGIN_FAILURE;
                    break;
                case ErrorCode.InvalidIPRange:
                    result = RS.INVALID_IP_RANGE1;
                    break;
                case ErrorCode.InvalidUser:
                    result = RS.INVALID_USER;
                    break;
                case ErrorCode.LoginFailed:
                    result = RS.LOGIN_FAILURE;
                    break;
                case ErrorCode.XIDNotExist:
                    result = RS.XID_NOT_EXIST;
                    break;
                case ErrorCode.XIDDoesNotHaveUser:
                    result = RS.XID_DOES_NOT_HAVE_USER;
                    break;
                case ErrorCode.XIDNotValidated:
                    result = RS.NEED_VALIDATE_FENDANEX_ID_EMAIL;
                    break;
                case ErrorCode.CouldNotContactXID:
                    result = RS.XID_SERVICE_FAILURE;
                    break;
                case ErrorCode.CouldNotValidateXID:
                    result = RS.XID_RESPONSE_ERROR;
                    break;
                case ErrorCode.XIDCouldNotSendEmail:
                    result = RS.FAILED_SEND_EMAIL;
                    break;
                case ErrorCode.XIDAlreadyExists:
                    result = RS.XID_ALREADY_EXISTS;
                    break;
                case ErrorCode.NoInstancesAvailable:
                    result = RS.NO_INSTANCES_AVAILABLE;
                    break;
                case ErrorCode.MissingHeaderFile:
                    result = RS.MISSING_HEADER_FILE;
                    break;
                case ErrorCode.XNetNotRegistered:
                    result = RS.XNET_NOT_REGISTERED;
                    break;
                case ErrorCode.XNetConnectionLost:
                    result = RS.XNET_CONNECTION_LOST;
                    break;
                case ErrorCode.XNetMFNError:
                    result = RS.XNET_MFN_ERROR;
                    break;
                case ErrorCode.XNetRegError:
                    result = RS.ALREADY_REGISTERED;
                    break;
                // These five codes share one branch that returns the enum member's own name
                // instead of resource text. For example, ErrorCode.SessionExpired gives the string
                // "SessionExpired", so the message is a fixed token that does not change with
                // language.
                case ErrorCode.PriceListRequested:
                case ErrorCode.ProjectRequiresUpdate:
                case ErrorCode.AttachmentsRequested:
                case ErrorCode.SessionExpired:
                case ErrorCode.SmartobjectRequested:
                    result = Enum.GetName(typeof(ErrorCode), error);
                    break;
                case ErrorCode.GetPLItemsFailed:
                    result = RS.FAILED_TO_RETREIVE_PL_ITEMS;
                    break;
                case ErrorCode.PLDoesNotExist:
                    result = RS.PRICE_LIST_NOT_FOUND;
                    break;
                case ErrorCode.UpdatePriceList:
                    result = RS.CHK_PL_REQUIRED;
                    break;
                // From here on, several resources are methods rather than strings, and each takes
                // its placeholder values from errorParams by position. For example, with
                // errorParams = { "Main" } this call is formatted with "Main"; with null or an
                // empty array it is formatted with RS.UNKNOWN.
                case ErrorCode.CheckPointPriceListNotFound:
                    result = RS.CHECKPOINT_PL_NOT_FOUND(GetParam(errorParams, 0));
                    break;
                case ErrorCode.CouldNotOpenPriceList:
                    result = RS.COULD_NOT_OPEN_PL(GetParam(errorParams, 0));
                    break;
                case ErrorCode.NoTranslationDocument:
                    result = RS.NO_TRANSLATION_DOC(GetParam(errorParams, 0));
                    break;
                case ErrorCode.CouldNotRenameProject:
                    result = RS.AUTO_RENAME_ERROR;
                    break;
                case ErrorCode.ProjectNotFound:
                    result = RS.PROJECT_NOT_FOUND(GetParam(errorParams, 0));
                    break;
                case ErrorCode.ProjectChkoutWasReleased:
                    result = RS.PROJECT_CHECKED_OUT_WAS_RELEASED(GetParam(errorParams, 0));
                    break;
                case ErrorCode.ProjectLoadFailed:
                    result = RS.PROJECT_LOAD_FAILED(GetParam(errorParams, 0));
                    break;
                case ErrorCode.ProjectSaveFailed:
                    result = RS.PROJECT_SAVE_FAILED;
                    break;
                case ErrorCode.CouldNotLoadAssignment:
                    result = RS.FILE_NOT_ASSIGNMENT;
                    break;
                case ErrorCode.CouldNotDeleteAssignment:
                    // Only the first argument comes from the server parameters. The second is the
                    // fixed RS.ERROR text.
                    result = RS.XS_DELETE_FAILED(GetParam(errorParams, 0), RS.ERROR);
                    break;
                case ErrorCode.ProjectIsCheckedOut:
                    // The only case that reads two parameters, index 0 and index 1. With a
                    // one-element array the second becomes RS.UNKNOWN while the first is still
                    // used.
                    result = RS.PROJECT_CHECKED_OUT(GetParam(errorParams, 0), GetParam(errorParams, 1));
                    break;
                case ErrorCode.ProjectWasClosed:
                    result = RS.PROJECT_HAS_BEEN_CLOSED(GetParam(errorParams, 0));
                    break;
                case ErrorCode.ProjectLockHasBeenBroken:
                    result = RS.PROJECT_LOCK_BROKEN(GetParam(errorParams, 0));
                    break;
                case ErrorCode.ProjectFilterLoadFailed:
                    result = RS.PROJ_FILTER_LOAD_FAIL;
                    break;
                case ErrorCode.ProjectFilterUpdateFailed:
                    result = RS.PROJ_FILTER_UPDATE_FAIL;
                    break;
                case ErrorCode.RoofMeasLoadFailed:
                    result = RS.ROOF_MEASUREMENT_FAIL;
                    break;
                // Like ErrorCode.None, these two codes leave the message empty.
                case ErrorCode.ProjectDoesNotExist:
                    result = String.Empty;
                    break;
                case ErrorCode.AssignmentDoesNotExist:
                    result = String.Empty;
                    break;
                // NoAttachmentsFound and CouldNotSaveAttachment both show
                // RS.COULD_NOT_ADD_ATTACHMENT.
                case ErrorCode.NoAttachmentsFound:
                    result = RS.COULD_NOT_ADD_ATTACHMENT;
                    break;
                case ErrorCode.CouldNotSaveAttachment:
                    result = RS.COULD_NOT_ADD_ATTACHMENT;
                    break;
                case ErrorCode.AssignCannotBeFound:
                    result = RS.ASSIGNMENT_NOT_FOUND2;
                    break;
                case ErrorCode.AssignmentNotFound:
                    result = RS.ASSIGNMENT_NOT_FOUND;
                    break;
                case ErrorCode.MobileCouldNotRetrieveAssignment:
                    result = RS.MOBILE_RETRIEVE_ASSIGNMENT_ERROR;
                    break;
                case ErrorCode.CantDeleteCompAssignment:
                    result = RS.GLOBAL_CANT_DEL_COMP_ASSIGNMENT(GetParam(errorParams, 0));
                    break;
                case ErrorCode.CantDeletePendingAssignment:
                    result = RS.GLOBAL_CANT_DEL_PENDING_PROJ;
                    break;
                case ErrorCode.NoRejectionReason:
                    result = RS.NO_REJECT_REASON_FILLED;
                    break;
                case ErrorCode.CouldNotUpload:
                    result = RS.XSS_UPLOAD_FAILED;
                    break;
                case ErrorCode.NoXSSCredentialsFound:
                    result = RS.XSS_CRED_NOT_FOUND;
                    break;
                case ErrorCode.XSSServerError:
                    result = RS.SERVER_COMMUNICATION_ERROR_SERVER_ERROR(GetParam(errorParams, 0));
                    break;
                case ErrorCode.SystemError:
                    result = RS.SYSTEM_ERROR_OCCURED;
                    break;
                case ErrorCode.InvalidRequest:
                    result = RS.INVALID_REQUEST;
                    break;
                case ErrorCode.MacroAlreadyExists:
                    result = RS.MACRO_ALREADY_EXISTS;
                    break;
                case ErrorCode.RequestTimedOut:
                    result = RS.REQUEST_TIMED_OUT;
                    break;
                case ErrorCode.ObjectNotFound:
                    result = RS.OBJECT_NOT_FOUND;
                    break;
                case ErrorCode.Deserialization:
                    result = RS.DESERIALIZATION_ERROR;
                    break;
                case ErrorCode.AcceptFailed:
                    result = RS.ACCEPT_FAILED;
                    break;
                case ErrorCode.SmartobjectCreateFailed:
                    result = RS.SMARTOBJECT_CREATE_FAILED;
                    break;
                case ErrorCode.SmartobjectRejecFailed:
                    result = RS.SMARTOBJECT_REJECTION_FAILED;
                    break;
                case ErrorCode.ViewEditReport:
                    result = RS.UNABLE_VIEW_EDIT;
                    break;
                case ErrorCode.UnableToZip:
                    result = RS.UNABLE_TO_ZIP;
                    break;
                case ErrorCode.FileDoesNotExist:
                    result = RS.FILE_DOES_NOT_EXIST;
                    break;
                case ErrorCode.ProjectIsInOnline:
                    result = RS.PROJECT_OPEN_IN_ONLINE;
                    break;
                case ErrorCode.DatabaseReadLock:
                    result = RS.DATABASE_READ_LOCK;
                    break;
                case ErrorCode.MultipleControllers:
                    result = RS.MULTIPLE_CONTROLLERS;
                    break;
                case ErrorCode.ProfileSettingsNotFound:
                    result = RS.PROFILE_SETTINGS_NOT_FOUND;
                    break;
                case ErrorCode.ArchiveValuationFailed:
                    result = RS.ARCHIVE_VALUATION_FAILED;
                    break;
                default: // the server is sending an error code that we aren't expecting
                    // The unrecognised code's numeric value is embedded with an "EMB:" prefix. For
                    // example, a code whose underlying value is 999 gives the unknown-error-code
                    // message formatted with "EMB:999".
                    result = RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE("EMB:" + (int)error);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Converts one positional parameter to text. A null array, or an index at or past Length,
        /// returns RS.UNKNOWN instead of throwing; for example, Length 1 with index 1 returns
        /// RS.UNKNOWN. An element that is present is turned into text with its own ToString.
        /// </summary>
        protected string GetParam(object[] errorParams, int index)
        {
            if (errorParams == null || errorParams.Length <= index)
            {
                return RS.UNKNOWN;
            }

            return errorParams[index].ToString();
        }
    }
}
