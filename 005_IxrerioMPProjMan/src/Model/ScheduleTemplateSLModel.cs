/*
 * Sets up a searchable smart list of schedule templates with Name and Description columns, and
 * fills it from instance-data selection items. The constructor stores ViewInDialog before
 * SetButtonsAndOptions runs, because that method reads the flag to decide whether the OK button
 * stays. FillTemplates turns each item into a TemplatesRow and replaces the list contents through
 * RefreshList.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ScheduleTemplateSLModel : SmartListModel
    {
        #region Fields

        /// <summary>
        /// Only read while the buttons are set up in the constructor, so changing ViewInDialog
        /// afterwards does not add or remove the OK button.
        /// </summary>
        private bool _viewInDialog;

        #endregion

        #region Constructors

        public ScheduleTemplateSLModel(bool viewInDialog)
        {
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = true;
            ShowComboBox = false;
            ViewInDialog = viewInDialog;

            SetButtonsAndOptions();

            ColumnsList = CreateColumnList();
        }

        #endregion

        #region Creational logic

        [NotNull]
        private static List<SmartListColumn> CreateColumnList()
        {
            // Only MinWidth is set on both columns, with 75 for Name and 200 for Description.
            var columnList = new List<SmartListColumn>{
                new SmartListColumn("Name", 
                    RS.NAME, 
                    typeof(string), 
                    true, 
                    false, 
                    false, 
                    true, 
                    true,
                    true)
                {
                    MinWidth = 75
                },
                new SmartListColumn("Description", 
                    RS.DESCRIPTION, 
                    typeof(string), 
                    true, 
                    false, 
                    false, 
                    true, 
                    true,
                    true)
                {
                    MinWidth = 200
                }
            };
 
            return columnList;
        }

        [NotNull]
        private void SetButtonsAndOptions()
        {
            var buttonsToRemoveList = new List<Core.Sys.ButtonControllers.ButtonController>
            {
                OpenButton, 
                ViewButton
            };

            // When the list is not shown in a dialog, OK joins the removed buttons; with
            // viewInDialog true it stays.
            if (!this.ViewInDialog)
            {
                buttonsToRemoveList.Add(OkButton);
            }

            var optionsToRemoveList = new List<ContextMenuController>
            {
                CutMni, 
                CopyMni, 
                PasteMni, 
                DuplicateMni
            };

            RemoveButtons(buttonsToRemoveList);
            RemoveOptions(optionsToRemoveList);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds one TemplatesRow per item from its Code and Desc, in the order given; an empty
        /// list refreshes the view to no rows.
        /// </summary>
        public void FillTemplates(
            [NotNull] IList<Core.Interface.ITables.InstanceDataSelectionItem> items)
        {
            var templates = new List<TemplatesRow>();
            foreach (var item in items)
            {
                templates.Add(new TemplatesRow(item.Code, item.Desc));
            }

            RefreshList(templates);
        }
        #endregion

        #region Properties

        public bool ViewInDialog
        {
            get { return this._viewInDialog; }
            set { this._viewInDialog = value; }
        }

        #endregion
    }
}
