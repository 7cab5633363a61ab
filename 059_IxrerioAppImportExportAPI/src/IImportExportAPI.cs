// Defines interface definitions for the Import/Export API.
using System;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.App.ImportExportAPI
{
    //----------------------------------------------------------------------------
    // Defines the result codes for the Import/Export API.
    //----------------------------------------------------------------------------
    public enum ImportExportAPIResult
    {
        /// <summary>
        /// Success is fixed at zero and each later member is one more than the one before it, so
        /// InvalidParameter is 1 and Exception is 28. Adding or reordering members in the middle
        /// shifts every later value, which changes the meaning of any integer result that callers
        /// have already stored or compare against.
        /// </summary>
        Success = 0,
        /// <summary>
        /// Each IImportExportAPI method returns one of these codes together with an out reason
        /// string, so one code can cover a rejected argument on any of those methods, and the
        /// string can say which argument was at fault.
        /// </summary>
        InvalidParameter,
        ErrorConnectingToDatabase,
        APIAccessNotOnKeyCode,
        /// <summary>
        /// These two codes are kept apart so that a failure to carry out the credential check can
        /// be told apart from credentials that were checked and refused.
        /// EncryptedImportExportAPIUsersDoc.ValidateUser returns the same false for an unknown id
        /// and for a wrong password.
        /// </summary>
        ErrorVerifyingAPICredentials,
        InvalidAPICredentials,
        /// <summary>
        /// OpenSession takes two credential pairs, id with idPassword and user with userPassword,
        /// and the enum has separate codes for the API pair and for the Jalterel pair.
        /// </summary>
        InvalidJalterelCredentials,
        InvalidJalterelState,
        /// <summary>
        /// Every method except OpenSession takes the Int32 session that OpenSession returns through
        /// its out parameter, so this code fits any call made with a number that does not identify
        /// a session.
        /// </summary>
        InvalidSession,
        /// <summary>
        /// Profile strings are passed to GetEstimates, CreateEstimate and ExportRoughDraftReport,
        /// and the list of valid profiles comes from GetProfiles.
        /// </summary>
        InvalidProfile,
        InvalidEstimateName,
        ErrorCreatingEstimate,
        InvalidEstimator,
        ErrorLoadingEstimate,
        ErrorGeneratingReport,
        /// <summary>
        /// These match ExportRoughDraftReport's encryptionKey, encryptionIV and filename
        /// parameters: the first is for the step that encrypts the report and the second for the
        /// step that saves it to the file.
        /// </summary>
        ErrorEncryptingData,
        ErrorWritingToFile,
        /// <summary>
        /// SetEstimateInfo, SetAddress, SetPhone and CloseEstimate act on the open estimate, and
        /// CreateEstimate starts one. These two codes cover a call made with no estimate open and a
        /// call made while one is already open.
        /// </summary>
        NoOpenEstimate,
        EstimateOpen,
        ErrorReadingDatabase,
        /// <summary>
        /// The address codes, values 20 to 22, correspond to SetAddress's type, state and zip
        /// parameters. The phone codes that follow, 23 to 25, correspond to SetPhone's type, number
        /// and extension parameters.
        /// </summary>
        InvalidAddressType,
        InvalidAddressState,
        InvalidAddressZip,
        InvalidPhoneType,
        InvalidPhoneNumber,
        InvalidPhoneExtension,
        /// <summary>
        /// This code applies to a string argument that is longer than the field that stores it
        /// allows, for any Set method.
        /// </summary>
        FieldTooLong,
        DatabaseError,
        /// <summary>
        /// Last member, value 28. Because of the trailing comma, new codes can be added after it
        /// without changing this line, and adding them at the end leaves every existing value as it
        /// is.
        /// </summary>
        Exception,
    }

    //----------------------------------------------------------------------------
    // Defines methods for external apps to connect and use Jalterel data.
    //----------------------------------------------------------------------------
    public interface IImportExportAPI
    {
        //------------------------------------------------------------------------
        // Opens a new Import/Export API session.
        //------------------------------------------------------------------------
        ImportExportAPIResult OpenSession(            
            [CanBeNull]String key,
            [CanBeNull]String id,
            [CanBeNull]String idPassword,
            [CanBeNull]String user,
            [CanBeNull]String userPassword,
            out Int32 session,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Gets a list of loss type profiles.
        //------------------------------------------------------------------------
        ImportExportAPIResult GetProfiles(
            Int32 session,        
            [CanBeNull]out ProfileItem[] profiles,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Gets a list of estimates.
        //------------------------------------------------------------------------
        ImportExportAPIResult GetEstimates(
            Int32 session,
            String profile,
            [CanBeNull]out EstimateItem[] estimates,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Gets a list of estimators.
        //------------------------------------------------------------------------
        ImportExportAPIResult GetEstimators(
            Int32 session,
            [CanBeNull]out EstimatorItem[] estimators,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Gets a list of address types.
        //------------------------------------------------------------------------
        ImportExportAPIResult GetAddressTypes(
            Int32 session,
            [CanBeNull]out AddressTypeItem[] types,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Gets a list of phone types.
        //------------------------------------------------------------------------
        ImportExportAPIResult GetPhoneTypes(
            Int32 session,
            [CanBeNull]out PhoneTypeItem[] types,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Creates a new estimate.
        //------------------------------------------------------------------------
        ImportExportAPIResult CreateEstimate(
            Int32 session,
            [CanBeNull]String profile,
            [CanBeNull]String estimateName,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Sets information for the open estimate.
        //------------------------------------------------------------------------
        ImportExportAPIResult SetEstimateInfo(
            Int32 session,            
            [CanBeNull]EstimateInfo info,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Sets address information for the open estimate.
        //------------------------------------------------------------------------
        ImportExportAPIResult SetAddress(
            Int32 session,            
            [CanBeNull]String type,
            [CanBeNull]String street,
            [CanBeNull]String city,
            [CanBeNull]String state,
            [CanBeNull]String zip,
            Boolean isPrimary,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Sets phone information for the open estimate.
        //------------------------------------------------------------------------
        ImportExportAPIResult SetPhone(
            Int32 session,            
            [CanBeNull]String type,
            [CanBeNull]String number,
            [CanBeNull]String extension,            
            Boolean isPrimary,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Closes the open estimate.
        //------------------------------------------------------------------------
        ImportExportAPIResult CloseEstimate(
            Int32 session,            
            Boolean saveEstimate,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Closes an Import/Export API session.
        //------------------------------------------------------------------------
        ImportExportAPIResult CloseSession(
            Int32 session,
            [CanBeNull]out String reason);

        //------------------------------------------------------------------------
        // Exports the open estimate to a report and saves that report in the
        // specified file.
        //------------------------------------------------------------------------
        ImportExportAPIResult ExportRoughDraftReport(
            Int32 session,
            [CanBeNull]String profile,
            [CanBeNull]String estimateName,
            [CanBeNull]String encryptionKey,
            [CanBeNull]String encryptionIV,
            [CanBeNull]String filename,            
            [CanBeNull]out String reason);        
    }
}
