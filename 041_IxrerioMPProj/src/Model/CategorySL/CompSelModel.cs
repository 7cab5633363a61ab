/*
 * Shows a component selection smart list with code, description, unit, act and unit price columns.
 * The constructor only stores the name, flags, parameters and state. Columns, panels, buttons and
 * menus are set up by the virtual InitSmartList, and rows are loaded only when
 * SmartlistMadeVisible runs. Cancelling raises CloseForm with Cancel for the views to close.
 */
using System;
using System.Collections.Generic;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Enums;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model.CategorySL
{
    public class CompSelModel : SmartListModel {
        public CompSelModel(IXm8State xm8State, CategorySLParams param, string name, SLFlags flags
            , bool isDefaultSL, SmartListIDEnum smartListIdEnum)
          : base(smartListIdEnum) {
            Xm8State=xm8State;
            Params=param;
            _name=name;
            _isDefaultSL = isDefaultSL;
            _flags=flags;
           }

        private string _name;
        internal string Name => _name;

        private SLFlags _flags;
    
        protected CategorySLParams Params { get; private set; }
        protected IXm8State Xm8State { get; set; }

        protected SmartListColumn CodeCol { get; set; }
        protected SmartListColumn DescCol { get; set; }
        protected SmartListColumn UnitCol { get; set; }
        protected SmartListColumn ActCol { get; set; }
        protected SmartListColumn UnitPriceCol { get; set; }
        
        /// <summary>
        /// Columns are added first, then the panels are set. The Open button and the cut, copy,
        /// paste, duplicate, send-to and select-all menu items are removed. Finally the stored
        /// flags are merged in and the selection is cleared.
        /// </summary>
        protected virtual void InitSmartList() {
            InitColumn();
            ShowGroupPanel=false;
            ShowSearchPanel=true;
            ShowComboBox=false;
            ShowButtonsPanel=true;
            ButtonListDockingSide=ButtonListDockSide.Bottom;

            var rmv=new List<ButtonController>() { OpenButton };
            RemoveButtons(rmv);

            RemoveOptions(new List<ContextMenuController>() { CutMni,CopyMni,PasteMni,DuplicateMni,SendToMni,SelectAllMni });

            Flags|=_flags|SLFlags.SL_NONE; // NoContextSwtich: no such flag in 196, nothing reads it
            SelectedKeys=null;
        }
        private bool _isDefaultSL;

        /// <summary>
        /// Data loads here, on visibility, rather than at construction.
        /// </summary>
        public void SmartlistMadeVisible() {
            SetData();
        }

        /// <summary>
        /// Initializes each of the columns in Smart list.
        /// </summary>
        protected virtual void InitColumn() {

            // The widths below add up to 580: 115, 320, 45, 40 and 60.
            CodeCol=new SmartListColumn("Code", RS.EWD2_COMPONENT_CODE, typeof(string),  true, false, false,
                                        true, true, true);
            CodeCol.Width=115;
            ColumnsList.Add(CodeCol);

            DescCol=new SmartListColumn("Desc", RS.EWD2_DESCRIPTION, typeof(string), true, false, false, true, true, true);
            DescCol.Width=320;
            ColumnsList.Add(DescCol);

            UnitCol=new SmartListColumn("Unit", RS.EWD2_UNIT, typeof(string),  false, false, false, true, true, true);
            UnitCol.Width=45;
            ColumnsList.Add(UnitCol);

            ActCol=new SmartListColumn("Act", RS.EWD2_ACT, typeof(string), false, false, false, true,true,true);
            ActCol.Width=40;
            ColumnsList.Add(ActCol);

            UnitPriceCol = new SmartListColumn("UnitPrice", RS.EWD2_UNIT_PRICE, typeof(string), false, false, false, true,true,true);
            UnitPriceCol.Width = 60;
            ColumnsList.Add(UnitPriceCol);
        }

        internal event CategorySLModel.CloseFormDelegate CloseForm;

        /// <summary>
        /// Notifies views to close.
        /// </summary>
        /// <param name="result">OK or Cancel</param>
        protected void Close(Result result) {
            CloseForm?.Invoke(result);
        }
        /// <summary>
        /// Gets data to show in smart list.
        /// </summary>
        private void SetData() {
            // RefreshList is passed as the completion step that shows the fetched rows.
            GetData(RefreshList);
        }
        /// <summary>
        /// Notifies views to close.
        /// </summary>
        protected override void OnCancel() {
            // Cancelling asks the views to close with Cancel; CloseForm fires only if something
            // has subscribed.
            Close(Result.Cancel);
        }
    }
}
