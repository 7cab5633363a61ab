/*
 * Models one node of a tri-state check box tree, where IsChecked is true, false, or null for a
 * mix. Setting a node to true or false pushes that value down to every child. Each change also
 * asks Parent to recompute itself from its children, so state moves both ways until the values
 * agree. Adding a child does not set that child's Parent, so the code that builds the tree must
 * assign it before upward updates can happen. Adding or removing children also triggers a
 * recompute through the collection handler.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Core.Sys.NoRes;
using System.Collections.Specialized;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Pricelist;
using Ixrerio.Data.Res;
using Core.Sys.Windows;
using Ixrerio.Rpt.DataParse;
using Jalterel.Core.Report;


namespace Ixrerio.MP.Print.Model {
public class SketchOptionsTreeNode: INotifyPropertyChanged {
    public SketchOptionsTreeNode() {
        Children = new ObservableCollection<SketchOptionsTreeNode>();
        Children.CollectionChanged += ChildrenChanged;
        }

    private const string PROPERTY_NAME_INDEX = "Index";
    private const string PROPERTY_NAME_IS_CHECKED = "IsChecked";
    private const string PROPERT_NAME_CONTENT = "Content";

    private int _index;
    /// <summary>
    /// Null means the children disagree, and it is never pushed down to the children.
    /// </summary>
    private bool? _isChecked;
    private object _content;

    /// <summary>
    /// Raised after each real change of IsChecked, including changes caused by a child or by the
    /// parent.
    /// </summary>
    public event Action<SketchOptionsTreeNode> IsCheckedChangedEvent;

    public int Index {
        get { return _index; }
        set {
            _index = value;
            OnPropertyChanged(PROPERTY_NAME_INDEX);
            }
        }

    public bool? IsChecked {
        get { return _isChecked; }
        set {
            // The inequality check stops the back-and-forth between parent and children once a
            // recomputed value matches. For example, set a parent with two false children to true.
            // The parent drops to null when the first child turns true, then returns to true after
            // the second, so its events fire more than once.
            if (_isChecked != value) {
                _isChecked = value;
                OnPropertyChanged(PROPERTY_NAME_IS_CHECKED);
                UpdateChildrenIsChecked(value);

                if (Parent != null) {
                   Parent.UpdateIsChecked();
                   }

                OnIsCheckedChanged();
                }
            }
        }

    public object Content {
        get { return _content; }
        set {
            _content = value;
            OnPropertyChanged(PROPERT_NAME_CONTENT);
            }
        }

    public SketchOptionsTreeNode Parent { get; set; }
    
    [NotNull]
    public ObservableCollection<SketchOptionsTreeNode> Children { get; private set; }

    public void OnIsCheckedChanged() {
        if (IsCheckedChangedEvent != null) {
            IsCheckedChangedEvent(this);
            }
        }

    private void ChildrenChanged(object sender, NotifyCollectionChangedEventArgs args) {
        UpdateIsChecked();
        }

    /// <summary>
    /// Derives this node's state from its children. Any null child makes it null at once; all true
    /// makes it true; some true makes it null; none true makes it false. With no children,
    /// allChecked stays true, so an empty node becomes true, for example after its Children are
    /// cleared.
    /// </summary>
    private void UpdateIsChecked() {
        bool allChecked = true;
        bool oneChecked = false;

        foreach (SketchOptionsTreeNode child in Children) {
            if (child.IsChecked != null) {
                if (child.IsChecked.Value) {
                    oneChecked = true;
                    }
                }
            else {
                allChecked = false;
                oneChecked = true;

                break;
                }

            if (child.IsChecked == false) {
                allChecked = false;
                } 
            
            
            }

        if (allChecked) {
            IsChecked = true;
            }
        else if (oneChecked) {
            IsChecked = null;
            }
        else {
            IsChecked = false;
            }
        }

    /// <summary>
    /// A null state leaves the children untouched, so only a definite true or false is copied
    /// downward.
    /// </summary>
    private void UpdateChildrenIsChecked(bool? isChecked) {
        if (isChecked != null) {
            foreach (SketchOptionsTreeNode child in Children) {
                child.IsChecked = (bool)isChecked;
                }
            }
        }  

    /// <summary>
    /// Detaches the collection handler on this node and on every descendant. Handlers attached to
    /// IsCheckedChangedEvent and PropertyChanged stay attached.
    /// </summary>
    public void CleanUp() {
        if (Children != null) {
            Children.CollectionChanged -= ChildrenChanged;
            foreach (SketchOptionsTreeNode node in Children) {
                node.CleanUp();
                }
            }
        }
    public event PropertyChangedEventHandler PropertyChanged;
    public void OnPropertyChanged(object sender, string propertyName) {
        if (PropertyChanged != null) {
            PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    private void OnPropertyChanged(string propertyName) {
        OnPropertyChanged(this, propertyName);
        }
    }
}
