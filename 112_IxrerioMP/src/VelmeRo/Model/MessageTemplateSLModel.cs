using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.MP.Model;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.VelmeRo.Model
{
    /// <summary>
    /// Smartlist model used for viewing/opening/modifying message templates.
    /// </summary>
    public class MessageTemplateSLModel : SmartListModel
    {
        /// <summary>
        /// Set while a delete request is out; further deletes are ignored until the server answers.
        /// </summary>
        bool _deleting;
        /// <summary>
        /// Rows sent for deletion, trimmed in OnDeleteComplete to those the server reports deleted.
        /// </summary>
        List<MessageTemplateRow> _toDelete;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageTemplateSLModel"/> class.
        /// </summary>
        public MessageTemplateSLModel(IXm8State state)
        {
            State = state;

            DescriptionColumn = new SmartListColumn(MessageTemplateRow.DESC_COL, MessageTemplateRow.DESC_COL, typeof(string))
                                    {
                                        AutoWidth = true
                                    };

            NameColumn = new SmartListColumn(MessageTemplateRow.NAME_COL, MessageTemplateRow.NAME_COL, typeof(string))
                             {
                                 AutoWidth = true
                             };

            //Setup some smartlist stuff
            ColumnsList.Add(NameColumn);
            // Name is added before Description, so it is the first column shown.
            ColumnsList.Add(DescriptionColumn);

            ShowButtonsPanel = true;
            ShowGroupPanel = true;
            ShowSearchPanel = true;
            ShowRowIndicator = true;

            // Templates can only be listed, opened by name and deleted here, so the add, edit and
            // open buttons are removed.
            RemoveButtons(new List<Core.Sys.ButtonControllers.ButtonController>
                             {
                                 AddButton,
                                 EditButton,
                                 OpenButton
                             }
                          );

            // Copy, cut, paste and duplicate are removed from the context menu for the same
            // reason.
            RemoveOptions(new List<Core.Sys.ContextMenuController>
                             {
                                 CopyMni
                                 , CutMni
                                 , PasteMni
                                 , DuplicateMni
                             }
                          );

            //Initialize to empty
            SetListData(null);

            // Loading is asynchronous; the list stays empty until GotTemplates runs.
            GetAllMessageTemplates();
        }

        #region Properties

        /// <summary>
        /// Gets the descripition column.
        /// </summary>
        /// <value>The descripition column.</value>
        public SmartListColumn DescriptionColumn { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user clicked ok
        /// </summary>
        public bool DialogResult { get; set; }

        /// <summary>
        /// Gets or sets the list data changed action.
        /// </summary>
        /// <value>The list data changed.</value>
        public Action ListDataChanged { get; set; }

        /// <summary>
        /// Gets the name column.
        /// </summary>
        /// <value>The name column.</value>
        public SmartListColumn NameColumn { get; private set; }

        /// <summary>Gets or sets the current state of the Ixrerio application.</summary>
        public IXm8State State { get; private set; }

        /// <summary>Gets or sets the text of the Smartlist</summary>
        public string Text { get; set; }

        #endregion

        /// <summary>
        /// Handles the smartlist's delete event.
        /// </summary>
        /// <param name="toDelete">To delete.</param>
        protected override void OnDelete(List<Core.Data.SmartListRow> toDelete)
        {
            // A second delete while one is pending is dropped, not queued.
            if (toDelete == null
                || _deleting)
            {
                return;
            }

            _deleting = true;

            // Only MessageTemplateRow items are kept; other row types are skipped.
            _toDelete = new List<MessageTemplateRow>(toDelete.OfType<MessageTemplateRow>());

            // Get a list of template names to delete.
            var processIds = new ObservableCollection<string>(from row in toDelete.Cast<MessageTemplateRow>()
                                                               where row != null
                                                               select row.Name);

            // Templates are deleted by name, so two rows with the same name are both removed when
            // the server reports that name deleted.
            State.Xm8Tables.MessageTemplate.DeleteListAsync(processIds, OnDeleteComplete);
        }

        #region Data

        /// <summary>
        /// Gets all message templates.
        /// </summary>
        internal void GetAllMessageTemplates()
        {
            State.Xm8Tables.MessageTemplate.GetSelectionItemsAsync(GotTemplates);
        }

        /// <summary>
        /// Gets a message template.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="onComplete">
        /// The on complete.
        /// </param>
        public void GetMessageTemplate(string name, Action<bool, MessageTemplateRecord> onComplete)
        {
            State.Xm8Tables.MessageTemplate.GetAsync(name, onComplete);
        }

        /// <summary>
        /// Handles the callback raised when templates have been retrieved.
        /// </summary>
        private void GotTemplates(ObservableCollection<MessageTemplateSelectionItem> templates)
        {
            // Null items from the server are skipped rather than shown as empty rows.
            var templateRows = from t in templates
                               where t != null
                               select new MessageTemplateRow(t.Name, t.Description);

            RefreshList(templateRows);
        }

        /// <summary>
        /// Handles the results of deleting message templates, down at the data server level.
        /// </summary>
        /// <param name="namesDeleted">The names deleted.</param>
        private void OnDeleteComplete(ObservableCollection<string> namesDeleted)
        {
            // If the server returns null, nothing is removed and the pending delete is cleared.
            if (_toDelete == null
                || namesDeleted == null)
            {
                _deleting = false;
                _toDelete = null;
                return;
            }

            // Loop over a copy, because rows are removed from _toDelete inside the loop.
            var toDelete = new List<MessageTemplateRow>(_toDelete);
            foreach (var row in toDelete)
            {
                bool delete = false;
                foreach (string name in namesDeleted)
                {
                    //Delete this row if the list says so.
                    if(row.Name == name)
                    {
                        delete = true;
                        break;
                    }
                }

                if(!delete)
                {
                    // Rows the server did not report as deleted stay in the list, e.g. sending A,
                    // B and getting back only A removes only A.
                    _toDelete.Remove(row);
                }
            }

            //Delete from the smartlist
            AgDeleteRows(_toDelete);

            //Reinit
            _deleting = false;
            // Cleared so a later callback does nothing and the next delete starts fresh.
            _toDelete = null;
        }

        #endregion
    }
}
