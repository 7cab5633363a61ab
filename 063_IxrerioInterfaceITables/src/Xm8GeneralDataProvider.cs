/*
 * Implements IGeneralDataProvider over one shared IXm8State: user, profile, culture and build
 * values come straight from that state, while documents such as coverage options, NFIP schedules,
 * signatures, QR rules and underwriting checklists are built by fetching stored bytes from profile
 * or global data tables and loading them into new doc objects. Many lookups that can miss fall
 * back to null, an empty string, a default value or false plus an out reason. Async members chain
 * table callbacks; the PCA text lookup, for example, first resolves a link record from the
 * client's property address and only then fetches the multi-language text. Application-wide
 * values, logging and temp paths are passed straight to static helpers, and the report template
 * provider is created on first request and then reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.Zip;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ChecklistDoc;
using Jalterel.Core.Project.CoverageOptions;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ProjectDefaultsDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Project.Rules;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Jalterel.Core.Project.Contact;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Ixrerio implemenation of IGeneralDataProvider
    /// </summary>
    public class Xm8GeneralDataProvider : IGeneralDataProvider, IHasCoreState
    {
        /// <summary>
        /// Single state object that every member reads from; it is set once in the constructor and
        /// never replaced, so all calls share its view of user, profile and tables.
        /// </summary>
        private readonly IXm8State _xm8State;
        /// <summary>
        /// Null until GetReportTemplateDataProvider first builds it; later calls return this same
        /// instance.
        /// </summary>
        private IReportTemplateDataProvider _reportTemplateDataProvider;

        /// <summary>
        /// Only stores the state; tables and docs are fetched on each call, so results reflect the
        /// state at the time of the call.
        /// </summary>
        public Xm8GeneralDataProvider(IXm8State xm8State)
        {
            _xm8State = xm8State;
        }

        /// <summary>
        /// Hands back the same state object, typed as ICoreState, for IHasCoreState callers.
        /// </summary>
        public ICoreState GetCoreState()
        {
            return _xm8State;
        }

        /// <summary>
        /// Get the user's coverage options doc
        /// </summary>
        public ICoverageOptionsDoc GetCoverageOptionsDoc(Action<bool> onComplete)
        {
            // When coverage options are unavailable, onComplete runs with true and null is
            // returned, so callers must handle a null doc; on the available path the doc is built
            // synchronously and onComplete is not called.
            if (!_xm8State.IsAvailable(AvailableEnum.CoverageOptionsAvailable))
            {
                SysAction.RunAction(onComplete, true);
                return null;
            }

            // Reads the coverage options bytes from the profile data table and assigns them into a
            // new doc.
            _xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.CoverageOptions, out XactDoc bytes);
            var result = new Ixrerio.Data.CoverageOptionsDoc();
            result.Assign(bytes);
            return result;
        }

        /// <summary>
        /// Straight pass-through to the state's availability check.
        /// </summary>
        public bool IsAvailable(AvailableEnum avail)
        {
            return _xm8State.IsAvailable(avail);
        }

        /// <summary>
        /// Returns true if build is eldaVio, false otherwise.
        /// </summary>
        public bool IsEldaVioBuildType()
        {
            return _xm8State.IsEldaVioBuildType();
        }

        /// <summary>
        /// Gets the ING cash settlement rates from the profile project defaults.
        /// </summary>
        /// <returns> Returns MideViaRatesDoc </returns>
        public ICashSettlementRatesDoc GetMideViaRates()
        {
            // The rates come from the profile-level project defaults held by the state, not from
            // the user's project defaults returned by GetProjectDefaultsDoc.
            return _xm8State.ProfileProjDefaults.MideViaRates;
        }

        /// <summary>
        /// The form is stored in global data under its name as a zip archive, and only the first
        /// entry in its central directory is extracted; true is returned only when that entry
        /// yields a non-empty byte array.
        /// </summary>
        public bool GetReportMappedPDFBytes(string formName, out byte[] bytes)
        {
            if (_xm8State.CoreTables.GlobalData.Get(GlobalDataType.ReportPDFForms, formName,
                out var name, out var nameBytes))
            {
                var zip = new XactZip();
                if (zip.Load(nameBytes, out var errMsg) && zip.CentralHeaderNames.Count > 0)
                {
                    bytes = zip.ReadFile(zip.CentralHeaderNames[0]);
                    if (bytes != null && bytes.Length > 0)
                    {
                        return true;
                    }
                }
            }

            // Reached on every failure path: no record for the name, a zip that fails to load, an
            // archive with no entries, or a first entry that reads as null or empty.
            bytes = null;
            return false;
        }

        /// <summary>
        /// Method to get the Image Quality from User Options doc.
        /// </summary>
        /// <returns> Returns image quality in form of string </returns>
        public string ImageQuality
        {
            // Falls back to an empty string when no user options doc can be loaded.
            get
            {
                var options = GetUserOptions();
                return options != null ? options.ImageQuality : "";
            }
        }

        /// <summary>
        /// Method to get AutoSave Interval Settings from User Options Doc.
        /// </summary>
        /// <returns> Integer Value </returns>
        public int AutosaveInterval => GetUserOptions()?.AutosaveInterval ?? 1;

        /// <summary>
        /// Reads the current user's row from the user data table, keyed from the state's user Xid,
        /// and loads its bytes into a new options doc; it returns null when the row is missing or
        /// Load fails, which ImageQuality and AutosaveInterval turn into their defaults of "" and
        /// 1.
        /// </summary>
        private Core.Data.UserOptionsDoc GetUserOptions()
        {
            _xm8State.CoreTables.UserData.Get(UserOptionsDataKey.MakeUserDataKey(_xm8State.UserXid), out var userData);
            if (userData == null)
            {
                return null;
            }

            var doc = new Core.Data.UserOptionsDoc();
            if (doc.Load(userData.DocBytes, true))
            {
                return doc;
            }

            return null;
        }

        /// <summary>
        /// Synchronous lookup: returns null when the global data record is missing, otherwise a new
        /// doc filled by CloneReferenceFrom on the stored bytes.
        /// </summary>
        public INfipSchedulesDoc GetNfipSchedulesDoc()
        {
            Ixrerio.Data.NFIPSchedulesDoc nfipSchedulesDoc = null;
            var found = _xm8State.CoreTables.GlobalData.Get(GlobalDataType.NfipSchedulesMd, out var bytes);
            if (found)
            {
                nfipSchedulesDoc = new Ixrerio.Data.NFIPSchedulesDoc();
                nfipSchedulesDoc.CloneReferenceFrom(bytes);
            }

            return nfipSchedulesDoc;
        }

        /// <summary>
        /// The doc is created up front and loaded inside the table callback; oncomplete gets the
        /// doc only if Load succeeds on the returned bytes, otherwise null.
        /// </summary>
        public void GetNfipSchedulesDocAsync(Action<INfipSchedulesDoc> oncomplete)
        {
            Ixrerio.Data.NFIPSchedulesDoc nfipSchedulesDoc = new Ixrerio.Data.NFIPSchedulesDoc();

            _xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.NfipSchedulesMd,
                bytes =>
                {
                    var found = nfipSchedulesDoc.Load(bytes, true);
                    oncomplete(found ? nfipSchedulesDoc : null);
                });
        }

        /// <summary>
        /// method to get logged in user's company type
        /// </summary>
        public CompanyTypeEnum GetCompanyType()
        {
            return _xm8State.CompanyType;
        }

        /// <summary>
        /// method to get pricelist doc for a given pricelist key
        /// </summary>
        public bool GetPriceListDoc(PLKey plKey, out IPLDoc doc, out string reason)
        {
            // doc is cleared first so every false return leaves it null, and each failure sets
            // reason to a short message.
            doc = null;
            // Null-conditional access turns a missing state, table set or price list table into a
            // false result rather than an exception.
            var tbl = _xm8State?.Xm8Tables?.PriceList;
            if (tbl == null)
            {
                reason = "tbl == null";
                return false;
            }

            if (plKey == null)
            {
                reason = "plKey == null";
                return false;
            }

            // The table key pairs the state's instance with the name and culture taken from plKey.
            var key = new PriceListKey(_xm8State.Instance, plKey.Name, plKey.Culture);
            if (!tbl.Get(key, out var data))
            {
                // On a miss the reason is a localized message built from the table's plural name
                // and the key's display form.
                reason = RS.COULD_NOT_GET_TYPE_CODE(tbl.GetName(NameStyleEnum.Plural), plKey.ToDisplay());
                return false;
            }

            var rec = new PriceList2Record();
            // FromData fills reason itself when decoding fails; on success reason is reset to
            // null.
            if (!rec.FromData(data, out reason))
            {
                return false;
            }

            doc = rec.Doc;
            reason = null;
            return true;
        }

        /// <summary>
        /// Gets the Tags from Project Defaults record
        /// </summary>
        /// <returns>List<Tag></returns>
        public IList<Tag> GetTags()
        {
            // Tags come from the user's project defaults held in the state.
            return _xm8State.ProjDefaults.Tags;
        }

        /// <summary>
        /// Gets the value of the GenericMILText User Preference
        /// </summary>
        /// <returns>string</returns>
        public string GetGenericMILText()
        {
            return _xm8State.GenericMILText;
        }

        /// <summary>
        /// Gets the Culture Code of the Ixrerio user
        /// </summary>
        /// <returns>String</returns>
        public string GetCultureCode()
        {
            return _xm8State.CultureCode;
        }

        /// <summary>
        /// Gets the Job Not Sold Reason
        /// </summary>
        /// <returns>String</returns>
        public string JobNotSoldReason(string cultureCode, string profileCompanyCode, int reasonId)
        {
            // Stays empty unless the reason codes record exists in global data and loads; the doc
            // then resolves the text from culture, profile company code and reason id.
            var replacedString = string.Empty;
            var reasonXcode = new ReasonCodesDoc();
            if (_xm8State.CoreTables.GlobalData.Get(GlobalDataType.ReasonCodesMdX, out var reasonCodesBytes))
            {
                if (reasonXcode.Load(reasonCodesBytes, true))
                {
                    replacedString = reasonXcode.GetJobNotSoldReason(cultureCode, profileCompanyCode, reasonId);
                }
            }

            return replacedString;
        }

        /// <summary>
        /// Sets the culture code to UI culture.
        /// </summary>
        /// <param name="uiCulture">UI Culture</param>
        public void SetCulltureToUiCulture(string uiCulture)
        {
            // Writes into the shared state, so later calls such as GetCultureCode and the PCA text
            // lookup use this culture.
            _xm8State.CultureCode = uiCulture;
        }

        /// <summary>
        /// Gets Instance Product
        /// </summary>
        /// <returns>BuildProductEnum</returns>
        public BuildProductEnum GetInstanceProduct()
        {
            return _xm8State.InstanceProduct;
        }

        /// <summary>
        /// Gets Build type Product.
        /// </summary>
        /// <returns>BuildProductEnum</returns>
        public BuildProductEnum GetBuildTypeProduct()
        {
            // Taken from the static build type rather than the state, unlike GetInstanceProduct.
            return BuildType.Product;
        }

        /// <summary>
        /// gets whether or not the user setting to exclude labor minimums from filter is on
        /// </summary>
        public bool ExcludeLaborMinimumsInFilter()
        {
            return _xm8State.UserSettings.ExcludeLaborMinimumsInFilter;
        }

        /// <summary>
        /// Gets the translator.
        /// </summary>
        public ITranslator GetTranslator()
        {
            return _xm8State.Translator;
        }

        /// <summary>
        /// Returns the user's signature doc.
        /// </summary>
        /// <remarks>
        /// Returns a cloned (i.e., deep cloned) instance
        /// </remarks>
        public ISignatureDoc GetSignatureDoc()
        {
            // A new doc is returned on every call; it is filled only when a signature record
            // exists for the state's user Xid and the session is not impersonating.
            var userSignatureDoc = new SignatureDoc();

            _xm8State.CoreTables.GlobalData.Get(GlobalDataType.TsltSig, _xm8State.UserRecord.Xid.ToString(),
                out var notUsedName, out var bytes);

            // If logged in as another user, do not return the user's signature.  Simply
            // return an empty signature.
            var authKey = Auth.CurrentUser.AuthenticatedXid;
            // An authenticated Xid that has a value, is non-zero and differs from the state's user
            // Xid means someone else is logged in as this user. Example: authenticated 42 with
            // state user 17 gives true and an empty doc; an authenticated value of 0 or none gives
            // false.
            var userIsLoggedInAsAnotherUser = authKey.HasValue && authKey.Value != 0 && authKey.Value != _xm8State.UserXid;
            if (bytes != null && !userIsLoggedInAsAnotherUser)
            {
                userSignatureDoc.CloneReferenceFrom(bytes);
            }

            return userSignatureDoc;
        }

        /// <summary>
        /// method to get qrrules doc
        /// </summary>
        public IQrRulesDoc GetQrRulesDoc()
        {
            // Always returns a doc; it stays empty when core tables are null or the QR rules
            // record is missing.
            QrRulesDoc qrRulesDoc = null;

            qrRulesDoc = new QrRulesDoc();

            var globalData = _xm8State.CoreTables;
            if (globalData != null && globalData.GlobalData.Get(GlobalDataType.QrRules, out var bytes))
            {
                qrRulesDoc.CloneReferenceFrom(bytes);
            }

            return qrRulesDoc;
        }

        /// <summary>
        /// Returns an IProjectDefaultsDoc instance. Never returns null.
        /// </summary>
        public IProjectDefaultsDoc GetProjectDefaultsDoc()
        {
            // Returns the state's project defaults directly; the never-null promise rests on the
            // state.
            return _xm8State.ProjDefaults;
        }

        /// <summary>
        /// Gets a value indicating whether or not we should use Metric Units
        /// </summary>
        public bool UseMetric()
        {
            // Metric units follow the state's global version flag.
            return _xm8State.IsGlobalVersion;
        }

        /// <summary>
        /// Fetches the PCA record by type and code and passes its doc, or null when no record comes
        /// back, to onComplete.
        /// </summary>
        public void GetPCADocAsync([NotNull] string type, [NotNull] string code, [NotNull] Action<IMultLangTextDoc> onComplete)
        {
            _xm8State.Xm8Tables.PCA.GetAsync(type, code, record => SysAction.RunAction(onComplete, record?.Doc));
        }

        /// <summary>
        /// Two-step chain: resolve the link record from the estimate's property address and policy
        /// type, then fetch the PCA doc using policyType as the type and the link's code.
        /// onComplete always receives a string, empty when either step finds nothing.
        /// </summary>
        public void GetPCADocAsync(IEstimateDoc estimateDoc, [NotNull] string policyType, [NotNull] Action<string> onComplete)
        {
            GetEBRCBRecordAsync(estimateDoc, policyType, record =>
            {
                if (record != null)
                {
                    // The cast expects the link table to hand back PCALinkRecord instances.
                    GetPCADocAsync(policyType, ((PCALinkRecord)record).Code, doc =>
                    {
                        var result = string.Empty;
                        if (doc != null)
                        {
                            LangTextDoc langText;
                            // Text is read in the state's culture, or in "en-US" when the culture
                            // code is empty; a missing translation leaves langText null and the
                            // result empty.
                            if (_xm8State.CultureCode.Length > 0)
                            {
                                ((MultLangTextDoc)doc).Get(_xm8State.CultureCode, out langText);
                            }
                            else
                            {
                                ((MultLangTextDoc)doc).Get("en-US", out langText);
                            }

                            if (langText != null)
                            {
                                result = langText.Text;
                            }
                        }

                        SysAction.RunAction(onComplete, result);
                    });
                }
                else
                {
                    SysAction.RunAction(onComplete, string.Empty);
                }
            });
        }

        public void GetEBRCBRecordAsync(IEstimateDoc estimateDoc, [NotNull] string policyType, [NotNull] Action<IPCALinkRecord> onComplete)
        {
            // Only the client address labelled "Property" is used; its country and state, together
            // with the policy type, key the link lookup, and without that address onComplete gets
            // null right away.
            estimateDoc.Contacts.Client.Addresses.Get("Property", out var propertyAddress);
            if (propertyAddress != null)
            {
                _xm8State.Xm8Tables.PCA.GetAsync(propertyAddress.Country, propertyAddress.State, policyType,
                    onComplete);
            }
            else
            {
                SysAction.RunAction<IPCALinkRecord>(onComplete, null);
            }
        }

        /// <summary>
        /// method to get the display code for, i.e., the rs'ed version of the, english policy type. 
        /// note: the english code is returned if no display code is found
        /// </summary>
        public string GetPolicyTypeDisplayCode(string englishCode)
        {
            // In US English the English code is already the display text, so the table is not
            // read.
            if (!Cultures.IsEnglishUS)
            {
                if (_xm8State.Xm8Tables.PCA.Get("Policy Type", englishCode, out var record))
                {
                    if (record != null)
                    {
                        var multLangText = record.Doc;
                        // A translation counts only if the doc has one for the current culture and
                        // it is non-empty; otherwise control falls through to the English code.
                        if (multLangText != null && multLangText.Get(Cultures.Current, out var langText) &&
                            langText.Text.Length > 0)
                        {
                            return langText.Text;
                        }
                    }
                }
            }

            // Fall back to the english code.
            return englishCode;
        }

        /// <summary>
        /// Prefers the name on the user table row for the project's user, and falls back to the
        /// user name saved on the project info when that user is not found.
        /// </summary>
        public string GetUserRecordName(IProjInfoDoc projectInfoDoc)
        {
            // Method to Get User Name from the userRecord 
            var found = _xm8State.Xm8Tables.Core.User.Get(projectInfoDoc.User, out var userRecord);
            if (!found)
            {
                return projectInfoDoc.UserName;
            }

            return userRecord.Name;
        }

        public string GetUserRecordUserName()
        {
            // This and the next two getters read straight from the state's user record doc, with
            // no table lookup.
            return _xm8State.UserRecord.UserDoc.UserName;
        }

        public string GetUserRecordUserId()
        {
            return _xm8State.UserRecord.UserDoc.UserID;
        }

        public string GetUserRecordLoginXid()
        {
            return _xm8State.UserRecord.UserDoc.XidLogin;
        }

        /// <summary>
        /// Gets the user's user code
        /// </summary>
        public string GetUserCode()
        {
            return _xm8State.UserCode;
        }

        /// <summary>
        /// Builds a new list from the alias selection items on each call.
        /// </summary>
        public List<IXpertAliasSelectionItem> GetXpertAliasItems()
        {
            return _xm8State.CoreTables.XpertAlias.GetSelectionItems().ToList();
        }

        /// <summary>
        /// Looks in profile data first and, under the same code, in global data second; returns
        /// null if neither has it. An NFIP project uses the code "FEMA" and any other project type
        /// uses an empty code.
        /// </summary>
        public IUnderwritingChecklistDoc GetUnderwritingChecklistDoc(Jalterel.Core.Project.ProjectType projType)
        {
            var profileCode = GetUnderwritingChecklistCode(projType);

            var bFound = _xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.UnderwritingChecklist,
                profileCode, out var desc, out var Bytes);

            if (!bFound)
            {
                bFound = _xm8State.CoreTables.GlobalData.Get(GlobalDataType.UnderwritingChecklistMd,
                    profileCode,
                    out desc, out Bytes);
            }

            if (!bFound)
            {
                return null;
            }

            var uwChecklistDoc = new UnderwritingChecklistDoc();
            uwChecklistDoc.CloneReferenceFrom(Bytes);
            return uwChecklistDoc;
        }

        /// <summary>
        /// Async form of the same two-tier lookup. A profile record that is missing, null or fails
        /// to load falls through to the global lookup, and OnComplete gets null only after both
        /// tiers fail; the same doc instance is reused for the second Load.
        /// </summary>
        public void GetUnderwritingChecklistDocAsync(Jalterel.Core.Project.ProjectType projType,
            Action<IUnderwritingChecklistDoc> OnComplete)
        {
            var profileCode = GetUnderwritingChecklistCode(projType);

            _xm8State.Xm8Tables.ProfileData.GetByCodeAsync(ProfileDataTypes.UnderwritingChecklist, profileCode,
                (bFound, desc, bytes) =>
                {
                    var uwChecklistDoc = new UnderwritingChecklistDoc();
                    if (bFound && bytes != null)
                    {
                        var loaded = uwChecklistDoc.Load(bytes, true);
                        if (loaded)
                        {
                            OnComplete(uwChecklistDoc);
                            return;
                        }
                    }

                    _xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.UnderwritingChecklistMd,
                        profileCode,
                        (_bFound, _desc, _bytes) =>
                        {
                            if (_bFound && _bytes != null)
                            {
                                var loaded = uwChecklistDoc.Load(_bytes, true);
                                if (loaded)
                                {
                                    OnComplete(uwChecklistDoc);
                                    return;
                                }
                            }

                            OnComplete(null);
                        });
                });
        }

        public BuildOnlineEnum GetBuildType()
        {
            return BuildType.Online;
        }

        /// <summary>
        /// Maps the project type to the checklist code that both checklist lookups use.
        /// </summary>
        private string GetUnderwritingChecklistCode(Jalterel.Core.Project.ProjectType projType)
        {
            if (projType == Jalterel.Core.Project.ProjectType.NFIP)
            {
                return "FEMA";
            }

            return "";
        }

        public string GetTranslatedProfileName(string profileName)
        {
            return Language.GetTranslatedProfileName(profileName);
        }

        public string GetProductForDisplay(bool abbreviated)
        {
            return ApplicationData.GetProductForDisplay();
        }

        /// <summary>
        /// This and the two WriteLog overloads pass straight through to the static log.
        /// </summary>
        public void LogException(Exception exception)
        {
            Log.LogException(exception);
        }

        public void WriteLog(string message)
        {
            Log.WriteLog(message);
        }

        public IPostalTimeZonesDoc GetPostalTimeZones()
        {
            return _xm8State.PostalTimeZones;
        }

        public void WriteLog(string message, params object[] parameters)
        {
            Log.WriteLog(message, parameters);
        }

        /// <summary>
        /// Returns a fresh, empty checklist doc on each call, unrelated to any stored record.
        /// </summary>
        public IUnderwritingChecklistDoc GetNewUnderwritingChecklistDoc()
        {
            return new UnderwritingChecklistDoc();
        }

        public string GetTempPath()
        {
            return Paths.TempPath;
        }

        public string GetTempFilename(string prePend, string postPend)
        {
            return Paths.GetTempFilename(prePend, postPend);
        }

        public string GetProfileName(string profileCode)
        {
            // Resolved through the core tables' profile methods, not from the state's own profile
            // code.
            return _xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode);
        }

        public string GetProfileCode()
        {
            return _xm8State.ProfileCode;
        }

        /// <summary>
        /// Get the profile data doc
        /// </summary>
        public IDiscountedItems GetDiscountedItems()
        {
            return _xm8State.Xm8Tables.ProfileData.GetDiscountedItems();
        }

        /// <summary>
        /// Returns an empty string when the table, the key or its name is missing, or when no
        /// selection item matches; otherwise the matching item's description.
        /// </summary>
        public string GetPLDesc([NotNull] PLKey plKey)
        {
            var tbl = _xm8State?.Xm8Tables?.PriceList;
            if (tbl == null || plKey == null || plKey.Name == null)
            {
                return string.Empty;
            }

            var key = new PriceListKey(_xm8State.Instance, plKey.Name, plKey.Culture);
            if (!tbl.GetSelectionItem(key, out var data))
            {
                return "";
            }

            return data.Description;
        }

        public bool IsGaltavexCompanyType(CompanyTypeEnum companyType, BuildProductEnum product)
        {
            return CoreStateBase.IsGaltavexCompanyType(companyType, product);
        }

        public void WriteToFile(string filename, string textToWrite)
        {
            // File.WriteAllText creates the file or overwrites an existing one with the given
            // text.
            File.WriteAllText(filename, textToWrite);
        }

        public bool GetPriceListItemGraphic(string gr, out byte[] bytes)
        {
            // The state check short-circuits before the graphics table is touched; on success the
            // stream is copied into a byte array and closed, so the caller gets only the bytes.
            var ok = _xm8State != null && _xm8State.Xm8Tables.Graphics.SelectGraphic(GraphicsInfo.TypeEnum.PriceListItem, gr, out var stream);

            if (ok)
            {
                bytes = stream.ToArray();
                stream.Close();
            }
            else
            {
                bytes = null;
            }

            return ok;
        }

        /// <summary>
        /// Gets a boolean value indicating whether or not we are connected to Fendanex Contents Online
        /// </summary>
        /// <returns>True if connected, False otherwise</returns>
        public bool GetIsXactContentsOnline()
        {
            return _xm8State.IsXactContentsOnline;
        }

        /// <summary>
        /// Gets the report template data provider
        /// </summary>
        /// <returns>An instance of IReportTemplateDataProvider</returns>
        public IReportTemplateDataProvider GetReportTemplateDataProvider()
        {
            // Built from the same state on the first call and cached for later calls.
            if (_reportTemplateDataProvider == null)
            {
                _reportTemplateDataProvider = new Xm8ReportTemplateDataProvider(_xm8State);
            }

            return _reportTemplateDataProvider;
        }

        /// <summary>
        /// Gets the product data name, used in the ProductData element
        /// </summary>
        /// <returns>Name</returns>
        public string GetProductDataName()
        {
            // This and the following application getters read static application data, independent
            // of the state.
            return ApplicationData.ProductDataName;
        }

        /// <summary>
        /// Gets the application version, used in the ProductData element
        /// </summary>
        /// <returns>Version</returns>
        public string GetApplicationVersion()
        {
            return ApplicationData.Version;
        }

        /// <summary>
        /// Method to get the Product description for Display
        /// </summary>
        /// <returns>Returns the product description for display</returns>
        public string GetApplicationForDisplay()
        {
            return ApplicationData.GetApplicationForDisplay();
        }

        /// <summary>
        /// Sets diagnostics collection flag
        /// </summary>
        public void SetApplicationCollect(bool collect)
        {
            // Sets a static flag, so the change applies application-wide rather than only to this
            // provider.
            ApplicationData.Collect = collect;
        }

        /// <summary>
        /// Delegates to the state, and the answer arrives through OnComplete.
        /// </summary>
        public void IsAvailableAsync(AvailableEnum avail, Action<bool> OnComplete)
        {
            _xm8State.IsAvailableAsync(avail, OnComplete);
        }

        public string GetJalterelPlatform()
        {
            return ApplicationData.GetJalterelPlatform();
        }

        public bool GetModifyPermanentReports()
        {
            // This and GetDumpReports read static debug flags, not the state.
            return DebugMode.ModifyPermanentReports;
        }

        public bool GetDumpReports()
        {
            return DebugMode.DumpReports;
        }
    }
}
