/*
 * Configures a smart list for picking estimates, and defines the row type it can show. The model
 * always turns on filter rows and adds check boxes only when multiple selection is allowed. It
 * also drops the copy, cut, paste and duplicate menu options, and hides the edit, view and open
 * buttons unless a view is wanted. Each row holds a profile, a name and a description, returns
 * them by column name, and raises OnChange with the column constant whenever a setter really
 * changes a value.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Interface.ITables;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.MP.Global.Model.Low
{
	public class ProjectSelectSLModel : SmartListModel
	{
        internal IEstimate EstTbl { get; set; }
        internal bool ShowView { get; set; }
        internal ICoreState CoreState { get; set; }

        [CanBeNull]
        internal EstNameProfName[] Selected { get; set; } 
		
		public ProjectSelectSLModel([NotNull] IEstimate estTbl, bool allowMult, [CanBeNull]EstNameProfName[] selected, bool showView, ICoreState coreState)
		{
            AllowMultipleSelection = allowMult;
            // Flags is assigned rather than OR'd here, so any flags the base class set are
            // replaced; the check-box flag is then added on top only for multi-select.
            Flags = SLFlags.HasFilterRows;
            if (allowMult)
                Flags |= SLFlags.ShowCheckBoxes;

            CoreState = coreState;
            ShowView = showView;
		    EstTbl = estTbl;
		    Selected = selected;

		    RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni});

            // The edit, view and open buttons are removed only when the caller does not want the
            // view; with showView true they stay.
            if (!showView)
                RemoveButtons(new List<ButtonController> { EditButton, ViewButton, OpenButton});
		}
	}

    public class ProjectSelectSLRow : SmartListRow
    {
        private string _profile;
        private string _name;
        private string _desc;

        public const string PROFILE_COL = "Profile";
        public const string NAME_COL = "Name";
        public const string DESC_COL = "Desc";

        /// <summary>
        /// One static array is shared by every row, so ColumnKeys returns the same instance each
        /// time; Desc is left out, so rows are keyed on profile plus name only.
        /// </summary>
        private static readonly string[] _keyColumns = new [] { PROFILE_COL, NAME_COL };

        public ProjectSelectSLRow([CanBeNull]string profile, [CanBeNull]string name, [CanBeNull]string desc)
        {
            _profile = profile;
            _name = name;
            _desc = desc;
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PROFILE_COL:
                    return Profile;
                case NAME_COL:
                    return Name;
                case DESC_COL:
                    return Desc;
                default:
                    // Any name other than the three column constants throws, including null.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        public string Profile
        {
            get { return _profile; }
            // OnChange fires only on a real change. String != compares contents, so setting "A"
            // over "A", or null over null, raises nothing.
            set { if (value != _profile) { _profile = value; OnChange(PROFILE_COL); } }
        }

        public string Name
        {
            get { return _name; }
            set { if (value != _name) { _name = value; OnChange(NAME_COL); } }
        }

        public string Desc
        {
            get { return _desc; }
            set { if (value != _desc) { _desc = value; OnChange(DESC_COL); } }
        }
    }
}
