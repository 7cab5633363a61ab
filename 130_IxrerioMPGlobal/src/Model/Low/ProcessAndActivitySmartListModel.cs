using System.Collections.Generic;
using Ixrerio.Data.SmartListRows;
using Core.Data;
using Core.MP;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model.Low {
/// <summary>
/// Read-only pick list of processes or activities. Add, edit, delete, open and view are removed in
/// every mode.
/// </summary>
public class ProcessAndActivitySmartListModel : Core.MP.Model.SmartListModel {
    public ProcessAndActivitySmartListModel([NotNull]IXm8State xm8State, 
                                            [CanBeNull]string process,
                                            [NotNull]bool isGaltavex) {
        // A null process selects the Processes list, and any non-null process selects its Activities.
        this.ListType = process == null ? ListTypeEnum.Process: ListTypeEnum.Activity;
        this.Process = process;
        this.IsGaltavex = isGaltavex;
        this.Xm8State = xm8State;

        // Restrict Operations
        RemoveButtons( 
            buttonsToRemove: new List<ButtonController>() {
                this.AddButton,
                this.EditButton,
                this.DeleteButton,
                this.OpenButton,
                this.ViewButton
            }
        );

        RemoveOptions(new List<ContextMenuController>() {
            this.CopyMni,
            this.CutMni,
            this.PasteMni,
            this.DuplicateMni
        });
    } // ctor

    [NotNull]
    public IXm8State Xm8State { get; set; }

    public ListTypeEnum ListType { get; set; }

    [NotNull]
    public string Process { get; set; }

    // Determine if we were called from an Estimating (false) or a Galtavex "billing repair codes" (true)
    public bool IsGaltavex { get; set; }

    public bool DialogResult { get; set; }

    /// <summary>
    /// Rows come from the caller, and this model does not load data itself.
    /// </summary>
    public void RefreshSLData([NotNull]List<ProcessAndActivitySlRow> list) {
        RefreshList(list);
    }
} // ProcessAndActivitySLModel
} // ns
