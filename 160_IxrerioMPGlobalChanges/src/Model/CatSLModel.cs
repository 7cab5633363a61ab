/*
 * A category picker list that fills its rows in one of two ways. Built with a CategoriesDoc and
 * isDataAvailable set, it turns each category into a CategoryRow of display code and description.
 * The shorter constructor leaves _cats null and _isDataAvailable false, so it asks Params._EDPL
 * for the valid content categories. Loading starts on a CoreThread from Initialized. On OK with
 * preloaded data, the codes of the selected rows land in SelectedCategories; any other OK goes
 * through the base PLCatModel.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model.CategorySL;
using Core.Data;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class CatSLModel : PLCatModel {
        private readonly bool _isDataAvailable;
        private readonly CategoriesDoc _cats;

        internal Result DialogResult { get; set; }
        internal new CategorySLParams CParams { get { return Params; } }
        public List<string> SelectedCategories = new List<string>();
        
        public CatSLModel(IXm8State xm8State, CategorySLParams param, SLFlags flags,
            List<object[]> selectedKeys)
            : base(xm8State, param, RS.EWD2_PL_CATS, flags, selectedKeys, false, false, true) {
            // DialogResult starts as Cancel; PVCatSelChangeModel.CatSLClosed treats any value but
            // OK as a cancel and moves focus back to the category box.
            DialogResult = Result.Cancel;
        }

        public CatSLModel(IXm8State xm8State, CategorySLParams param, CategoriesDoc cats, SLFlags flags, List<object[]> selectedKeys, bool isDataAvailable)
            : base(xm8State, param, RS.EWD2_PL_CATS, flags, selectedKeys, false, false, true) {
            DialogResult = Result.Cancel;
            _cats = cats;
            _isDataAvailable = isDataAvailable;
        }

        public void Initialized() {
            GetData(RefreshList);
        }

        protected override void GetData(Action<IEnumerable<SmartListRow>> onComplete) {
            // The onComplete argument is not used: SetData hands its rows to RefreshList itself,
            // whichever path it takes.
            CoreThread.Start("CatSLModel Set Data", SetData);
        }

        private void SetData() {
            if (_isDataAvailable) {
                // With preloaded data that is null or empty, RefreshList is never called, so the
                // list keeps whatever rows it had.
                if (_cats != null && _cats.Count > 0) {
                    var allSmartListRows = new List<SmartListRow>();
                    foreach (CategoryDoc  cat in _cats) {
                        allSmartListRows.Add(
                            new CategoryRow(
                                Xm8State.Translator.CatCodeToDisplay(cat.Code),
                                Xm8State.Translator.CatDescToDisplay(cat.Code, cat.Desc)));
                    }
                    RefreshList(allSmartListRows);

                }
            }
            else {
                // Without preloaded data the fetch is asynchronous;
                // GetValidContentsCategoriesListCompleted passes the result to GetDataHelper
                // together with RefreshList.
                Params._EDPL.GetValidContentsCategoriesListAsync(GetValidContentsCategoriesListCompleted);
            }
        }

        protected override void OnOk() {
            if (_isDataAvailable) {
                // GetSelectedRows may be unset, and then rows stays null and SelectedCategories
                // ends up empty after the Clear, yet the dialog still closes with OK.
                var rows = GetSelectedRows == null ? null : GetSelectedRows();
                SelectedCategories.Clear();
                if (rows != null) {
                    foreach (CategoryRow row in rows) {
                        SelectedCategories.Add(row.Code);
                    }
                }
                Close(Result.OK);
                return;
            }
            // The price-list path keeps the base OK handling.
            base.OnOk();
        }

        private void GetValidContentsCategoriesListCompleted(CategoryList data) {
            GetDataHelper(data, RefreshList);
        }
    }
}
