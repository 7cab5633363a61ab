using System;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Add Additional Coverage Read-Only Dialog Model.
    /// </summary>
    public class AddCovFormModel : IModel
    {
        #region properties

        #region public IXm8State State { get; }

        /// <summary>
        /// The shared state information for the application.
        /// </summary>
        public IXm8State State { get; private set; }

        #endregion // public IXm8State State { get; }

        #region public IProfileLists AddlCovList { }

        /// <summary>
        /// The parent profile list object to which the item belongs.
        /// </summary>
        public IProfileLists AddlCovList { get; private set; }

        #endregion // public IProfileLists AddlCovList { }

        #region public ProfileListType ProfileType { get; }

        /// <summary>
        /// The type of profile list that the item belongs to.
        /// </summary>
        public ProfileListType ProfileType { get; private set; }

        #endregion // public ProfileListType ProfileType { }

        #region public string OrigName { get; }

        /// <summary>
        /// The origninal name of the item, for edit mode and Duplicate.
        /// </summary>
        public string OrigName { get; private set; }

        #endregion // public string OrigName { get; }

        #region public string OrigType { get; }

        /// <summary>
        /// The origninal type of the item, for edit mode and Duplicate.
        /// </summary>
        public AdditionalCovType OrigCovType { get; private set; }

        #endregion // public string OrigType { get; }

        #region public bool IsDuplicate { get; }

        /// <summary>
        /// Determines if this instance is a duplicate from the selected one.
        /// </summary>
        public bool IsDuplicate { get; private set; }

        #endregion // public bool IsDuplicate { get; }

        #region public bool IsReadOnly { get; }

        /// <summary>
        /// Determines if this instance will run in read-only mode.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        #endregion // public bool IsReadOnly { get; }

        #region public bool IsInsertMode { }

        /// <summary>
        /// Determines if this instance is adding a new item. The control will be in "add" mode
        /// if "IsDuplicate" is true or "OrigName" is empty, else it will be in "edit" mode.
        /// </summary>
        public bool IsInsertMode { get; private set; }

        #endregion

        #region public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Returns whether the user has accepted the dialog (not cancelled).
        /// </summary>
        /// <remarks>This flag is used after the dialog closes as DialogResult is national and acceptance
        /// is localized to the Validation process.</remarks>
        public bool DialogAccepted { get; internal set; }

        #endregion // public bool DialogAccepted { get; internal set; }

        #region public string EditTitle { get; internal set; }

        private string _editTitle;

        /// <summary>
        /// Returns the title of the window based on the edit-mode.
        /// </summary>
        public string EditTitle
        {
            get { return _editTitle; }
            set
            {
                _editTitle = value;
                OnChange("EditTitle");
            }
        }

        #endregion // public string EditTitle { get; internal set; }

        #region public string AddlCovName { get; internal set; }

        private string _addlCovName;

        /// <summary>
        /// Returns or sets the current additional coverage name being edited. It returns the new value if in add-mode.
        /// </summary>
        public string AddlCovName
        {
            get { return _addlCovName; }
            set
            {
                _addlCovName = value;
                // trim any editing white spaces only.
                if (!string.IsNullOrEmpty(_addlCovName))
                    _addlCovName = _addlCovName.Trim();
                OnChange("AddlCovName");
            }
        }

        #endregion // public string AddlCovName { get; internal set; }

        #region public string OrigCovType { get; internal set; }

        ///<summary>
        /// The new coverage type that was selected.
        ///</summary>
        public string NewCov
        {
            get { return _newCov; }
            set
            {
                _newCov = value;
                OnChange("NewCov");
            }
        }

        /// <summary>
        /// Returns the current coverage type identifier (additional coverage type).
        /// </summary>
        public AdditionalCovType NewCovType
        {
            // Derived on each read from the description string, so a description that does not map
            // back gives whatever value the lookup returns, which ValidateFields then checks
            // against zero.
            get { return Coverage.GetAddlCovTypeFromDescription(NewCov); }
        }

        #endregion // public string OrigCovType { get; internal set; }

        #endregion // properties

        #region events

        #region public event Action<string, bool> PropertyChanged;

        /// <summary>
        /// Action to inform the View when a property/field has changed.
        /// </summary>
        public Action<string> PropertyChanged = null;

        #endregion // public event Action<string, bool> PropertyChanged;

        #region public event Action<string> ShowWarning;

        /// <summary>
        /// Action to show a warning mesage from the View.
        /// </summary>
        public Action<string> ShowWarning = null;

        #endregion // public event Action<string> ShowWarning;

        #region public HasFieldEmptyHandler StringNameEvent;

        ///<summary>
        /// Delegate that returns the specified string name when we're displaying the warning message
        ///<summary>
        public delegate string GetFieldNameHandler(AddlCovFormFieldEnum fieldEnum);
        public GetFieldNameHandler GetFieldName;

        ///<summary>
        /// Action enum for the possible Additional Coverages Fields
        ///<summary>
        public enum AddlCovFormFieldEnum
        {
            AddlCovName,
            AddlCovType
        }

        #endregion // public HasFieldEmptyHandler StringNameEvent;

        #endregion // events

        #region // private class attributes

        private string _newCov;

        #endregion // private class attributes

        #region constructor

        #region public AddCovFormModel()

        /// <summary>
        /// Constructor for the Model; the View must pass in the proper parameters in order to fill out the details.
        /// </summary>
        public AddCovFormModel(
            IXm8State xm8State, IProfileLists addlCovList, ProfileListType profileListType, 
            [NotNull]string origName, AdditionalCovType origType, bool dup, bool readOnly)
        {
            State = xm8State;
            AddlCovList = addlCovList;
            ProfileType = profileListType;
            OrigName = origName;
            OrigCovType = origType; // set the original coverage type
            IsDuplicate = dup;
            IsReadOnly = readOnly;

            // add insert mode indicator.
            IsInsertMode = (IsDuplicate || OrigName.Length == 0);

            // set the form/window title
            // Because we are populating a new instance of M/V everytime dialog is open, we don't need to have
            // this properties fires an "onPropertyChanged" event.
            if (IsInsertMode)
                EditTitle = RS.ADD_ADDL_COV_NAME;
            else
                EditTitle = RS.EDIT_ADDL_COV_NAME;

            // Assigning through the property trims the name and raises AddlCovName, so the view is
            // updated even during construction.
            AddlCovName = OrigName; // copy the original name
            // The combo box binds to descriptions, so the original type is converted to its
            // description here and back through NewCovType on save.
            NewCov = Coverage.GetDescriptionFromType(OrigCovType); // conver the id (type) to the string, so we can display in the combo box
        }

        #endregion // public AddCovFormModel()

        #endregion // constructor

        #region public void OkPressed(Action<bool> needsToClose)

        /// <summary>
        /// Will validate the input from the user and execute the proper event.
        /// </summary>
        public void OkPressed(Action<bool> needsToClose)
        {
            // Nothing is saved or closed until both fields pass validation.
            if (ValidateFields())
            {
                // The data should only be saved according to fields that actually change:
                //    - If there is a change in the value of either of the fields, 
                //      so we check if the name has change and/or the type.
                if (OrigName != AddlCovName || OrigCovType != NewCovType)
                {
                    // check if the item already exists in the database.
                    if (IsDuplicate || OrigName.ToUpper().CompareTo(AddlCovName.ToUpper()) != 0)
                    {
                        // The result arrives in a callback, so the closing decision for this path
                        // is made inside it, never by the code after this block.
                        AddlCovList.ItemExistsAsync(AddlCovName, ProfileType, (existed) =>
                        {
                            if (existed)
                            {
                                string additionalCovName = RS.PT_CH_ADDITIONAL_COVERAGE;
                                string msg = RS.IXRERIO_ALREADY_EXISTS(additionalCovName, AddlCovName);
                                SysAction.RunAction(ShowWarning, msg);
                                // disabled progress bar
                                SysAction.RunAction(needsToClose, false);
                            }
                            else
                            {
                                Action onCompleteAction = () =>
                                {
                                    // Execute the post action after saving happens
                                    SysAction.RunAction(needsToClose, true);
                                };
                                // save the data.
                                SaveData(onCompleteAction);
                            }
                        });
                    }
                    else
                    {
                        SaveData(() => SysAction.RunAction(needsToClose, true));
                    }
                }
                // Reached when validation passed and nothing changed, so the dialog can close.
                else
                {
                    // can close the window.
                    SysAction.RunAction(needsToClose, true);
                }
            }
            else
            {
                // Reached on validation failure, so invalid input reports false.
                // disabled progress bar
                SysAction.RunAction(needsToClose, false);
            }
        }

        #endregion // public void OkPressed(Action<bool> needsToClose)

        #region internal void SaveData()

        /// <summary>
        /// Will save the user input into the database.
        /// </summary>
        internal void SaveData(Action OnComplete)
        {
            // Insert mode means a new item; the existence check is repeated because the
            // list may have changed since OkPressed checked it.
            if (IsInsertMode)
            {
                AddlCovList.ItemExistsAsync(AddlCovName, ProfileType, existed =>
                {
                    if (!existed)
                    {
                        // The type is stored as the decimal text of the enum value, for example
                        // "3" for a type whose value is 3.
                        AddlCovList.AddItemAsync(AddlCovName, ((int)NewCovType).ToString(), AddlCovList.Type, wasAdded =>
                        {
                            SysAction.RunAction(OnComplete);
                        }
                            );
                    }
                    else
                    {
                        // The name was found after all, so the existing entry is updated instead
                        // of a second one being added.
                        AddlCovList.UpdateItemAsync(OrigName, AddlCovName, ((int)NewCovType).ToString(), AddlCovList.Type, wasAdded =>
                        {
                            SysAction.RunAction(OnComplete);
                        });
                    }
                }
                    );
            }
            else
            {
                AddlCovList.UpdateItemAsync(OrigName, AddlCovName, ((int)NewCovType).ToString(), AddlCovList.Type, wasAdded =>
                {
                    SysAction.RunAction(OnComplete);
                });
            }

            // Set as soon as the save starts, before any of the asynchronous callbacks complete.
            DialogAccepted = true;
        }

        #endregion // internal void SaveData()

        #region private bool ValidateFields()

        /// <summary>
        /// Validate the main fields in the dialog. Display a warning message if a field is empty.
        /// </summary>
        /// <returns></returns>
        private bool ValidateFields()
        {
            // AddlCovName is trimmed by its setter, so a name of only spaces fails here as empty.
            if (AddlCovName.Length == 0)
            {
                // Without a warning handler or a field-name provider the check still fails, just
                // silently.
                if (ShowWarning != null && GetFieldName != null)
                {
                    string fieldName = GetFieldName.Invoke(AddlCovFormFieldEnum.AddlCovName);
                    string msg = RS.FIELD_CANT_BE_EMPTY(fieldName);
                    ShowWarning.Invoke(msg);
                }
                return false;
            }
            // Zero is treated as "no type selected".
            if (NewCovType == 0)
            {
                // Unlike the name check, this branch calls GetFieldName and ShowWarning without
                // checking them for null.
                string fieldName = GetFieldName.Invoke(AddlCovFormFieldEnum.AddlCovType);
                string msg = RS.FIELD_CANT_BE_EMPTY(fieldName);
                ShowWarning.Invoke(msg);
                return false;
            }

            return true;
        }

        #endregion // private bool ValidateFields()

        #region private void OnChange(string prop)

        /// <summary>
        /// Call the PropertyChanged action to fire an event in the view.
        /// </summary>
        /// <param name="prop"></param>
        private void OnChange(string prop)
        {
            // Runs the PropertyChanged action with the property name; every settable property here
            // notifies through this.
            SysAction.RunAction(PropertyChanged, prop);
        }

        #endregion // private void OnChange(string prop)
    }
}
