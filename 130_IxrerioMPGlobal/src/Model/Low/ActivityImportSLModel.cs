/*
 * Configures a smart list for choosing process activity records to import, trimming its buttons
 * and context menu by two flags: whether the comp type is Galtavex and whether OK and Cancel are
 * shown. Open and View are removed in every case. Rows arrive later through RefreshSLData, and
 * chosen records are kept in SelectedRecords.
 */
namespace Ixrerio.MP.Global.Model.Low
{
    using System.Collections.Generic;

    using Core.MP.Model;
    using Core.Sys;
    using Core.Sys.ButtonControllers;

    using Ixrerio.Data.SmartListRows;
    using Ixrerio.Interface.ITables;

    using ProcessActivityRecord = Ixrerio.Interface.ITables.ProcessActivityRecord;

    public class ActivityImportSLModel : SmartListModel
    {
        public IXm8State State { get; private set; }
        /// <summary>
        /// A public callback field that is not invoked anywhere in this class.
        /// </summary>
        public VoidDelegate SLSelectionChanged;
        public bool IsGaltavexCompType { get; private set; }
        public List<ProcessActivityRecord> SelectedRecords { get; set; }

        public bool DialogResult { get; set; }

        public ActivityImportSLModel(IXm8State xm8State, bool isGaltavexCompType, SLFlags flags, bool showOKCancel)
        {
            State = xm8State;
            IsGaltavexCompType = isGaltavexCompType;

            Flags = flags;

            SelectedRecords = new List<ProcessActivityRecord>();

            // The Galtavex comp type is read-only, so Add, Edit and Delete and Select All are
            // removed. OK and Cancel stay only when showOKCancel is set.
            if (IsGaltavexCompType)
            {
                if (showOKCancel)
                {
                    RemoveButtons(new List<ButtonController> { OpenButton, ViewButton, AddButton, EditButton, DeleteButton });
                }
                else
                {
                    RemoveButtons(new List<ButtonController> { OpenButton, ViewButton, AddButton, EditButton, DeleteButton, OkButton, CancelButton });
                }
                RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni, SelectAllMni });
                
            }
            else
            {
                // Other comp types keep Add, Edit, Delete and Select All. They lose only Open and
                // View, plus OK and Cancel when showOKCancel is off; copy, cut, paste and
                // duplicate are removed either way.
                if (showOKCancel)
                {
                    RemoveButtons(new List<ButtonController> { OpenButton, ViewButton });
                }
                else
                {
                    RemoveButtons(new List<ButtonController> { OpenButton, ViewButton, OkButton, CancelButton });
                }

                RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });
            }
        }

        /// <summary>
        /// Passes the rows straight to RefreshList.
        /// </summary>
        public void RefreshSLData(List<ActivityImportSLRow> list)
        {
            RefreshList(list);
        }
    }
}
