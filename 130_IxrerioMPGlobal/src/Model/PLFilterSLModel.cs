/*
 * Configures a smart list for picking a price-list filter in a fixed, read-only mode. The
 * constructor stores the shared state, seeds the selection with the passed value, clears the
 * tables' profile and builds the filter data. It then sets flags and removes buttons and
 * context-menu entries before anything else uses the model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;



namespace Ixrerio.MP.Global.Model
{
    /// <summary>
    /// PlSelection reads back the key that the constructor seeds, or whatever key the list later
    /// holds in that first slot.
    /// </summary>
    public class PLFilterSLModel : SmartListModel
    {
        [NotNull]
        internal IXm8State Xm8State { get; private set; }

        [NotNull]
        public string PlSelection
        {
            get
            {
                // The first selected key set holds the value; its first element is converted to a
                // string, and an empty string is returned when that set is null or has no
                // elements.
                object[] keys = this.SelectedKeys[0];
                return keys != null && keys.Length > 0 ? Convert.ToString(keys[0]) : string.Empty;
            }
        }

        [NotNull]
        internal PLFilterData PlFilterData { get; private set; }

        public PLFilterSLModel([NotNull] IXm8State xm8State, string selVal, [NotNull] SLFlags flags, bool showOkCancel)
            : base(SmartListIDEnum.XM8PriceListFilterID)
        {
            this.Xm8State = xm8State;

            // Leaves exactly one key set, holding the passed value, so PlSelection starts out
            // returning it.
            this.SelectedKeys.Clear();
            this.SelectedKeys.Add(new[] { selVal });

            this.Xm8State.Xm8Tables.SetProfile(null);

            this.PlFilterData = new PLFilterData(xm8State, null);

            // set flags BEFORE initializing VM so that SmartListVM correctly handles selection buttons state (i.e. calls SelectionChangedCommand())
            this.Flags = flags | SLFlags.SL_NO_EDIT | SLFlags.HIDE_INACTIVES;

            // With OK/Cancel shown, only Edit is removed; otherwise Edit, OK and Cancel are all
            // removed.
            if (showOkCancel)
                this.RemoveButtons(new List<ButtonController> { this.EditButton });
            else
                this.RemoveButtons(new List<ButtonController> { this.EditButton, this.OkButton, this.CancelButton });

            // Copy, cut, paste and duplicate are removed from the context menu.
            this.RemoveOptions(new List<ContextMenuController>
                                   {
                                       this.CopyMni, 
                                       this.CutMni, 
                                       this.PasteMni, 
                                       this.DuplicateMni
                                   });
        }
    }
}
