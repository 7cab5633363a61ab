/*
 * Presenter for one vendor's export preferences. It pairs the vendor definition in VendorDoc with
 * the stored defaults in VendorDefaultsDoc and builds a DynamicFieldDesc for each visible field
 * through CustomFieldGenerator. User changes to the flags and field values are written back into
 * VendorDefaultsDoc, and VendorChanged is called only when a stored value differs. Fields are
 * built in the constructor or on first expansion, and Dispose detaches the callbacks.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public class Vendor : PresenterBase, IDisposable
    {
        public Action VendorChanged { get; set; }
        public Action<Vendor> VendorExpanded { get; set; }

        private bool IsInitialized { get; set; }

        private ObservableCollection<DynamicFieldDesc> _customFieldDescs;
        public ObservableCollection<DynamicFieldDesc> CustomFieldDescs
        {
            get { return _customFieldDescs ?? (_customFieldDescs = new ObservableCollection<DynamicFieldDesc>()); }
        }

        private CustomFieldGenerator _customFieldGenerator;
        public CustomFieldGenerator CustomFieldGenerator
        {
            // Created on first use with the values that EstData, VendorDoc and VendorDefaultsDoc
            // hold at that moment.
            get { return _customFieldGenerator ?? (_customFieldGenerator = new CustomFieldGenerator(EstData, VendorDoc, VendorDefaultsDoc)); }
        }

        public string VendorName
        {
            get
            {
                if (VendorDoc == null)
                {
                    return "";
                }

                return VendorDoc.Name;
            }
        }

        public VendorDoc VendorDoc { get; }
        public VendorDefaultsDoc VendorDefaultsDoc { get; }

        public IXm8State Xm8State { get; set; }

        public EstData EstData { get; set; }

        private bool _showInList;
        public bool ShowInList
        {
            get { return _showInList; }
            set
            {
                _showInList = value;
                // Hiding the vendor also turns image use off. That change is stored, with its own
                // VendorChanged call, before the ShowInList change.
                if (!_showInList && _useImagesInVendorExchange)
                {
                    UseImagesInVendorExchange = false;
                }

                // Only a real change reaches VendorDefaultsDoc and VendorChanged, so assigning the
                // same value again raises only PropertyChanged.
                if (VendorDefaultsDoc.ShowInList != _showInList)
                {
                    VendorDefaultsDoc.ShowInList = _showInList;
                    SysAction.RunAction(VendorChanged);
                }

                OnChange(() => ShowInList);
            }
        }

        private bool _useImagesInVendorExchange;
        public bool UseImagesInVendorExchange
        {
            get { return _useImagesInVendorExchange; }
            set
            {
                _useImagesInVendorExchange = value;

                if (VendorDefaultsDoc.UseImagesInVendorExchange != _useImagesInVendorExchange)
                {
                    VendorDefaultsDoc.UseImagesInVendorExchange = _useImagesInVendorExchange;
                    SysAction.RunAction(VendorChanged);
                }

                OnChange(() => UseImagesInVendorExchange);
            }
        }

        public bool HasControls
        {
            get { return CustomFieldDescs.Count > 0; }
        }

        private bool _expanded;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value) return;

                _expanded = value;

                // IsInitialized makes the first expansion build the fields; later expansions reuse
                // them.
                if (_expanded && !IsInitialized)
                {
                    InitializeFields();
                }

                if (VendorDefaultsDoc.Expanded != _expanded)
                {
                    VendorDefaultsDoc.Expanded = _expanded;
                    SysAction.RunAction(VendorChanged);
                    if (_expanded && VendorExpanded != null)
                    {
                        VendorExpanded(this);
                    }
                }

                OnChange(() => Expanded);
            }
        }

        public Vendor(IXm8State xm8State, VendorDoc vendorDoc, VendorDefaultsDoc vendorDefaultsDoc, bool initializeFieldsOnDemand = false)
        {
            VendorDoc = vendorDoc;
            VendorDefaultsDoc = vendorDefaultsDoc;
            Xm8State = xm8State;
            // EstData must be set before InitializeFields, because the generator created there
            // takes EstData at that point.
            EstData = new EstData(xm8State);

            // Initialize the required fields, but don't add them to the field control panel. Later on, when the panel is set to visible we can fire an initialize event
            if (!initializeFieldsOnDemand)
            {
                InitializeFields();
            }

            _useImagesInVendorExchange = VendorDefaultsDoc != null ? VendorDefaultsDoc.UseImagesInVendorExchange : vendorDoc.UseImagesInVendorExchange;

            if (VendorDefaultsDoc != null)
            {
                _showInList = VendorDefaultsDoc.ShowInList;
                // Assigning through the property builds the fields when the stored default is
                // expanded, even with initializeFieldsOnDemand. Because VendorDefaultsDoc already
                // holds that value, neither VendorChanged nor VendorExpanded is raised.
                Expanded = VendorDefaultsDoc.Expanded;
            }
        }

        public void InitializeFields()
        {
            FieldDoc fieldDoc;
            // Walks FieldsDoc with GetFirst and GetNext. Each pass appends to CustomFieldDescs,
            // and Expanded relies on IsInitialized to avoid a second pass.
            if (VendorDoc.FieldsDoc.GetFirst(out fieldDoc))
            {
                do
                {
                    AddField(fieldDoc);
                } while (VendorDoc.FieldsDoc.GetNext(ref fieldDoc));
            }

            IsInitialized = true;
        }

        public void AddField(FieldDoc fieldDoc)
        {
            CustomFieldGenerator.InitializeAsyncFields(() =>
            {
                // Null docs, "FromEst" fields and fields hidden in preferences get no control.
                if (fieldDoc == null || fieldDoc.Type == "FromEst" || fieldDoc.HideInPrefs) return;

                var field = CustomFieldGenerator.GetField(fieldDoc);
                if (field != null)
                {
                    // Wiring the callback here sends this field's edits to FieldChanged below.
                    field.FieldChanged = FieldChanged;
                    CustomFieldDescs.Add(field);
                }
                // An empty property name tells bindings that every property may have changed, so
                // HasControls is read again.
                OnChange(String.Empty);
            });
        }

        public void FieldChanged(string path, object value)
        {
            // Nothing is stored unless a VendorChanged handler is attached and the value differs
            // from the stored default for that path.
            if (VendorChanged != null && VendorDefaultsDoc.IsDifferent(path, value))
            {
                VendorDefaultsDoc.UpdateFieldDefault(path, value);
                VendorChanged();
            }
        }

        public void Dispose()
        {
            if (CustomFieldDescs != null)
            {
                foreach (var fieldDesc in CustomFieldDescs)
                {
                    // Clearing each field's callback stops later edits from reaching this vendor.
                    fieldDesc.FieldChanged = null;
                }
            }
            VendorChanged = null;
            VendorExpanded = null;
        }
    }
}
