using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.VendorExport;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public class VendorExportPresenter : Core.Sys.PresenterDialog<VendorExportModel>
    {
        public const bool USE_DATA_FROM_DATABASE = true;

        private bool _showPreferences;
        public bool ShowPreferences
        {
            get { return _showPreferences; }
            set
            {
                _showPreferences = value;
                OnChange(() => ShowPreferences);
                OnChange(() => ShowPreferencesOpacity);
            }
        }

        public double ShowPreferencesOpacity
        {
            // Dims the main content while preferences are shown on top of it.
            get { return _showPreferences ? 0.3 : 1.0; }
        }

        public Ixrerio.Busi.EstimateData.EstData EstData
        {
            get { return _model.EDPL.ED; }
        }

        private readonly ObservableCollection<VendorInfoPresenter> _vendorPresenters;
        public ObservableCollection<VendorInfoPresenter> VendorInfoPresenters
        {
            get { return _vendorPresenters; }
        }

        public List<VendorInfoModel> VendorData
        {
            get { return _model.VendorData ?? (_model.VendorData = new List<VendorInfoModel>()); }
        }

        public VendorsDefaultsDoc VendorsDefaultsDoc
        {
#if false // the vendors' defaults doc (IXm8State.VendorsDefaults) is held by no state in this tree
            get { return EstData.Xm8State.VendorsDefaults; }
#else
            get { return null; }
#endif
        }

        public Action OnImportFinish { get; set; }

        public VendorExportPresenter(VendorExportModel model) : base(model)
        {
            _vendorPresenters = new ObservableCollection<VendorInfoPresenter>();
            ModelizeAndStoreVendors();
        }

        // Populates depending on what's checkboxed in estimate preferences, and what's got a supervisor vendor definition.
        private void ModelizeAndStoreVendors()
        {
#if false // the vendors' defaults doc (IXm8State.VendorsDefaults) is held by no state in this tree
            byte[] bytes;
            // Vendor definitions come from global data, and the inclusion list from global profile
            // data.
            EstData.Xm8State.CoreTables.GlobalData.Get(GlobalDataType.VendorUIVendors, out bytes);

            var vendorsInclusionKey = new Ixrerio.Interface.ITables.GlobalProfileDataType(GlobalProfileDataTypeEnum.VendorInclusion);
            byte[] binaryData;
            EstData.Xm8State.Xm8Tables.GlobalProfileData.Get(vendorsInclusionKey, out binaryData);

            var vendorsDoc = new VendorsDoc();
            var vendorInclusionDoc = new VendorInclusionDoc(null, true);
            vendorInclusionDoc.Load(binaryData, true);
            vendorsDoc.Load(bytes, true);

            // When an inclusion list is stored, it decides which vendors are shown. Without one,
            // the per-vendor ShowInList defaults decide.
            var vendors = binaryData != null
                ? vendorsDoc.Where(vendor => vendorInclusionDoc.Included.Contains(vendor.ID))
                : vendorsDoc.ToList().FindAll(x => VendorsDefaultsDoc.CheckShowInList(x));

            ModelizeAndStoreVendors(vendors);
#endif
        }

        public void ModelizeAndStoreVendors(IEnumerable<VendorDoc> vendors)
        {
            // The model's vendor list is replaced, but presenters are only added, so a second call
            // leaves the old presenters in place.
            _model.VendorData = vendors.Select(vendor => new VendorInfoModel(vendor, _model.EDPL)).ToList();

            // Reaches into the vendor presenters and sets up the on import finish.
            VendorData.Select(model => new VendorInfoPresenter(model).Tee(pres =>
            {
                // Each vendor's import-finished event is forwarded to OnImportFinish;
                // CleanUpMemory removes the handler again.
                pres.OnImportFinish += ImportFinished;
            })).ForEach(_vendorPresenters.Add);
        }

        public override void Initialized()
        {
        }

        public void ImportFinished()
        {
            if (OnImportFinish != null)
                OnImportFinish();
        }

        public override void CleanUpMemory()
        {
            foreach (var item in VendorInfoPresenters)
            {
                item.OnImportFinish -= ImportFinished;
                item.Cleanup();
            }
        }
    }
}
