/*
 * Lets the user filter suggested items by loss type and room type using two spinners in a dialog
 * with an OK button. Initialize fills both spinners from the suggested items view model and shows
 * the current choices. Each pick is written straight back to the model, so nothing is left to
 * apply on close. Every dismissal raises the positive-button dialog event.
 */
using System;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.Project.ItemEntry.SuggestedItems;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using Ixdalor.Helpers.States;

namespace EldeRex.Items.Search
{
    public class SuggestedItemsFilterDialog: XactDialogFragment, VelroFenSpinnerListener
    {
        private XactSpinner _typeOfLoss;
        private XactSpinner _roomType;
        private SuggestedItemsViewModel _suggestedItemsViewModel;

        public SuggestedItemsFilterDialog(string title)
            : base(Resource.Layout.dialog_suggested_items, title, RS.OK)
        {}

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);
            // Reuses an existing view model when Initialize runs again, so earlier choices are
            // kept.
            _suggestedItemsViewModel = _suggestedItemsViewModel ?? ModelManager.CurrentProjectModel.ItemModelFactory.CreateSuggestedItemsViewModel();

            _typeOfLoss = view.FindViewById<XactSpinner>(Resource.Id.typeOfLossSpinner);
            // The same spinner is titled as estimate type or as loss type, depending on the
            // contractor flag.
            _typeOfLoss.Title = _suggestedItemsViewModel.IsContractorType? RS.TYPE_OF_ESTIMATE : RS.TYPE_OF_LOSS;
            // Puts a leading no-selection entry ahead of the loss type descriptions.
            _typeOfLoss.SetOptions(_suggestedItemsViewModel.GetTypesOfLossList().Select(lossTypeData => lossTypeData.Desc).ToArray(), SpinnerSelectionState.HasInitialDeselectedOption, XactSpinner.NoSelectionString);
            _typeOfLoss.SetSelection(_suggestedItemsViewModel.GetSelectedTypeOfLoss());
            _typeOfLoss.SetListener(this);

            _roomType = view.FindViewById<XactSpinner>(Resource.Id.roomTypeSpinner);
            _roomType.Title = RS.ROOM_TYPE;
            _roomType.SetOptions(_suggestedItemsViewModel.GetPossibleRoomTypes());
            _roomType.SetSelection(_suggestedItemsViewModel.GetSelectedGroupString());
            _roomType.SetListener(this);
            // The room type spinner is shown only when the model reports one room selected.
            _roomType.SetVisibility(_suggestedItemsViewModel.HasOneRoomSelected());
        }

        public void OnDeselected(XactSpinner view)
        {
            //Do Nothing
        }

        public void OnItemSelected(XactSpinner view, string value, int position)
        {
            if (view == _typeOfLoss)
            {
                // The spinner returns display text, so the loss type is looked up again by Desc;
                // the first entry with a matching description is used.
                var lossTypeData = _suggestedItemsViewModel.GetTypesOfLossList().FirstOrDefault(lossType => lossType.Desc == value);
                _suggestedItemsViewModel.SetSelectedTypeOfLoss(lossTypeData.Code, lossTypeData.UntranslatedDesc);
            }else if (view == _roomType)
            {
                _suggestedItemsViewModel.SetRoomType(value);
            }
        }

        override protected void OnPositiveButton(System.Object sender, System.EventArgs e)
        {
            Dismiss();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // Raised before the base dismissal and on every dismissal, not only after OK.
            TriggerEvent(DialogEventPositiveButton);
            base.OnDismiss(dialog);
        }
    }
}
