/*
 * Extension methods on an estimate writer tab that make sure the estimate has a price list and
 * keep the tab's category list in step with it. OpenPriceListSmartList takes the
 * price-list-changing lock, then repeats a price list selection dialog until a price list is set
 * or the user accepts having none. Each dialog's callback releases the lock and routes the result
 * through OnPricelistSelected and OnYesNoForPriceList. SetCurrentPriceListUpdateCategoryCollection
 * compares the estimate's price list and filter with values cached on the tab and, when they
 * differ, fills the category collection once the category cache is ready.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.EDPL;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Core.Busi;
using Core.Busi.XactNet;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Data.Res;
using Core.Data.SollaTro;


namespace Ixrerio.MP.EWD.Presenter
{
    public static class MainTabPriceListExtensions
    {
        #region Fields (1)

        /// <summary>
        /// Owner key passed to both LockPriceListChanging and UnLockPriceListChanging, so the
        /// unlock calls here match the lock taken by this class.
        /// </summary>
        private const string PL_CHANGE_LOCK_ID = "MainTabPriceListExtensions";

        #endregion Fields

        #region Methods (4)


        // Public Methods (1)

        /// <summary>
        /// makes sure projects have a pl, gets a pl if it doesn't.
        /// </summary>
        public static void OpenPriceListSmartList([NotNull] this IEstimateWriterTab tab)
        {
            // wrap up continuation so it can be deferred
            Action Continue = () => OpenPLSmartListNoLockCheck(tab);

            // When this returns false, Continue is not run here; the lock call is left holding it.
            bool isReady = tab.EstDataPriceList.LockPriceListChanging(PL_CHANGE_LOCK_ID, Continue);

            if (isReady)
                Continue();
        }

        // Private Methods (3)

        /// <summary>
        /// makes sure projects have a pl, gets a pl if it doesn't.
        /// Callers must hold the price list changing lock.
        /// </summary>
        private static void OpenPLSmartListNoLockCheck([NotNull] IEstimateWriterTab tab)
        {
            var edpl = tab.EstDataPriceList;
            // Set while no selection dialog is pending, so the loop below opens only one dialog at
            // a time.
            bool isComplete = true;

            // With a price list already present or an empty one already accepted, the loop is
            // skipped, so the lock is released here instead of in a dialog callback.
            if (!String.IsNullOrEmpty(edpl.ED.Prm.PriceList) || tab.EstDataPriceList.ED.UserConfirmedEmptyPL)
                edpl.UnLockPriceListChanging(PL_CHANGE_LOCK_ID);

            // Repeats until a selection or confirmation sets one of these two values; a failed
            // selection that the user does not accept opens the dialog again.
            while (String.IsNullOrEmpty(edpl.ED.Prm.PriceList) && !tab.EstDataPriceList.ED.UserConfirmedEmptyPL)
            {
                var info = edpl.ED.Info;
                var profilecode = info.ProfileCode;
                var projectcode = info.ProjCode;

                if (isComplete)
                {
                    isComplete = false;

                    var dialogs = EstimateDialogs.GetInstance(profilecode, projectcode);
                    dialogs.SelectPriceListAsync(edpl,
                        (PriceListChangerEventArgs plChangerArgs) =>
                        {
                            // The lock is released on every dialog result, before the result is
                            // handled.
                            edpl.UnLockPriceListChanging(PL_CHANGE_LOCK_ID);
                            tab.OnPricelistSelected(plChangerArgs);
                            isComplete = true;
                        });
                }
            }

            tab.FinishRefresh();
        }

        private static void OnPricelistSelected(this IEstimateWriterTab tab, PriceListChangerEventArgs changeArgs)
        {
            // A failed selection prompts the user to continue without a price list, unless all
            // windows are being closed.
            if (!changeArgs.Success && !GlobalWindowManager.CloseAllWindowsOverride)
            {
                var info = tab.EstDataPriceList.ED.Info;
                var profilecode = info.ProfileCode;
                var projectcode = info.ProjCode;
                EstimateDialogs.GetInstance(profilecode, projectcode).AskYesNoQuestion(RS.EW2_EST_WO_PL, tab.OnYesNoForPriceList);
            }
            else
            {
                // Setting the flag ends the selection loop in OpenPLSmartListNoLockCheck.
                tab.EstDataPriceList.ED.UserConfirmedEmptyPL = true;
                tab.FinishRefresh();
            }
        }

        private static void OnYesNoForPriceList(this IEstimateWriterTab tab, bool answeredYes)
        {
            // A "no" leaves the flag unset, so the selection loop keeps going.
            if (answeredYes)
            {
                tab.EstDataPriceList.ED.UserConfirmedEmptyPL = true;
                tab.FinishRefresh();
            }
        }


        public static void SetCurrentPriceListUpdateCategoryCollection(this IEstimateWriterTab tab, 
            BatchObservableCollection<CategoryInfo> categoryCollection)
        {
            if (categoryCollection == null)
                throw new ArgumentNullException("categoryCollection", "parameter must be initialized");

            var edpl = tab.EstDataPriceList;
            // Stays empty when a price list object is loaded but has no document.
            string estPL = String.Empty;

            if (edpl.PL != null)
            {
                if (edpl.PL.PLDoc != null)
                    estPL = edpl.PL.PLDoc.PLInfo.Name;
            }
            else
                estPL = edpl.ED.Prm.PriceList;
            
            // if the pricelist has not changed, do nothing
            string estPreferredFilter = tab.CurrentPricelistFilter;

            // Refreshes when the tab's cached list or filter is empty or differs. For example,
            // cached "A" against estimate "B" refreshes. An empty estPL is cached too, so every
            // later call refreshes again.
            if (String.IsNullOrEmpty(tab.CurrentPriceList) || estPL != tab.CurrentPriceList || String.IsNullOrEmpty(estPreferredFilter) || edpl.ED.Prm.PLFilterSelection != estPreferredFilter)
            {
                tab.CurrentPriceList = estPL;
                tab.CurrentPricelistFilter = edpl.ED.Prm.PLFilterSelection;

                // it has changed, BUT, we need to wait for the update if this is a TAM
                // we want to wait until all of the Categories are Cached
                Action ResetCategories = () => tab.ResetCategoryCollection(categoryCollection);

                // TAM estimates cache all category lists first. Others build the valid-category
                // cache for the Discount, P and U labels. Either way the collection is reset only
                // in the callback.
                if (edpl.ED.IsTAM)
                    edpl.CacheAllCategoryListsAsync(ResetCategories);
                else
                    edpl.GenerateValidCategoriesCacheAsync(LabelFilters.Discount | LabelFilters.P | LabelFilters.U, ResetCategories);
            }
        }




        public static void ResetCategoryCollection(this EDPL edpl, BatchObservableCollection<CategoryInfo> categoryCollection)
        {
            CategoryList validList;

            // Online contents use the contents category cache, reset first so the list is rebuilt.
            // Otherwise the UI's LIN label filter selects the categories.
            if (edpl.ED.Xm8State.IsXactContentsOnline)
            {
                edpl.ResetValidContentsCategoriesCache();
                validList = edpl.GetValidContentsCategoriesList();
            }
            else // use the LINLabelFilters
            {
                var linFilters = edpl.ED.UI.LINLabelFilter;
                validList = edpl.GetValidCategoriesList(linFilters);
            }

            // Notifications stay off while the collection is cleared and refilled, so listeners
            // are not told about each item.
            categoryCollection.SuppressNotifications();
            categoryCollection.Clear();
            categoryCollection.AddRange(validList);
            categoryCollection.StopSuppressingNotifications();
        }

        public static void ResetCategoryCollection(this IEstimateWriterTab tab, BatchObservableCollection<CategoryInfo> categoryCollection)
        {
            // Tab form of the reset, used as the callback in
            // SetCurrentPriceListUpdateCategoryCollection.
            ResetCategoryCollection(tab.EstDataPriceList, categoryCollection);
        }




        #endregion Methods
    }
}
