/*
 * Holds the merge wizard's window state: a private copy of the Xm8 state, the merge info, the left
 * and right button lists, the navigation tree items and selection, and the projects page model.
 * The constructor builds the projects page model on the same copy and info, so both models share
 * one state instance.
 */
using System.Collections.Generic;
using System.Windows;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi.ProjMerge;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model.MergeWizard
{
    public class MergeWizardModel : IModel
    {
        // The Xm8Tables may change, and we want to cancel all processes on close
        internal IXm8State Xm8State { get; set; }

        internal MergeInfo Info { get; set; }
        internal ButtonListModel RightButtonList { get; set; }
        internal ButtonListModel LeftButtonList { get; set; }

        internal bool ShowNavTree { get; set; }
        internal List<TreeNodeController> NavTreeItems { get; set; }

        internal TreeNodeController SelectedNavItem { get; set; }

        internal bool InsCtrlVisible { get; set; }

        internal bool ProjCtrlVisible { get; set; }
        public ProjectsControlModel ProjCtrlModel { get; set; }

        public MergeWizardModel(IXm8State xm8State, MergeInfo info)
        {
            // ConstructICopy's result is cast back to IXm8State; the copy, not the caller's state,
            // is what this model and ProjectsControlModel hold.
            Xm8State = (IXm8State)xm8State.ConstructICopy();
            Info = info;

            ShowNavTree = true;
            NavTreeItems = new List<TreeNodeController>();
            RightButtonList = new ButtonListModel();
            LeftButtonList = new ButtonListModel();
            // This must follow the copy above so the page model receives the copied state rather
            // than the original.
            ProjCtrlModel = new ProjectsControlModel(Xm8State, Info);
        }
    }

}
