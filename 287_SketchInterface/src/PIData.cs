/*
 * Reads property attribute summaries out of a sketch XML document and turns them into display
 * pairs. The document is either passed in or fetched from the host. GetPISumaryItems walks the
 * root's children, ReadPropertySummary turns a summary's ATTRIBUTE elements into PISummaryItem
 * objects, and PreparePropInfoToDisplay groups those by group ID and formats each one as a name
 * and value pair. A missing document gives null items, which the display path turns into an empty
 * list.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public static class PIData
    {
        // Tag and Attribute names.
        const string TAG_PROPERTY_SUMMARY = "PROPERTYATTRIBUTESUMMARY";
        const string TAG_ATTRIBUTE = "ATTRIBUTE";

        const string ATTR_SUMMARY_NAME = "name";
        const string ATTR_SUMMARY_DISPLAY_NAME = "displayName";
        const string ATTR_SUMMARY_TYPE = "type";
        const string ATTR_SUMMARY_VALUE = "value";
        const string ATTR_SUMMARY_GROUP_ID = "groupID";
        const string ATTR_SUMMARY_VALUE_TYPE = "valueType";
        const string ATTR_SUMMARY_UNIT = "unit";
        const string ATTR_SUMMARY_DISPLAY_UNIT = "displayUnit";
        const string ATTR_SUMMARY_MATERIAL = "material";
        const string ATTR_SUMMARY_MATERIAL_CODE = "materialCode";

        /// <summary>
        /// One ATTRIBUTE element as raw strings, with one property per attribute name constant
        /// above.
        /// </summary>
        public class PISummaryItem
        {
            public string Name { get; set; }
            public string DisplayName { get; set; }
            public string Type { get; set; }
            public string Value { get; set; }
            public string Group { get; set; }
            public string ValueType { get; set; }
            public string Unit { get; set; }
            public string DisplayUnit { get; set; }
            public string Material { get; set; }
            public string MaterialCode { get; set; }
        }

        /// <summary>
        /// Reads every summary item, without filtering by material code.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetPIPropInfo(IHost host)
        {
            var items = GetPISumaryItems(host, false);
            return PreparePropInfoToDisplay(items);
        }

        public static List<KeyValuePair<string, string>> GetPIPropInfo(ISketchXMLDocument pifDoc)
        {
            var items = GetPISumaryItems(pifDoc, false);
            return PreparePropInfoToDisplay(items);
        }

        public static List<PISummaryItem> GetPISumaryItems(IHost host, bool onlyWithMatCode)
        {
            ISketchXMLDocument pifDoc;
            // A failed lookup and a null document both yield null rather than an empty list.
            if (host.GetProperty(out pifDoc) == false || (Object)pifDoc == null)
                return null;

            return GetPISumaryItems(pifDoc, onlyWithMatCode);
        }

        public static List<PISummaryItem> GetPISumaryItems(ISketchXMLDocument pifDoc, bool onlyWithMatCode)
        {
            if ((Object)pifDoc == null)
                return null;
            ISketchXMLElement elem = pifDoc.DocumentElement;

            List<PISummaryItem> summaryItems = new List<PISummaryItem>();

            if ((Object)elem != null)
            {
                // Each summary child replaces summaryItems with a fresh list, so when there are
                // several PROPERTYATTRIBUTESUMMARY children only the last one's items are
                // returned; when there are none, the list stays empty.
                foreach (ISketchXMLElement elemChild in elem.ChildNodes)
                {
                    if (elemChild.LocalName == TAG_PROPERTY_SUMMARY)
                        ReadPropertySummary(elemChild, out summaryItems, onlyWithMatCode);
                }
            }
            return summaryItems;
        }

        private static List<KeyValuePair<string, string>> PreparePropInfoToDisplay(List<PISummaryItem> items)
        {
            if (items == null)
                return new List<KeyValuePair<string, string>>();

            // Groups items by Group while keeping the order in which groups first appear: each
            // item goes right after the last earlier item of its group, or at the end if there is
            // none. Groups A, B, A, C, B give A, A, B, B, C, and items with a null Group form a
            // group of their own.
            List<PISummaryItem> sortedList = new List<PISummaryItem>();
            foreach (PISummaryItem item in items)
            {
                string group = item.Group;
                bool inserted = false;
                for(int i = sortedList.Count - 1; i >= 0; i--)
                {
                    if (sortedList[i].Group == group)
                    {
                        sortedList.Insert(i + 1, item);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                    sortedList.Add(item);
            }

            // We expect the list to be sorted in the right order so that we can just iterate over it now.
            List<KeyValuePair<string, string>> itemsToDisp = new List<KeyValuePair<string, string>>();
            foreach (PISummaryItem item in sortedList)
            {
                // Items lacking a display name or a value are dropped; a unit is appended after a
                // space, so value 12 with unit SF shows as "12 SF". DisplayUnit is not used here.
                if (item.DisplayName != null && item.Value != null)
                {
                    string value = item.Value;
                    if (!string.IsNullOrEmpty(item.Unit))
                        value += " " + item.Unit;

                    itemsToDisp.Add(new KeyValuePair<string, string>(item.DisplayName, value));
                }

            }
            return itemsToDisp;
        }

        /// <summary>
        /// Reads consecutive ATTRIBUTE children from the first child onward and stops at the first
        /// sibling with another name, so a summary whose first child is not ATTRIBUTE yields an
        /// empty list; a null element yields null.
        /// </summary>
        private static void ReadPropertySummary(ISketchXMLElement elem, out List<PISummaryItem> items, bool filterToOnlyWithMatCode)
        {
            if ((Object)elem == null)
            {
                items = null;
                return;
            }

            ISketchXMLElement elemChild = elem.FirstChild;
            items = new List<PISummaryItem>();

            if ((Object)elemChild != null && elemChild.LocalName == TAG_ATTRIBUTE)
            {
                while ((Object)elemChild != null && elemChild.LocalName == TAG_ATTRIBUTE)
                {
                    PISummaryItem item = new PISummaryItem();

                    item.Name = elemChild.GetAttributeValue(ATTR_SUMMARY_NAME);
                    item.DisplayName = elemChild.GetAttributeValue(ATTR_SUMMARY_DISPLAY_NAME);
                    item.Type = elemChild.GetAttributeValue(ATTR_SUMMARY_TYPE);
                    item.Value = elemChild.GetAttributeValue(ATTR_SUMMARY_VALUE);
                    item.Group = elemChild.GetAttributeValue(ATTR_SUMMARY_GROUP_ID);
                    item.ValueType = elemChild.GetAttributeValue(ATTR_SUMMARY_VALUE_TYPE);
                    item.Unit = elemChild.GetAttributeValue(ATTR_SUMMARY_UNIT);
                    item.DisplayUnit = elemChild.GetAttributeValue(ATTR_SUMMARY_DISPLAY_UNIT);
                    item.Material = elemChild.GetAttributeValue(ATTR_SUMMARY_MATERIAL);
                    item.MaterialCode = elemChild.GetAttributeValue(ATTR_SUMMARY_MATERIAL_CODE);

                    // With the filter on, items whose MaterialCode is null, empty or whitespace
                    // are skipped.
                    if(filterToOnlyWithMatCode == false || string.IsNullOrWhiteSpace(item.MaterialCode) == false)
                        items.Add(item);

                    elemChild = elemChild.NextSibling;
                }
            }
        }
    }
}
