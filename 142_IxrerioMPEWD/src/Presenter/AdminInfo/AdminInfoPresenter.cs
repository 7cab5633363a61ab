/*
 * Builds the admin-info screen from child presenters created in the constructor: contact name,
 * dates, personnel, import, type of loss, and construction only when the CDM checklist is
 * available. It listens to the contact presenter, so a change in postcode refreshes the dates
 * presenter and a change in country updates the construction presenter's CDM view. Cleanup goes in
 * reverse: it unhooks those handlers, cleans the children, then runs the queued cleanup delegate
 * once. Reloads are passed to the children, either all of them or by inspection page.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.AdminInfo;

namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    public class AdminInfoPresenter : ClaimInfoChildPresenter<AdminInfoModel>, IInspectionPresenter
    {
        #region Delegates

        private delegate void CleanUpPresenterDelegate();
        /// <summary>
        /// Collects extra cleanup actions. Only the personnel setup adds one, and CleanupPresenter
        /// clears it after running so the actions run once.
        /// </summary>
        private CleanUpPresenterDelegate CleanUpPresenterEvent;

        #endregion Delegates

        #region Public properties

        public override ClaimInfoChildType Type
        {
            get { return ClaimInfoChildType.AdminInfo; }
        }

        public ContactNamePresenter ContactNamePresenter { get; private set; }

        public AdminInfoDatesPresenter AdminInfoDatesPresenter { get; private set; }

        public AdminInfoPersonnelPresenter AdminInfoPersonnelPresenter { get; private set; }

        public AdminInfoImportPresenter AdminInfoImportPresenter { get; private set; }

        public AdminInfoTypeOfLossPresenter AdminInfoTypeOfLossPresenter { get; private set; }
        public AdminInfoConstructionPresenter AdminInfoConstructionPresenter { get; private set; }

        public bool TypeOfLossIsVisible { get; private set; }

        /// <summary>
        /// Starts null, so the first address change with any postcode triggers a refresh. For
        /// example, null then "12345" refreshes, and "12345" again does not.
        /// </summary>
        private string _lastPostCode = null;

        #endregion Public properties

        public bool IsCDMAvailable
        {
            get { return EstData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CDMQualificationCheckList); }
        }

        #region Ctor

        public AdminInfoPresenter(AdminInfoModel model) : base(model)
        {
            SetUpChildPresenters();
            // Visible when id-based type of loss is off, or when FlashNode or MergeWithDocx is on.
            // For example, UseIdBasedTOL on with both others off hides it.
            TypeOfLossIsVisible = !model.State.IsAvailable(Core.Interface.ITables.AvailableEnum.UseIdBasedTOL) ||
                model.State.IsAvailable(Core.Interface.ITables.AvailableEnum.FlashNode) ||
                                  model.State.IsAvailable(Core.Interface.ITables.AvailableEnum.MergeWithDocx);

            // Starts with a single template merge document built from Header and the model's
            // Template.
            Documents = new ObservableCollection<MergeDocumentItem> {new MergeDocumentItem(Header, _model.Template, MergeDocumentItem.DocType.TEMPLATE_DOCUMENTS)};
        }

        #endregion Ctor

        #region Public methods

        public override void Initialized()
        {
        }
        #endregion Public methods


        /// <summary>
        /// Handlers are removed before the children are cleaned, so events raised during child
        /// cleanup no longer reach this presenter.
        /// </summary>
        public void CleanupPresenter()
        {
            if (ContactNamePresenter != null)
            {
                ContactNamePresenter.InfoChanged -= ContactInfoChanged;
                ContactNamePresenter.MultiAddressModel.AddressChanged -= OnAddressChanged;
            }
            CleanUpChildPresenters();

            var handler = CleanUpPresenterEvent;
            if (handler != null)
            {
                handler();
                CleanUpPresenterEvent = null;
            }
        }

        private void CleanUpChildPresenters()
        {
            if (ContactNamePresenter != null)
                ContactNamePresenter.CleanUpPresenter();

            if (AdminInfoDatesPresenter != null)
                AdminInfoDatesPresenter.CleanUpPresenter();

            if (AdminInfoImportPresenter != null)
                AdminInfoImportPresenter.CleanUpMemory();

            if (AdminInfoConstructionPresenter != null)
                AdminInfoConstructionPresenter.CleanUpPresenter();

            if (AdminInfoPersonnelPresenter != null)
                AdminInfoPersonnelPresenter.CleanUpPresenter();
        }

        /// <summary>
        /// The order matters: SetReadOnly at the end dereferences the contact, personnel and dates
        /// presenters, so they must exist first.
        /// </summary>
        private void SetUpChildPresenters()
        {
            SetUpContactNamePresenter();
            SetUpAdminInfoDatesPresenter();
            SetUpAdminInfoPersonnelPresenter();
            SetUpAdminInfoImportPresenter();
            SetupAdminInfoTypeOfLossPresenter();

            // The construction presenter exists only under this flag, which is why later code
            // null-checks it. Its CDM visibility uses the first client address's country, or the
            // country-less check when there are no addresses.
            if (_model.State.IsAvailable(Core.Interface.ITables.AvailableEnum.CDMQualificationCheckList))
            {
                SetUpAdminInfoConstructionPresenter();
                if (_model.EstData.Client.Addresses.Count > 0)
                {
                    AdminInfoConstructionPresenter.CDMViewIsVisible = EstData.IsCDMAvailable(_model.EstData.Client.Addresses[0].Country);
                }
                else
                {
                    AdminInfoConstructionPresenter.CDMViewIsVisible = EstData.IsCDMAvailable();
                }
            }

            // Read-only when the estimate has a read-only status or the project is a template.
            SetReadOnly(_model.EstData.IsReadOnlyStatus() || _model.EstData.Info.ProjType == ProjectType.Template);
        }
        private void SetUpContactNamePresenter()
        {
            var client = _model.EstData.Client;
            var flags = Ixrerio.Data.Contact.ContactFlags.Mailing;

            // DEF_PRIMARY is added to Mailing only when Info.IsAsgn is set.
            if (_model.EstData.Info.IsAsgn)
                flags |= Ixrerio.Data.Contact.ContactFlags.DEF_PRIMARY;

            var contactModel = new ContactNameModel(false);
            contactModel.Initialize(ContactTypeEnum.Primary, client,"Property","Home", _model.State, flags, true);
            // Shares the client's contact-method collection with the phone control.
            contactModel.PhoneControlModel.ContactMethods = client.ContactMethods; 
            ContactNamePresenter = new ContactNamePresenter(contactModel){ ImportVisible = true };
            ContactNamePresenter.MultiAddressModel.AddressChanged += OnAddressChanged;
            ContactNamePresenter.InfoChanged += ContactInfoChanged;

            // Only for profile code "2T": ECSDownloaded reflects whether the client has a
            // CarrierID. The alternate label is set only when the carrier contact type equals the
            // claimant constant.
            if (_model.EstData.Xm8State.ProfileCode == "2T")
            {
                ContactNamePresenter.ECSDownloaded = !string.IsNullOrEmpty(client.CarrierID);
                if( client.CarrierContactType == Ixrerio.Data.Contact.ContactDoc.CONTACT_TYPE_CLAIMANT)
                {
                    ContactNamePresenter.AlternateNameLabel = client.CarrierContactType;
                }
            }
        }

        private void OnAddressChanged([NotNull]Core.Data.IAddressItem item)
        {
            // A timezone and date refresh runs only on a real change of postcode. CDM visibility
            // below is recomputed on every address change.
            if (_lastPostCode != item.PostCode)
            {
                AddressPostCodeChanged();
                _lastPostCode = item.PostCode;
            }

            if( AdminInfoConstructionPresenter != null)
            {
                AdminInfoConstructionPresenter.CDMViewIsVisible = EstData.IsCDMAvailable(item.Country);
            }
        }

        /// <summary>
        /// Any contact edit marks the estimate as changed. The document passed in is not used.
        /// </summary>
        private void ContactInfoChanged([CanBeNull] Ixrerio.Data.Contact.ContactDoc contactDoc)
        {
            EstData.Changed = true;
        }

        /// <summary>
        /// Refreshes the time zone before the date entered.
        /// </summary>
        private void AddressPostCodeChanged()
        {
            AdminInfoDatesPresenter.RefreshTimeZone();
            AdminInfoDatesPresenter.RefreshDateEntered();
        }

        private void SetUpAdminInfoDatesPresenter()
        {
            var model = new AdminInfoDatesModel(_model.EdPl, false);
            var presenter = new AdminInfoDatesPresenter(model);
            AdminInfoDatesPresenter = presenter;
        }

        private void SetUpAdminInfoPersonnelPresenter()
        {
            var model = new AdminInfoPersonnelModel(_model.EdPl, false, null);
            var presenter = new AdminInfoPersonnelPresenter(model);
            AdminInfoPersonnelPresenter = presenter;

            // The closure holds this model and presenter until CleanupPresenter invokes it.
            CleanUpPresenterEvent += () =>
            {
                model.CleanUp();
                presenter.CleanUpPresenter();
            };
        }

        private void SetupAdminInfoTypeOfLossPresenter()
        {
            var model = new AdminInfoTypeOfLossModel(EstData);
            var presenter = new AdminInfoTypeOfLossPresenter(model);
            AdminInfoTypeOfLossPresenter = presenter;
        }

        private void SetUpAdminInfoImportPresenter()
        {
            // The cast yields null when State is not an Xm8State.
            var model = new AdminInfoImportModel(_model.State as Xm8State, _model.EstData);
            var presenter = new AdminInfoImportPresenter(model);
            AdminInfoImportPresenter = presenter;
        }

        private void SetUpAdminInfoConstructionPresenter()
        {
            var model = new AdminInfoConstructionModel(_model.EstData.Adm);
            var presenter = new AdminInfoConstructionPresenter(model);
            // This starting value is replaced by SetUpChildPresenters using the client's address
            // country.
            presenter.CDMViewIsVisible = true;
            AdminInfoConstructionPresenter = presenter;
        }
        
        /// <summary>
        /// Contact, personnel and dates presenters are required here, while construction is
        /// optional. This is also reached during construction through SetUpChildPresenters.
        /// </summary>
        public override void SetReadOnly(bool isReadOnly)
        {
            base.SetReadOnly(isReadOnly);
            ContactNamePresenter.SetReadOnly(isReadOnly);
            AdminInfoPersonnelPresenter.IsReadOnly = isReadOnly;
            AdminInfoDatesPresenter.IsReadOnly = isReadOnly;
            if(AdminInfoConstructionPresenter != null)
            {
                AdminInfoConstructionPresenter.IsReadOnly = isReadOnly;
            }
        }

        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
        }

        #region IInspectionPresenter Implementation

        /// <summary>
        /// Nothing is persisted here, and the result is always true.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }

        /// <summary>
        /// The child results are ignored, and this overload always returns true.
        /// </summary>
        public bool ReloadData()
        {
            ContactNamePresenter.ReloadData();
            AdminInfoDatesPresenter.ReloadData();
            AdminInfoPersonnelPresenter.ReloadData();
            AdminInfoTypeOfLossPresenter.ReloadData();
            if (AdminInfoConstructionPresenter != null)
                AdminInfoConstructionPresenter.ReloadData();

            return true;
        }

        /// <summary>
        /// Onsite status and dates pages both map to the dates presenter. Pages not listed return
        /// true without reloading.
        /// </summary>
        public bool ReloadData(InspectionPageEnum pageEnum)
        {
            switch (pageEnum)
            {
                case InspectionPageEnum.V_AdminOnsiteStatus:
                case InspectionPageEnum.V_AdminDates:
                    return AdminInfoDatesPresenter.ReloadData();
                case InspectionPageEnum.V_AdminPersonnel:
                    return AdminInfoPersonnelPresenter.ReloadData();
                case InspectionPageEnum.V_AdminInsuredInfo:
                    return ContactNamePresenter.ReloadData();
                case InspectionPageEnum.V_AdminEstType:
                    return AdminInfoTypeOfLossPresenter.ReloadData();
                case InspectionPageEnum.V_AdminConstruction:
                    return AdminInfoConstructionPresenter.ReloadData();
            }

            return true;
        }

        #endregion IInspectionPresenter Implementation
    }
}
