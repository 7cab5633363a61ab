/*
 * Starts a remote video collaboration session for an estimate and keeps the client that polls it.
 * LaunchVideoCollaborationAndStartPollingAsync stores the estimate, then rebuilds the client from
 * the estimate document: contacts, loss address, coverages, depreciation settings and dates. It
 * sends that data, builds a portal URL carrying two tokens, and starts polling. CheckForData
 * rebuilds the client the same way for a one-off check. The estimate and the client are shared
 * fields, and every rebuild disposes the previous client first. The URL, image and note callbacks
 * are handed to each new client as it is created. StartPolling needs a client built by one of
 * those two calls.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Shared.ClaimXperience;
using Shared.IoC;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Bridge;
using Jalterel.Core.Project.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using System.Linq;

namespace Shared.Project
{
    public class VideoCollaborationService : Interfaces.IVideoCollaborationService
    {
        /// <summary>
        /// Holds the client for the current session and is replaced on every rebuild. It is null
        /// before the first build and after a cleanup.
        /// </summary>
        private ClaimXperienceClient _claimXperienceClient;

        /// <summary>
        /// These callbacks are copied onto each client when it is created, so changing them later
        /// does not reach a client that already exists.
        /// </summary>
        public Action<string> UrlReceived { get; set; }
        public Action<byte[]> ImageReceived { get; set; }
        public Action<string> NoteReceived { get; set; }
        private EstData _estData { get; set; }
        /// <summary>
        /// Handed on to each request built in CreateClaimXClient.
        /// </summary>
        public Func<Task<string>> RefreshIdTokenTask { get; set; }

        private string GetNullOrValue(string value)
        {
            // Null or empty inputs become the literal text "null"; for example, an unset
            // transaction id is sent as "null".
            return !string.IsNullOrEmpty(value) ? value : "null";
        }

        /// <summary>
        /// Encodes each UTF-8 byte separately. ASCII letters, digits, '-' and '_' are kept, a space
        /// becomes '+', the first branch's byte becomes "%2E", and any other byte becomes '%' plus
        /// two uppercase hex digits. For example, "a b/é" becomes "a+b%2F%C3%A9".
        /// </summary>
        private string UrlEncode(string s)
        {
            var utf8Encoder = new UTF8Encoding();
            var sb = new StringBuilder();
            foreach (var b in utf8Encoder.GetBytes(s))
            {
                if (b == 0x2E)
                {
                    sb.Append("%2E");
                }
                else if ((b >= 'A' && b <= 'Z') || (b >= 'a' && b <= 'z') || (b >= '0' && b <= '9') || (b == '-') || (b == '_'))
                {
                    sb.Append((char)b);
                }
                else if (b == ' ')
                {
                    sb.Append('+');
                }
                else
                {
                    sb.Append('%');
                    sb.Append(b.ToString("X2"));
                }
            }

            return sb.ToString();
        }

        private string AddQueryParamIfNecessary(string parameterName, string itemToAdd, bool addAmpersand = true)
        {
            // A blank value yields an empty string, so the parameter and its ampersand are left
            // out of the URL entirely.
            if (string.IsNullOrWhiteSpace(itemToAdd))
            {
                return string.Empty;
            }

            // For example, ("idToken", "ab c") gives "idToken=ab+c&"; with addAmpersand false, the
            // trailing '&' is dropped.
            return parameterName + "=" + UrlEncode(itemToAdd)?.Replace(".", "%2E") + (addAmpersand ? "&" : string.Empty);
        }

        private async Task<string> SendEstimateInfoToClaimXperience(string idToken, string mfn, string policyNum)
        {
            // Any previous client is disposed before a new one is built from the stored estimate,
            // so _estData must be set before this runs.
            CleanUpClaimXperienceClient();
            CreateClaimXClient(idToken);

            return await _claimXperienceClient.SendDataToClaimXperienceForVideoCollaboration();
        }

        public VideoCollaborationService()
        { }

        private string DetermineBaseUrl()
        {
            // The base URL comes from the network factory, which is resolved from the IoC
            // container on each call.
            var networkFactory = IoCContainer.Instance.Resolve<IClaimXNetworkFactory>();
            return networkFactory.Configuration.BaseUrl;
        }

        private void CreateClaimXClient(string idToken)
        {
            var estimateDoc = _estData.EstimateDoc;
            var client = estimateDoc.Contacts.Client;
            var adm = estimateDoc.Adm;
            var covLossInfoDoc = adm.CoverageLossInfo;
            var prm = estimateDoc.Prm;

            var contactMethodsDoc = client.ContactMethods;
            // lossAddress may be null. The request below reads it only through null-conditional
            // access, and the country falls back to code 0.
            client.Addresses.GetPrimary(out var lossAddress);
            var customerName = EstData.GetFirstAndLastNameFromFullName(client.Name);
            var mfn = GetNullOrValue(estimateDoc.XNetInfo.TransactionID);
            var policyNum = GetNullOrValue(covLossInfoDoc.Policy);
            // Stays empty when there is neither a primary phone with a number nor a cellular
            // phone.
            var phoneNum = string.Empty;

            // Get the client's primary phone number. If that's not set, get their cell phone number
            if (contactMethodsDoc.GetPrimaryPhone(out var primaryPhoneDoc) && !string.IsNullOrEmpty(primaryPhoneDoc.Phone))
            {
                phoneNum = primaryPhoneDoc.Phone;
            }
            else if (contactMethodsDoc.GetPhone("Cellular", out var cellPhoneDoc))
            {
                phoneNum = cellPhoneDoc.Phone;
            }

            var coverageInfo = new System.Collections.Generic.List<ClaimXperienceStartVideoCollaborationCoverageData>();
            var coverageDocs = covLossInfoDoc.Coverages;
            // Walks the coverages with GetFirst/GetNext. When there is no first coverage, an empty
            // list is sent.
            if (coverageDocs.GetFirst(out var covDoc))
            {
                do
                {
                    var claimPolicyCoverageId = covDoc.ID;
                    var coverageName = covDoc.Name;
                    var coverageType = covDoc.Type;
                    var policyLimit = covDoc.PolicyLimit;
                    var deductible = covDoc.Deductible;
                    var applyTo = covDoc.ApplyTo;
                    var newCov = new ClaimXperienceStartVideoCollaborationCoverageData
                    {
                        claimPolicyCoverageId = claimPolicyCoverageId,
                        coverage = coverageName,
                        coverageType = coverageType.ToString(),
                        policyLimit = policyLimit,
                        deductible = deductible,
                        applyTo = applyTo.ToString()
                    };
                    coverageInfo.Add(newCov);
                } while (coverageDocs.GetNext(ref covDoc));
            }

            var requestData = new ClaimXperienceRequest
            {
                IdToken = idToken,
                ProjectGuid = _estData.EstimateDoc.Info.ProjectGUID,
                RefreshIdTokenTask = RefreshIdTokenTask,
                ClaimXperienceStartVideoCollaborationRequestData = new ClaimXperienceStartVideoCollaborationRequestData
                {
                    applyDeductibleAllCoverages = covLossInfoDoc.ApplyDeductibleAcrossAllCoveragesUI,
                    applyLimits = covLossInfoDoc.Coverages.ApplyLimits,
                    causeOfLoss = covLossInfoDoc.CauseOfLoss,
                    claimNumber = covLossInfoDoc.Claim,
                    depreciateBy = prm.DefaultDepreciateByValue.ToString(),
                    depreciateMaterial = prm.IsDepreciateMaterial,
                    depreciateNonMaterial = prm.IsDepreciateNonMaterial,
                    depreciateOAndP = prm.IsDepreciateAddOns,
                    depreciateRemoval = prm.IsDepreciateRemoval,
                    depreciateSalesTax = prm.IsDepreciateTaxes,
                    lossAddressCity = lossAddress?.City,
                    lossAddressCountry = CountryCode.GetCode2(lossAddress?.Country ?? 0),
                    lossAddressState = lossAddress?.State,
                    lossAddressStreet1 = lossAddress?.Street,
                    lossAddressStreet2 = lossAddress?.Street2,
                    lossAddressStreet3 = lossAddress?.Street3,
                    lossAddressZip = lossAddress?.Postal,
                    lossOfUseAmount = covLossInfoDoc.Coverages.LossOfUseCovLimit,
                    lossOfUseReserve = covLossInfoDoc.Coverages.LossOfUseReserve,
                    maxDepreciationPercentage = prm.MaxDepPercent,
                    mfn = mfn,
                    policyholderEmail = contactMethodsDoc.Email.Address,
                    policyholderFirstName = customerName.Item1,
                    policyholderLastName = customerName.Item2,
                    policyholderPhone = phoneNum,
                    policyNumber = policyNum,
                    typeOfLoss = covLossInfoDoc.TOLDesc,
                    jalterelInstanceId = _estData.Xm8State.Instance,
                    jalterelProfileCode = _estData.Xm8State.ProfileCode,
                    jalterelProjectGuid = _estData.ProjectID,
                    jalterelUserXid = _estData.Xm8State.UserXid,
                    coverages = coverageInfo,
                    dateOfLoss = adm.DateOfLoss.Data,
                    dateReceived = adm.DateReceived.Data,
                    dateContacted = adm.DateContacted.Data,
                    appointmentDate = adm.DateAppointment.Data,
                    dateInspected = adm.DateInspected.Data
                }
            };

            // The service's callbacks are copied onto the client here, so they must be assigned
            // before the client is built.
            _claimXperienceClient = new ClaimXperienceClient(requestData)
            {
                ImageReceived = ImageReceived,
                NoteReceived = NoteReceived,
                UrlReceived = UrlReceived
            };
        }

        public async Task<string> LaunchVideoCollaborationAndStartPollingAsync(string idToken, EstData estData)
        {
            // Stored for CreateClaimXClient, which runs inside SendEstimateInfoToClaimXperience.
            _estData = estData;

            var estimateDoc = _estData.EstimateDoc;
            var covLossInfoDoc = estimateDoc.Adm.CoverageLossInfo;
            var mfn = GetNullOrValue(estimateDoc.XNetInfo.TransactionID);
            var policyNum = GetNullOrValue(covLossInfoDoc.Policy);

            // When masked policy numbers are available, a hyphen is inserted wherever the mask has
            // '-' and the policy number does not. With a mask such as "XXX-XX", "12345" becomes
            // "123-45". The loop bound is rechecked as the number grows and stops at the shorter
            // length.
            if (_estData.Xm8State.IsAvailable(Jalterel.Core.Project.AvailableEnum.MaskedPolicyNumbers))
            {
                var maskDef = Core.Data.MaskConstants.MaskDefs[10].Replace(":-:", "-");

                for (var i = 0; i < maskDef.Length && i < policyNum.Length; i++)
                {
                    if (maskDef[i] == '-' && policyNum[i] != '-')
                    {
                        policyNum = policyNum.Insert(i, "-");
                    }
                }
            }

            try
            {
                // This call rebuilds the client and returns the token that is appended to the URL.
                var xm8TokenToSendWithUrl = await SendEstimateInfoToClaimXperience(idToken, mfn, policyNum);

                var urlToReturn = new StringBuilder();

                urlToReturn.Append(DetermineBaseUrl());
                urlToReturn.Append("/external/resource-portal/video?");
                // Uses the client's IdToken rather than the idToken argument. The result has the
                // form base + "/external/resource-portal/video?idToken=…&xm8VCRequestToken=…&",
                // and blank tokens are left out.
                urlToReturn.Append(AddQueryParamIfNecessary("idToken", _claimXperienceClient.IdToken, true))
                    .Append(AddQueryParamIfNecessary("xm8VCRequestToken", xm8TokenToSendWithUrl, true));

                // Polling starts only once the URL is complete.
                _claimXperienceClient.PollClaimXperience();

                return urlToReturn.ToString();
            }
            catch (Exception ex)
            {
                // On any failure the client is disposed and cleared, so a later StopPolling does
                // nothing. The exception is then thrown again.
                CleanUpClaimXperienceClient();
                throw ex;
            }
        }

        public async Task<bool> CheckForData(EstData estData, string idToken)
        {
            // Replaces the stored client and estimate, so running a check disposes the client of
            // any session in progress.
            CleanUpClaimXperienceClient();
            _estData = estData;

            CreateClaimXClient(idToken);

            return await (_claimXperienceClient?.CheckForData());
        }

        public void StartPolling()
        {
            // There is no null check here, so a prior successful launch or CheckForData is
            // required.
            _claimXperienceClient.PollClaimXperience();
        }

        public void StopPolling()
        {
            // Does nothing when no client exists.
            _claimXperienceClient?.StopPolling();
        }

        private void CleanUpClaimXperienceClient()
        {
            if (_claimXperienceClient != null)
            {
                // Disposing and then nulling the field makes a repeated cleanup a no-op.
                _claimXperienceClient.Dispose();
                _claimXperienceClient = null;
            }
        }
    }
}
