/*
 * Sets up a selection list of sketch templates. The flags always include SL_NO_IN_USE_CHECK, Edit
 * and the clipboard and duplicate options are removed, and OK/Cancel stay only when showOkCancel
 * is true. SktTempKeys converts between SelectedKeys, where each entry is an object array, and
 * SketchTemplateKeyItem names, using the first element of each key. The constructor sets
 * WaitingForData and asks the SketchTemplate table whether selVal exists. SketchTemplateCode is
 * set when that callback runs.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.MP.Model;
using Core.Sys.ButtonControllers;
using Core.Sys.ScaledXML;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.MP.Global.Model
{
    public class SketchTemplateSLModel : SmartListModel
    {
        #region [Props]
        public Boolean          FilterSystem            { get; set; }
        [NotNull] internal IXm8State Xm8State           { get; set; }
        public String           SketchTemplateCode      { get; internal set; }
        public Document         SKetchTemplateDoc       { get; internal set; }

        /// <summary>
        /// The getter builds a new list on each read, so editing the returned list does not change
        /// the selection; assign a list back to change it.
        /// </summary>
        public List<SketchTemplateKeyItem> SktTempKeys
        {
            get
            {
                List<SketchTemplateKeyItem> strSktTmpKeys = new List<SketchTemplateKeyItem>();
                SketchTemplateKeyItem        sktTemp;
                foreach (object[] keyObj in SelectedKeys)
                {
                    sktTemp = new SketchTemplateKeyItem();
                    // Only the first key element is read, through ToString.
                    sktTemp.Name = keyObj[0].ToString();
                    strSktTmpKeys.Add(sktTemp);
                }
                return strSktTmpKeys;
            }
            set
            {
                // The selection is cleared even when value is null, so assigning null empties it.
                SelectedKeys.Clear();
                if (value != null)
                {
                    foreach (SketchTemplateKeyItem sktTemp in value )
                    {
                        SelectedKeys.Add(new object[] { sktTemp.Name });
                    }
                }
            }
        }
        #endregion [Props]

        #region [cTor]
        public SketchTemplateSLModel([NotNull] IXm8State xm8State, String selVal, [NotNull] SLFlags flags, Boolean showOkCancel)
        {
            Xm8State = xm8State;
            FilterSystem = false;

            // SL_NO_IN_USE_CHECK is added to whatever flags are passed, so callers cannot switch it off.
            Flags = flags | SLFlags.SL_NO_IN_USE_CHECK;
            if (showOkCancel)
            {
                RemoveButtons(new List<ButtonController> { EditButton });
            }
            else
            {
                RemoveButtons(new List<ButtonController> { EditButton, OkButton, CancelButton });
            }

            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });

            // Now try to determine whether the saved name is on the myList.
            WaitingForData = true;

            // If the name already exists, SketchTemplateCode becomes empty and the selection is
            // cleared; otherwise selVal is kept as the code. Until the callback runs,
            // SketchTemplateCode stays null.
            Xm8State.Xm8Tables.SketchTemplate.ExistsAsync(selVal, (exists, isSystem) =>
            {
                if (exists)
                {
                    SketchTemplateCode = "";
                    SelectedKeys.Clear();
                }
                else
                {
                    SketchTemplateCode = selVal;
                }
            });
        }
        #endregion [cTor]
    }
}
