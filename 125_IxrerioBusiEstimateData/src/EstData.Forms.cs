using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Busi;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// The estimate's JSON forms, which Shared.Forms' form list and photo helpers name on an EstData: Ixrerio.Data.Forms'
    /// FormsData over the forms of the estimate's CUSTOM_FORMS_INFO element (194's FormsContainerDoc), with the form
    /// template loader and the message hub the program registers with Shared.IoC, and the estimate's time zone and
    /// form settings (268's EstDataBase declares FormSettings; 268's FormUtils and 124's NodaTimeHelper
    /// pick the zone the same way from the client's property address).
    /// </summary>
    public partial class EstData
    {
        private Ixrerio.Data.Forms.FormsData _formsData;
        private Ixrerio.Data.FormSettingsDoc _formSettings;
        private JsonFormTemplateCache _jsonFormTemplateCache;

        /// <summary>
        /// The JSON form templates that Ixrerio.MP.EWD's custom forms tabs fetch, cached for the estimate's profile
        /// (no part held this member; written from those callers).
        /// </summary>
        public JsonFormTemplateCache JsonFormTemplateCache => _jsonFormTemplateCache ?? (_jsonFormTemplateCache = new JsonFormTemplateCache(Info.ProfileCode));

        /// <summary>
        /// No document of the estimate or of the state holds the profile's form settings, so this is an empty
        /// JsonFormSettings document: every form gets Ixrerio.Data.Forms' default settings.
        /// </summary>
        public Jalterel.Core.Project.Forms.IFormSettingsDoc FormSettings => _formSettings ?? (_formSettings = new Ixrerio.Data.FormSettingsDoc());

        public Ixrerio.Data.Forms.FormsData FormsData
        {
            get
            {
                if (_formsData == null)
                {
                    _formsData = new Ixrerio.Data.Forms.FormsData(new FormsContainerDoc(this).Forms, Jalterel.Core.Project.Platform.Desktop,
                        Shared.IoC.IoCContainer.Instance.Resolve<Ixrerio.Data.Forms.IFormTemplateLoader>(), () => this,
                        GetEstimateTimeZonePlatformSpecificId(), FormSettings,
                        Shared.IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>())
                    {
                        EstimateProjectGuid = Info.ProjectGUID,
                        ProfileCode = Info.ProfileCode,
                        XidCurrentUser = Xm8State.UserXid
                    };
                }
                return _formsData;
            }
        }

        /// <summary>
        /// Gives every form of the estimate a new ID and moves the image filters that named the old ID to it (Shared's
        /// DuplicateProjectOperations asks it: a duplicated project's forms must not share IDs with the original's).
        /// </summary>
        public static void AssignNewFormsIdsAndAlterAssociatedFilterIds(EstData estData)
        {
            var estimateDoc = estData.EstimateDoc.GetDOM();
            foreach (var formDoc in new FormsContainerDoc(estData).Forms.Items)
            {
                Ixrerio.Data.Forms.FormUtils.AssignNewFormIdsAndAlterAssociatedFilterIds(formDoc, estimateDoc);
            }
        }

        public string GetEstimateTimeZonePlatformSpecificId()
        {
            AddressDoc addressDoc;
            if (Contacts.Client.Addresses.Get("Property", out addressDoc) && addressDoc != null)
                return NodaTimeHelper.GetTimeZoneFromAreaOrLocal(addressDoc.Postal, Core.Sys.CountryCode.GetCode(addressDoc.Country), Xm8State?.PostalTimeZones).Id;
            return NodaTimeHelper.GetLocalTimezone().Id;
        }
    }
}
