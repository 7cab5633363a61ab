/*
 * Prepares option editing for one or more items that share a set of options. The constructor
 * stores the option strings, option metadata, Act and SKU, creates a SketchOptionEditorModel, and
 * runs Initialize. Initialize merges the items' name/value strings into MainDictionary, marking
 * any key whose values differ with "-1". It also makes sure a SKU option exists. UpdateData later
 * writes edited values back into every item's option string.
 */
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using System.Collections.Generic;
using Core.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Handles the processing of options when editting an item or creating a new item.
    /// </summary>
    public class ItemPropertiesModel : IModel
    {
        #region Properties
        /// <summary>
        /// One name/value string per item being edited; UpdateData replaces these entries in place.
        /// </summary>
        public IList<string> ItemOptions {get; private set;}

        public List<IOptionData> ItemOptionsData {get; private set;}

        public string Act {get; set; }

        public string SKU { get; set; }

        public bool IsReadOnly { get; set; }

        public SketchOptionEditorModel SketchOptionEditorModel { get; private set; }

        public Dictionary<string, string> MainDictionary { get; private set; }
        #endregion

        #region Constructor
        public ItemPropertiesModel(IList<string> itemOptions, List<IOptionData> itemOptionsData, string act, string sku, bool isReadOnly, bool useMetric, Translator translator)
        {
            ItemOptions = itemOptions;
            ItemOptionsData = itemOptionsData;
            Act = act;
            SKU = sku;
            IsReadOnly = isReadOnly;
            SketchOptionEditorModel = new SketchOptionEditorModel(useMetric, translator);
            Initialize();
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Expects at least one option string; the first one seeds the merged dictionary. Each
        /// later string is compared key by key with that dictionary, including values already
        /// replaced by "-1". For example, "Color=Red" followed by "Color=Blue" sets Color to "-1".
        /// It also adds option ID -1 with the text "&lt;multiple&gt;" to the Color option.
        /// </summary>
        public void Initialize()
        {
            Dictionary<string, string> newDictionary = XactDoc.GetDictFromNameValStr(ItemOptions[0]);
            for (int i = 1; i < ItemOptions.Count; i++)
            {
                Dictionary<string, string> dictionary = XactDoc.GetDictFromNameValStr(ItemOptions[i]);
                foreach (string key in dictionary.Keys)
                {
                    // The indexer lookup expects every key found in a later string to also be in
                    // the first string.
                    if (newDictionary[key] != dictionary[key])
                    {
                        OptionData optionData = null;
                        foreach (OptionData od in ItemOptionsData)
                        {
                            if (od.Name == key)
                            {
                                optionData = od;
                                break;
                            }
                        }

                        if (optionData != null)
                        {
                            if (!optionData.Measurement)
                            {
                                List<int> optionIDs = new List<int>(optionData.OptionIDs);
                                // This guard keeps "<multiple>" from being added twice when three
                                // or more items differ on the same key.
                                if (!optionIDs.Contains(-1))
                                {
                                    optionIDs.Add(-1);
                                    optionData.OptionIDs = optionIDs.ToArray();
                                    List<string> options = new List<string>(optionData.Options);
                                    options.Add("<multiple>");
                                    optionData.Options = options.ToArray();
                                }
                            }
                            // A key is set to "-1" only when matching OptionData exists.
                            // Measurement options get "-1" but no "<multiple>" choice.
                            newDictionary[key] = "-1";
                        }
                    }
                }
            }

            bool addOption = true;

            // Every option flagged as SKU receives the current SKU. If none is flagged, a new
            // "SKU" option is appended, so ItemOptionsData grows by one.
            foreach (OptionData od1 in ItemOptionsData)
            {
                if (od1.SKU)
                {
                    addOption = false;
                    od1.SkuString = SKU;
                }
            }

            if (addOption)
            {
                OptionData skuOD = new OptionData("SKU", "SKU", true, "", false, false);
                skuOD.Measurement = false;
                skuOD.SkuString = SKU;
                ItemOptionsData.Add(skuOD);
            }

            MainDictionary = newDictionary;            
        }
        #endregion

        #region UpdateData
        /// <summary>
        /// Takes the SKU entry out of the caller's dictionary before merging, which changes that
        /// dictionary. A null SKU value leaves SKU unchanged but is still removed. Every remaining
        /// key is then written into each item's parsed options, overwriting or adding values, and
        /// the result is serialized back. All items receive the same edits.
        /// </summary>
        public void UpdateData([NotNull]Dictionary<string, object> dictionary)
        {
            if (dictionary.ContainsKey("SKU"))
            {
                object obj = dictionary["SKU"];
                if (obj != null)
                {
                    SKU = obj.ToString();
                }

                dictionary.Remove("SKU");
            }

            int count = ItemOptions.Count;
            for (int i = 0; i < count; i++)
            {
                Dictionary<string, object> newDictionary = XactDoc.GetDictFromNameValObj(ItemOptions[i]);

                foreach (string key in dictionary.Keys)
                {
                    newDictionary[key] = dictionary[key];
                }

                ItemOptions[i] = XactDoc.GetNameValObjFromDict(newDictionary);
            }
        }
        #endregion
    }
}
