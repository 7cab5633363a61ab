/*
 * Presents the vendor defaults card over a VendorDefaultsSettingsModel, exposing its vendor list
 * and card visibility.
 */
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.MP.ControlCenter.Data.Preferences;
using Ixrerio.MP.ControlCenter.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.VendorExport;

namespace Ixrerio.MP.ControlCenter.Presenter.Preferences
{
    public class VendorDefaultsSettingsPresenter :
        PreferencesPresenterChildCardBase<VendorDefaultsSettingsChanged>
    {
        public List<Vendor> Vendors
        {
            get => Model.Vendors;
            set
            {
                Model.Vendors = value;
                // The setter replaces the whole list and notifies once; changes made inside the
                // list raise nothing.
                OnChange("Vendors");
            }
        }

        private VendorDefaultsSettingsModel Model => _model as VendorDefaultsSettingsModel;

        public bool VendorCardVisible => Model.VendorCardVisible;

        public VendorDefaultsSettingsPresenter(VendorDefaultsSettingsModel model)
            : base(model)
        {
        }

        public override void Refresh()
        {
            // The base refresh runs first, and then the model reloads its own data.
            base.Refresh();

            Model.Refresh();
        }
    }
}
