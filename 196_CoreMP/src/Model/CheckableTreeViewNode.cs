using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Core.Sys;

namespace Core.MP.Model
{
    /// Checkboxes in the TreeView control has three states: checked = true, unchecked = false and indeterminate = null.
    /// When a parent node has child nodes all child nodes can be easily updated to same value by setting the IsChecked property.
    ///
    /// But setting a child node IsChecked property the parent node state must be analyzed and updated to:
    /// * all child nodes are checked then set parent IsChecked to true
    /// * all child nodes are unchecked then set parent IsChecked to false
    /// * all other case parent IsChecked must be set to indeterminate
    ///
    /// Public Class: CheckableTreeViewNode(T), type T = object hold in node item

    public class CheckableTreeViewNode<T> : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised once per completed SetSelected, after children, parent and PropertyChanged have
        /// been updated.
        /// </summary>
        public event Action<CheckableTreeViewNode<T>> IsSelectedChanged;

        // The Header must have a value, the TreeView must have a view when displaying the node. Default CheckableTreeViewNode<T> will call its ToString().
        public CheckableTreeViewNode([NotNull] string header, [CanBeNull] T dataItem, [CanBeNull] CheckableTreeViewNode<T> parentNode)
        {
            _parent = parentNode;
            DataItem = dataItem;
            Header = header;
            Items = new ObservableCollection<CheckableTreeViewNode<T>>();
        }

        #region - - - -  CTOR and Props.  - - - - - - - - - - - - - - - - - - - - - -
        public bool? IsSelected
        {
            get => _isSelected;

            set
            {
                SetSelected(value, true);
            }
        }

        public bool IsExpanded { get; set; }
        #endregion - - - - CTOR and Props. - - - - - - - - - - - - - - - - - - - - - -

        /// Set IsSelected
        public void SetSelected(bool? selected, bool updateChildren)
        {
            // _reentryCheck stops the parent-child recursion from looping back into a node already
            // being updated.
            if (_reentryCheck || _isSelected == selected)
            {
                return;
            }

            // While a parent raises PropertyChanged, bindings pushing values back into its
            // children are ignored.
            if (_parent?._changingPreventChildUpdates == true)
            {
                return;
            }

            if (_parent == null)
            {
                // On a root node, unchecking while any child is checked turns the root
                // indeterminate instead of clearing all children.
                if (!selected == true)
                {
                    // User may uncheck parent node, not direct children.
                    if (Items.Any(item => item.IsSelected == true)) // Don't do any thing if no children is checked.
                    {
                        // Detects indefinite
                        _isSelected = null;
                        // The flag stays set only for the duration of the notification so echoed
                        // binding writes to children are dropped.
                        _changingPreventChildUpdates = true;
                        OnChange(nameof(IsSelected));
                        _changingPreventChildUpdates = false;
                        return;
                    }
                }
            }

            _reentryCheck = true;
            _isSelected = selected;

            if (updateChildren)
            {
                // Children are updated before the parent so the parent's recalculation sees their
                // new states.
                UpdateChildren();
            }

            UpdateParent();
            _changingPreventChildUpdates = true;
            OnChange(nameof(IsSelected));
            _changingPreventChildUpdates = false;
            _reentryCheck = false;

            IsSelectedChanged?.Invoke(this);
        }

		// The Caption property for display
		[NotNull]
		public string Header
		{
		    get;
		    protected set;
		}

		// A node can contain child nodes
		[NotNull]
        public ObservableCollection<CheckableTreeViewNode<T>> Items
        {
            get;
            protected set;
        }

        [CanBeNull]
        public T DataItem { get; protected set; }

        public event PropertyChangedEventHandler /*?*/ PropertyChanged;

        protected void OnChange([NotNull] string/*!*/ property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        private bool? DetermineCheckState()
        {
            // With no children the node keeps its own state; otherwise the first child's state is
            // the reference.
            var isChecked = IsSelected;
            for (var i = 0; i < Items.Count; ++i) // loop children and check state...
            {
                if (i == 0)
                {
                    isChecked = Items[i].IsSelected;
                }
                else if (isChecked != Items[i].IsSelected)
                {
                    return null; // state is indefinite
                }
            }

            return isChecked;
        }

        private void UpdateChildren()
        {
            // An indeterminate state is never pushed down, so children keep their mixed values.
            if (IsSelected == null)
            {
                return;
            }

            foreach (var child in Items)
            {
                child.IsSelected = IsSelected;
            }
        }

        private void UpdateParent()
        {
            if (_parent == null)
            {
                return;
            }

            // Skipped when the parent is itself mid-update, since it is the one driving this
            // change.
            if (_parent._reentryCheck)
            {
                return;
            }

            var state = _parent.DetermineCheckState();
            // Passes false so the parent's recomputed state does not overwrite the children it was
            // derived from.
            _parent.SetSelected(state, false);
        }


        #region - - - -  Var  - - - - - - - - - - - - - - - - - - - - - -
        bool? _isSelected;
        bool _reentryCheck;
        bool _changingPreventChildUpdates;
        private readonly CheckableTreeViewNode<T> _parent;
        #endregion - - - -  Var  - - - - - - - - - - - - - - - - - - - - - -
    }
}
