/*
 * Sets up a smart list of archived price lists with one preselected key and a trimmed context
 * menu, and adds the caller's flags.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Interface.ITables;
using SLFlags = Core.MP.Model.SmartListModel.SLFlags;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class ArchivedPriceListSLModel : Core.MP.Model.SmartListModel
    {
        [NotNull]
        internal IXm8State Xm8State;
        public ArchivedPriceListSLModel(
            [NotNull] IXm8State xm8State,
            [CanBeNull] string selVal,
            SLFlags flags)
        {
            Xm8State = xm8State;
            // A value that names no existing archived price list becomes an empty string, so the
            // list opens with a blank selection.
            if (!Xm8State.Xm8Tables.ArchivedPriceList.Exists(selVal))
                selVal = "";
            SelectedKeys.Clear();
            SelectedKeys.Add(new[] { selVal ?? string.Empty });

            RemoveOptions(new List<ContextMenuController>
            {
                CopyMni,
                CutMni,
                PasteMni,
                DuplicateMni
            });
            // The flags are combined with OR, so the caller's flags can only add bits and never
            // clear SuppressKey or SuppressBlank.
            Flags |= SLFlags.SuppressKey | SLFlags.SuppressBlank;
            Flags |= flags;
        }
    }
}
