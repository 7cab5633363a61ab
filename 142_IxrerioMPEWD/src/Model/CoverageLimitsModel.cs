/*
 * Holds the coverage limits list in a fixed read-only form, keeping the EDPL passed in, its
 * CoverageLimitInfo and the Xm8State taken from Edpl.ED. The constructor gathers every list button
 * to hide into one list and removes them in a single call. It also drops the copy, cut, duplicate,
 * paste, select-all and count menu entries. Finally it marks the list read-only and opens a popup
 * on double-click.
 */
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Interface.ITables;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class CoverageLimitsModel : SmartListModel
    {
        
        internal IXm8State Xm8State { get; set; }
        public bool HasChanges { get; internal set; }

        internal CoverageLimitInfo CovLimitInfo { get; set; }
        internal EDPL Edpl { get; set; }

        internal VoidDelegate ViewRefresh;

        public bool FromInspection { get; set; }

        public CoverageLimitsModel(EDPL edpl, CoverageLimitInfo covLimitInfo, bool fromInspection)
        {
            Edpl = edpl;
            CovLimitInfo = covLimitInfo;
            // Edpl and its ED must be non-null here, because Xm8State is read from them during
            // construction.
            Xm8State = Edpl.ED.Xm8State;
            FromInspection = fromInspection;

            // Data model used in both project and inspection wizards. Wizard buttons should vary, accordingly.

            var controllers = new List<ButtonController>
            {
                AddButton,
                DeleteButton,
                OkButton,
                OpenButton,
                ViewButton
            };

            // Cancel is hidden only when the model is built for inspection; otherwise it stays in
            // the list.
            if (fromInspection)
            {
                controllers.Add(CancelButton);
            }
            
            // When the estimate reports a read-only status, Edit joins the hidden buttons as well.
            if (Edpl.ED.IsReadOnlyStatus())
            {
                controllers.Add(EditButton);
            }

            RemoveButtons(controllers);
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, DuplicateMni, PasteMni, SelectAllMni, CountMni });

            Flags = SLFlags.SL_READ_ONLY | SLFlags.PopupDoubleClick;
        }
    }
}
