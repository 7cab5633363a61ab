namespace Ixrerio.MP.Proj.Model
{
    using System;
    using System.Collections.ObjectModel;
    using Core.Data;
    using Core.Data.Estimation;
    using Core.Sys;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Model for user grouping management
    /// </summary>
    public class GroupCodeViewModel : IModel
    {
        /// <summary>
        /// Warning: To be used only inside xamls
        /// </summary>
        /// <param name="groupCodes"> the group designs template table </param>
        /// <param name="name"> grouping name </param>
        /// <param name="type"> grouping type </param>
        /// <param name="forceGrpType"> force grouping type </param>
        /// <param name="showType"> show grouping type</param>
        /// <param name="dupMode"> duplicate mode</param>
        /// <param name="readOnly"> is it read only? </param>
        /// <param name="xm8State"> state </param>
        public GroupCodeViewModel(IGroupCode groupCodes, string name, GroupingType type,
            GroupingType forceGrpType, bool showType, bool dupMode, bool readOnly, IXm8State xm8State)
        {
            _groupCodesTable = groupCodes;
            _xm8State = xm8State;
            _showType = showType;
            _dupMode = dupMode;
            _readonly = readOnly;
            _forceGrpType = forceGrpType;

            // In duplicate mode the previous name and type are cleared, so IsNew treats the dialog
            // as a new group and Validate checks any name against existing codes.
            this.PreviousName = _dupMode ? "" : name;
            this.PreviousType = _dupMode ? GroupingType.Count : type;
            this.Name = name;
            this.Type = type;

            // PopulateTypes must run after Type is set, because it picks SelectedIndex by matching
            // each allowed type against Type.
            PopulateTypes();
            // SetTitle depends on PreviousName and _dupMode being set already, through IsNew.
            SetTitle();
        }

        /// <summary>
        /// To know if the dialog was accepted.
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// The previous name when opened.
        /// </summary>
        public string PreviousName { get; set; }

        /// <summary>
        /// The previous type when opened.
        /// </summary>
        public GroupingType PreviousType { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Type.
        /// </summary>
        public GroupingType Type { get; set; }

        /// <summary>
        /// Gets the current Title
        /// </summary>
        internal string Title { get; set; }

        /// <summary>
        /// Gets the grouping types
        /// </summary>
        public ObservableCollection<string> GroupingTypes { get; private set; }

        /// <summary>
        /// Gets the selected type
        /// </summary>
        public GroupingType SelectedType
        {
            get
            {
                // SelectedIndex indexes the filtered record list, not the enum, so with a forced
                // type index 0 is the first allowed type.
                return _groupingRecords[SelectedIndex].Type;
            }
        }

        /// <summary>
        /// Gets or sets the Selected Index.
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary> Validates Input </summary>
        /// <param name="OnComplete"> needs to be executed everytime </param>
        public void Validate(Action<bool, string> OnComplete)
        {
            string newName = Name;
            // The displayed name is converted back to its stored form before the empty and
            // uniqueness checks, so both compare stored codes.
            newName = _xm8State.Translator.GrpDescFromDisplay(newName);

            string code = newName;
            if (0 == code.Length)
            {
                OnComplete(false, RS.GRP_EMPTY_NAME);
                return;
            }

            // An unchanged name skips the lookup, so editing a group without renaming it never
            // reports its own name as taken.
            if (String.Compare(Name, PreviousName, StringComparison.CurrentCulture) != 0)
            {
                // The result arrives through the callback, and OnComplete is called exactly once
                // on every path.
                _groupCodesTable.ExistsAsync(code, exists =>
                {
                    OnComplete(!exists, exists ? RS.GRP_NAME_EXISTS : "");
                }
                );
            }
            else
            {
                OnComplete(true, "");
            }
        }

        //-------------------------------------------------------------------
        bool IsNew()
        {
            // A group with no previous name, or one being duplicated, counts as new.
            return String.IsNullOrEmpty(PreviousName) || _dupMode;
        }

        //-------------------------------------------------------------------
        void SetTitle()
        {
            if (_readonly)
            {
                Title = RS.GRP_VIEW + " " + RS.GRP_INFO;
            }
            else
            {
                string title = IsNew() ? (_dupMode ? RS.GRP_DUP : RS.GRP_ADD) : RS.GRP_EDIT;
                title = title + " " + RS.GRP_INFO;
                Title = title;
            }
        }

        //-------------------------------------------------------------------
        bool IsTypeAllowed(GroupingType type)
        {
            // Count (121's "no group") as the forced type means no restriction, so every type is offered.
            if (_forceGrpType == GroupingType.Count)
                return true;

            // A bath-type force allows the whole bath family rather than just the one type.
            if (Core.Data.Estimation.GroupingRoutines.IsBathType(_forceGrpType))
                return Core.Data.Estimation.GroupingRoutines.IsBathType(type);

            return type == _forceGrpType;
        }

        //-------------------------------------------------------------------
        void PopulateTypes()
        {
            GroupingTypes = new ObservableCollection<string>();
            _groupingRecords = new ObservableCollection<GroupCodeRecord>();
            SelectedIndex = 0;

            GroupingRoutines gr = new GroupingRoutines();

            // The loop walks enum values 0 through 32 by casting, so a value added beyond 32 is
            // never offered.
            for (int i = 0; i < 33; i++)
            {
                GroupingType type = (GroupingType)i;

                if (IsTypeAllowed(type))
                {
                    string strType = gr.GetUIName(type);
                    _groupingRecords.Add(new GroupCodeRecord() { Description = strType, Type = type });
                    GroupingTypes.Add(gr.GetUIName(type));

                    // If Type is not allowed, SelectedIndex stays 0 and the first allowed type is
                    // selected.
                    if (type == Type)
                        SelectedIndex = GroupingTypes.Count - 1;
                }
            }
        }

        IXm8State _xm8State = null;
        IGroupCode _groupCodesTable = null;
        bool _showType = false;      // Indicates to show/hide the Type if is in Edit mode
        bool _dupMode = false;      // Indicates that the group is being dupped
        bool _readonly = false;     // Indicates that this dialog is being used as viewer
        GroupingType _forceGrpType = 0;
        ObservableCollection<GroupCodeRecord> _groupingRecords;
    }
}
