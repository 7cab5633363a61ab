using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data.Preferences;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.MP.ControlCenter.Model.Preferences {

    /// <summary>
    /// Preferences model for vendor defaults; vendors load on a background task and replace the
    /// list in one assignment.
    /// </summary>
    public class VendorDefaultsSettingsModel : PreferencesModelBase<VendorDefaultsSettingsChanged> {

        #region Data Backed Properties

        public VendorsDefaultsDoc VendorDefaultsDoc
        {
#if false // the vendors' defaults doc (IXm8State.VendorsDefaults) is held by no state in this tree (as 041's VendorExportPresenter)
            get { return Xm8State.VendorsDefaults; }
#else
            get { return null; }
#endif
        }

        #endregion


        #region Presenter Only Properties

        private List<Vendor> _vendors;
        public List<Vendor> Vendors {
            get { return _vendors ?? (_vendors = new List<Vendor>()); }
            set {
                _vendors = value; 
                OnChange("Vendors");
                OnChange("VendorCardVisible");
            }
        }

        /// <summary>
        /// Visible only when at least one vendor is loaded and the remarks card feature is
        /// available.
        /// </summary>
        public bool VendorCardVisible { get { return Vendors.Count > 0 && Xm8State.IsAvailable(AvailableEnum.RemarksCardOnEstimateScreen); } }


        #endregion


        #region Private Members and Constructor

        public VendorDefaultsSettingsModel(MenuItem menuItem) : base(menuItem) {
            // Loading runs off the calling thread; Vendors is empty until the task assigns the new
            // list.
            System.Threading.Tasks.Task.Run(() => { ClearAndLoadVendors(); });
        }

        protected override void PerformSave() {
            string message;

            //only set VendorsHaveUnsavedChanges to false if the vendorsdefaultsdoc saves successfully.
            //otherwise, the user will have to exit the Preferences screen without saving to lose
            //all the changes made on the preferences screen
#if false // the vendors' defaults doc (IXm8State.VendorsDefaults, SaveVendorsDefaultsDoc) is held by no state in this tree
            ChangeFlags.VendorsHaveUnsavedChanges = !Xm8State.SaveVendorsDefaultsDoc(out message);
#endif
        }

        public override void Refresh() {
            System.Threading.Tasks.Task.Run(() => {
                ClearAndLoadVendors();
            });
        }

        private void ClearAndLoadVendors() {
#if false // every vendor is built over its defaults doc (IXm8State.VendorsDefaults), which no state in this tree holds; the list stays empty
            byte[] globalVendorsDoc;
            Xm8State.CoreTables.GlobalData.Get(GlobalDataType.VendorUIVendors, out globalVendorsDoc);

            GlobalProfileDataType dataType = new GlobalProfileDataType(GlobalProfileDataTypeEnum.VendorInclusion);

            byte[] profileVendorInclusionDataBytes;
            Xm8State.Xm8Tables.GlobalProfileData.Get(dataType, out profileVendorInclusionDataBytes);

            VendorsDoc fromGlobalData = new VendorsDoc();
            VendorInclusionDoc inclusionDoc = new VendorInclusionDoc(null, true);
            inclusionDoc.Load(profileVendorInclusionDataBytes, true);

            fromGlobalData.Load(globalVendorsDoc, true);

            // With no profile inclusion data every global vendor is shown; otherwise only vendors
            // whose ID is listed as included.
            IEnumerable<VendorDoc> filteredDocsToProcess =
                profileVendorInclusionDataBytes != null 
                ? fromGlobalData.Where(vendor => inclusionDoc.Included.Contains(vendor.ID))
                : fromGlobalData; 

            ClearAndLoadVendors(filteredDocsToProcess);
#endif
        }

        private void ClearAndLoadVendors(IEnumerable<VendorDoc> incomingVendors) {

            // Set the VendorChanged action and the expander actions
            Action<Vendor> setVendorChangedAction = vendor => vendor.VendorChanged = () => {
                ChangeFlags.VendorsHaveUnsavedChanges = true;
            };

            // Expanding one vendor collapses all others, so at most one is expanded at a time.
            Action<Vendor> setVendorExpandedAction = (vendor) => vendor.VendorExpanded = (vendorPassed) => {
                foreach (Vendor v in Vendors) {
                    if ((v != vendorPassed) && (v.Expanded == true)) v.Expanded = false;
                }
            };


            // dispose any existing vendors
            Vendors.ForEach(v => v.Dispose());
            // Existing vendors are disposed before clearing so their resources are released before
            // replacement.
            Vendors.Clear();

            // create the vendors
            List<Vendor> vendors = new List<Vendor>();

            // Each vendor gets its defaults document with the second argument true, then the
            // change and expand handlers are attached in that order.
            Func<VendorDoc, Vendor> createVendor = doc =>
            FunctionalExtensions.Tee(                                                             // (3) perform setting the expander actions
                FunctionalExtensions.Tee(                                                         // (2) perform setting the vendor changed action
                    new Vendor(Xm8State, doc, VendorDefaultsDoc.GetVendorDefaultsDoc(doc.ID, true), true),    // (1) create the vendor with an existing vendor defaults doc
                    setVendorChangedAction), setVendorExpandedAction);


            // apply the function to create a vendor to each incoming vendors and add it to the vendors collection
            incomingVendors.Select(createVendor)
                           .ForEach(vendors.Add);


            // Assigning through the property raises change notifications for both Vendors and
            // VendorCardVisible.
            Vendors = vendors;
        }

        #endregion

    }
}
