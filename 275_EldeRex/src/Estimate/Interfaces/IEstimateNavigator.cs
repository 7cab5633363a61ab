/*
 * Navigates the estimate screens as fragments: it exposes the current master fragment, the current
 * details fragment and all current fragments, saves its state to a Bundle, handles primary and
 * secondary back presses, changes sub-screens by tag, and launches dedicated screens with their
 * own arguments.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Estimate.Interfaces
{
    public interface IEstimateNavigator
    {
        Fragment CurrentMasterFragment { get; }
        Fragment CurrentDetailsFragment { get; }
        List<Fragment> CurrentFragments { get; }
        /// <summary>
        /// The master back navigation tags come as an enumerable of strings, next to an integer
        /// OverviewId.
        /// </summary>
        IEnumerable<string> MasterBackNavigationFragmentTags { get; }
        int OverviewId { get; }

        void OnSaveState(Bundle bundle);

        /// <summary>
        /// Both back handlers return a bool to the caller, and ClearOnBack takes no arguments.
        /// </summary>
        bool OnBackButton();
        bool OnSecondaryBackButton();
        void ClearOnBack();

        void ChangeSubScreen(string tag);
        void ChangeMasterSubScreen(string tag);

        void LaunchDefaultScreen();
        void LaunchDefaultDetailsScreen();

        void LaunchQuickReferenceScreen();
        void LaunchSelectMultipleQuickReferenceScreen();
        /// <summary>
        /// A sub-folder screen is described by its group id, name and depth.
        /// </summary>
        void LaunchSubFoldersScreen(int groupId, string groupName, int groupDepth);
        void LaunchPricelistSearch();
        /// <summary>
        /// isBulk defaults to false, while isAddMode has no default and must be passed.
        /// </summary>
        void LaunchItemOverviewScreen(bool isAddMode, bool isBulk = false);
        void LaunchPriceEditScreen(string activity);
        void LaunchCreateItemVoiceNote();
        void LaunchItemVoiceNote(TransferItemDoc itemDoc);
		/// <summary>
		/// The related item launcher and LaunchSelectMacro both default addCurrentToStack to true.
		/// </summary>
		void LaunchRelatedItem(string catSel, string catDocCode, bool addCurrentToStack = true);

		void LaunchSimilarItems(string searchTerm);
        void LaunchMacroDetails(string macroCode, string macroDesc, bool isUserMacro);
        void LaunchFilterContents();
        void LaunchRefSearchResults(string parentTopicCode, string parentTopicDescription);
        void LaunchSelectMacro(List<TransferItemDoc> selectedItems, bool addCurrentToStack = true);

        void LaunchTextNote(TransferItemDoc itemDoc);

        void LaunchInventoryNote(int RefItemID, IEnumerable<int> currentlySelectedGroups);
	}
}
