/*
 * Backs a dialog in which the user picks one group from a tree of groupings.
 * GroupingTreeItem.FromGroupingDoc turns a grouping document and its children, recursively, into
 * tree nodes, flagging disabled nodes and classifying each as folder, sketch or dimensioned.
 * GroupingTreeControlPresenter exposes the nodes and the current selection; it refuses disabled
 * nodes and reports each accepted change through SelectedGroupChanged. The dialog presenter
 * listens to that callback so OK is enabled only while a group is selected, records OK or Cancel
 * in the model's DialogResult and unhooks the listener in CleanUpMemory.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using RS = Core.Data.Res.RS;

namespace Ixrerio.MP.Global.Presenter
{
    public class GroupingTreePresenter : PresenterDialog<GroupingTreeModel>
    {
        /// <summary>
        /// Kept so SelectedGroupChanged can toggle it; it starts disabled until a group is
        /// selected.
        /// </summary>
        ButtonController _okButton;

        public GroupingTreePresenter(GroupingTreeModel model) : base(model)
        {            
            SetupButtons();            
            // The buttons are created first, because the selection callback subscribed next writes
            // to _okButton.
            GroupTreeControlPresenter = new GroupingTreeControlPresenter(_model.GroupTreeModel);

            GroupTreeControlPresenter.SelectedGroupChanged += SelectedGroupChanged;
        }

        private void SetupButtons()
        {
            _model.OkCancelHelpButtons.ListOrientation = Orientation.Horizontal;
            _okButton = new ButtonController(true, RS.OK, OkClicked);
            _okButton.IsEnabled = false;
            _model.OkCancelHelpButtons.ButtonList.Add(_okButton);
            _model.OkCancelHelpButtons.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelClicked));
        }

        public ButtonListModel OkCancelHelpButtons
        {
            get { return _model.OkCancelHelpButtons; }
        }

        public GroupingTreeControlPresenter GroupTreeControlPresenter { get; set; }

        public void OkClicked()
        {           
            _model.DialogResult = Result.OK;            
            CloseWindow();
        }        

        public void CancelClicked()
        {
            _model.DialogResult = Result.Cancel;
            CloseWindow();
        }

        /// <summary>
        /// Unsubscribes so the child presenter no longer calls into this dialog after cleanup.
        /// </summary>
        public override void CleanUpMemory()
        {
            if(GroupTreeControlPresenter != null)
            {
                GroupTreeControlPresenter.SelectedGroupChanged -= SelectedGroupChanged;                
            }
            base.CleanUpMemory();
        }

        void SelectedGroupChanged(GroupingTreeItem previous, GroupingTreeItem current)
        {
            if(current != null)
            {
                _okButton.IsEnabled = true;
            }
            else
            {
                _okButton.IsEnabled = false;
            }
        }  

        public override void Initialized()
        {
        }
    }
}

namespace Ixrerio.MP.Global
{
    public class GroupingTreeControlPresenter : Presenter<GroupingTreeControlModel>
    {
        /// <summary>
        /// Called with the old and the new selection before the model is updated.
        /// </summary>
        public Action<GroupingTreeItem,GroupingTreeItem> SelectedGroupChanged;

        public GroupingTreeControlPresenter(GroupingTreeControlModel model) : base(model)
        {
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Selects the first top-level node; if that node is disabled, the setter ignores it and
        /// the selection stays as it was.
        /// </summary>
        public void SelectFirstGroup()
        {
            if(GroupItems.Count > 0)
            {
                SelectedGroup = GroupItems[0];
            }
        }

        public ObservableCollection<GroupingTreeItem> GroupItems
        {
            get { return _model.GroupItems; }            
        }

        public GroupingTreeItem SelectedGroup
        {
            get { return _model.SelectedGroup; }
            set
            {
                // Disabled nodes are rejected silently, with no callback, model change or
                // notification; the value must not be null because ItemEnabled is read.
                if (value.ItemEnabled)
                {
                    if (SelectedGroupChanged != null)
                    {
                        SelectedGroupChanged(_model.SelectedGroup, value);
                    }
                    _model.SelectedGroup = value;
                    OnChange("SelectedGroup");
                }
            }
        }

        public ObservableCollection<object> SelectedGroupItems
        {
            get
            {
                return _model.SelectedGroupItems;
            }
            set
            {
                _model.SelectedGroupItems = value;
            }
        }

        public System.Windows.Controls.SelectionMode RoomSelectionMode
        {
            get
            {
                return _model.RoomSelectionMode;
            }
           
        }


    }

    /// <summary>
    /// A node of the grouping tree; the private constructor means nodes are created only through
    /// FromGroupingDoc.
    /// </summary>
    public class GroupingTreeItem
    {
        public int ID { get; set; }
        public string GroupName { get; set; }
        public ObservableCollection<GroupingTreeItem> ChildItems { get; set; }
        public Boolean IsFolder { get; set; }
        public Boolean IsSketch { get; set; }
        public Boolean IsDimensioned { get; set; }

        public bool ItemEnabled { get; set; }
        public Boolean ItemExpanded { get; set; }        

        private GroupingTreeItem()
        {
            ChildItems = new ObservableCollection<GroupingTreeItem>();            
        }

        
        /// <summary>
        /// Builds the node for doc, then recursively one child node per child document, passing the
        /// same state and marks down the whole tree.
        /// </summary>
        public static GroupingTreeItem FromGroupingDoc(GroupingDoc doc, IXm8State xm8State, GroupMarks disabledMarks)
        {
            GroupingTreeItem item = new GroupingTreeItem();            
            // A null translated description becomes an empty name.
            item.GroupName = xm8State.Translator.GrpDescToDisplay(doc.Desc) ?? string.Empty;
            item.ID = doc.ID;
            item.IsDimensioned = false;
            item.IsFolder = false;
            item.IsSketch = false;
            // A node is enabled unless its ID is marked in disabledMarks.
            item.ItemEnabled = !disabledMarks.IsMarked(doc.ID);
            item.ItemExpanded = true;
            // Sketch groups with a count above zero become folders, and otherwise sketches. Groups
            // from data transfer are folders. Any other source is dimensioned when it has
            // dimensions and a folder otherwise, e.g. a non-sketch group with Dim.Count 0 is a
            // folder.
            switch (doc.Source)
            {
                case GroupingSource.Sketch:
                    if (doc.Count > 0)
                    {
                        item.IsFolder = true;
                    }
                    else
                    {
                        item.IsSketch = true;
                    }
                    break;
                case GroupingSource.FromDataTransfer:
                    item.IsFolder = true;
                    break;
                default:
                    if (doc.Dim.Count > 0)
                    {
                        item.IsDimensioned = true; 
                    }
                    else
                    {
                        item.IsFolder = true;
                    }
                    break;
            }

            GroupingDoc child;
            // GetFirst supplies the first child, and the loop keeps going while GetNext moves
            // child to another one, so children are added in that order.
            if (doc.GetFirst(out child))
            {
                do
                {
                    item.ChildItems.Add(
                        GroupingTreeItem.FromGroupingDoc(child, xm8State, disabledMarks));
                } while (child.GetNext(ref child));
            }


            return item;
        }
    }
}
