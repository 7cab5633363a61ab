/*
 * Builds the smart-list model that shows schedulable resources. The constructor configures the
 * base list's panels, buttons and menu options, registers five text columns and keeps the state
 * whose translator renders tag types and capability names. ShowRefreshData turns each resource
 * document into a display row through FillData, swaps the list contents with RefreshList, then
 * restores the selection by position or falls back to the first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ResourcesSmartListModel : SmartListModel
    {

        private IXm8State _xm8State;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourcesSmartListModel"/> class.
        /// </summary>
        /// <param name="state">The state.</param>
        public ResourcesSmartListModel([NotNull] IXm8State state)
        {
            SetButtonsAndOptions();
            ColumnsList.AddRange(CreateColumnList());
            _xm8State = state;
        }

        /// <summary>
        /// Shows the refresh data.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="keepSelection">if set to <c>true</c> [keep selection].</param>
        public void ShowRefreshData([NotNull] SchedulableResourcesDoc document, bool keepSelection)
        {
            // The selection is remembered as an index, not an object, because the refresh replaces
            // every row with a new instance; IndexOf gives -1 when nothing is selected.
            var row = ListData.IndexOf(CurrentItem);
            var list = FillData(_xm8State, document);

            RefreshList(list);
            // The bounds check covers a list that shrank: with row 4 selected and only 3 rows
            // after refresh, the selection moves to the first row instead.
            if (keepSelection && row >= 0 && row < ListData.Count)
            {
                CurrentItem = ListData[row];
            }
            else
            {
                // FirstOrDefault yields null for an empty document, so the selection is cleared
                // rather than left pointing at a removed row.
                CurrentItem = list.FirstOrDefault();
            }
        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="documents">The documents.</param>
        /// <returns></returns>
        [NotNull]
        private static List<ResourcesSmartListRow> FillData([NotNull] IXm8State state, [NotNull] SchedulableResourcesDoc documents)
        {
            List<ResourcesSmartListRow> list = new List<ResourcesSmartListRow>();
            foreach (SchedulableResourceDoc doc in documents)
            {
                // An empty capabilities list is treated like a null first entry.
                CapabilityDoc firstCapability = doc.Capabilities.Count > 0 ? doc.Capabilities[0] : null;
                string  capability = String.Empty;
                // Two or more capabilities show the multiple-value resource text, exactly one
                // shows its translated task description, and none leaves the cell empty.
                if (doc.Capabilities.Count > 1)
                {
                    capability = RS.MULT;
                }
                else if (firstCapability != null)
                {
                    capability = state.Translator.SimpleItemDescToDisplay(firstCapability.Task);
                }

                // A null tag name becomes an empty string before it is passed to the translator.
                string tagType = doc.TagInfo.Tag.Name ?? string.Empty;
                // A null tag value is shown as an empty string; otherwise its ToString text fills
                // the Value column.
                var item = new ResourcesSmartListRow(
                     state.Translator.TagTypeDescToDisplay(tagType),
                    doc.TagInfo.Tag.GetValue() == null ? string.Empty : doc.TagInfo.Tag.GetValue().ToString(), 
                    doc.TagInfo.Tag.Type, capability, doc.Email);
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Creates the column list.
        /// </summary>
        /// <returns></returns>
        private static IList<SmartListColumn> CreateColumnList()
        {
            // The first argument of each column is its key name and the second its header
            // resource; the typeStr column differs from the others in a single boolean flag.
            return new List<SmartListColumn>
                        {
                            new SmartListColumn("Tag", RS.TAG, typeof(String), true, false, false, true, true, true),
                            new SmartListColumn("Value", RS.VALUE, typeof(String), true, false, false, true, true, true),
                            new SmartListColumn("typeStr", RS.GLOBAL_TYPE, typeof(String), true, false, false, true, false, true),
                            new SmartListColumn("Capabilities", RS.CAPABILITIES, typeof(String), true, false, false, true, true, true),
                            new SmartListColumn("Email", RS.IXRERIO_EMAIL, typeof(String), true, false, false, true, true, true)
                        };
        }

        /// <summary>
        /// Sets the buttons and options.
        /// </summary>
        private void SetButtonsAndOptions()
        {
            ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = false;
            ShowRowIndicator = true;
            ShowComboBox = false;
            // These buttons and menu items are removed from the base list, so this list offers
            // none of OK, Open, Cancel, View, duplicate, cut, copy or paste.
            RemoveButtons(new List<ButtonController>
			{
				OkButton,
				OpenButton,
				CancelButton,
				ViewButton
			});
            RemoveOptions(new List<ContextMenuController>
			{
				DuplicateMni,
				CutMni,
				CopyMni,
				PasteMni
			});
        }
    }
}
