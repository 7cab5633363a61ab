/*
 * Edits a list of option rows. AssignData builds OptionDataRow entries from OptionData,
 * SetFromDictionary and DeserializeOptions apply saved name/value pairs onto existing rows, and
 * GetHash and SerializeOptions turn the rows back into name/value pairs. Each row holds one of
 * three kinds of value: a SketchMeasureData measurement, an SKU string or an integer option id,
 * and each conversion branches on that kind. Saved values must be applied after AssignData fills
 * DataSource, because unmatched names are ignored and an empty list makes SetFromDictionary return
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class OptionEditorPresenter : Presenter<OptionEditorModel>
    {
        private const string PROPERTY_NAME_IS_READ_ONLY = "IsReadOnly";
        private const string PROPERTY_NAME_IGNORE_ROW_READ_ONLY = "IgnoreRowReadOnly";
        private const string PROPERTY_NAME_ALLOW_NONE = "AllowNone";

        private readonly Translator _translator;

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                _model.IsReadOnly = value;
                OnChange(PROPERTY_NAME_IS_READ_ONLY);
            }
        }

        public bool IgnoreRowReadOnly
        {
            get { return _model.IgnoreRowReadOnly; }
            set
            {
                _model.IgnoreRowReadOnly = value;
                OnChange(PROPERTY_NAME_IGNORE_ROW_READ_ONLY);
            }
        }

        public bool AllowNone
        {
            get { return _model.AllowNone; }
            set
            {
                _model.AllowNone = value;
                OnChange(PROPERTY_NAME_ALLOW_NONE);
            }
        }

        public ObservableCollection<OptionDataRow> DataSource { get { return _model.DataSource; } }

        public OptionEditorPresenter(OptionEditorModel model) : base(model)
        {
            _translator = model.Translator;
        }

        public override void Initialized()
        {

        }

        public virtual bool AssignData([NotNull] IEnumerable<OptionData> data, string itemAct)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // An item action of "-" or "&" counts as removal, and then items flagged
            // ExcludeRemoveAct are left out; otherwise every non-null item is kept.
            var removeOption = itemAct == "-" || itemAct == "&";

            // list might be already populated...clear it all out
            ClearAll();

            foreach (var itemData in data)
            {
                if (itemData != null)
                {
                    if (!itemData.ExcludeRemoveAct || !removeOption)
                    {
                        var astring = itemData.Value as string;
                        // For string values, the translated display text is kept only when
                        // translation changes it; if ItemDefToDisplay returns its input unchanged,
                        // the row gets an empty original value.
                        var origValue = string.Empty;
                        if (astring != null)
                        {
                            origValue = _translator.ItemDefToDisplay(astring);
                            if (origValue == astring)
                            {
                                origValue = string.Empty;
                            }
                        }
                        var row = new OptionDataRow(itemData, origValue, _model.UseMetric);
                        row.DisplayUIName = _translator.ItemDefToDisplay(itemData.UIName);
                        DataSource.Add(row);
                    }
                }
            }

            // Always true; null data throws instead.
            return true;
        }

        public void ClearAll()
        {
            DataSource.Clear();
        }

        public bool DeserializeOptions(string data)
        {
            // Returns false when the text cannot be parsed into a dictionary or when there are no
            // rows to apply it to.
            var dictionary = XactDoc.GetDictFromNameValStr(data);
            return dictionary != null && SetFromDictionary(dictionary);
        }

        public bool SetFromDictionary([NotNull] IDictionary<string, string> dictionary)
        {
            var dataSource = DataSource;
            if (dataSource == null || dataSource.Count == 0)
            {
                return false;
            }

            var count = dataSource.Count;
            for (var index = 0; index < count; index = checked(index + 1))
            {
                var item = dataSource[index];

                // Rows whose names are absent from the dictionary are left unchanged.
                if (item != null && !string.IsNullOrEmpty(item.Name) && dictionary.ContainsKey(item.Name))
                {
                    var str = dictionary[item.Name];
                    // A comma after the first character marks an SKU unit string, which replaces
                    // the row value whatever its current type; a comma at index 0 does not count.
                    var isSkuString = str.IndexOf(',') > 0;
                    var obj = item.Value;
                    if (isSkuString || obj is SketchMeasureData)
                    {
                        if (isSkuString)
                        {
                            item.Value = OptionDataRow.FromSkUnits(str, _model.UseMetric);
                        }
                        else
                        {
                            var smData = (SketchMeasureData)obj;
                            double dbl;
                            // Unparsable text becomes 0.0. A value of -1 is stored as is, as the
                            // marker GetHash also checks for, and any other value is converted
                            // with GetUnitVal using the measurement's own unit.
                            if (!SysConvert.StringToDouble(str, out dbl))
                            {
                                dbl = 0.0;
                            }

                            if (dbl == -1)
                            {
                                smData.Default = -1;
                            }
                            else
                            {
                                smData.Default = OptionDataRow.GetUnitVal(dbl, (SketchDimensionUnit)smData.Unit);
                            }
                        }
                    }
                    else
                    {
                        int result;
                        // SKU rows, and text that is not an integer, leave OptID unchanged.
                        if (!item.SKU && int.TryParse(str, out result))
                        {
                            item.OptID = result;
                        }
                    }
                }
            }

            // True once rows exist, even if no name matched.
            return true;
        }

        public string SerializeOptions()
        {
            // Produces text in the name/value form that DeserializeOptions parses back.
            return XactDoc.GetNameValObjFromDict(GetHash());
        }

        [NotNull]
        public virtual Dictionary<string, object> GetHash()
        {
            var hash = new Dictionary<string, object>();
            var dataSource = DataSource;
            if (dataSource != null && dataSource.Count > 0)
            {
                var count = dataSource.Count;
                for (var index = 0; index < count; index = checked(index + 1))
                {
                    var item = dataSource[index];
                    if (item != null && !string.IsNullOrEmpty(item.Name))
                    {
                        if (item.Value is SketchMeasureData)
                        {
                            var dbl = (SketchMeasureData)item.Value;
                            // A Default of -1 is left out of the result, so on reload that row
                            // keeps whatever value AssignData gave it.
                            if (!(dbl.Default == -1))
                            {
                                hash.Add(item.Name, OptionDataRow.GetSkUnitVal(dbl.Default, (SketchDimensionUnit)dbl.Unit));
                            }
                        }
                        else if (item.SKU)
                        {
                            hash.Add(item.Name, item.SkuString);
                        }
                        else if (item.OptID >= 0)
                        {
                            hash.Add(item.Name, item.OptID);
                        }
                    }
                }
            }
            return hash;
        }

        public SketchMeasureDropDownPresenter CreatbrimeRelMeasureDropDownPresenter(OptionDataRow row)
        {
            // A row whose value is not SketchMeasureData gives the model null.
            var model = new SketchMeasureDropDownModel(row.Value as SketchMeasureData);
            var presenter = new SketchMeasureDropDownPresenter(model);
            return presenter;
        }
    }
}
