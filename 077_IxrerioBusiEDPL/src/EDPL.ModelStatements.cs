// The two model statement helpers that Ixrerio.MP.EWD's ReportManagementPresenter and Ixrerio.MP.EW's
// EstimateWriterPresenter call on EDPL; no version of EDPL held them. Written from those callers.
using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EDPL
{
    public partial class EDPL
    {
        /// <summary>
        /// The state whose model statements apply: the state of the estimate's property address (the client's
        /// "Property" address, as EstData.GetEstimateTimeZonePlatformSpecificId reads it). False when it has none.
        /// </summary>
        public static bool GetModelStatementLocalCodeFromAddress([NotNull] EstData estData, out string stateCode)
        {
            stateCode = null;
            AddressDoc addressDoc;
            if (estData.Contacts.Client.Addresses.Get("Property", out addressDoc) && addressDoc != null && !string.IsNullOrEmpty(addressDoc.State))
            {
                stateCode = addressDoc.State;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The text of the named model statement of the state's profile, from its model statement table; an empty
        /// name gives empty text at once.
        /// </summary>
        public static void GetStatementTextAsync([NotNull] IXm8State state, string statementName, Action<string> onComplete)
        {
            if (string.IsNullOrEmpty(statementName))
            {
                SysAction.RunAction(onComplete, string.Empty);
                return;
            }
            state.Xm8Tables.ModelOpeningStatement.GetAsync(state.ProfileCode, statementName, onComplete);
        }
    }
}
