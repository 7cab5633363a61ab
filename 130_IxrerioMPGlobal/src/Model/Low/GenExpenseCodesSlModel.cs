using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model.Low {
/// <summary>
/// Smart list of expense codes that are picked from, never created or edited here. The buttons and
/// menu entries removed depend on whether it is opened for Galtavex or for estimating.
/// </summary>
public class GenExpenseCodesSlModel : Core.MP.Model.SmartListModel {
    public GenExpenseCodesSlModel([NotNull] IXm8State xm8State, bool isGaltavex) {
        Xm8State = xm8State;
        IsGaltavex = isGaltavex;
        
        // Remove/hide the Add and Edit buttons, since we cannot code a new
        // Expense Code or edit an existing Expense Code. If supported in
        // the future, this may change.
        if (isGaltavex) {
            // Galtavex workgroup repair level details
            RemoveButtons(
                buttonsToRemove: new List<ButtonController>() {
                    this.AddButton,
                    this.EditButton,
                    this.DeleteButton,
                    this.OpenButton,
                    this.EditButton,
                    this.ViewButton
                }
            );
        } else {
            // etimating workgroup repair level details
            RemoveButtons(
                buttonsToRemove: new List<ButtonController>() {
                    this.OpenButton,
                    this.EditButton,
                    this.ViewButton
                }
            );
        } // else estimating
        
        // Remove context menu commands completely that we will never use
        RemoveOptions(new List<ContextMenuController>() {
            this.CopyMni,
            this.CutMni,
            this.PasteMni
            , this.DuplicateMni
        });
    } // ctor

    public IXm8State Xm8State { get; set; }

    // Determine if we were called from an Estimating (false) or a Galtavex "billing repair codes" (true)
    public bool IsGaltavex { get; set; }

    public bool DialogResult { get; set; }
    public string SelectedCode { get; set; }
    public string SelectedDesc { get; set; }

    /// <summary>
    /// Loads the codes asynchronously. The list is filled and shown only when the server callback
    /// runs, so the data is not there yet when this method returns.
    /// </summary>
    public void RefreshSLData() {
        // Show the wait message
        WaitingForData = true;

        var xm8State = this.Xm8State;
        var tables = xm8State.CoreTables;

        var list = new List<GenExpenseCodesSlRow>();

        // Note that this is a delegate called when the items are received from the server
        // so although "SelectionItems" looks like a local variable it is not!
        tables.Lists.GetSelectionItemsAsync(ListsType.ExpenseCodes, SelectionItems => {
            #pragma warning disable 642
            // With no items, the wait flag is cleared and the method returns. The list is not
            // refreshed.
            if (SelectionItems == null) {
                base.WaitingForData = false;
                return;
            }
            #pragma warning restore 642

            var translator = this.Xm8State.Translator;
            // Each row keeps the raw code and description for lookup, plus translated display
            // text. The translator gets the code for both display values.
            list.AddRange(
                SelectionItems.Select(item => new GenExpenseCodesSlRow(
                    code: item.Code,
                    desc: item.Desc,
                    expenseCode: translator.ExpenseCodeToDisplay(item.Code),
                    expenseDesc: translator.ExpenseDescToDisplay(item.Code, item.Desc)
                ))
            );

            // Data has arrived from the server so we stop showing the wait message
            base.WaitingForData = false;
            // This refresh has to come after the rows are added. If nothing arrives, the list
            // keeps whatever it showed before.
            this.RefreshList(list);
        });
    } //Refresh_A_Data
} //GenExpenseCodesSLModel  
} // ns
