/*
 * A tree node for a selectable hierarchy whose selected state can be partial, with changes flowing
 * both up and down the tree. Each node owns its list of children, and assigning Parent moves the
 * node from one list to another. Setting Selected pushes a non-null value down to every
 * descendant. It also recomputes each ancestor from its children, stopping at the first ancestor
 * without TriStateSelection; null means partly selected. Flags set on the neighbour before each
 * call tell the setter which way it was reached, so changes do not bounce back, and only a
 * directly set node runs OnSelectedChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Core.Sys
{
    /// <summary>
    /// Keeps track of parent hierarchy for a Content item and its selected state.
    /// </summary>
    public class SelectableHierarchyItem<T> : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the object used to determine the state of the <see cref="SelectableTreeViewItem" />.
        /// </summary> 
        [NotNull]
        public object Tag
        {
            get { return _tag; }
            set
            {
                _tag = value;

                OnChange("Tag");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T" /> this is a container item for in the <see cref="SelectableTreeViewItem" />.
        /// </summary>    
        public T Content { get; set; }

        public Action OnSelectedChanged { get; set; }

        /// <summary>
        /// True while this node is being set by its parent or by a child. This lets an unchanged
        /// value still get past the setter's guard and propagate.
        /// </summary>
        private bool UpdatingParentsOrChildren
        {
            get { return UpdatingParents || UpdatingChildren; }
        }

        private bool UpdatingChildren { get; set; }

        private bool UpdatingParents { get; set; }

        /// <summary>
        /// Gets or sets if the item is currently selected or at least partially selected if this item has child items.
        /// </summary>  
        [CanBeNull]
        public bool? Selected
        {
            get { return _selected; }
            set
            {
                // _currentlyUpdating blocks re-entry into this setter while this node's own
                // propagation is still running.
                if (!_currentlyUpdating && (!Equals(_selected, value) || UpdatingParentsOrChildren))
                {
                    QuietlySetSelected(value);

                    _currentlyUpdating = true;

                    // Not pushed down when a child caused this change, because the children
                    // already define it.
                    if (!UpdatingParents)
                    {
                        UpdateChildrenSelected(value);
                    }

                    // Skipped while the parent is pushing down, so the parent is not recomputed in
                    // the middle of its loop. Otherwise the parent recomputes from its children
                    // with UpdatingParents set, which stops it from pushing back down.
                    if (!UpdatingChildren && Parent != null)
                    {
                        Parent.UpdatingParents = true;
                        Parent.UpdateSelected();
                        Parent.UpdatingParents = false;
                    }

                    // Only a set that did not arrive through parent or child propagation raises
                    // OnSelectedChanged.
                    if (!UpdatingParents && !UpdatingChildren)
                    {
                        SysAction.RunAction(OnSelectedChanged);
                    }

                    _currentlyUpdating = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets if the <see cref="SelectableTreeViewItem" /> is expanded and showing child items.
        /// </summary>   
        [CanBeNull]
        public bool IsExpanded
        {
            // Reports false for a leaf whatever was stored, yet the stored flag returns once
            // children are added.
            get { return _childItems.Count > 0 && _isExpanded; }
            set
            {
                _isExpanded = value;

                OnChange("IsExpanded");
            }
        }

        /// <summary>
        /// Gets or sets the parent <see cref="SelectableTreeViewItem" /> of this <see cref="SelectableTreeViewItem" />.
        /// </summary>    
        [CanBeNull]
        public SelectableHierarchyItem<T> Parent
        {
            get { return _parent; }
            set
            {
                // Re-assigning the same parent adds this node again and then removes the first
                // copy, leaving it once at the end of the list. The new parent's selection is not
                // recomputed here.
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
        /// Gets the child <see cref="SelectableTreeViewItem" />(s) of this <see cref="SelectableTreeViewItem" />.
        /// </summary>    
        public ReadOnlyObservableCollection<SelectableHierarchyItem<T>> ChildItems { get; private set; }

        /// <summary>
        /// Gets or sets if the <see cref="SelectableTreeViewItem" /> should select/deselect states of its <see cref="ChildItems" />.
        /// </summary>
        public bool TriStateSelection { get; set; }

        /// <summary>
        /// Event fired for any property changes on this class or the Content class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _isExpanded = true;
        [CanBeNull]
        private bool? _selected;
        private object _tag;
        [CanBeNull]
        private SelectableHierarchyItem<T> _parent;
        private readonly ObservableCollection<SelectableHierarchyItem<T>> _childItems = new ObservableCollection<SelectableHierarchyItem<T>>();

        private bool _currentlyUpdating;
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableHierarchyItem{T}" /> class.
        /// </summary>
        /// <param name="content">The <see cref="T" /> contents this item represents.</param>
        /// <param name="selected">The initial selected state for the this item and/or its children.</param>
        public SelectableHierarchyItem([NotNull]T content, bool? selected = true)
        {
            ChildItems = new ReadOnlyObservableCollection<SelectableHierarchyItem<T>>(_childItems);
            Content = content;
            // Assigned to the field, bypassing the setter, so no propagation, no event and no
            // null-to-false coercion happen at construction.
            _selected = selected;
            Tag = new object();
        }

        private void OnChange([CanBeNull]string propertyName)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null handler.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void UpdateSelected()
        {
            // A node without tri-state ignores its children's states, which also ends upward
            // propagation at this node.
            if (!TriStateSelection)
            {
                return;
            }

            // Example: children true and false give null; all true give true; all false give
            // false; any null child gives null at once. A node with no children comes out true.
            bool allTrue = true;
            bool foundTrue = false;

            if (ChildItems != null)
            {
                foreach (SelectableHierarchyItem<T> child in ChildItems)
                {
                    if (child.Selected != null)
                    {
                        if (child.Selected.Value)
                        {
                            foundTrue = true;
                        }
                        else
                        {
                            allTrue = false;
                        }
                    }
                    else
                    {
                        allTrue = false;
                        foundTrue = true;
                        break;
                    }
                }
            }
            if (allTrue)
            {
                Selected = true;
            }
            else if (foundTrue)
            {
                Selected = null;
            }
            else
            {
                Selected = false;
            }
        }

        private void UpdateChildrenSelected([CanBeNull]bool? selected)
        {
            // A null (partial) state is never pushed down, so the children keep their own values.
            if (selected != null)
            {
                if (ChildItems != null)
                {
                    foreach (SelectableHierarchyItem<T> child in ChildItems)
                    {
                        // The flag tells the child it is being set from above, so it neither
                        // recomputes this node nor raises OnSelectedChanged.
                        child.UpdatingChildren = true;
                        child.Selected = selected;
                        child.UpdatingChildren = false;
                    }
                }
            }
        }

        public void AddChild(SelectableHierarchyItem<T> child)
        {
            if (child != null)
            {
                child.Parent = this;
            }
        }

        public void RemoveChild(SelectableHierarchyItem<T> child)
        {
            // Detaches only a direct child; anything else is ignored.
            if (child != null && ChildItems.Contains(child))
            {
                child.Parent = null;
            }
        }

        public void RemoveAllChildren()
        {
            // Iterates over a copy because each removal shrinks _childItems.
            foreach (SelectableHierarchyItem<T> child in ChildItems.ToList())
            {
                RemoveChild(child);
            }
        }

        public void SetAllSelectedValues(bool selected)
        {
            // The setter pushes the value down first, and the recursion then assigns it on each
            // descendant as a direct set.
            Selected = selected;
            if (ChildItems != null)
            {
                foreach (SelectableHierarchyItem<T> child in ChildItems)
                {
                    child.SetAllSelectedValues(selected);
                }
            }
        }

        public override string ToString()
        {
            return Content.ToString();
        }

        public SelectableHierarchyItem<T> GetFirst(Func<T,bool> condition = null)
        {
            condition = condition ?? Equals;
            // Searches depth-first in pre-order: this node's Content is tested before its
            // children, which are tried in order. The first match wins, and the result is null
            // when nothing matches.
            if (!condition(Content))
            {
                return ChildItems.Select(child => child.GetFirst(condition)).FirstOrDefault(found => found != null);
            }

            return this;
        }

        public bool Equals(T obj)
        {
            return base.Equals(obj);
        }

        public void ForEachItemInHierarchy([NotNull]Action<SelectableHierarchyItem<T>> func)
        {
            // Pre-order: func sees each node before any of its descendants.
            func.RunAction(this);
            foreach (SelectableHierarchyItem<T> child in ChildItems)
            {
                child.ForEachItemInHierarchy(func);
            }
        }

        public void SortChildrenBy(Func<SelectableHierarchyItem<T>, string> compareFunction)
        {
            // OrderBy is stable, so children with equal keys keep their order. Observers of
            // ChildItems see one clear followed by one add per child.
            var items = _childItems.OrderBy(compareFunction).ToList();
            _childItems.Clear();
            for (int i = 0; i < items.Count(); i++)
            {
                _childItems.Add(items[i]);
            }
        }

        public void QuietlySetSelected(bool? value)
        {
            // A null state needs TriStateSelection; without it, null becomes false. The event is
            // raised even when the value is unchanged, and nothing propagates.
            if (!TriStateSelection && value == null)
            {
                value = false;
            }
            _selected = value;
            OnChange("Selected");
        }
    }
}
