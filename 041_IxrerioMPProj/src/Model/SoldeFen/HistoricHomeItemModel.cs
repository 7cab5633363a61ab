/*
 * Holds one group of checkbox items (an id, a header and its list of ItemInfo) and turns requests
 * into events that a view subscribes to. AddCheckboxItems raises one add event per item, in list
 * order. UpdateGroupInfo changes the IsChecked flag of the first item whose Desc matches, and
 * raises the changed event only if that flag actually flipped. SetAllCheckboxValues and
 * AdjustHeight only forward to their events and leave the items in GroupInfo untouched. Each
 * raiser copies the event to a local before the null check, so a handler removed between the check
 * and the call cannot cause a null invocation.
 */
namespace Ixrerio.MP.Proj.Model.SoldeFen
{


    using System;
    using System.Collections.Generic;

    using Core.Sys;

    using static Ixrerio.Data.XV.CheckboxSectionData;

	
	public class HistoricHomeItemModel : IModel
	{
        public int ID { get; private set; }
        public string GroupHeader { get; private set; }
        /// <summary>
        /// This is the list passed to the constructor, not a copy, and ItemInfo is a reference type
        /// because its IsChecked is assigned inside foreach. Any IsChecked change made here is
        /// therefore seen by every other holder of the same list.
        /// </summary>
        public List<ItemInfo> GroupInfo { get; private set; }


        public event AddHistHomeCheckboxModelDelegate AddHistHomeCheckboxModelEvent;
        public delegate void AddHistHomeCheckboxModelDelegate(ItemInfo itemInfo);
		

        public event AdjustHistHomeItemHeightModelDelegate AdjustHistHomeItemHeightModelEvent;
        public delegate void AdjustHistHomeItemHeightModelDelegate();


        public event HistHomeCheckboxChangedModelDelegate HistHomeCheckboxChangedModelEvent;
        public delegate void HistHomeCheckboxChangedModelDelegate();


        public event HistHomeSetAllCheckboxesModelDelegate HistHomeSetAllCheckboxesModelEvent;
        public delegate void HistHomeSetAllCheckboxesModelDelegate(bool isChecked);


        public HistoricHomeItemModel(int id, string groupHeader, List<ItemInfo> groupInfo)
        {
            ID = id;
            GroupHeader = groupHeader;
            GroupInfo = groupInfo;
        }


        /// <summary>
        /// Handlers must be attached before this runs, because events raised with no subscriber are
        /// dropped. An empty list raises nothing.
        /// </summary>
        public void AddCheckboxItems()
        {
            foreach (var itemInfo in GroupInfo)
            {
                OnAddHistoricHomeCheckbox(itemInfo);
            }
        }


        /// <summary>
        /// Descriptions are compared with ordinal, case-sensitive String.Equals. For example, if
        /// item "A" is unchecked, UpdateGroupInfo("A", true) sets it and raises the changed event;
        /// a second identical call finds no difference and raises nothing. A description with no
        /// match also raises nothing.
        /// </summary>
        public void UpdateGroupInfo(string desc, bool isChecked)
        {
            var updated = false;
            foreach (var itemInfo in GroupInfo)
            {
                if (String.Equals(desc, itemInfo.Desc))
                {
                    if (isChecked != itemInfo.IsChecked) //item selected has actually changed since last query
                    {
                        updated = true;
                        itemInfo.IsChecked = isChecked;
                    }
                    // The loop stops at the first match even when nothing changed, so a duplicate
                    // description later in the list is never updated.
                    break;
                }
            }
            if (updated)
            {
                OnHistHomeCheckboxChanged();
            }
        }


        public void SetAllCheckboxValues(bool isChecked)
        {
            OnHistHomeSetAllCheckboxes(isChecked);
        }


        public void AdjustHeight()
        {
            OnAdjustHistoricHomeItemHeight();
        }


        private void OnAddHistoricHomeCheckbox(ItemInfo itemInfo)
        {
            var eh = AddHistHomeCheckboxModelEvent;
            if (eh != null)
            {
                eh(itemInfo);
            }
        }


        private void OnAdjustHistoricHomeItemHeight()
        {
            var eh = AdjustHistHomeItemHeightModelEvent;
            if (eh != null)
            {
                eh();
            }
        }
		

        private void OnHistHomeCheckboxChanged()
        {
            var eh = HistHomeCheckboxChangedModelEvent;
            if (eh != null)
            {
                eh();
            } 			
        }


        private void OnHistHomeSetAllCheckboxes(bool isChecked)
        {
            var eh = HistHomeSetAllCheckboxesModelEvent;
            if (eh != null)
            {
                eh(isChecked);
            }
        }
    }
}
