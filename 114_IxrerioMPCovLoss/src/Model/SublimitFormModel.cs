/*
 * Runs the add/edit dialog for one sublimit name. The constructor treats a duplicate or an empty
 * original name as insert mode and picks the title to match. On OK the model trims and validates
 * the name. If the name differs from the original ignoring case, it checks asynchronously whether
 * the name already exists, warning and reporting false if it does, and otherwise saving. The add
 * or update goes through IProfileLists, and the needsToClose callback gets the result only after
 * the asynchronous work ends.
 */
#pragma warning disable 169,1591

using System;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
	public class SublimitFormModel : IModel
	{
		#region Fields and Autoprops

		public string OrigName { get; private set; }

		public IXm8State State { get; private set; }

		public IProfileLists SublimitList { get; private set; }

		public ProfileListType ProfileListType { get; private set; }
		
		public bool IsDuplicate { get; private set; }

		public bool IsReadOnly { get; private set; }
		
		public bool IsInsertMode { get; private set; }

		public bool DialogAccepted { get; internal set; }

        private string _editTitle;

	    public string EditTitle
	    {
			get { return _editTitle; }
	        set
	        {
	            _editTitle = value;
	            OnChange("EditTitle");
	        }
	    }

	    private string _sublimitName;

	    public string SublimitName
	    {
			get { return _sublimitName; }
	        set
	        {
	            _sublimitName = value;
	            OnChange("SublimitName");
	        }
	    }

        public Action<string> PropertyChanged;

        public Action<string> ShowWarning;

		public GetFieldNameHandler GetFieldName;

        public enum SublimitFormFieldEnum
        {
            SublimitName
        }

		public delegate string GetFieldNameHandler(SublimitFormFieldEnum fieldEnum);

        private void OnChange(string prop)
	    {
		    Action<string> onChange = PropertyChanged;
		    if (onChange != null)
		    {
				onChange(prop);
		    }
	    }
        #endregion Fields and Autoprops

        //CTOR
        public SublimitFormModel(IXm8State xm8State, IProfileLists sublimitList, ProfileListType profileListType, [NotNull] string origName, bool dup, bool readOnly)
		{
			State = xm8State;
			SublimitList = sublimitList;
			ProfileListType = profileListType;
			OrigName = origName;
			IsDuplicate = dup;
			IsReadOnly = readOnly;
			// OrigName must not be null here, because its Length is read.
			IsInsertMode = IsDuplicate || OrigName.Length == 0;
            EditTitle = IsInsertMode ? RS.ADD_SUB_NAME : RS.EDIT_SUB_NAME;
			SublimitName = OrigName;
		}

        #region implicit save data

        internal void OkPressed(Action<bool> needsToClose)
		{
			// The trim is written to the backing field directly, so PropertyChanged is not raised
			// for it.
			if (!String.IsNullOrEmpty(_sublimitName))
				_sublimitName = _sublimitName.Trim();
			if (ValidateFields())
			{
				// The ordinal check comes first. A name such as "Roof" renamed to "ROOF" differs
				// ordinally but matches when both are upper-cased, so it takes the else branch and
				// is saved without an existence check.
				if (OrigName != SublimitName && OrigName.ToUpper().CompareTo(SublimitName.ToUpper()) != 0)
				{
					SublimitList.ItemExistsAsync(SublimitName, ProfileListType, existed =>
					{
						if (existed)
						{
							if (ShowWarning != null)
							{
							    string fieldName = RS.SUBLIMIT;
							    string message = RS.IXRERIO_ALREADY_EXISTS(fieldName, SublimitName);
							    ShowWarning(message);
							}

							SysAction.RunAction(needsToClose, false);
						}
						else
						{
						    Action OnSaveComplete = () =>
						    {
						        SysAction.RunAction(needsToClose, true);
						    };

						    SaveData(OnSaveComplete);
						}
					});
				}
				else
				{
					// A case-only rename is saved; no name change closes at once without saving.
					if (OrigName != SublimitName)
						SaveData(() => SysAction.RunAction(needsToClose, true));
					else
						SysAction.RunAction(needsToClose, true);
				}
			}
			else
			{
				// Reached on validation failure, so invalid input reports false.
				SysAction.RunAction(needsToClose, false);
			}
		}

		internal void SaveData(Action onComplete)
		{
			if (IsInsertMode)
			{
				// In insert mode, an existing entry is updated rather than added again.
				SublimitList.ItemExistsAsync(SublimitName, ProfileListType, delegate(bool existed)
				{
					if (!existed)
					{
						// The return flag of the add is ignored, and onComplete runs either way.
						SublimitList.AddItemAsync(SublimitName, ProfileListTypes.EnumToString(ProfileListType), SublimitList.Type,
						                          delegate(bool wasAdded) { SysAction.RunAction(onComplete); });
					}
					else
					{
						SublimitList.UpdateItemAsync(OrigName, SublimitName, ProfileListTypes.EnumToString(ProfileListType),
						                            SublimitList.Type, wasAdded => SysAction.RunAction(onComplete));
					}
				});
			}
			else
			{
				SublimitList.UpdateItemAsync(OrigName, SublimitName, ProfileListTypes.EnumToString(ProfileListType),
													SublimitList.Type, wasAdded => SysAction.RunAction(onComplete));
			}

			// This is set as soon as the save calls are started, before any of their callbacks
			// have run.
			DialogAccepted = true;
		}

		private bool ValidateFields()
	    {
		    // Whitespace-only text counts as empty. The warning needs both ShowWarning and
		    // GetFieldName to be set, but validation fails even when they are not.
		    if (string.IsNullOrWhiteSpace(SublimitName))
            {
                // Message: "Sublimit can't be empty."
                if (ShowWarning != null && GetFieldName != null)
                {
                    string warning = RS.FIELD_CANT_BE_EMPTY(GetFieldName(SublimitFormFieldEnum.SublimitName));
                    ShowWarning(warning);
                }
		        return false;
		    }

		    return true;
	    }
		#endregion
	}
}

#pragma warning restore 169,1591
