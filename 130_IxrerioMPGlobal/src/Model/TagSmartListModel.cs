/*
 * Shows, adds, edits and deletes tags stored as instance data. The constructor sets up columns and
 * menus, then loads tags asynchronously and fills the list in OnTagsInitiallyRetrieved. Adding
 * goes through GetDuplicateWarning, which checks asynchronously whether the name exists, then
 * ValidateCode, then AddTag, which serializes a TagDoc and calls AddAsync. Editing deletes the
 * stored tag under its old code, adds it under the new one and updates the grid row in place.
 * Problems are reported through ShowWarning, and successful adds, edits and deletes set
 * DataChanged. Callers learn the result through each onComplete callback.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class TagSmartListModel : SmartListModel
    {
        /// <summary>
        /// Set by the caller to show a warning text; Warn goes through SysAction.RunAction.
        /// </summary>
        internal Action<String> ShowWarning;
        
        /// <summary>
        /// The instance-data table used for every read, existence check, add and delete of tag
        /// data.
        /// </summary>
        private IInstanceData _tagList;
        private IXm8State _xm8State;

        public TagSmartListModel([NotNull] IXm8State xm8State, Boolean isProjMan) : base(SmartListIDEnum.TagsSelection)
        {
            _xm8State = xm8State;
            _tagList = xm8State.CoreTables.InstanceData;
            IsProjMan = isProjMan;
            InitColumns();
            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController> { OpenButton, ViewButton });
            RemoveOptions(new List<ContextMenuController> { CutMni, CopyMni, PasteMni, DuplicateMni });

            // The list stays without rows until this callback runs.
            _tagList.GetSelectionItemsAsync(InstanceDataType.TagData, true, tagData =>
                {
                    OnTagsInitiallyRetrieved(tagData);
                });
        }

        #region Methods

        private void OnTagsInitiallyRetrieved(IEnumerable<InstanceDataSelectionItem> tagData)
        {
            List<SmartListRow> tempTagList = new List<SmartListRow>();
            if (tagData != null)
            {
                foreach (InstanceDataSelectionItem data in tagData)
                {
                    // Items with no Doc are skipped. Each Doc is cloned into a new TagDoc, and the
                    // row's Tag comes from that clone.
                    if (data.Doc != null)
                    {
                        TagDoc doc = new TagDoc();
                        ((XactDoc)doc).CloneReferenceFrom(data.Doc);
                        // && binds tighter than ||: outside project-manager mode every tag is
                        // shown; in that mode Date and Range tags are left out.
                        if (!IsProjMan || doc.Tag.Type != TagTypeEnum.Date && doc.Tag.Type != TagTypeEnum.Range)
                        {
                            TagSmartListRow tagRow = new TagSmartListRow(
                                _xm8State.Translator.TagTypeDescToDisplay(data.Code),
                                TagTypeText.GetTypeText(doc.Tag.Type), Tag.ChoicesToDisplayString(doc.Tag.Choices), doc.System) { Tag = doc.Tag };
                            tempTagList.Add(tagRow);
                        }
                    }
                }
            }
            // Called with an empty list when tagData is null, so the list is still set.
            SetListData(tempTagList);
        }

        private void InitColumns()
        {
            // The header starts empty; the end of InitColumns picks it according to whether
            // EstType is available.
            SmartListColumn tagCodeCol = new SmartListColumn(TagSmartListRow.CODE_COL,
                                                                "", typeof(String), true, false, false, true, true, true);
            tagCodeCol.AutoWidth = true;
            tagCodeCol.MinWidth = 150;
            ColumnsList.Add(tagCodeCol);

            SmartListColumn tagTypeCol = new SmartListColumn(TagSmartListRow.TYPE_COL,
                                                                RS.GLOBAL_TYPE, typeof(String), false, false, false, true, true, true);
            tagTypeCol.AutoWidth = true;
            tagTypeCol.MinWidth = 100;
            ColumnsList.Add(tagTypeCol);
            
            // The same column is titled as type of estimate when EstType is available, and as code
            // otherwise.
            if(_xm8State.IsAvailable(AvailableEnum.EstType))
                tagCodeCol.DisplayName = RS.SYSINFO_TYPE_OF_EST_COLUMN;
            else
                tagCodeCol.DisplayName = RS.SYSINFO_CODE_COLUMN;
        }


        public Boolean DialogAccepted { get; protected internal set; }
        /// <summary>
        /// Set once a tag has been added, renamed or deleted in the list, so the caller knows to
        /// reload its tags even when the dialog is cancelled.
        /// </summary>
        public Boolean DataChanged { get; private set; }
        /// <summary>
        /// Set only in the constructor; it decides whether Date and Range tags are loaded.
        /// </summary>
        public Boolean IsProjMan { get; private set; }

        /// <summary>
        /// Edits the first selected tag. With nothing selected it reports false at once. The
        /// duplicate check runs only when the new code differs from the old one ignoring case;
        /// renaming "abc" to "ABC" skips it, since the existing name would match the tag itself.
        /// </summary>
        internal void EditSelectedTag(String code, String type, Boolean isSystem, List<string> choiceList, [NotNull] Action<Boolean> onComplete)
        {
            if (SelectedKeys.Count < 1)
            {
                SysAction.RunAction(onComplete, false);
                return;
            }
            // Element 0 of a key is TagCode, because TagSmartListRow keys are code then type.
            String selectedCode = (String)SelectedKeys[0][0];
            if (!code.Equals(selectedCode, StringComparison.OrdinalIgnoreCase))
            {
                GetDuplicateWarning(code, (warning) =>
                    {
                        EditSelectedTagContinued(code, type, isSystem, choiceList, selectedCode, warning, onComplete);
                    });
                return;
            }
            EditSelectedTagContinued(code, type, isSystem, choiceList, selectedCode, "", onComplete);
        }

        private void EditSelectedTagContinued(String code, String type, Boolean isSystem, List<string> choiceList, String selectedCode, String warning, [NotNull] Action<Boolean>  onComplete)
        {
            // A duplicate warning takes precedence; the name is validated only when no duplicate
            // was found.
            if (warning.Length == 0)
            {
                warning = ValidateCode(code);
            }
            if (warning.Length > 0)
            {
                Warn(warning);
                SysAction.RunAction(onComplete, false);
                return;
            }
            // The old entry is deleted first. The grid row changes only if both the delete and the
            // following add succeed.
            _tagList.DeleteAsync(InstanceDataType.TagData, selectedCode, (success) =>
                {
                    if(success)
                    {
                        AddTag(code, GetValueFromType(type), isSystem, choiceList, (added) =>
                            {
                                if (added)
                                {
                                    // Finds the row by its old code and updates only the first
                                    // match.
                                    for (int i = 0, iMax = ListData.Count; i < iMax; i++)
                                    {
                                        TagSmartListRow row = ListData[i] as TagSmartListRow;
                                        if (row != null && selectedCode == row.TagCode)
                                        {
                                            row.SystemTag = isSystem;
                                            row.TagCode = code;
                                            row.TagType = type;
                                            row.TagChoices = Tag.ChoicesToDisplayString(choiceList);
                                            break;
                                        }
                                    }
                                    DataChanged = true;
                                    SysAction.RunAction(onComplete, true);
                                }
                                else
                                {
                                    SysAction.RunAction(onComplete, false);
                                }
                            });
                    }
                    else
                    {
                        SysAction.RunAction(onComplete, false);
                    }
                });
        }

        /// <summary>
        /// Stands in for a null callback in AddTag, so the callback can always be invoked.
        /// </summary>
        private static void EmptyComplete(Boolean success)
        { }


        /// <summary>
        /// The same checks as editing, but the duplicate check always runs. The new row is built
        /// from the given values and appended to ListData once AddTag calls back.
        /// </summary>
        internal void AddNewTag(string code, string type, Boolean isSystem, List<string> choiceList, [NotNull] Action<Boolean> onComplete)
        {
            GetDuplicateWarning(code, (warning) =>
                {
                    if (warning.Length == 0)
                    {
                        warning = ValidateCode(code);
                    }
                    if (warning.Length > 0)
                    {
                        Warn(warning);
                        SysAction.RunAction(onComplete, false);
                        return;
                    }
                    TagTypeEnum tagType = GetValueFromType(type);
                    AddTag(code, tagType, isSystem, choiceList,
                            (b) =>
                                {
                                    TagSmartListRow tagSmartListItem = new TagSmartListRow(code, TagTypeText.GetTypeText(tagType), Tag.ChoicesToDisplayString(choiceList), isSystem)
                                        { Tag = new Tag { Name = code, Type = tagType, Choices = choiceList } };
                                    ListData.Add(tagSmartListItem);
                                    DataChanged = true;
                                    SysAction.RunAction(onComplete, true);
                                });
                });
        }

        /// <summary>
        /// If serializing the TagDoc fails, the callback gets false and nothing is sent. Otherwise
        /// AddAsync reports through the callback, and the usage count rises as soon as the add has
        /// been started.
        /// </summary>
        private void AddTag([NotNull] string tagName, TagTypeEnum tagType, Boolean issystem, List<String> tagChoices, [CanBeNull] Action<Boolean> callback)
        {
            Tag tag = new Tag { Name = tagName, Type = tagType, Choices = tagChoices };
            TagDoc doc = new TagDoc { Tag = tag, System = issystem };
            if (callback == null)
            {
                callback = EmptyComplete;
            }
            
            byte[] data;
            if (!XactDoc.Save(doc, out data))
            {
                callback.Invoke(false);
                return;
            }
            _tagList.AddAsync(InstanceDataType.TagData, tagName, String.Empty, data, callback);
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.TagNew);
        }

        private static TagTypeEnum GetValueFromType(string typeString)
        {
            return TagTypeText.GetTypeFromName(typeString);
        }

        /// <summary>
        /// Gives RS.TAG_FORM_DUPLICATE_NAME when the code already exists and an empty string
        /// otherwise, including when there is no table.
        /// </summary>
        private void GetDuplicateWarning(String code, [NotNull] Action<String> onComplete)
        {
            if (_tagList != null)
            {
                _tagList.ExistsAsync(InstanceDataType.TagData, code, (exists) =>
                    {
                        SysAction.RunAction(onComplete, exists ? RS.TAG_FORM_DUPLICATE_NAME : String.Empty);
                    });
            }
            else
            {
                SysAction.RunAction(onComplete, String.Empty);
            }
        }

        [NotNull]
        private static String ValidateCode([NotNull] String code)
        {
            string trimmedCode = code.Trim();
            string warning = string.Empty;
            if (trimmedCode.Length == 0)
            {
                warning = RS.TAG_FORM_NAME_EMPTY;
            }
            else if (trimmedCode.ToUpper().Equals("DATE"))
            {
                warning = RS.CANT_ENTER_RESERVE_NAME;
            }
            else if (!Tag.IsValidName(code))
            {
                warning = RS.TAG_NAME_BAD_CHARS;
            }
            return warning;
        }

        private void Warn(string warning)
        {
            SysAction.RunAction(ShowWarning, warning);
        }

        /// <summary>
        /// Translates the display code back to the stored code, deletes it, and removes the row
        /// from ListData when the delete's callback runs.
        /// </summary>
        private void RemoveRow(TagSmartListRow row)
        {
            if (row != null)
            {
                String tagCode = _xm8State.Translator.TagTypeDescFromDisplay(row.TagCode);
                _tagList.DeleteAsync(InstanceDataType.TagData, tagCode, success =>
                    {
                        ListData.Remove(row);
                        DataChanged = true;
                    });
            }
        }

        /// <summary>
        /// Rebuilds SelectedKeys from the rows selected in the grid before the base handler runs,
        /// so each key is [TagCode, TagType] for the current selection.
        /// </summary>
        public override void RowSelectionChanged()
        {
            List<SmartListRow> selectedRows = GetSelectedRows();
            SelectedKeys.Clear();

            if (selectedRows != null)
            {
                foreach (var row in selectedRows)
                {
                    SelectedKeys.Add(row.GetKeys());
                }
            }

            base.RowSelectionChanged();
        }

        /// <summary>
        /// Runs the base delete first, then deletes each row from storage; rows that are not
        /// TagSmartListRow become null and RemoveRow skips them.
        /// </summary>
        protected override void OnDelete(List<SmartListRow> rows)
        {
            base.OnDelete(rows);
            for (int i = 0; i < rows.Count; i++)
            {
                RemoveRow(rows[i] as TagSmartListRow);
            }
        }
        #endregion Methods
    }
}
