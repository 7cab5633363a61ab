/*
 * Presents an item's option definitions as an editable set, seeded with the values stored in the
 * item's sketch options, and writes each change back to the item. The constructor copies every
 * option definition from the item's definition into a dictionary keyed by name, fills in
 * measurements or option IDs from the item, and adds a separate SKU option when no definition is
 * flagged as SKU. The update methods and the SKU setter all end in SaveToTransferItem, which
 * rewrites the item's name-value option string with the one changed key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Xm8Operations;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.XactDocs;

namespace Shared.Project.ItemEntry
{
    public class ItemAdvancedPropertiesModel
    {
        const string SKUKey = "SKU";

        public string ActivityCode { get; set; }
        /// <summary>
        /// Hides options flagged ExcludeRemoveAct while the activity code is "-" or "&amp;"; all
        /// other options are always listed.
        /// </summary>
        public IEnumerable<IOptionData> ItemOptionsList { get { return _itemOptions.Values.Where(optionData => !optionData.ExcludeRemoveAct || (!(ActivityCode == "-") && !(ActivityCode == "&"))); } }
        private TransferItemDoc _transferItem;
        private IXm8ItemEntryOperations _xm8ItemEntryOperations;
        private Dictionary<string, IOptionData> _itemOptions;
        private Translator _translator;
        private string _sku;
        public string SKU
        {
            get
            {
                return _sku;
            }
            set
            {
                _sku = value;
                // Every assignment writes the SKU straight through to the item.
                SaveToTransferItem(SKUKey);
            }
        }
        public bool IsMetric { get { return _xm8ItemEntryOperations.IsMetric; } }

        public TransferItemDoc TransferItem { get { return _transferItem; } }
        public string TranslatedCatSel { get { return _translator.ItemCodeToDisplay(_transferItem.GetCode()); } }
        public Translator Translator { get { return _translator; } }

        public ItemAdvancedPropertiesModel(TransferItemDoc transferItem, IXm8ItemEntryOperations itemEntryOperations, IXm8EstimateOperations xm8Ops)
        {
            this._xm8ItemEntryOperations = itemEntryOperations;
            this._transferItem = transferItem;
            this._itemOptions = new Dictionary<string, IOptionData>();
            _translator = xm8Ops.Translator;
            // Assigned to the field rather than the property, so construction does not write back
            // to the item.
            this._sku = _transferItem.SKU;
            this.ActivityCode = _transferItem.Act;
            LoadAdvancedProperties();
            AddEmptySKUIfNeeded();
        }

        private void LoadAdvancedProperties()
        {
            var dictOptions = _transferItem.SketchOptionsList;
            foreach (var optionData in _transferItem.ItemDef.ItemOptionsData)
            {
                // Each option is a copy, so edits stay in this model until SaveToTransferItem
                // writes them; two definitions with the same name make Add throw.
                var newOption = new OptionData((OptionData)optionData);
                _itemOptions.Add(optionData.Name, newOption);
                string val;
                if (dictOptions.TryGetValue(newOption.Name, out val))
                {
                    if (newOption.Measurement)
                    {
                        newOption.MeasureString = val;
                    }
                    else
                    {
                        int result;
                        // A stored value that is not an integer becomes option ID 0.
                        newOption.OptID = Int32.TryParse(val, out result) ? result : 0;
                    }
                }
            }
        }

        private void AddEmptySKUIfNeeded()
        {
            bool needEmptySku = true;
            // Every SKU-flagged option receives the current SKU string.
            foreach (OptionData optionData in _itemOptions.Values)
            {
                if (optionData.SKU)
                {
                    needEmptySku = false;
                    optionData.SkuString = (this.SKU);
                }
            }
            if (needEmptySku)
            {
                // The added option is keyed "SKU", the same key SaveToTransferItem treats as
                // SKU-only.
                var optData = new OptionData(SKUKey, SKUKey, true, "", false, false) { Measurement = false, SKU = true, SkuString = SKU };
                _itemOptions.Add(SKUKey, optData);
            }
        }

        public void UpdateMeasurementForKey(string key, double measurementValue)
        {
            // Stored as text in the current culture's number format; GetMeasurementForKey parses
            // it back and returns 0 when the text does not parse.
            _itemOptions[key].MeasureString = measurementValue.ToString();
            SaveToTransferItem(key);
        }

        public double GetMeasurementForKey(string key)
        {
            double value;
            if (Double.TryParse(_itemOptions[key].MeasureString, out value))
                return value;
            return 0;
        }

        public void UpdateSelectedIndexForKey(string key, int selectedIndex)
        {
            var optionData = _itemOptions[key];
            // selectedIndex is a position in OptionIDs, and the stored value is the ID found at
            // that position.
            optionData.OptID = optionData.OptionIDs[selectedIndex];
            SaveToTransferItem(key);
        }

        public int GetSelectedIndexForKey(string key)
        {
            var optionData = _itemOptions[key];
            // Array.IndexOf returns -1 when the stored OptID is not in OptionIDs.
            int selectedIndex = Array.IndexOf(optionData.OptionIDs, optionData.OptID);
            return selectedIndex;
        }

        private void SaveToTransferItem(string key)
        {
            // The SKU is copied on every save, whichever key changed.
            _transferItem.SKU = this.SKU;
            var dictOptions = XactDoc.GetDictFromNameValStr(_transferItem.SketchOptions);
            // For the SKU key the option string is only parsed and written back without changes.
            if (key != SKUKey)
            {
                var optData = _itemOptions[key];
                if (optData.Measurement)
                {
                    dictOptions[optData.Name] = optData.MeasureString;
                }
                else if (optData.Options.Length > 0)
                {
                    dictOptions[optData.Name] = optData.OptID.ToString();
                }
            }

            _transferItem.SketchOptions = XactDoc.GetNameValStrFromDict(dictOptions);
        }
    }
}
