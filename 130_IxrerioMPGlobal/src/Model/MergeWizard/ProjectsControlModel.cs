/*
 * Holds the state of the merge wizard's projects page. It keeps the source-project and merge-order
 * collections, the selected order indices, the category data, and the checked, enabled and visible
 * flags of each control. The constructor creates empty collections and seeds the merge options
 * from the MergeInfo it is given. The new-name box is enabled exactly when merge-to-new starts
 * checked. Flags it does not set, such as MoveUpEnabled or RemoveEnabled, start at false.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.MP;
using Core.Sys;
using Ixrerio.Busi.ProjMerge;
using Core.Win32;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model.MergeWizard
{
    public class ProjectsControlModel : IModel
    {
        internal MergeInfo Info { get; set; }
        /// <summary>
        /// Starts as an empty EstNameProfName rather than null, so code comparing against it needs
        /// no null check.
        /// </summary>
        internal EstNameProfName PreviousSource { get; set; }

        internal List<string> Categories { get; set; }
        internal List<string[]> ProjCategories { get; set; }
        internal IXm8State Xm8State { get; set; }
        internal ObservableCollection<EstNameProfName> ProjOrderItems { get; set; }
        internal bool MergeToSourceChecked { get; set; }
        internal bool MergeToSourceEnabled { get; set; }
        internal bool MergeToNewChecked { get; set; }
        internal bool OpenEstWhenFinishedChecked { get; set; }
        internal bool NewNameEnabled { get; set; }
        internal string NewNameText { get; set; }
        internal bool MoveUpEnabled { get; set; }
        internal bool MoveDownEnabled { get; set; }
        internal bool RemoveEnabled { get; set; }
        internal bool CatAllChecked { get; set; }
        internal bool CatSelectChecked { get; set; }
        internal string CategoriesText { get; set; }
        internal bool CategoriesEnabled { get; set; }
        internal bool CategoriesVisible { get; set; }
        internal bool MergeOptionsVisible { get; set; }
        internal EstNameProfName SourceProjSelectedItem { get; set; }
        internal ObservableCollection<EstNameProfName> SourceProjItems { get; set; }
        /// <summary>
        /// Indices are positions in ProjOrderItems, kept as an observable collection so
        /// multi-selection changes can be watched.
        /// </summary>
        internal ObservableCollection<int> ProjOrderSelectedIndices { get; set; }

        public ProjectsControlModel(IXm8State xm8State, [NotNull]MergeInfo info)
        {
            ProjOrderItems = new ObservableCollection<EstNameProfName>();
            SourceProjItems = new ObservableCollection<EstNameProfName>();
            ProjOrderSelectedIndices = new ObservableCollection<int>();
            PreviousSource = new EstNameProfName();

            // Info must be non-null: it is read straight away below.
            Info = info;
            Xm8State = xm8State;

            // The category controls start hidden and the merge options start shown.
            CategoriesVisible = false;
            MergeOptionsVisible = true;
            MergeToSourceChecked = Info.MergeToSource;
            // Chained assignment: if Info.MergeToNew is true, both MergeToNewChecked and
            // NewNameEnabled become true; if false, both stay false.
            NewNameEnabled = MergeToNewChecked = Info.MergeToNew;
            OpenEstWhenFinishedChecked = Info.OpenEstWhenFinished;
            NewNameText = Info.NewEstimateName;
        }

    }
}
