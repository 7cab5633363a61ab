namespace Ixrerio.MP.Proj.Model
{
    using System;
    using Core.Sys;
    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Model for excel item import option dialog
    /// </summary>
    public class ImportOptionsModel : IModel
    {
        /// <summary> ctor </summary>
        /// <param name="isFileImport"> is import from excel file or from Gala table </param>
        /// <param name="xm8State"> state </param>
        public ImportOptionsModel(bool isFileImport, [NotNull()] IXm8State xm8State)
        {
            this.Xm8State = xm8State;
            this.IsFileImport = isFileImport;
        }

        /// <summary>
        /// Gets Whether it is file import or other import
        /// </summary>
        public bool IsFileImport { get; private set; }

        /// <summary>
        /// Gets state
        /// </summary>
        [NotNull()]
        public IXm8State Xm8State { get; private set; }

        /// <summary>
        /// Get Ui state
        /// </summary>
        /// <param name="onComplete">
        /// found or not found -> performSearch, highlightItems, highlightThreshold
        /// </param>
        public void GetUIState([CanBeNull()] Action<bool, bool, double> onComplete)
        {
            string usrcode = (string)this.Xm8State.UserCode;
            this.Xm8State.Xm8Tables.UserProfileData.GetAsync(
                usrcode
                , UserProfileDataType.ExcelImportOptions
                , delegate(bool success
                , byte[] bytes)
                {
                    bool performSearches = false, highlightItems = false;
                    double threshold = 0;
                    if (success == true)
                    {
                        ExcelImportOptionsDoc excelImportOptions = new ExcelImportOptionsDoc();
                        // Saved options are read only when the profile lookup succeeds; otherwise
                        // the callback gets false, false, 0.
                        excelImportOptions.Load(bytes, true);
                        performSearches = excelImportOptions.PerformSearches;
                        highlightItems = excelImportOptions.HighlightItems;
                        threshold = excelImportOptions.HighlightItemsAmount;
                    }
                    // The callback runs on both the found and not-found paths, and onComplete may
                    // be null.
                    SysAction.RunAction(onComplete, performSearches, highlightItems, threshold);
                }
                );
        }

        /// <summary>
        /// save ui state for excel import options to user data
        /// </summary>
        /// <param name="doSearch"> if perform searches is checked </param>
        /// <param name="doHighlight"> whether to highlight entries based on difference in value </param>
        /// <param name="threshold"> threshold value to highlight </param>
        public void SaveUIState(bool doSearch, bool doHighlight, double threshold)
        {
            ExcelImportOptionsDoc excelImportOptions = new ExcelImportOptionsDoc();
            string usrcode = (string)this.Xm8State.UserCode;

            this.Xm8State.Xm8Tables.UserProfileData.GetAsync(
                usrcode,
                UserProfileDataType.ExcelImportOptions,
                delegate(bool userDataExists, byte[] bytes)
                {
                    // The stored document is loaded first, so any fields this dialog does not edit
                    // keep their saved values when it is rewritten.
                    if (userDataExists == true)
                    {
                        excelImportOptions.Load(bytes, true);
                    }
                    excelImportOptions.PerformSearches = doSearch;
                    excelImportOptions.HighlightItems = doHighlight;
                    // The threshold is stored as 0 whenever highlighting is off, so a stale amount
                    // does not persist.
                    excelImportOptions.HighlightItemsAmount = (doHighlight == true) ? threshold : 0;
                    byte[] importDoc = null;
                    excelImportOptions.Save(out importDoc, true);

                    // The existence flag tells the table whether to update an existing profile row
                    // or add a new one.
                    bool? userDataExistsNullable = userDataExists;

                    this.Xm8State.Xm8Tables.UserProfileData.AddOrUpdateAsync(
                        userDataExistsNullable,
                        usrcode,
                        UserProfileDataType.ExcelImportOptions,
                        importDoc,
                        delegate(bool addOrUpdateSuccess)
                        {
                        }
                    );
                }
            );
        }
    }
}
