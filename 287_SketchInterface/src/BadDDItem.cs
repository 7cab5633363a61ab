using System;

using System.Collections.Generic;

namespace Sketch.Interface
{
    //
    //Use this type to insert in additional portion of combo box item
    //It describes what indoor shape item (drop down) is missing and therefore 
    //needs additional (drop down) items
    //Ex. the Owner of this item is bad - and the item one of the IndSegDirect
    //
    public class BadDDItem
    {
        /// <summary>
        /// The missing ID lives in the level for a level owner, and in a direction or segment
        /// inside the level for an indoor shape owner.
        /// </summary>
        public OwnerInfo Owner { get; set; } //if owner is level, the bad ID is in the level //if owner is IndoorShape, the bad ID is also in a dir or seg inside the level
        public long ObjID { get; set; } //bad (missing) ID
        public String ItemValue { get; set; }
        public String TagName { get; set; }
        public bool IsAdditItem { get; set; }

        public string ObjDisplayName { get; set; }
        public string PropIDDisplayName { get; set; }

        public BadDDItem() { }
        /// <summary>
        /// Owner may be document, level or a parent such as a segment; when isAdditItem is true
        /// only tagName and itemValue are expected to carry data.
        /// </summary>
        public BadDDItem(OwnerInfo owner, long objID, String objName, String tagName, String propName, bool isAdditItem, String itemValue)
        {
            Owner = owner; //could be document, level, or parent like a segment
            ObjID = objID; //the ID of the object that is no longer in the document
            ObjDisplayName = objName; //like "joint" "segment" or "nucleus" - used to display what object was error
            TagName = tagName; //if is additional item, then all parameters are empty except this one (tag name is required and the item value is required)
            PropIDDisplayName = propName;
            IsAdditItem = isAdditItem;
            ItemValue = itemValue; //if the item value is empty, it means missing value, if the item value is not empty, but item existence is false, it uses this item value ot create additional item
        }

        /// <summary>
        /// Matches on owner document, owner level, missing object ID and tag name only; ItemValue,
        /// display names and the additional flag are ignored, so two records differing only there
        /// count as duplicates.
        /// </summary>
        public bool ItemExistInList(List<BadDDItem> badDDItems)
        {
            bool itemExist = false;
            for (int i = 0; i < badDDItems.Count; i++)
            {
                // A null Owner on either side never matches, so an ownerless record is never found
                // in the list and can be added repeatedly.
                if (Owner != null && badDDItems[i].Owner != null &&
                    badDDItems[i].Owner.DocID == Owner.DocID &&
                    badDDItems[i].Owner.LevelID == Owner.LevelID &&
                    badDDItems[i].ObjID == ObjID &&
                    badDDItems[i].TagName == TagName)
                {
                    itemExist = true;
                    break;
                }
            }
            return itemExist;
        }

        /// <summary>
        /// Candidate replacements offered to the user; SelectedItem and SelectedInx hold the pick,
        /// ComboInx the combo it belongs to.
        /// </summary>
        public List<SKDDItem> AvailableItems { get; set; }
        public SKDDItem SelectedItem { get; set; }
        public int SelectedInx { get; set; }

        public int ComboInx { get; set; }
    }

    /// <summary>
    /// Serializable so the owner identity can be stored with the document; only IDs take part in
    /// equality checks, names are for display.
    /// </summary>
    [Serializable]
    public class OwnerInfo
    {
        public Int64 DocID { get; set; }
        public String DocName { get; set; }
        public Int64 LevelID { get; set; }
        public String LevelName { get; set; }
    }
}
