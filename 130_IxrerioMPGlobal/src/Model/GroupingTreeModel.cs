/*
 * Wraps a grouping tree control model together with a button list and the dialog's result. The
 * constructor passes its arguments straight to GroupingTreeControlModel, which builds the tree
 * immediately. DialogResult starts at None, and the button list starts with default settings until
 * the dialog changes them.
 */
using GalaSoft.MvvmLight.Command;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using System.Diagnostics.CodeAnalysis;
using Core.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;

namespace Ixrerio.MP.Global.Model
{
    public class GroupingTreeModel : IModel
    {
        public GroupingTreeControlModel GroupTreeModel { get; set; }
        public ButtonListModel OkCancelHelpButtons { get; set; }
        public Result DialogResult { get; set; }

        public GroupingTreeModel(GroupingDoc rootGroup, GroupMarks disabledMarks, IXm8State xm8State, string rootGroupCode, bool multipleSelectionMode)
        {
            GroupTreeModel     = new GroupingTreeControlModel(rootGroup, disabledMarks, xm8State, rootGroupCode, multipleSelectionMode);
            DialogResult = Result.None;
            OkCancelHelpButtons = new ButtonListModel();
        }        
    }
}
