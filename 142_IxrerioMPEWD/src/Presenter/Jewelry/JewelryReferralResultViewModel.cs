/*
 * View model for a dialog that lists the jewelry items returned in a quote and lets the user
 * choose a grouping for each one and add the checked items to the estimate. The constructor
 * collects the groupings from the information provider, sizes the combo box from the longest
 * grouping text, and turns every item document into a JewelryResultItem. Items that processed
 * without error go to JewelryResultItems and the rest go to UnpriceableItems. AddToEstimate checks
 * the user's selections before it starts an asynchronous sequence that adds each checked item
 * through the EDPL, then restores the UI exchange and refreshes the estimate.
 */
using System;
using System.Linq;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public class JewelryReferralResultViewModel : PresenterDialog<JewelryReferralResultModelStub>
    {
        private readonly EDPL _edpl; //This is the application EDPL, it can be accessed statically, but global variables are avoided, so we pass the EDPL for the one we created from the presenter.
        private readonly IJewelryInformationProvider _jewelryInfoProvider; //This is the estimate data adapter class... So the Adapter pattern. it adapts the EDPL to specifically handle jewelry referral projects...
        [Core.Sys.NotNull]
        public JewelryReferralResultViewModelTranslations Translations { get; private set; }

        public Action CloseAction { get; set; }
        public Action<Action> Dispatch { get; set; }
        public RelayCommand AddToEstimateCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Items whose processing reported errors; they are kept only for display and are never
        /// added to the estimate.
        /// </summary>
        public List<JewelryResultItem> UnpriceableItems { get; private set; }

        /// <summary>
        /// Items that processed without error; only checked entries here are added to the estimate.
        /// </summary>
        public ObservableCollection<JewelryResultItem> JewelryResultItems { get; set; }
        /// <summary>
        /// Company name from the quote's admin info, passed along with every added item.
        /// </summary>
        readonly private string _companyName;
        public JewelryReferralResultViewModel([Core.Sys.NotNull]IJewelryInformationProvider jewelryInfoProvider, EDPL edpl, [Core.Sys.NotNull]JewelryQuoteDoc returnDoc, [Core.Sys.NotNull] Action<Action> dispatch) : base(new JewelryReferralResultModelStub())
        {

            Translations = new JewelryReferralResultViewModelTranslations();
            Dispatch = dispatch;
            _jewelryInfoProvider = jewelryInfoProvider; //the parameters should never be null (they should be zero version of the doc, even if referral info/options exist for the project);
            _edpl = edpl;
            _companyName = returnDoc.AdminInfo.CompanyName;
            JewelryResultItems = new ObservableCollection<JewelryResultItem>();
            UnpriceableItems = new List<JewelryResultItem>();
            AddToEstimateCommand = new RelayCommand(AddToEstimate);
            CancelCommand = new RelayCommand(Close);

            // The list starts with the placeholder entry so the combo box opens on the
            // select-a-room hint; GetGroupingPaths then fills it by reference from the root group.
            var rooms = new List<JewelryReferralResultItemComboBoxData> {JewelryResultItem.SELECT_A_ROOM_HINT};
            GroupMarks groups = new GroupMarks();
            jewelryInfoProvider.GetGroupingPaths(jewelryInfoProvider.RootGrpID, ref rooms, ref groups);
            // Null entries count as length 0. Worked example: a longest grouping text of 15
            // characters gives 15 * 6 + 20 = 110 as the width hint.
            var maxRoomStringLength = rooms.Select(it => it == null ? 0 : it.ToString().Length).Max();
            InitializeItems(returnDoc, rooms, maxRoomStringLength * 6 + 20);
        }

        /// <summary>
        /// Walks the quote's items with the GetFirst/GetNext cursor; an empty Items collection adds
        /// nothing.
        /// </summary>
        private void InitializeItems([Core.Sys.NotNull]JewelryQuoteDoc returnDoc, List<JewelryReferralResultItemComboBoxData> groupings, int maxStringLengthAsHeuristicForUI)
        {
            var itm = new JewelryItemDoc();
            if (returnDoc.Items.GetFirst(itm))
            {
                do
                {
                    AddJewelryResultItemFromJewelryItemDoc(itm, groupings, maxStringLengthAsHeuristicForUI);
                }
                while (returnDoc.Items.GetNext(itm, out itm));
            }
        }

        /// <summary>
        /// Quoted and estimated cost both start at the quoted price, and every item starts checked
        /// for adding.
        /// </summary>
        public void AddJewelryResultItemFromJewelryItemDoc([Core.Sys.NotNull] JewelryItemDoc doc, List<JewelryReferralResultItemComboBoxData> rooms, int maxRoomStringLength)
        {
            var jis = doc.Setting;
            var resultItem = new JewelryResultItem
            {
                AddToEstimate = true,
                Description = (jis.Description),
                QuotedCost = jis.Price,
                EstimatedCost = jis.Price,
                LineItemID = doc.ID,
                JewelryItemType = jis.Type,
                Note = CleanUpNote(jis.Note),
                Rooms = rooms,
                IsFromEstimate = false,
                ERSErrorMessage = jis.Errors,
                MaxRoomLength = maxRoomStringLength,
            };

            // If the grouping the line item already belongs to appears in the room list, the item
            // is marked as coming from the estimate and that room is preselected.
            int groupingID = _jewelryInfoProvider.GetGroupingIDForItem(resultItem.LineItemID);
            if (null != rooms)
            {
                var selectedRoomInList = rooms.Where(room => room != null && room.ID == groupingID);
                resultItem.IsFromEstimate = selectedRoomInList.Any();
                if (resultItem.IsFromEstimate)
                {
                    // The Where query is deferred, so FirstOrDefault evaluates it only when
                    // Dispatch runs this action.
                    SysAction.RunAction(Dispatch, () => resultItem.SelectedRoom = selectedRoomInList.FirstOrDefault());
                }
            }

            // Items are split by their processing-error state: error-free items become selectable,
            // the others are listed as unpriceable.
            if (resultItem.NoErrorOccurredInProcessing)
            {
                JewelryResultItems.Add(resultItem);
            }
            else
            {
                UnpriceableItems.Add(resultItem);
                // Turns literal backslash-n pairs into real line breaks; the change reaches the
                // list because the same object was just added to it.
                resultItem.ERSErrorMessage = resultItem.ERSErrorMessage.Replace("\\n", "\n"); //fix display bug for PDL sending "\n"
            }
        }

        /// <summary>
        /// Null passes through unchanged; only the exact upper-case "&lt;BR&gt;" tag is replaced
        /// with a line break.
        /// </summary>
        private static string CleanUpNote(string oldNote)
        {
            if (null == oldNote)
            {
                return null;
            }
            return oldNote.Replace("<BR>", "\n");
        }

        /// <summary>
        /// UIExchange is cleared while the items are added and put back in the final step. The
        /// per-item callback calls completer.Continue only after the add reports back and its stats
        /// have been sent.
        /// </summary>
        private void AddSelectedItemsToEstimate()
        {
            if (null == JewelryResultItems)
            {
                return;
            }

            var uiExchangeParam = _edpl.ED.UIExchange;
            _edpl.ED.UIExchange = null; //kludge: to surpress the EDPLAddItemWithExchange critical error occurring.
            ((AsyncTask)AsyncTask.Begin().ForEach(JewelryResultItems.Where(item => null != item && item.AddToEstimate), (item, completer) =>
            {
                Action<AddedItemStatDoc> completerWrapper = ais =>
                {
                    SearchProcessor.SendItemAddedStats(ais);
                    completer.Continue();
                };
                // AddToEstimate calls this only when no checked item still has the placeholder
                // selected, so SelectedRoom.ID is a real grouping here.
                _edpl.AddJewelryReferralItem(completerWrapper, _companyName, item.JewelryItemType, item.LineItemID,
                    item.SelectedRoom.ID, item.Description, item.EstimatedCost, item.Note);
            }
            ))
            .Next(completer =>
            {
                // Keeps a UIExchange that was set during the adds; otherwise restores the one
                // saved before them.
                _edpl.ED.UIExchange = _edpl.ED.UIExchange ?? uiExchangeParam; //put the param back in for future use
                if (null != _edpl.ED.UIExchange)
                {
                    _edpl.ED.UIExchange.Refresh(CommunicateMessage.MAIN_INSURER);
                }
                // After the adds, the estimate's messenger receives a refresh message so the
                // estimate view updates.
                var uiMessenger = EstimateMessenger.GetMessenger(_edpl.ED);
                uiMessenger.Send(new XCRefreshMessage(true));
            })
            .Start();
        }

        /// <summary>
        /// Checked items still on the placeholder are flagged first. If nothing is checked, the
        /// user is asked to confirm and the answer goes to NothingWasCheckedResponder. If any
        /// checked item lacks a room, the method returns with the dialog open; otherwise the adds
        /// are started and the dialog is closed.
        /// </summary>
        public void AddToEstimate()
        {
            if (null == JewelryResultItems) //something went wrong forget adding the items check the outer logic, call for help etc.
            {
                return;
            }

            var checkedItems = JewelryResultItems.Where(jit => null != jit && jit.AddToEstimate);
            var checkedItemsWithNoSelection = checkedItems.Where(jit => null == jit || jit.SelectedRoom == JewelryResultItem.SELECT_A_ROOM_HINT);
            foreach (var item in checkedItemsWithNoSelection)
            {
                // Only checked items still on the placeholder have this flag cleared; items with a
                // real room are left as they are.
                item.DontShowSelectARoomIsValidOrTheyHaveNotYetClickedAddToEstimate = false;
            }
            if (!checkedItems.Any())
            {
                AskYesNoQuestion(RS.ARE_YOU_SURE_YOU_DONT_WANT_TO_ADD_THE_UNCHECKED_ITEMS, NothingWasCheckedResponder);
                return;
            }

            if (!checkedItemsWithNoSelection.Any()) //none are null (user has selected a room for the items he has decided to add to the estimate.) We can go ahead and add them, knowing that they have all had rooms selected.
            {
                AddSelectedItemsToEstimate();
                Close();
            }
        }

        /// <summary>
        /// A true answer leaves the dialog open so the user can check items; false closes it
        /// without adding anything.
        /// </summary>
        private void NothingWasCheckedResponder(bool doTheyWantToGoBackAndAddItems)
        {
            if (false == doTheyWantToGoBackAndAddItems)
            {
                Close();
            }
        }


        /// <summary>
        /// Also bound to CancelCommand; if no CloseAction has been set, nothing happens.
        /// </summary>
        public void Close()
        {
            if (null != CloseAction)
            {
                CloseAction();
            }
        }

        /// <summary>
        /// All setup happens in the constructor, so nothing is left to do here.
        /// </summary>
        public override void Initialized()
        {

        }
    }
}
