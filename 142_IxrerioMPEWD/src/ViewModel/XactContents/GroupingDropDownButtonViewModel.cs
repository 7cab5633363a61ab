/*
 * Represents one estimate group in a drop-down, with a display name resolved once at construction
 * and a marked flag that is kept in step with the estimate's group marks. Setting IsMarked writes
 * to the mark store only when the store disagrees, and RefreshMarked pulls the stored state back
 * in. Property changes are announced through INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class GroupingDropDownButtonViewModel: INotifyPropertyChanged
    {
        [NotNull]
        internal GroupingDoc GroupingDoc { get; private set; }

        [NotNull]
        public EstData ED { get; private set; }

        [NotNull]
        internal FilterOptions FilterOptions { get; private set; }

        [NotNull]
        public string Name { get; private set; }

        private Boolean _isMarked;
        /// <summary>
        /// A set to the current value does nothing. Otherwise the mark store is changed only if it
        /// disagrees with the new value, and IsMarked change is raised whenever the field changed.
        /// </summary>
        public Boolean IsMarked { get {return _isMarked;} set {if (_isMarked != value)
                        {_isMarked = value;
                        if (_isMarked != ED.EstItemsGroupMarks.IsMarked(GroupingDoc.ID)) 
                            if (_isMarked) ED.EstItemsGroupMarks.Mark(GroupingDoc.ID);
                            else ED.EstItemsGroupMarks.Unmark(GroupingDoc.ID);
                            OnChange("IsMarked");}} }

        public GroupingDropDownButtonViewModel
        (
            [NotNull] GroupingDoc groupingDoc,
            [NotNull] EstData ed,
            [NotNull] FilterOptions filterOptions
        )
        {
            GroupingDoc = groupingDoc;
            ED = ed;
            FilterOptions = filterOptions;
            Name = ResolveName();
        }
        /// <summary>
        /// Reads the stored mark state. Since the store then already agrees, the setter does not
        /// write back and only raises a change if the flag differs.
        /// </summary>
        public void RefreshMarked()
        {
            IsMarked = ED.EstItemsGroupMarks.IsMarked(GroupingDoc.ID);
        }

        [NotNull]
        private String ResolveName()
        {
            // The root group shows the project code, and any other group shows its translated
            // description. A null result becomes an empty string, so Name is never null.
            string name = GroupingDoc.ID == ED.RootGrpID
                          ? ED.Info.ProjCode
                          : ED.Xm8State.Translator.GrpDescToDisplay(GroupingDoc.Desc);
            if (name == null) name = string.Empty;
            return name;
        }

        #region INotifyPropertyChangedMembers
        public event PropertyChangedEventHandler PropertyChanged;
        void OnChange([NotNull] string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
