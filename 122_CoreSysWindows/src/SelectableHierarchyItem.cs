using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys.NoRes;

namespace Core.Sys.Windows
{
    public class SelectableHierarchyItem<T> : INotifyPropertyChanged
    {
        #region Private fields

        [CanBeNull]
        private bool? _selected;
        private object _tag;
        [CanBeNull]
        private SelectableHierarchyItem<T> _parent;
        private bool _currentlyUpdating;
        private bool _isExpanded = true;
        private readonly ObservableCollection<SelectableHierarchyItem<T>> _childItems = new ObservableCollection<SelectableHierarchyItem<T>>();

        #endregion

        #region Public events

        /// <summary>
        /// For framework use only, implement 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Arbitrary data attached to this item.
        /// </summary>
        [NotNull]
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
                OnChange("Tag");
            }
        }

        /// <summary>
        /// The data for this instance.
        /// </summary>
        public T Content
        {
            get;
            set;
        }

        /// <summary>
        /// Runs when the selected state was changed directly on this item.
        /// </summary>
        public Action OnSelectedChanged
        {
            get;
            set;
        }

        private bool UpdatingParentsOrChildren
        {
            get
            {
                return UpdatingParents || UpdatingChildren;
            }
        }

        private bool UpdatingChildren
        {
            get;
            set;
        }

        private bool UpdatingParents
        {
            get;
            set;
        }

        /// <summary>
        /// The selected state of this item. Updates the children and the parent accordingly.
        /// </summary>
        [CanBeNull]
        public bool? Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_currentlyUpdating || (_selected == value && !UpdatingParentsOrChildren))
                {
                    return;
                }

                QuietlySetSelected(value);
                _currentlyUpdating = true;

                if (!UpdatingParents)
                {
                    UpdateChildrenSelected(value);
                }

                if (!UpdatingChildren && Parent != null)
                {
                    Parent.UpdatingParents = true;
                    Parent.UpdateSelected();
                    Parent.UpdatingParents = false;
                }

                if (!UpdatingParents && !UpdatingChildren)
                {
                    SysAction.RunAction(OnSelectedChanged);
                }

                _currentlyUpdating = false;
            }
        }

        /// <summary>
        /// Whether this item is expanded. Only an item with children can be expanded.
        /// </summary>
        [CanBeNull]
        public bool IsExpanded
        {
            get
            {
                return _childItems.Count > 0 && _isExpanded;
            }
            set
            {
                _isExpanded = value;
                OnChange("IsExpanded");
            }
        }

        /// <summary>
        /// The parent of this item. Setting it moves this item into the new parent's children.
        /// </summary>
        [CanBeNull]
        public SelectableHierarchyItem<T> Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (value == null && Parent != null)
                {
                    _parent._childItems.Remove(this);
                }
                else if (value != null)
                {
                    value._childItems.Add(this);

                    if (_parent != null)
                    {
                        _parent._childItems.Remove(this);
                    }
                }

                _parent = value;
                OnChange("Parent");
            }
        }

        /// <summary>
        /// The children of this item.
        /// </summary>
        public ReadOnlyObservableCollection<SelectableHierarchyItem<T>> ChildItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Whether the selected state follows the children (true, false or mixed).
        /// </summary>
        public bool TriStateSelection
        {
            get;
            set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Constructor, sets default values.
        /// </summary>
        /// <param name="content">The data for this instance</param>
        /// <param name="selected">The selected state value for this instance</param>
        public SelectableHierarchyItem([NotNull] T content, bool? selected = true)
        {
            ChildItems = new ReadOnlyObservableCollection<SelectableHierarchyItem<T>>(_childItems);
            Content = content;
            _selected = selected;
            Tag = new object();
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        private void OnChange([CanBeNull] string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Given that <see cref="TriStateSelection"/> is on, update this object's selected state based on its children.
        /// </summary>
        private void UpdateSelected()
        {
            if (!TriStateSelection)
            {
                return;
            }

            // This object's selected state should be true if all of its children are true.
            // It should be false if all of its children are false.
            // It should be null if has both true and false children.
            var selectAllFound = true;
            var selectNoneFound = false;

            if (ChildItems != null)
            {
                foreach (var child in ChildItems)
                {
                    if (child.Selected != null)
                    {
                        if (child.Selected.Value)
                        {
                            selectNoneFound = true;
                        }
                        else
                        {
                            selectAllFound = false;
                        }
                    }
                    else
                    {
                        selectAllFound = false;
                        selectNoneFound = true;
                        break;
                    }
                }
            }

            if (selectAllFound)
            {
                Selected = true;
            }
            else if (selectNoneFound)
            {
                Selected = null;
            }
            else
            {
                Selected = false;
            }
        }

        /// <summary>
        /// Given that <see cref="TriStateSelection"/> is on, update this object's children's selected state based on this one.
        /// </summary>
        private void UpdateChildrenSelected([CanBeNull] bool? selected)
        {
            // This object's children selected state all directly correspond to this object's own selected state.
            // Therefore, set all their state values to this object's state value.
            if (selected != null && ChildItems != null)
            {
                foreach (var child in ChildItems)
                {
                    // Dont let the child update this node.
                    child.UpdatingChildren = true;
                    child.Selected = selected;
                    child.UpdatingChildren = false;
                }
            }
        }

        /// <summary>
        /// Attaches a child to this object.
        /// </summary>
        /// <param name="child">The child to make this object its parent.</param>
        public void AddChild(SelectableHierarchyItem<T> child)
        {
            if (child != null)
            {
                child.Parent = this;
            }
        }

        /// <summary>
        /// Removes a child from this object.
        /// </summary>
        /// <param name="child">The child to release from its parent.</param>
        public void RemoveChild(SelectableHierarchyItem<T> child)
        {
            // Only release the child if your tree is functioning correctly
            if (child != null && ChildItems.Contains(child))
            {
                child.Parent = null;
            }
        }

        /// <summary>
        /// Removes all children from this object.
        /// </summary>
        public void RemoveAllChildren()
        {
            foreach (var childItem in ChildItems.ToList())
            {
                RemoveChild(childItem);
            }
        }

        /// <summary>
        /// Explicitly sets all selected values for this object and its children to be the passed in value.
        /// </summary>
        public void SetAllSelectedValues(bool selected)
        {
            Selected = selected;

            if (ChildItems != null)
            {
                foreach (var childItem in ChildItems)
                {
                    childItem.SetAllSelectedValues(selected);
                }
            }
        }

        /// <summary>
        /// Returns a string representation of the contained data.
        /// </summary>
        /// <returns>The string representation string.</returns>
        public override string ToString()
        {
            return Content.ToString();
        }

        /// <summary>
        /// Recursively find first of Content that meets the condition.
        /// </summary>
        /// <param name="condition">Return true if the argument passed in matches the condition. Null == Equals.</param>
        /// <returns>The <see cref="SelectableHierarchyItem{T}"/> that contains the Content, condition, or null.</returns>
        public SelectableHierarchyItem<T> GetFirst(System.Func<T, bool> condition = null)
        {
            condition = condition ?? Equals;

            if (condition(Content))
            {
                return this;
            }

            return ChildItems.Select(child => child.GetFirst(condition)).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Compares this object with the passed in value.
        /// </summary>
        public bool Equals(T obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// Recursively iterates over each child, running the passed in function on the child.
        /// </summary>
        /// <param name="func">The function to run on each child in the hierarchy tree.</param>
        public void ForEachItemInHierarchy([NotNull] Action<SelectableHierarchyItem<T>> func)
        {
            func.RunAction(this);

            foreach (var childItem in ChildItems)
            {
                childItem.ForEachItemInHierarchy(func);
            }
        }

        /// <summary>
        /// Sorts the direct child items by their string value.
        /// </summary>
        public void SortChildrenBy(Func<SelectableHierarchyItem<T>, string> compareFunction)
        {
            var childClaims = _childItems.OrderBy(compareFunction).ToList();

            _childItems.Clear();

            for (var i = 0; i < childClaims.Count(); i++)
            {
                _childItems.Add(childClaims[i]);
            }
        }
        #endregion

        public void QuietlySetSelected(bool? value)
        {
            if (!TriStateSelection && value == null)
            {
                value = false;
            }

            _selected = value;
            OnChange("Selected");
        }
    }
}
