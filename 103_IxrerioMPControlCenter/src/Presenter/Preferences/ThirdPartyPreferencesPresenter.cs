/*
 * Exposes third-party integration settings held in a ThirdPartyPreferencesModel as bindable
 * properties; most setters write to the model and raise a change notification. The presenter also
 * owns a VendorDefaultsSettingsPresenter. It saves, refreshes and unhooks that presenter together
 * with its own base class work, and passes its VendorCardVisible changes on as NoCardsVisible.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Ixrerio.MP.ControlCenter.Data.Preferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public class ThirdPartyPreferencesPresenter : PreferencesPresenterParentBase<ThirdPartyPreferencesChanged>
    {
        #region Fields
        #endregion

        #region Properties

        public string QuickBooksCompany
        {
            get { return Model.QuickBooksCompany; }
            set
            {
                Model.QuickBooksCompany = value;
                OnChange();
            }
        }

        public string MSProjectPath
        {
            get { return Model.MSProjectPath; }
            set
            {
                Model.MSProjectPath = value;
                OnChange();
            }
        }

        public int MSCrewSize
        {
            get { return Model.MSCrewSize; }
            set
            {
                // A value of zero or less is replaced by 1 through a second call to this setter.
                // For example, -3 leads to a call with 1, which stores 1 and notifies; the outer
                // call then notifies once more.
                if (value <= 0)
                {
                    MSCrewSize = 1;
                }
                else
                {
                    Model.MSCrewSize = value;
                }

                OnChange();
            }
        }

        public string PSAExportPath
        {
            get { return Model.PSAExportPath; }
            set
            {
                Model.PSAExportPath = value;
                OnChange();
            }
        }

        public string SketchExportPath
        {
            get { return Model.SketchExportPath; }
            set
            {
                Model.SketchExportPath = value;
                OnChange();
            }
        }

        public string SelectedRoofProviderCode
        {
            get { return Model.SelectedRoofProviderCode; }
            set
            {
                Model.SelectedRoofProviderCode = value;
                OnChange();
            }
        }

        public ObservableCollection<string> QbCompanies
        {
            get { return Model.QbCompanies; }
        }

        /// <summary>
        /// Created in the constructor from the base class's MenuItem and never replaced.
        /// </summary>
        public VendorDefaultsSettingsPresenter VendorPresenter { get; }

        /// <summary>
        /// The same model object that was handed to the base constructor, kept here with its
        /// concrete type.
        /// </summary>
        private ThirdPartyPreferencesModel Model { get; }

        public ObservableCollection<string> ThirdPartyItems
        {
            get { return Model.ThirdPartyItems; }
        }

        public ObservableCollection<string> RoofProviderCodes
        {
            get { return Model.RoofProviderCodes; }
        }

        public string SelectedThirdPartyItem
        {
            get { return Model.SelectedThirdPartyItem; }
            // Stores the value with no change notification.
            set { Model.SelectedThirdPartyItem = value; }
        }

        public bool NoCardsVisible
        {
            get { return !VendorPresenter.VendorCardVisible; }
        }
        #endregion
        #region Constructor

        public ThirdPartyPreferencesPresenter(ThirdPartyPreferencesModel prefModel) : base(prefModel)
        {
            VendorPresenter = new VendorDefaultsSettingsPresenter(
                new VendorDefaultsSettingsModel(MenuItem));

            // Removed again in Cleanup so the vendor presenter no longer holds this handler.
            VendorPresenter.PropertyChanged += VendorPropertyChanged;
            Model = prefModel;
        }

        private void VendorPropertyChanged(object sender,
                PropertyChangedEventArgs e)
        {
            // Only VendorCardVisible changes matter, because NoCardsVisible is its negation.
            if (e.PropertyName == nameof(VendorPresenter.VendorCardVisible))
            {
                OnChange(nameof(NoCardsVisible));
            }
        }

        /// <summary>
        /// The base class saves first, then the vendor defaults.
        /// </summary>
        public override void SaveChanges()
        {
            base.SaveChanges();
            VendorPresenter.SaveChanges();
        }

        public override void Refresh()
        {
            base.Refresh();
            VendorPresenter.Refresh();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            VendorPresenter.PropertyChanged -= VendorPropertyChanged;
        }
        #endregion
        #region Methods
        #endregion
    }
}
