/*
 * Fills in the user-facing ErrorMessage on server responses. BuildErrorMessage accepts any result
 * object and acts only when it is a BaseResponse, mapping that response's ErrorCode and
 * ErrorParams to text through GetMessageFromError. Most codes map to a fixed resource string, and
 * some format one or two parameters fetched with GetParam. A few fall back to the enum member's
 * name or to an empty string, and unlisted codes get a generic unknown-code message. NoError
 * yields an empty string, so successful responses end up with an empty ErrorMessage.
 */
using Ixrerio.Data.NetworkingModels;
using Shared.Res;

namespace Shared.Networking.Bridge
{
    public class ErrorMessageBuilder : IErrorMessageBuilder
    {
        /// <summary>
        /// The network bridge calls this with every successful result. Any other type, including
        /// null, is left untouched because the as-cast yields null and the block is skipped.
        /// </summary>
        public void BuildErrorMessage(object value)
        {
            var response = value as BaseResponse;
            if(response != null)
            {
                // This overwrites any ErrorMessage already on the response, and for NoError it
                // writes an empty string.
                response.ErrorMessage = GetMessageFromError(response.ErrorCode, response.ErrorParams);
            }
        }

        /// <summary>
        /// Virtual, so a subclass can remap single codes and defer to this switch for the rest.
        /// errorParams may be null or shorter than a case expects, and GetParam absorbs that.
        /// </summary>
        protected virtual string GetMessageFromError(ErrorCode error, object[] errorParams)
        {
            // The switch is keyed on the enum value, so an ErrorCode member with no case here
            // lands in the default branch at the bottom.
            switch (error)
            {
                case ErrorCode.NoError:
                    return string.Empty; 
                case ErrorCode.SoftwareOutOfDate:
                     return RS.SOFTWARE_OUT_OF_DATE;
                case ErrorCode.PasswordExpired:
                     return RS.PASSWORD_EXPIRED;
                case ErrorCode.PasswordComplexityNotMet:
                    return RS.PASSWORD_COMPLEXITY_NOT_MET;
                // IncorrectPassword, LoginFailure and UserDoesNotExist all return the same
                // login-failure text, so the message does not tell a wrong password apart from an
                // unknown user.
                case ErrorCode.IncorrectPassword:
                    return RS.LOGIN_FAILURE;
                case ErrorCode.MaximumLoginAttempts:
                    return RS.EXCEEDED_MAX_LOGIN_ATTEMPTS;
                case ErrorCode.AccountLocked:
                    return RS.ERROR_ACCOUNT_LOCKED;
                case ErrorCode.InsufficientPrivileges:
                    return RS.MOBILE_INSUF_PRIV;
                case ErrorCode.AvailableLicensesExceeded:
                    return RS.AVAILABLE_LICENSES_EXCEEDED;
                case ErrorCode.LoginFailure:
                    return RS.LOGIN_FAILURE;
                case ErrorCode.InvalidIPRange:
                    return RS.INVALID_IP_RANGE1;
                case ErrorCode.InvalidUser:
                    return RS.INVALID_USER;
                case ErrorCode.UserDoesNotExist:
                    return RS.LOGIN_FAILURE;
                case ErrorCode.XidUserDoesNotExist:
                    return RS.XID_NOT_EXIST;
                case ErrorCode.XidIsZero:
                    return RS.XID_DOES_NOT_HAVE_USER;
                case ErrorCode.FendanexIdNeedsEmailVerification:
                    return RS.NEED_VALIDATE_FENDANEX_ID_EMAIL;
                case ErrorCode.XidServerFailure:
                    return RS.XID_SERVICE_FAILURE;
                case ErrorCode.XidResponseError:
                    return RS.XID_RESPONSE_ERROR;
                case ErrorCode.FailedToSendEmail:
                    return RS.FAILED_SEND_EMAIL;
                case ErrorCode.XidUserAlreadyExists:
                    return RS.XID_ALREADY_EXISTS;
                case ErrorCode.NoInstanceFound:
                    return RS.NO_INSTANCES_AVAILABLE;
                case ErrorCode.MissingHeaderFile:
                    return RS.MISSING_HEADER_FILE;
                case ErrorCode.XactNetAddressNotRegistered:
                    return RS.XNET_NOT_REGISTERED;
                case ErrorCode.XactNetCommunicationError:
                    return RS.XNET_CONNECTION_LOST;
                case ErrorCode.XactNetMFNError:
                    return RS.XNET_MFN_ERROR;
                case ErrorCode.XactNetAddressAlreadyRegistered:
                    return RS.ALREADY_REGISTERED;
                case ErrorCode.NoPricelistItems:
                    return RS.FAILED_TO_RETREIVE_PL_ITEMS;
                case ErrorCode.PricelistNotFound:
                    return RS.PRICE_LIST_NOT_FOUND;
                case ErrorCode.PricelistRequested:
                    // These codes show the raw enum name to the user, e.g.
                    // "PricelistRequested", because they have no resource string.
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.CheckpointPriceListRequired:
                    return RS.CHK_PL_REQUIRED;
                case ErrorCode.CheckpointPriceListNotFound:
                    // Parameterized messages take their argument from errorParams[0]. A missing
                    // array or element becomes RS.UNKNOWN instead of throwing.
                    return RS.CHECKPOINT_PL_NOT_FOUND(GetParam(errorParams, 0));
                case ErrorCode.PricelistLoadFailed:
                    return RS.COULD_NOT_OPEN_PL(GetParam(errorParams, 0));
                case ErrorCode.TranslationDocDoesNotExists:
                    return RS.NO_TRANSLATION_DOC(GetParam(errorParams, 0));
                case ErrorCode.ProjectRenameError:
                    return RS.AUTO_RENAME_ERROR;
                case ErrorCode.ProjectNotFound:
                    return RS.PROJECT_NOT_FOUND(GetParam(errorParams, 0));
                case ErrorCode.ProjectCheckedOutStatusReleased:
                    return RS.PROJECT_CHECKED_OUT_WAS_RELEASED(GetParam(errorParams, 0));
                case ErrorCode.ProjectLoadFailed:
                    return RS.PROJECT_LOAD_FAILED(GetParam(errorParams, 0));
                case ErrorCode.ProjectSaveFailed:
                    return RS.PROJECT_SAVE_FAILED;
                case ErrorCode.ProjectNotAnAssignment:
                    return RS.FILE_NOT_ASSIGNMENT;
                case ErrorCode.ProjectDeleteFailed:
                    // Only the first argument comes from the server; the second is always the
                    // fixed RS.ERROR text.
                    return RS.XS_DELETE_FAILED(GetParam(errorParams, 0), RS.ERROR);
                case ErrorCode.ProjectOwnershipError:
                    // This case needs two parameters. With an errorParams of length 1, the first
                    // is formatted and the second becomes RS.UNKNOWN.
                    return RS.PROJECT_CHECKED_OUT(GetParam(errorParams, 0), GetParam(errorParams, 1));
                case ErrorCode.ProjectStatusClosed:
                    return RS.PROJECT_HAS_BEEN_CLOSED(GetParam(errorParams, 0));
                case ErrorCode.ProjectStatusLockBroken:
                    return RS.PROJECT_LOCK_BROKEN(GetParam(errorParams, 0));
                case ErrorCode.ProjectStatusComplete:
                    // This uses the same enum-name fallback as PricelistRequested, so the user
                    // sees "ProjectStatusComplete".
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.ProjectStatusReassigned:
                    // This uses the fully qualified Ixrerio.Data.Res.RS class rather than the
                    // unqualified RS used by the other cases.
                    return Ixrerio.Data.Res.RS.PROJECT_HAS_BEEN_REASSIGNED(GetParam(errorParams, 0));
                case ErrorCode.ProjectFilterLoadFailed:
                    return RS.PROJ_FILTER_LOAD_FAIL;
                case ErrorCode.ProjectFilterUpdateFailed:
                    return RS.PROJ_FILTER_UPDATE_FAIL;
                case ErrorCode.RoofMeasurementRequestFailed:
                    return RS.ROOF_MEASUREMENT_FAIL;
                case ErrorCode.ProjectExistsInDifferentInstance:
                    return string.Empty; //this used ot be COULD_NOT_ADD_PHOTO and was displayed to the user. Throw a generic error message instead.
                case ErrorCode.ProjectIdUpdated:
                    return string.Empty; //this used ot be COULD_NOT_ADD_PHOTO and was displayed to the user. Throw a generic error message instead.
                case ErrorCode.AttachmentAddFailed:
                    // AttachmentAddFailed and ThumbnailCreateFailed share one message, so a failed
                    // thumbnail is reported as a failed attachment.
                    return RS.COULD_NOT_ADD_ATTACHMENT;
                case ErrorCode.ThumbnailCreateFailed:
                    return RS.COULD_NOT_ADD_ATTACHMENT;
                case ErrorCode.SupplementalInfoNeeded:
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.AssignmentNotFound:
                    return RS.ASSIGNMENT_NOT_FOUND2;
                case ErrorCode.AssignmentAlreadyAccepted:
                    return RS.ASSIGNMENT_NOT_FOUND;
                case ErrorCode.AssignmentUnableToRetrieve:
                    return RS.MOBILE_RETRIEVE_ASSIGNMENT_ERROR;
                case ErrorCode.CompletedAssignmentDeleteError:
                    // Only the completed-assignment delete carries a parameter; the
                    // pending-assignment case below uses fixed text.
                    return RS.GLOBAL_CANT_DEL_COMP_ASSIGNMENT(GetParam(errorParams, 0));
                case ErrorCode.PendingAssignmentDeleteError:
                    return RS.GLOBAL_CANT_DEL_PENDING_PROJ;
                case ErrorCode.InvalidRejectReason:
                    return RS.NO_REJECT_REASON_FILLED;
                case ErrorCode.XSSUploadFailed:
                    return RS.XSS_UPLOAD_FAILED;
                case ErrorCode.XSSCredentialNotFound:
                    return RS.XSS_CRED_NOT_FOUND;
                case ErrorCode.XSSError:
                    // The first server-supplied parameter is embedded in a server-communication
                    // error message.
                    return RS.SERVER_COMMUNICATION_ERROR_SERVER_ERROR(GetParam(errorParams, 0));
                case ErrorCode.SystemError:
                    return RS.SYSTEM_ERROR_OCCURED;
                case ErrorCode.InvalidInput:
                    return RS.INVALID_REQUEST;
                case ErrorCode.DuplicateError:
                    return RS.MACRO_ALREADY_EXISTS;
                case ErrorCode.Timeout:
                    return RS.REQUEST_TIMED_OUT;
                case ErrorCode.NotFound:
                    return RS.OBJECT_NOT_FOUND;
                case ErrorCode.DeserializationError:
                    return RS.DESERIALIZATION_ERROR;
                case ErrorCode.SerializationError:
                    // SerializationError and SmartObjectNotFound show their enum member names,
                    // unlike DeserializationError above, which has a resource string.
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.SmartObjectNotFound:
                    return System.Enum.GetName(typeof(ErrorCode), error);
                case ErrorCode.SmartObjectAcceptFailed:
                    return RS.ACCEPT_FAILED;
                case ErrorCode.SmartObjectCreationFailed:
                    return RS.SMARTOBJECT_CREATE_FAILED;
                case ErrorCode.SmartObjectRejectionFailed:
                    return RS.SMARTOBJECT_REJECTION_FAILED;
                case ErrorCode.FileIOFailed:
                    return RS.UNABLE_VIEW_EDIT;
                case ErrorCode.FileZipFailed:
                    return RS.UNABLE_TO_ZIP;
                case ErrorCode.FileNotExists:
                    return RS.FILE_DOES_NOT_EXIST;
                case ErrorCode.WriteLockFailure:
                    return RS.PROJECT_OPEN_IN_ONLINE;
                case ErrorCode.ReadLockFailure:
                    return RS.DATABASE_READ_LOCK;
                case ErrorCode.MultipleControllersFound:
                    return RS.MULTIPLE_CONTROLLERS;
                case ErrorCode.ProfileSettingsNotFound:
                    return RS.PROFILE_SETTINGS_NOT_FOUND;
                case ErrorCode.ArchiveValuationFailed:
                    return RS.ARCHIVE_VALUATION_FAILED;

                default:
                    // Unlisted codes, including integer values outside the enum, are reported by
                    // number. For example, a code whose value is 999 passes "EMB:999" to the
                    // unknown-code message.
                    return RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE("EMB:" + (int)error);
            }
        }

        /// <summary>
        /// Returns the element at index as text, or RS.UNKNOWN when the array is null or too short.
        /// For example, a one-element array asked for index 1 fails the Length &lt;= index check (1
        /// &lt;= 1) and gives RS.UNKNOWN. Each present element is converted with its own ToString.
        /// </summary>
        protected string GetParam(object[] errorParams, int index)
        {
            if(errorParams == null || errorParams.Length <= index)
            {
                return RS.UNKNOWN;
            }

            return errorParams[index].ToString();
        }
    }
}
