/*
 * Coordinates an estimate screen: it is connected to an IEstimateView and item storage, exposes an
 * IEstimateNavigator, and offers paired enter and finish calls for modes such as item selection,
 * item and price editing, text and voice notes, similar item search, overview and macro selection.
 * It also receives view change events through IViewChangeListener.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared;

namespace EldeRex.Estimate.Interfaces
{
    public interface IEstimateManager : IViewChangeListener
    {
        int ContentHolderResId { get; }
        int LayoutResId { get; }

        IEstimateNavigator Navigator { get; }
        IEstimateView View { get; }

        /// <summary>
        /// OnConnect receives the view and the item storage, while OnDisconnect takes no arguments.
        /// </summary>
        void OnConnect(IEstimateView view, IRetainTransferItemStorage itemStorage);
        void OnDisconnect();
        void SaveState(Bundle outState);
        void SetupDefault();

        void OnBackButton();
        void OnSecondaryBackButton();

        void ToggleDetails();
        void EnterItemSelectionMode();
        void ExitItemSelectionMode();

        void EditItem(IRetainTransferItemStorage itemStorage);
        void FinishEditingItem();

        void EditItemPrice(string activity);
        void FinishEditingPrice();

        /// <summary>
        /// Both note entry calls default itemDoc to null.
        /// </summary>
        void EnterItemTextNote(TransferItemDoc itemDoc = null);
        void FinishItemTextNote();
        void EnterVoiceNotes(TransferItemDoc itemDoc = null);
        void FinishVoiceNotes();

        void SearchSimilarItems(string searchTerm);
        void FinishSearchingSimilarItems();
		void FindRelatedItems(string catSel, string catDocCode);

		bool ClearState();

        /// <summary>
        /// Both overview calls return a nullable int, so callers must handle null.
        /// </summary>
        int? EnterOverview();
        int? ExitOverview();

        /// <summary>
        /// addCurrentToStack defaults to true when omitted.
        /// </summary>
        void EnterSelectMacro(List<TransferItemDoc> selectedItems, bool addCurrentToStack = true);

		void EnterInventoryNote(int RefItemID, IEnumerable<int> currentlySelectedGroups);

		void InvalidateToolbars();
	}
}
