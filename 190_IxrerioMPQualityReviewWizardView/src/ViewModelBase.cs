/*
 * Models trees of rooms and items for a quality-review wizard, where each room or item can be
 * linked one-to-one with a counterpart of the same type. RoomGroup nests rooms in RoomSubGroup and
 * items in ItemsGroup, and flattens both trees into lists cached on first use; ItemGroup nests
 * items in ItemSubGroup. Assigning MappedToRoom or MappedToItem writes the partner's back-link,
 * updates the shown SelectedMapping and raises PropertyChanged. A choice made through
 * SelectedMapping instead invokes the callback given to the constructor.
 * QualityReviewViewModelBase hands the estimate data to derived view models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.MVVM;

using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    /// <summary>
    /// Enumerating a room yields the room itself, then every descendant room depth-first, so a
    /// query over one root sees its whole subtree.
    /// </summary>
    public class RoomGroup : INotifyPropertyChanged, IEnumerable<RoomGroup>
	{
		public string Name { get; set; }
		public int ID { get; set; }

        /// <summary>
        /// Run through SysAction.RunAction with this room when the SelectedMapping setter takes a
        /// new pair; MappedToRoom writes the backing field directly and does not call it.
        /// </summary>
        public Action<RoomGroup> OnRoomMappingChange;
        

        KeyValuePair<int, string> _selectedMapping;
        public KeyValuePair<int, string> SelectedMapping
        {
            get
            {
                // Before any assignment the field is default(KeyValuePair), whose Value is null,
                // so an unset room reads as the not-mapped pair with key -1.
                if (_selectedMapping.Value == null)
                    return _notMappedOption;
                
                return _selectedMapping;
            }
            set
            {
                // The change is taken when either the key or the text differs from the current
                // pair; only an identical pair is dropped without a callback.
                if (value.Key != _selectedMapping.Key ||
                    value.Value != _selectedMapping.Value)
                {
                    _selectedMapping = value;
                    
                    SysAction.RunAction(OnRoomMappingChange, this);
                }
            }
        }

        RoomGroup _mappedToRoom;
        public RoomGroup MappedToRoom
        {
            get
            {
                return _mappedToRoom;
            }
            set
            {
                // This check ends the mutual recursion: when the partner writes its back-link to
                // this room, the nested call finds the value already stored and returns.
                if (value == _mappedToRoom)
                {
                    return;
                }

                if (_mappedToRoom != null &&
                    value != null)
                {
                    // Runs only when one partner is replaced by another; the old partner then
                    // drops its link, resets its selection to not mapped and unmaps its items, so
                    // it stops pointing at this room.
                    _mappedToRoom.MappedToRoom= null;
                }

                _mappedToRoom = value;

                if (value != null)
                {
                    // Writing the back-link on the new partner also detaches that partner from any
                    // room it was linked to before.
                    _mappedToRoom.MappedToRoom = this;
                    _selectedMapping = new KeyValuePair<int, string>(_mappedToRoom.ID, _mappedToRoom.Name);
                    if (HasSubRooms)
                    {
                        // For a parent room, MappingOptions becomes a new collection holding only
                        // the mapped pair.
                        MappingOptions = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, string>>() { _selectedMapping };
                    }
                }
                else
                {
                    _selectedMapping = _notMappedOption;
                    // Each flattened item's link is cleared on the partner side first and then
                    // here, so neither item keeps pointing at the other.
                    foreach (ItemGroup item in Items)
                    {
                        if (item.MappedToItem != null)
                        {
                            item.MappedToItem.MappedToItem = null;
                        }
                        item.MappedToItem = null;
                    }
                }

                // The fields were set directly, so this notification is what refreshes the
                // binding; OnRoomMappingChange is not invoked on this path.
                OnChange("SelectedMapping");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<RoomGroup> RoomSubGroup { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<ItemGroup> ItemsGroup { get; set; }

        List<ItemGroup> _flattenedItems;

        public List<ItemGroup> Items
        {
            get
            {
                // Built once from ItemsGroup on first read; items added to ItemsGroup afterwards
                // do not appear in this list.
                if (_flattenedItems == null)
                {
                    _flattenedItems = new List<ItemGroup>();
                    SetFlattenedItems(ItemsGroup);
                    
                }
                
                return _flattenedItems;
            }
        }


        public System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, string>> MappingOptions { get; set; }
        /// <summary>
        /// Built in the constructor with key -1 and the given text, and returned by SelectedMapping
        /// whenever no pair is held.
        /// </summary>
        readonly KeyValuePair<int, string> _notMappedOption;

        public bool HasSubRooms { get { return RoomSubGroup.Count > 0; } }

        public RoomGroup(int id, string name, System.Collections.ObjectModel.ObservableCollection<KeyValuePair<int, string>> mappingOptions, string notMappedOption, Action<RoomGroup> onRoomMappingChange)
        {
            Name = name;
            ID = id;
            RoomSubGroup = new System.Collections.ObjectModel.ObservableCollection<RoomGroup>();
            ItemsGroup = new System.Collections.ObjectModel.ObservableCollection<ItemGroup>();
            MappingOptions = mappingOptions;
            _notMappedOption = new KeyValuePair<int, string>(-1, notMappedOption);
            OnRoomMappingChange = onRoomMappingChange;
        }

        List<RoomGroup> _flattenedSubRooms;

        public IEnumerator<RoomGroup> GetEnumerator()
        {
            // The list is fixed by the first enumeration. Example: root A with children B (which
            // holds C) and D yields A, B, C, D.
            if (_flattenedSubRooms == null)
            {
                _flattenedSubRooms = new List<RoomGroup>();
                _flattenedSubRooms.Add(this);
                SetFlattenedSubRooms(RoomSubGroup);
            }
            return _flattenedSubRooms.GetEnumerator();
        }

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

        /// <summary>
        /// Pre-order recursion: each room is added before its own sub-rooms.
        /// </summary>
        private void SetFlattenedSubRooms(IEnumerable<RoomGroup> rooms)
        {

            foreach (RoomGroup r in rooms)
            {
                _flattenedSubRooms.Add(r);
                if (r.HasSubRooms)
                {
                    SetFlattenedSubRooms(r.RoomSubGroup);
                }
            }
        }

		/// <summary>
		/// Pre-order recursion like SetFlattenedSubRooms: each item is added before its sub-items.
		/// </summary>
		private void SetFlattenedItems(IEnumerable<ItemGroup> items)
		{

			foreach (ItemGroup r in items)
			{
				_flattenedItems.Add(r);
				if (r.HasSubItems)
				{
					SetFlattenedItems(r.ItemSubGroup);
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A node in an item tree whose selection toggles between two texts, the not-mapped text and
    /// the mapped text, mirroring the link held in MappedToItem.
    /// </summary>
    public class ItemGroup : INotifyPropertyChanged
    {
        public string Name { get; set; }

        public string IDAction { get; set; }
        public int ID { get; set; }
        public int LaborMinimumID { get; set; }
        public string Action { get; set; }
        public Action<ItemGroup> OnItemMappingChange;

        string _selectedMapping;
        public string SelectedMapping
        {
            get
            {
                // Items with sub-items always read as an empty string; leaf items read the held
                // text or, when none is held, the not-mapped text.
                return HasSubItems ? string.Empty : (_selectedMapping ?? _notMappedOption);
            }
            set
            {
                // Compared with the raw field, so setting the not-mapped text on a fresh item
                // (field still null) counts as a change and calls OnItemMappingChange.
                if (value != _selectedMapping)
                {
                    _selectedMapping = value;
                    SysAction.RunAction(OnItemMappingChange, this);
                }
            }
        }

        ItemGroup _mappedToItem;
        public ItemGroup MappedToItem
        {
            get
            {
                return _mappedToItem;
            }
            set
            {
                // Ends the mutual recursion when the partner writes its back-link to this item.
                if (value == _mappedToItem)
                {
                    return;
                }

                if (_mappedToItem != null &&
                    value != null)
                {
                    // Only when replacing one partner with another: the old partner unlinks and
                    // resets its selection to the not-mapped text.
                    _mappedToItem.MappedToItem = null;
                }

                _mappedToItem = value;

                if (value != null)
                {
                    _mappedToItem.MappedToItem = this;
                    // The selection follows the link without going through the SelectedMapping
                    // setter, so OnItemMappingChange is not called.
                    _selectedMapping = _mappedOption;
                }
                else
                {
                    _selectedMapping = _notMappedOption;
                }
                OnChange("SelectedMapping");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ItemGroup> ItemSubGroup { get; set; }
        
        public System.Collections.ObjectModel.ObservableCollection<string> MappingOptions { get; set; }
        readonly string _notMappedOption;
        readonly string _mappedOption;

        public bool HasSubItems { get { return ItemSubGroup.Count > 0; } }
        
        public QRItemReasonType Reason { get; set; }
        
        public ItemGroup(int id, int laborMinimumID, string action, string name, string notMappedOption, string mappedOption, Action<ItemGroup> onItemMappingChange)
        {
            Name = name;
			// Joins the number and the action text, for example id 12 and action "Add" give
			// "12Add".
			IDAction = id + action;
            ID = id;
            LaborMinimumID = laborMinimumID;
            Action = action;
            ItemSubGroup = new System.Collections.ObjectModel.ObservableCollection<ItemGroup>();
            // The two choices offered for a leaf item, in the order not mapped, then mapped.
            MappingOptions = new System.Collections.ObjectModel.ObservableCollection<string>() { notMappedOption, mappedOption };
            _notMappedOption = notMappedOption;
            _mappedOption = mappedOption;
            Reason = QRItemReasonType.None;
            OnItemMappingChange = onItemMappingChange;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Base for the wizard's view models; EstData can only be set by this constructor, so it stays
    /// fixed for the lifetime of the view model.
    /// </summary>
    public abstract class QualityReviewViewModelBase : ViewModelBase<ViewModelBaseEventArgs>
    {
        protected EstData EstData { get; private set; }

        protected QualityReviewViewModelBase(EstData estData)
        {
            EstData = estData;
        }
    }    
}
