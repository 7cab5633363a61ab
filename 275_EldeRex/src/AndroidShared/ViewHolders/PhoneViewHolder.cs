/*
 * Shows a field's list of phone entries in a phone viewer control and turns taps into events for
 * the event listener, packing details into a Bundle under the key constants. Bind sets add-button
 * visibility and call-only mode from ReadOnly, then loads the phone list (an empty array when Val
 * is null), the view id and the error. A Delete option removes the entry, reads the remaining
 * phones back from the viewer and saves them through Saver.UpdateVal, raising ValChanged on
 * success. Any other option serialises the chosen phone to JSON. For Edit it also adds the phone's
 * index and the phone types on offer, and the edit itself is left to the event listener.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Newtonsoft.Json;
using Shared;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class PhoneViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenViewerListener,
        IErrorViewHolder
    {
        /// <summary>
        /// Bundle keys used by OnClick and OnOptionClick; the receiving side reads the values by
        /// these names.
        /// </summary>
        public const string PhoneIndexKey = "PhoneIndexKey";
        public const string PhoneJsonKey = "PhoneJsonKey";
        public const string PhoneOptionIdKey = "PhoneOptionIdKey";
        public const string AvailablePhoneTypesKey = "AvailablePhoneTypesKey";

        private PhoneFieldState _fieldState;
        private readonly XactPhoneViewer _phoneViewer;

        public PhoneViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _phoneViewer = view.FindViewById<XactPhoneViewer>(EldeRex.Resource.Id.phones);
            // The viewer listener is attached once here and not reset in Bind, so it stays in
            // place across rebinds.
            _phoneViewer.SetListener(this);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder

        public IState State
        {
            get { return _fieldState; }
        }

        public IFieldStateSaver Saver { get; private set; }

        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as PhoneFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            Saver = saver;

            // Read-only fields get no add button.
            _phoneViewer.ShowAddButton = !_fieldState.ReadOnly;
            _phoneViewer.CallOptionOnly = _fieldState.ReadOnly; //If read only, just do call activity
            // A null Val is replaced with an empty array so the viewer always receives an array.
            _phoneViewer.SetPhoneList(_fieldState.Val ?? new PhoneJSON[0]);

            _phoneViewer.Id = _fieldState.ViewId;
            ShowHideError();
        }

        #endregion //IFieldStateViewHolder

        #region VelroFenViewerListener

        public void OnClick(XactViewer view)
        {
            // The error is cleared on the state before the add request but not redrawn here. An
            // empty string is passed as the current phone type because there is no existing phone.
            _fieldState.Error = null;
            var bundle = new Bundle();
            bundle.PutStringArrayList(AvailablePhoneTypesKey, _phoneViewer.GetAvailablePhoneTypes(string.Empty));
            EventListener?.OnFieldClicked(_fieldState, bundle);
        }

        public void OnEntryClick(XactViewer view, XactTextViewWithOptions entry)
        {
            // In read-only mode tapping an entry does nothing here; otherwise it is handled
            // exactly like choosing Edit from the entry's options.
            if (_fieldState.ReadOnly)
            {
                return;
            }
            OnOptionClick(view, entry, XactPhoneViewer.Edit);
        }

        public void OnOptionClick(XactViewer view, XactTextViewWithOptions entry, int optionId)
        {
            // Delete is handled locally: the list saved is the viewer's content after removal, not
            // the field's Val.
            if (optionId == XactPhoneViewer.Delete)
            {
                _phoneViewer.Remove(entry);
                var updatedPhones = _phoneViewer.GetPhones();
                if (Saver.UpdateVal(_fieldState, updatedPhones))
                {
                    _fieldState.ValChanged?.Invoke(_fieldState.Id);
                }
            }
            else
            {
                var bundle = new Bundle();
                bundle.PutInt(PhoneOptionIdKey, optionId);
                var phone = _phoneViewer.GetPhone(entry);
                bundle.PutString(PhoneJsonKey, JsonConvert.SerializeObject(phone));
                if (optionId == XactPhoneViewer.Edit)
                {
                    _fieldState.Error = null;
                    // The index comes from GetIndexOfPhone, which matches by PhoneType, so the
                    // receiver learns which stored phone with that type is being edited, or -1 if
                    // none.
                    bundle.PutInt(PhoneIndexKey, GetIndexOfPhone(phone));
                    bundle.PutStringArrayList(AvailablePhoneTypesKey,
                        _phoneViewer.GetAvailablePhoneTypes(phone.PhoneType));
                }
                EventListener?.OnFieldClicked(_fieldState, bundle);
            }
        }

        #endregion //VelroFenViewerListener

        #region IErrorViewHolder

        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
            {
                _phoneViewer.ShowError(_fieldState.Error);
                return;
            }
            _phoneViewer.HideError();
        }

        #endregion //IErrorViewHolder

        #region Phone Updates

        private int GetIndexOfPhone(PhoneJSON phone)
        {
            // Returns the position of the first stored phone with the same PhoneType. For example,
            // stored types [X, Y] and a phone of type Y give 1, and a type not present gives -1.
            for (int i = 0; i < _fieldState.Val.Length; i++)
            {
                if (_fieldState.Val[i].PhoneType == phone.PhoneType)
                {
                    return i;
                }
            }
            return -1; //Not found
        }

        #endregion //Phone Updates
    }
}
