/*
 * Drives a confirmation dialog for transferring one item: it builds OK and Cancel buttons, derives
 * the item and target labels from the model's transfer data, and decides which scope options and
 * which skip, merge or overwrite actions are shown. The constructor first resets every option to
 * visible with placeholder texts, then collapses options according to data type, rename and delete
 * rules and the profile count, and finally ensures one action is selected. Choices and labels live
 * on the model through pass-through properties, each raising a change notification. Initialized
 * and CleanUpMemory subscribe and unsubscribe the same progress cancel handler, so they are meant
 * to run as a pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.MP.DataTransfer.Model;
using XRS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.Presenter
{
	public class XfrConfirmDialogPresenter : PresenterDialog<XfrConfirmDialogModel>
	{
		#region -> Declarations <-

        [NotNull] private ButtonListModel _buttonList;

		private Visibility _ThisTypeAllProfilesVisibility;
		private Visibility _ThisTypeThisProfileVisibility;
		private Visibility _AllTypesThisProfileVisibility;
		private Visibility _AllTypesAllProfilesVisibility;
        private Visibility _skipVisibility;
        private Visibility _mergeVisibility;
        private Visibility _overwriteVisibility;
        [NotNull] private string _ThisTypeAllProfilesText;
        [NotNull] private string _ThisTypeThisProfileText;
		[NotNull] private string _AllTypesThisProfileText;
		#endregion

		#region -> Constructor <-
		public XfrConfirmDialogPresenter ([NotNull] XfrConfirmDialogModel model)
			: base(model)
		{
            // OK and Cancel both close the window; they differ only in the DialogResult they set
            // first.
            _buttonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            _buttonList.CreateButton(new ButtonController(true, RS.OK, OKClick));
            _buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick));
            // The field was assigned directly rather than through the ButtonList setter, so the
            // notification is raised here by hand.
            OnChange("ButtonList");
            // Must run before the narrowing below: it sets every visibility back to Visible and
            // overwrites the texts, so calling it later would undo the collapses.
            ResetProperties();

            var xd = _model.XfrData;          
            var item = xd.CurrentItem;
            var isGlobalData = XfrData.IsSysType(item.DataType);
            // System-wide types show only the plural type name; other items show name plus code,
            // e.g. DisplayName "Tool" and code "T1" give "Tool T1". The code is resolved against
            // the source state when present, otherwise the target state.
            ItemText = isGlobalData 
                ? xd.DisplayNamePlural 
                : string.Format("{0} {1}", xd.DisplayName, item.DisplayCode(xd.SourceXm8State ?? xd.TargetXm8State));
            TargetText = TargetDisplayText(xd.TargetString, true);
            // when item type is not profilized
            if (!XfrData.IsProfileData(item.DataType))
            {
                // set profile text and visibilities
                AllTypesThisProfileText = XRS.ALL_GLOBAL_DATA;
                // ThisTypeAllProfilesText keeps its placeholder here, which is harmless because
                // that option is hidden.
                ThisTypeAllProfilesVisibility = Visibility.Collapsed;
                // since there's only one possible profile, it makes sense to display only one profile selection
                ThisTypeThisProfileText = string.Format("'{0}'", xd.DisplayNamePlural);
            }
            else // item type is profilized
            {
                // set profile text and visibilities
                AllTypesThisProfileText = XRS.ALL_DATA_IN_TARGET;
                // The target's plural type name is lowercased so it reads inside the sentence
                // built by the resource.
                ThisTypeAllProfilesText = XRS.TYPE_IN_1(xd.DisplayNamePlural, TargetDisplayTypePlural(xd.TargetString).ToLower());
                ThisTypeThisProfileText = XRS.TYPE_IN_TARGET(xd.DisplayNamePlural);
            }
            if (!xd.AllowRename)
                MergeVisibility = Visibility.Collapsed;
            // The reason text is not used; only the yes/no answer decides whether overwrite is
            // offered.
            string reason;
            if (!xd.CanBeDeleted(out reason))
                OverwriteVisibility = Visibility.Collapsed;
            // System-wide data hides the per-profile option, and merge is kept only for geodata.
            if (isGlobalData)
            {
                ThisTypeThisProfileVisibility = Visibility.Collapsed;
                if (item.DataType != XfrDataType.XfrGeodata) 
                    MergeVisibility = Visibility.Collapsed;
            }
            // hide the all-profiles options if there is only one profile
            string[] profileList = null;
            // The target's profile list takes priority; if neither state exists the list stays
            // null and the all-profiles options remain as set above.
            if (xd.TargetXm8State != null)
                profileList = xd.TargetXm8State.CoreTables.GetValidProfiles();
            else if (xd.SourceXm8State != null)
                profileList = xd.SourceXm8State.CoreTables.GetValidProfiles();
            // Only exactly one profile collapses these options; an empty list leaves them visible.
            if (profileList != null && profileList.Length == 1)
            {
                ThisTypeAllProfilesVisibility = Visibility.Collapsed;
                AllTypesAllProfilesVisibility = Visibility.Collapsed;
            }
            // Runs last, after the model's existing checks are in place; skip is never collapsed
            // anywhere here, so the default is always a visible choice.
            SetDefault();
		}

	    /// <summary>
	    /// Only progress objects that support cancellation are hooked; cancelling the progress then
	    /// closes this dialog with a false result.
	    /// </summary>
	    public override void Initialized()
	    {
	        var prog = _model.XfrData.Prog as IDynamicProgressWithCancel;
            if (prog != null)
                prog.OnCancelled += CancelClick;
	    }

	    /// <summary>
	    /// Mirrors Initialized; without the unsubscribe the progress object would keep calling
	    /// CancelClick on a presenter that is gone.
	    /// </summary>
	    public override void CleanUpMemory()
	    {
            var prog = _model.XfrData.Prog as IDynamicProgressWithCancel;
            if (prog != null)
                prog.OnCancelled -= CancelClick;
        }

	    /// <summary>
	    /// Base state before the constructor narrows the options: everything visible, texts set to
	    /// placeholders that are meant to be replaced.
	    /// </summary>
	    private void ResetProperties()
		{
            Visibility visibility = Visibility.Visible;
            AllTypesAllProfilesVisibility = ThisTypeAllProfilesVisibility = ThisTypeThisProfileVisibility = AllTypesThisProfileVisibility = visibility;
            SkipVisibility = MergeVisibility = OverwriteVisibility = Visibility.Visible;
            ThisTypeAllProfilesText = "All <types> in all profiles";
            ThisTypeThisProfileText = "All <profile> <types>";
			AllTypesThisProfileText = "All <profile> data";
		}
		#endregion

		#region -> StringHelpers <-
		/// <summary>
		/// Makes each character at the start of the string or after a non-letter/digit uppercase, all others lowercase.
		/// Example: "/* comment".ToNameCase() would give "/* Comment".
		/// </summary>
		[CanBeNull]
		internal static string ToNameCase([CanBeNull] string name)
		{
			// Null or empty input returns an empty string, so the result is never null.
			if (string.IsNullOrEmpty(name))
				return string.Empty;
			string result = string.Empty;
			bool afterLetterOrDigit = true;
			foreach (char c in name)
			{
				// The flag starts true and is true after any non-letter or digit. Tracing
				// "customer a(project a)": c→C, space, a→A, (, p→P, giving "Customer A(Project
				// A)".
				result += afterLetterOrDigit ? Char.ToUpper(c) : Char.ToLower(c);
				afterLetterOrDigit = !Char.IsLetterOrDigit(c);
			}
            return result;
		}

		[NotNull]
		internal static string TargetDisplayTypePlural([NotNull] TargetString targetString)
		{
			// The specific "all" type name wins; otherwise the general one, or empty when both are
			// missing.
			if (string.IsNullOrEmpty(targetString.SpecificTypeAll))
				return targetString.GeneralTypeAll ?? string.Empty;
			return targetString.SpecificTypeAll;
		}

		[NotNull]
		internal static string TargetDisplayText([NotNull] TargetString targetString, bool withGeneral)
		{
			// With no specific part the result is just the name-cased general part; the ?? only
			// guards a null that ToNameCase does not return.
			if (string.IsNullOrEmpty(targetString.Specific))
				return ToNameCase(targetString.General) ?? string.Empty;

			// [Customer A(Project A)] becomes Project 'Project A' in 'Customer A'
			string result = string.Format("{0} '{1}'", targetString.SpecificType, XfrConfirmDialogPresenter.ToNameCase(targetString.Specific));
			// The general part is appended through the resource format only when requested and
			// present.
			if (!string.IsNullOrEmpty(targetString.General) && withGeneral)
				result = XRS._0_IN_1(result, targetString.General);

			return result;
		}
		#endregion

		#region -> Properties <-
        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }

		/// <summary>
		/// Each visibility setter stores the value and raises a change for its own name, with no
		/// equality check, so repeated sets still notify.
		/// </summary>
		public Visibility ThisTypeAllProfilesVisibility
		{
			get { return _ThisTypeAllProfilesVisibility; }
			set
			{
				_ThisTypeAllProfilesVisibility = value;
				OnChange("ThisTypeAllProfilesVisibility");
			}
		}

		public Visibility ThisTypeThisProfileVisibility
		{
			get { return _ThisTypeThisProfileVisibility; }
			set
			{
				_ThisTypeThisProfileVisibility = value;
				OnChange("ThisTypeThisProfileVisibility");
			}
		}

		public Visibility AllTypesThisProfileVisibility
		{
			get { return _AllTypesThisProfileVisibility; }
			set
			{
				_AllTypesThisProfileVisibility = value;
				OnChange("AllTypesThisProfileVisibility");
			}
		}

		public Visibility AllTypesAllProfilesVisibility
		{
			get { return _AllTypesAllProfilesVisibility; }
			set
			{
				_AllTypesAllProfilesVisibility = value;
				OnChange("AllTypesAllProfilesVisibility");
			}
		}

	    public Visibility SkipVisibility
	    {
	        get { return _skipVisibility; }
	        set
	        {
	            _skipVisibility = value;
	            OnChange("SkipVisibility");
	        }
	    }

        public Visibility MergeVisibility
        {
            get { return _mergeVisibility; }
            set
            {
                _mergeVisibility = value;
                OnChange("MergeVisibility");
            }
        }

        public Visibility OverwriteVisibility
        {
            get { return _overwriteVisibility; }
            set
            {
                _overwriteVisibility = value;
                OnChange("OverwriteVisibility");
            }
        }

        /// <summary>
        /// These texts start as placeholders from ResetProperties and are replaced in the
        /// constructor depending on whether the type is per-profile.
        /// </summary>
        [NotNull]
        public string ThisTypeAllProfilesText
        {
            get { return _ThisTypeAllProfilesText; }
            set
            {
                _ThisTypeAllProfilesText = value;
                OnChange("ThisTypeAllProfilesText");
            }
        }

        [NotNull]
        public string ThisTypeThisProfileText
        {
            get { return _ThisTypeThisProfileText; }
            set
            {
                _ThisTypeThisProfileText = value;
                OnChange("ThisTypeThisProfileText");
            }
        }	

		[NotNull]
		public string AllTypesThisProfileText
		{
			get { return _AllTypesThisProfileText; }
			set
			{
				_AllTypesThisProfileText = value;
				OnChange("AllTypesThisProfileText");
			}
		}

        /// <summary>
        /// Kept on the model rather than in a field, so the label travels with the model.
        /// </summary>
        [NotNull]
	    public string ItemText
	    {
            get { return _model.ItemText; }
            set
            {
                _model.ItemText = value;
                OnChange("ItemText");
            }
	    }

        [NotNull]
        public string TargetText
        {
            get { return _model.TargetText; }
            set
            {
                _model.TargetText = value;
                OnChange("TargetText");
            }
        }

        /// <summary>
        /// Only fills in a choice when none of the three actions is checked; an existing choice on
        /// the model is left alone.
        /// </summary>
        public void SetDefault()
        {
            if (!SkipChecked && !MergeChecked && !OverwriteChecked)
                SkipChecked = true;
        }

		/// <summary>
		/// Action and scope checks write straight through to the model; nothing here makes them
		/// mutually exclusive.
		/// </summary>
		public bool SkipChecked
		{
            get { return _model.SkipChecked; }
			set
			{
                _model.SkipChecked = value;
                OnChange("SkipChecked");
			}
		}

        public bool MergeChecked
        {
            get { return _model.MergeChecked; }
            set
            {
                _model.MergeChecked = value;
                OnChange("MergeChecked");
            }
        }

        public bool OverwriteChecked
        {
            get { return _model.OverwriteChecked; }
            set
            {
                _model.OverwriteChecked = value;
                OnChange("OverwriteChecked");
            }
        }

        /// <summary>
        /// This scope check has no visibility property here, so it is always offered.
        /// </summary>
        public bool ThisItemOnlyChecked
        {
            get { return _model.ThisItemOnlyChecked; }
            set
            {
                _model.ThisItemOnlyChecked = value;
                OnChange("ThisItemOnlyChecked");
            }
        }

        public bool ThisTypeAllProfilesChecked
        {
            get { return _model.ThisTypeAllProfilesChecked; }
            set
            {
                _model.ThisTypeAllProfilesChecked = value;
                OnChange("ThisTypeAllProfilesChecked");
            }
        }

        public bool ThisTypeThisProfileChecked
        {
            get { return _model.ThisTypeThisProfileChecked; }
            set
            {
                _model.ThisTypeThisProfileChecked = value;
                OnChange("ThisTypeThisProfileChecked");
            }
        }

        public bool AllTypesThisProfileChecked
        {
            get { return _model.AllTypesThisProfileChecked; }
            set
            {
                _model.AllTypesThisProfileChecked = value;
                OnChange("AllTypesThisProfileChecked");
            }
        }

        public bool AllTypesAllProfilesChecked
        {
            get { return _model.AllTypesAllProfilesChecked; }
            set
            {
                _model.AllTypesAllProfilesChecked = value;
                OnChange("AllTypesAllProfilesChecked");
            }
        }
		#endregion

        #region -> Actions <-
        /// <summary>
        /// Shared by the Cancel button and the progress cancel event.
        /// </summary>
        internal void CancelClick()
        {
            DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// Sets a true result before closing so the selected choices on the model count as
        /// confirmed.
        /// </summary>
        internal void OKClick()
        {
            DialogResult = true;
            CloseWindow();
        }
        #endregion
    }
}
