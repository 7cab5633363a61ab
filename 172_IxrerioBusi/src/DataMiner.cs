/*
 * Builds a vendor exchange document from an estimate's data and lets callers read or change its
 * fields by string key. The constructor stores the estimate and vendor, then fills the exchange
 * document once from the estimate's contacts, project details, transaction IDs and property
 * address. Every later DataGetter and DataSetter call works only on that exchange document, never
 * on the estimate. Two key tables are built on first use. Each entry is a lambda that reads or
 * writes the exchange document at call time, so a getter sees any value a setter has already
 * changed.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using SysLang = Core.Sys.SysLang;

namespace Ixrerio.Busi
{
    public class DataMiner
    {
        private EstData _estData;
        /// <summary>
        /// Holds the client's property address after the first lookup. Later calls reuse it without
        /// searching the contact's addresses again.
        /// </summary>
        private IAddressDoc _propAddr;
        /// <summary>
        /// Filled on first use by FillDataFetcherDictionary through DataFetcherDictionary. Read it
        /// only through that property, because the field is null until then.
        /// </summary>
        private Dictionary<string, Func<object>> _dataFetcherDictionary;
        private Dictionary<string, Action<object>> _dataSetterDictionary;
        private VendorDoc _vendorDoc;
        private VendorExchangeDoc _exchangeDoc;

        /// <summary>
        /// EstData must be set before InitializeExchangeDoc runs, because every Get*Doc method it
        /// calls reads EstData.
        /// </summary>
        public DataMiner(EstData estData, VendorDoc vendorDoc)
        {
            EstData = estData;
            VendorDoc = vendorDoc;
            InitializeExchangeDoc();
        }

        private Dictionary<string, Func<object>> DataFetcherDictionary
        {
            get
            {
                if (_dataFetcherDictionary == null)
                    FillDataFetcherDictionary();
                return _dataFetcherDictionary;
            }
        }

        private Dictionary<string, Action<object>> DataSetterDictionary
        {
            get
            {
                if (_dataSetterDictionary == null)
                    FillDataSetterDictionary();
                return _dataSetterDictionary;
            }
        }

        public GetValueDelegate<string, object, bool> MyAction { get; set; }

        /// <summary>
        /// The setter does not keep the argument. It calls Assign on the instance the getter
        /// creates on first use, so this class always works on its own VendorDoc object.
        /// </summary>
        private VendorDoc VendorDoc
        {
            get { return _vendorDoc ?? (_vendorDoc = new VendorDoc()); }
            set { VendorDoc.Assign(value); }
        }

        public EstData EstData
        {
            get { return _estData; }
            private set { _estData = value; }
        }

        public VendorExchangeDoc ExchangeDoc
        {
            get { return _exchangeDoc ?? (_exchangeDoc = new VendorExchangeDoc()); }
        }

        /// <summary>
        /// Calling this again replaces all five sub-documents. That drops any edits made through
        /// DataSetter and creates a new Guid. The culture is set only when the vendor has a
        /// non-empty culture and SysLang reports it as supported. If the check fails, the out value
        /// is reset to empty, so GetGeneralInfoDoc never receives an unsupported culture.
        /// </summary>
        public void InitializeExchangeDoc()
        {
            var vendorCulture = string.Empty;
            if (!string.IsNullOrEmpty(VendorDoc.VendorCulture))
            {
                if (SysLang.GetSupportedDefaultLanguage(VendorDoc.VendorCulture, out vendorCulture))
                    ExchangeDoc.DOMCulture = vendorCulture;
                else
                    vendorCulture = string.Empty;
            }

            ExchangeDoc.GeneralInfoDoc = GetGeneralInfoDoc(vendorCulture);
            ExchangeDoc.ProjectInfoDoc = GetProjectInfoDoc();
            ExchangeDoc.InsuredInfoDoc = GetInsuredInfoDoc();
            ExchangeDoc.EstimatorDoc = GetEstimatorDoc();
            ExchangeDoc.ReferenceDoc = GetReferenceDoc();
        }

        /// <summary>
        /// Missing phone entries come back from GetPhoneNum as empty strings, not null. The email
        /// is read straight from the estimator's contact methods.
        /// </summary>
        public VendorEstimatorDoc GetEstimatorDoc()
        {
            var estimator = new VendorEstimatorDoc
            {
                Name = EstData.EstimateDoc.Contacts.Estimator.Name,
                OfficePhone = GetPhoneNum("Business", PhoneContactType.Estimator),
                CellPhone = GetPhoneNum("Cellular", PhoneContactType.Estimator),
                Email = EstData.EstimateDoc.Contacts.Estimator.ContactMethods.Email.Address
            };

            return estimator;
        }


        /// <summary>
        /// Works the same way as GetEstimatorDoc, but reads the Reference contact.
        /// </summary>
        public VendorReferenceDoc GetReferenceDoc()
        {
            var reference = new VendorReferenceDoc
            {
                Name = EstData.EstimateDoc.Contacts.Reference.Name,
                OfficePhone = GetPhoneNum("Business", PhoneContactType.Reference),
                CellPhone = GetPhoneNum("Cellular", PhoneContactType.Reference),
                Email = EstData.EstimateDoc.Contacts.Reference.ContactMethods.Email.Address
            };

            return reference;
        }

        /// <summary>
        /// The warning flag from GetXactNetAddress is received but not checked.
        /// </summary>
        public GeneralInfoDoc GetGeneralInfoDoc(string vendorCulture)
        {
            bool warn;

            // The "N" format gives 32 hex digits with no hyphens. A new value is made on every
            // call.
            var generalInfoDoc = new GeneralInfoDoc(Cultures.Current, vendorCulture)
            {
                Guid = Guid.NewGuid().ToString("N"),
                ProjectID = _estData.EstimateDoc.Info.ProjectGUID,
                ProjectName = _estData.EstimateDoc.Info.ProjCode,
                Mfn = GetTransactionID(),
                VendorID = VendorDoc.ID.ToString(),
                CarrierID = _estData.EstimateDoc.XNetInfo.ProfileCompanyCode,
                CarrierName = _estData.Xm8Tables.ProfileName,
                RecipientsXM8UserId = _estData.Xm8State.UserCode,
                SenderXNA = IniFileRecord.GetXactNetAddress(_estData.Xm8State.CoreTables, out warn),
                VendorName = VendorDoc.Name,
                JalterelVersion = ApplicationData.Version,
                Date = new XWDateTime(true, SaveFormat.TimeZone)
            };

            return generalInfoDoc;
        }

        /// <summary>
        /// Prefers TransactionID and falls back to TransactionID2. For example, if the primary is
        /// empty and the alternate is "A1", the result is "A1". If both are null or empty, the
        /// result is an empty string, not null.
        /// </summary>
        public string GetTransactionID()
        {
            var xnaTransactionId = _estData.EstimateDoc.XNetInfo.TransactionID;
            var xnaAltTransactionId = _estData.EstimateDoc.XNetInfo.TransactionID2;

            if (!string.IsNullOrEmpty(xnaTransactionId))
            {
                return xnaTransactionId;
            }

            if (!string.IsNullOrEmpty(xnaAltTransactionId))
            {
                return xnaAltTransactionId;
            }

            return "";
        }

        /// <summary>
        /// Each estimate date is wrapped in an XWDateTime with SaveFormat.TimeZone, the same format
        /// SetDateTime uses for parsed input.
        /// </summary>
        public VendorProjectInfoDoc GetProjectInfoDoc()
        {
            var info = new VendorProjectInfoDoc
            {
                ClaimNum = EstData.EstimateDoc.Adm.CoverageLossInfo.Claim,
                FileNum = EstData.EstimateDoc.Adm.FileNumber,
                TypeOfLoss = EstData.EstimateDoc.Adm.CoverageLossInfo.TOLDesc,
                DateOfLoss = new XWDateTime(EstData.EstimateDoc.Adm.DateOfLoss.DateTime, SaveFormat.TimeZone),
                DateCreated = new XWDateTime(EstData.EstimateDoc.Adm.DateEntered.DateTime, SaveFormat.TimeZone),
                DateCompleted = new XWDateTime(EstData.EstimateDoc.Adm.DateProjectCompleted.DateTime, SaveFormat.TimeZone),
                CumulativeOAndP = EstData.EstimateDoc.Prm.CumulativeOP,
            };
            
            return info;
        }

        /// <summary>
        /// Maps each public key to a lambda that reads the current exchange document. Keys use the
        /// default case-sensitive comparer, so "ClaimNumber" is not found. A repeated key in the
        /// initializer throws ArgumentException when the table is built. The general-info keys are
        /// read-only because the setter table has no entries for them.
        /// </summary>
        void FillDataFetcherDictionary()
        {
            _dataFetcherDictionary = new Dictionary<string, Func<object>>()
            {
                //general
                { "guid", () => ExchangeDoc.GeneralInfoDoc.Guid },
                { "projectID", () => ExchangeDoc.GeneralInfoDoc.ProjectID },
                { "projectName", () => ExchangeDoc.GeneralInfoDoc.ProjectName },
                { "mfn", () => ExchangeDoc.GeneralInfoDoc.Mfn },
                { "vendorID", () => ExchangeDoc.GeneralInfoDoc.VendorID },
                { "vendorName", () => ExchangeDoc.GeneralInfoDoc.VendorName },
                { "jalterelVersion", () => ExchangeDoc.GeneralInfoDoc.JalterelVersion },
                { "date", () => ExchangeDoc.GeneralInfoDoc.Date },
                //estimator
                { "estimatorName", () => ExchangeDoc.EstimatorDoc.Name },
                { "estimatorOfficePhone", () => ExchangeDoc.EstimatorDoc.OfficePhone },
                { "estimatorCellPhone", () => ExchangeDoc.EstimatorDoc.CellPhone },
                { "estimatorEmail", () => ExchangeDoc.EstimatorDoc.Email },
                //reference
                { "referenceName", () => ExchangeDoc.ReferenceDoc.Name },
                { "referenceOfficePhone", () => ExchangeDoc.ReferenceDoc.OfficePhone },
                { "referenceCellPhone", () => ExchangeDoc.ReferenceDoc.CellPhone },
                { "referenceEmail", () => ExchangeDoc.ReferenceDoc.Email },
                //project
                { "claimNumber", () => ExchangeDoc.ProjectInfoDoc.ClaimNum },
                { "fileNumber", () => ExchangeDoc.ProjectInfoDoc.FileNum },
                { "typeOfLoss", () => ExchangeDoc.ProjectInfoDoc.TypeOfLoss },
                { "dateOfLoss", () => ExchangeDoc.ProjectInfoDoc.DateOfLoss },
                { "dateEntered", () => ExchangeDoc.ProjectInfoDoc.DateCreated },
                { "dateCompleted", () => ExchangeDoc.ProjectInfoDoc.DateCompleted },
                //insured
                { "insuredName", () => ExchangeDoc.InsuredInfoDoc.Name },
                { "homePhone", () => ExchangeDoc.InsuredInfoDoc.HomePhone },
                { "cellPhone", () => ExchangeDoc.InsuredInfoDoc.CellPhone },
                { "businessPhone", () => ExchangeDoc.InsuredInfoDoc.BusinessPhone },
                { "propertyAddress", () => ExchangeDoc.InsuredInfoDoc }
            };
        }

        /// <summary>
        /// String fields are assigned with "as string", so a non-string value stores null in the
        /// field. The three date keys go through SetDateTime. When parsing fails there the field
        /// keeps its old value, but DataSetter still returns true, because the lambda drops
        /// SetDateTime's result.
        /// </summary>
        void FillDataSetterDictionary()
        {
            _dataSetterDictionary = new Dictionary<string, Action<object>>()
            {
                //estimator
                { "estimatorName", val => ExchangeDoc.EstimatorDoc.Name = val as string},
                { "estimatorOfficePhone", val => ExchangeDoc.EstimatorDoc.OfficePhone = val as string },
                { "estimatorCellPhone", val => ExchangeDoc.EstimatorDoc.CellPhone = val as string },
                { "estimatorEmail", val => ExchangeDoc.EstimatorDoc.Email = val as string },
                //reference
                { "referenceName", val => ExchangeDoc.ReferenceDoc.Name = val as string},
                { "referenceOfficePhone", val => ExchangeDoc.ReferenceDoc.OfficePhone = val as string },
                { "referenceCellPhone", val => ExchangeDoc.ReferenceDoc.CellPhone = val as string },
                { "referenceEmail", val => ExchangeDoc.ReferenceDoc.Email = val as string },
                //project
                { "claimNumber", val => ExchangeDoc.ProjectInfoDoc.ClaimNum = val as string },
                { "fileNumber", val => ExchangeDoc.ProjectInfoDoc.FileNum = val as string },
                { "typeOfLoss", val => ExchangeDoc.ProjectInfoDoc.TypeOfLoss = val as string },
                { "dateOfLoss", val => SetDateTime(val,(newDate => ExchangeDoc.ProjectInfoDoc.DateOfLoss = newDate)) },
                { "dateEntered", val => SetDateTime(val,(newDate => ExchangeDoc.ProjectInfoDoc.DateCreated = newDate)) },
                { "dateCompleted", val => SetDateTime(val,(newDate => ExchangeDoc.ProjectInfoDoc.DateCompleted = newDate)) },
                //insured
                { "insuredName", val => ExchangeDoc.InsuredInfoDoc.Name = val as string },
                { "homePhone", val => ExchangeDoc.InsuredInfoDoc.HomePhone = val as string },
                { "cellPhone", val => ExchangeDoc.InsuredInfoDoc.CellPhone = val as string },
                { "businessPhone", val => ExchangeDoc.InsuredInfoDoc.BusinessPhone = val as string },
                { "propertyAddress", val => 
                    {
                        // Only a LossAddressDoc replaces the stored address. Any other type is
                        // ignored without a change.
                        var propertyAddr = val as LossAddressDoc;
                        if (propertyAddr != null)
                            ExchangeDoc.InsuredInfoDoc.LossAddressDoc = val as LossAddressDoc;
                    }
                },
            };
        }

        /// <summary>
        /// Returns false and leaves the field unchanged when the callback is null, the value is not
        /// a string, or DateTime.TryParse fails. TryParse uses the current culture, so a string
        /// such as "03/04/2020" can give a different date under different cultures.
        /// </summary>
        private static bool SetDateTime(object value, Action<XWDateTime> setValue)
        {
            if (setValue == null)
                return false;

            string dateStr = value as string;
            if (dateStr == null)
                return false;

            DateTime dateTime;
            if (DateTime.TryParse(dateStr, out dateTime))
            {
                var newDate = new XWDateTime(dateTime, SaveFormat.TimeZone);
                setValue(newDate);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks the contact's phone list from the contact type, then asks it for the phone of the
        /// given type. The return value of GetPhone is ignored, and the code relies only on the out
        /// parameter. An unmatched contact type or a missing phone leaves phoneDoc null, which
        /// gives an empty string.
        /// </summary>
        private string GetPhoneNum(string type, PhoneContactType contact)
        {
            IPhoneDoc phoneDoc = null;
            switch (contact)
            {
                case PhoneContactType.Estimator:
                    _estData.EstimateDoc.Contacts.Estimator.ContactMethods.GetPhone(type, out phoneDoc);
                    break;
                case PhoneContactType.Reference:
                    _estData.EstimateDoc.Contacts.Reference.ContactMethods.GetPhone(type, out phoneDoc);
                    break;
                case PhoneContactType.Insured:
                    _estData.EstimateDoc.Contacts.Client.ContactMethods.GetPhone(type, out phoneDoc);
                    break;
                default:
                    break;
            }

            if (phoneDoc == null)
                return "";

            // Builds the number with RS.CONTACT_EXT_ and true as the arguments to
            // GetFullPhoneNumber.
            return phoneDoc.GetFullPhoneNumber(RS.CONTACT_EXT_, true);
        }

        /// <summary>
        /// Only the text before the first '#' is used as the key. For example, "claimNumber#abc"
        /// looks up "claimNumber". Split always returns at least one element, so index 0 exists
        /// even when there is no '#'. An unknown key returns null. A null argument throws, because
        /// Split is called on it.
        /// </summary>
        public object DataGetter(string s)
        {
            var dataFetcherParam = s.Split('#');
            var dataFetcherKey = dataFetcherParam[0];

            Func<object> dataFetcher = null;
            if (DataFetcherDictionary.TryGetValue(dataFetcherKey, out dataFetcher))
            {
                return dataFetcher();
            }

            return null;
        }

        /// <summary>
        /// Unlike DataGetter, the path is not split on '#'. A path such as "claimNumber#abc" is not
        /// found, and the method returns false. True means only that a setter was found and run;
        /// the value may still have been rejected inside it.
        /// </summary>
        public bool DataSetter(string path, object value)
        {
            if (string.IsNullOrEmpty(path) || value == null)
                return false;

            Action<object> dataSetter;
            if (DataSetterDictionary.TryGetValue(path, out dataSetter))
            {
                dataSetter(value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads from the Client contact and uses the Home, Cellular and Business phone types.
        /// </summary>
        InsuredInfoDoc GetInsuredInfoDoc()
        {
            var insuredIfo = new InsuredInfoDoc
            {
                Name = EstData.EstimateDoc.Contacts.Client.Name,
                HomePhone = GetPhoneNum("Home", PhoneContactType.Insured),
                CellPhone = GetPhoneNum("Cellular", PhoneContactType.Insured),
                BusinessPhone = GetPhoneNum("Business", PhoneContactType.Insured),
                LossAddressDoc = GetPropertyAddress()
            };

            return insuredIfo;
        }

        LossAddressDoc GetPropertyAddress()
        {
            // verify it has at least something in Property Address
            if (_propAddr == null)
            {
                // If the client has no "Property" address, an empty AddressDoc is cached in its
                // place. Later calls then read blank fields rather than searching again.
                if (!EstData.EstimateDoc.Contacts.Client.Addresses.Get("Property", out _propAddr))
                {
                    _propAddr = new AddressDoc();
                }
            }

            var lossAddress = new LossAddressDoc
            {
                Street1 = _propAddr.Street,
                Street2 = _propAddr.Street2,
                Street3 = _propAddr.Street3,
                City = _propAddr.City,
                State = _propAddr.State,
                Postal = _propAddr.PostalUnformatted(),
                Country = _propAddr.Country.ToString()
            };

            // Latitude and longitude are set only when the text converts to a number. Otherwise
            // the LossAddressDoc keeps its default values.
            double num;
            if (SysConvert.StringToDouble(_propAddr.Latitude, out num))
            {
                lossAddress.Latitude = num;
            }
            if (SysConvert.StringToDouble(_propAddr.Longitude, out num))
            {
                lossAddress.Longitude = num;
            }

            return lossAddress;
        }

        /// <summary>
        /// Declared because Func cannot have an out parameter. T is contravariant and V is
        /// covariant, so a delegate that takes a wider input or returns a narrower type can be
        /// assigned to it.
        /// </summary>
        public delegate V GetValueDelegate<in T, U, out V>(T input, out U output);
    }
}
