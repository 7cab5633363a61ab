/*
 * Defines a smart list of categories with a Code and a Desc column, bound to the list ID
 * XM8CategoryID. The constructor stores the state, parameters and flags and preselects one key.
 * InitColumn builds the two columns, whose names match the column names CategoryRow answers to.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.CategorySL {
    public class CategoryModel : SmartListModel {

        internal string Name { get; private set; }
        protected bool IsDefaultSL { get; set; }
        protected bool AllowAddingToPL { get; private set; }
        
        public Ixrerio.Interface.ITables.IXm8State Xm8State { get; set; }

        public SmartListColumn CodeCol { get; set; }
        public SmartListColumn DescCol { get; set; }
        protected CategorySLParams Params { get; set; }


        public CategoryModel(Ixrerio.Interface.ITables.IXm8State xm8State, CategorySLParams param, string name, bool allowAddingToPL,
            bool isDefaultSL)
            : base(SmartListIDEnum.XM8CategoryID) {
            Xm8State = xm8State;
            Params = param;
            Name = name;
            AllowAddingToPL = allowAddingToPL;
            IsDefaultSL = isDefaultSL;
            // Preselects one row whose single key value is param._defPos, so the list starts on
            // that entry.
            SelectedKeys = new List<object[]> { new object[] { param._defPos } };
        }

        /// <summary>
        /// The constructor adds no columns. ColumnsList gets them only when this runs, and each
        /// call appends two more.
        /// </summary>
        protected void InitColumn() {
            CodeCol = new SmartListColumn("Code", Ixrerio.Data.Res.RS.EWD2_CODE, typeof(String));
            CodeCol.Width = 75;
            ColumnsList.Add(CodeCol);

            DescCol = new SmartListColumn("Desc", Ixrerio.Data.Res.RS.EWD2_DESCRIPTION, typeof(String));
            DescCol.Width = 200;
            ColumnsList.Add(DescCol);
        }


    }
}
