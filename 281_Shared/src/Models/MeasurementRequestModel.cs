/*
 * Builds and sends a roof or property measurement request for one estimate. A constructor stores
 * the estimate data, provider, claim number, notes and the non-assignment flag. The public
 * CreateRoofRequestAsync fills in any address, contact or project code the caller left out, stores
 * the address and contact as XML in fields, and checks for missing data. It then calls
 * DoRoofRequestAsync, which reads those XML fields, so calling that method directly sends whatever
 * an earlier call stored. Failures come back as a MeasurementRequestResponse whose text is
 * "projectCode:message", and a successful upload passes the returned project bytes to
 * ReloadProjectData.
 */
#region using

using System;
using System.Threading.Tasks;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Shared.Networking.Api;
using Shared.Res;
using Shared.Xm8Operations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Contact;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;

#endregion

namespace Shared.Models
{
    public class MeasurementRequestModel
    {
        private const string RoofInsightProviderCode = "ROOF.INSIGHT";
        private const string PropertyInsightProviderCode = "PROPERTY.INSIGHT";

        private IXm8EstimateOperations _estimateOperations;
        private EstData _estData;
        private string _providerCode;

        /// <summary>
        /// Called only when the API response has no error message, with the response's
        /// ProjectEstData; if left unset, nothing is called.
        /// </summary>
        public Action<byte[]> ReloadProjectData;

        public bool IsProperty { get; set; }
        /// <summary>
        /// The fallback is worked out on every read, so a null or empty stored provider follows the
        /// current IsProperty value: true gives the property code, false gives the roof code.
        /// </summary>
        private string ProviderCode
        {
            get
            {
                return string.IsNullOrEmpty(_providerCode)
                    ? IsProperty
                        ? PropertyInsightProviderCode
                        : RoofInsightProviderCode
                    : _providerCode;
            }
            set { _providerCode = value; }
        }

        private string ClaimNumber { get; set; }
        private bool AllowNonAsgn { get; set; }
        private string AddressDocXml { get; set; }
        private string ContactDocXml { get; set; }
        public string Notes { get; set; }
        private object Requester { get; set; }

        public bool CanCreateRoofRequest => true;

        /// <summary>
        /// estData must not be null, because its Xm8State and claim number are read before
        /// InitializeValues runs. The non-assignment flag comes from feature availability and the
        /// claim number comes from the estimate's coverage loss info.
        /// </summary>
        public MeasurementRequestModel([NotNull] EstData estData, bool isProperty = false, string provider = null, string notes = null, object requester = null)
        {
            InitializeValues(estData, isProperty, provider, estData.Xm8State.IsAvailable(AvailableEnum.AllowNonAsgnFlag), estData.EstimateDoc.Adm.CoverageLossInfo.Claim, notes, requester);
        }

        public MeasurementRequestModel(
            [NotNull] EstData estData,
            bool isProperty,
            string provider,
            bool allowNonAsgn,
            string claimNum,
            string notes,
            object requester)
        {
            // this constructor is for commander views
            InitializeValues(estData, isProperty, provider, allowNonAsgn, claimNum, notes, requester);
        }

        /// <summary>
        /// Shared by both constructors. The estimate operations object is bound to estData's
        /// Xm8State and is later used to save and reload this same estimate.
        /// </summary>
        private void InitializeValues(
            [NotNull] EstData estData,
            bool isProperty,
            string provider,
            bool allowNonAsgn,
            string claimNum,
            string notes,
            object requester)
        {
            _estData = estData;
            _estimateOperations = new Xm8EstimateOperations(_estData.Xm8State);
            this.IsProperty = isProperty;
            ProviderCode = provider;
            AllowNonAsgn = allowNonAsgn;
            ClaimNumber = claimNum;
            Notes = notes;
            Requester = requester;
        }

        /// <summary>
        /// The request goes ahead only when the type is Assignment or SalvageAssignment and either
        /// non-assignment requests are allowed or xnId is non-empty. For example, an Assignment
        /// with an empty xnId and AllowNonAsgn false returns "projCode:" plus the not-an-assignment
        /// message. A null xnId throws.
        /// </summary>
        public async Task<MeasurementRequestResponse> CreateRoofRequestAsync(string projCode, string xnId, ProjectType type, AddressDoc address, ContactDoc contact)
        {
            if ((AllowNonAsgn || xnId.Length > 0) &&
                (type == ProjectType.Assignment || type == ProjectType.SalvageAssignment))
            {
                return await CreateRoofRequestAsync(address, contact, projCode);
            }
            return new MeasurementRequestResponse(GetResultString(projCode, RS.NOT_AN_ASSIGNMENT));
        }

        // This is what commander should call
        public async Task<MeasurementRequestResponse> CreateRoofRequestAsync(AddressDoc address = null, ContactDoc contact = null, string projCode = null)
        {
            // The defaults must be filled in before the XML fields are set, because
            // DoRoofRequestAsync sends those fields instead of the document objects.
            address = GetAddressDocIfNeeded(address);
            contact = GetContactDocIfNeeded(contact);
            AddressDocXml = GetXmlString(address);
            ContactDocXml = GetXmlString(contact);
            projCode = GetProjCodeIfNeeded(projCode);
            string missingDataMessage = GetMissingData(address, contact);

            if (!string.IsNullOrEmpty(missingDataMessage))
            {
                return new MeasurementRequestResponse(GetResultString(projCode, missingDataMessage));
            }

            // Only the network part is guarded. Exceptions from saving, loading or the API call
            // become a failed response carrying the exception message, while earlier steps can
            // still throw.
            try
            {
                var projectResponse = await DoRoofRequestAsync();
                if (projectResponse.ErrorMessage.IsNullOrEmpty())
                {
                    return MeasurementRequestResponse.Success(projCode);
                }
                return new MeasurementRequestResponse(GetResultString(projCode, projectResponse.ErrorMessage));
            }
            catch (Exception e)
            {
                return new MeasurementRequestResponse(GetResultString(projCode, e.Message));
            }
        }


        /// <summary>
        /// Returns an empty string when the request may go ahead. The not-an-assignment message
        /// takes priority over missing fields. Otherwise the MISSING_INFO header is followed by one
        /// line per missing item, so two missing items give three lines.
        /// </summary>
        public string GetMissingData(AddressDoc address = null, ContactDoc contact = null)
        {
            address = GetAddressDocIfNeeded(address);
            contact = GetContactDocIfNeeded(contact);

            var missingInfo = EstData.GetMissingRoofMeasurementInfo(false, address, contact, ClaimNumber, _estData.Xm8State);
            var missingDataMessage = string.Empty;
            if (RequestNotAllowed(_estData.EstimateDoc.Info.AsgnCode))
            {
                missingDataMessage = RS.NOT_AN_ASSIGNMENT;
            }
            else if (missingInfo.Count > 0)
            {
                missingDataMessage += RS.MISSING_INFO + Environment.NewLine + string.Join(Environment.NewLine, missingInfo);
            }
            return missingDataMessage;
        }

        /// <summary>
        /// A request is blocked only when the estimate has no assignment code and non-assignment
        /// requests are not allowed.
        /// </summary>
        private bool RequestNotAllowed(string assignmentCode)
        {
            return (IsNonAsgn(assignmentCode) && !AllowNonAsgn);
        }

        private bool IsNonAsgn(string assignmentCode)
        {
            return string.IsNullOrEmpty(assignmentCode);
        }

        /// <summary>
        /// The audit entry is recorded before the save, and the bytes are loaded back after the
        /// save, so the uploaded project includes that audit entry. The response is returned
        /// whether or not it carries an error, and callers check ErrorMessage.
        /// </summary>
        public async Task<ProjectResponse> DoRoofRequestAsync()
        {
            _estData.ProjectAuditTrail(AuditType.VisionRequest, ProviderCode);
            _estimateOperations.SaveEstimate(_estData);
            var key = _estData.ToKeyPlus();
            var loadedBytes = _estimateOperations.LoadEstBytesFromTable(key);
            MeasurementRequestData measurementRequest = new MeasurementRequestData
            {
                AddressDocXml = AddressDocXml,
                AllowNonAsgn = AllowNonAsgn,
                ClaimNumber = ClaimNumber,
                ContactDocXml = ContactDocXml,
                IsProperty = IsProperty,
                Note = Notes,
                ProjectZipBytes = loadedBytes,
                ProviderCode = ProviderCode
            };
            var api = NetworkApi.Resolve<IProjectApi>();
            ProjectResponse response = await api.Execute(prAPI => prAPI.MeasurementRequest(measurementRequest));

            if (response.ErrorMessage.IsNullOrEmpty())
            {
                ReloadProjectData?.Invoke(response.ProjectEstData);
            }

            return response;
        }


        /// <summary>
        /// Uses the client's address of AddressDoc.PropertyType when the caller passed none.
        /// </summary>
        private AddressDoc GetAddressDocIfNeeded(AddressDoc address)
        {
            if (address == null)
            {
                _estData.EstimateDoc.Contacts.Client.Addresses.Get(AddressDoc.PropertyType, out address);
            }
            return address;
        }

        /// <summary>
        /// The default contact is the claim rep when the UseClaimRepForRoofMeasureRequest feature
        /// is available, and otherwise the estimator.
        /// </summary>
        private ContactDoc GetContactDocIfNeeded(ContactDoc contact)
        {
            if (contact == null)
            {
                var estimateDoc = _estData.EstimateDoc;
                contact = _estData.Xm8State.IsAvailable(AvailableEnum.UseClaimRepForRoofMeasureRequest)
                    ? estimateDoc.Contacts.ClaimRep
                    : estimateDoc.Contacts.Estimator;
            }
            return contact;
        }

        private string GetProjCodeIfNeeded(string projCode)
        {
            if (projCode.IsNullOrEmpty())
            {
                projCode = _estData.EstimateDoc.Info.ProjCode;
            }
            return projCode;
        }

        /// <summary>
        /// For example, "P100" and "Missing info" give "P100:Missing info".
        /// </summary>
        private static string GetResultString(string projectCode, string message)
        {
            return projectCode + ":" + message;
        }


        /// <summary>
        /// Returns null when the copied document cannot be written to a string.
        /// </summary>
        private static string GetXmlString(XactDoc doc)
        {
            // save first since xml isn't created during save, if xml is created (from an imported Ins doc, when sent for remeasurement) 
            // it could cause secured fields with null values (CoverageLossInfo.SceneName that we should not care about for this use case)
            var tempDoc = new XactDoc();
            tempDoc.Assign(doc);
            if (!tempDoc.SaveToString(out string docString, false))
            {
                docString = null;
            }
            return docString;
        }
    }
}
