/*
 * Binds a ContactFieldState to a contact control and turns the control's callbacks into state
 * changes or listener events. A saved contact replaces the state's value directly, without a
 * saver, and raises ValChanged. A permission request is packed into a Bundle under PermissionKey
 * and PhoneNumberKey and passed to the event listener as a field click. Bind must run first,
 * because every other member reads _fieldState.
 */
using System.Runtime.CompilerServices;
using Android.OS;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Shared.Project.Personnel;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class ContactViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IFieldStateViewHolder, XactContactControl.VelroFenContactControlListener, IErrorViewHolder
    {
        /// <summary>
        /// These are Bundle keys that the handler of the OnFieldClicked event reads when a
        /// permission request arrives.
        /// </summary>
        public const string PermissionKey = "Permission";
        public const string PhoneNumberKey = "PhoneNumber";

        public ContactViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            EventListener = eventListener;
            _contactControl = view.FindViewById<XactContactControl>(Resource.Id.contact_control_personnel);
        }

        private ContactFieldState _fieldState;
        public IState State { get { return _fieldState; } }
        public IFieldStateSaver Saver { get; private set; }
        public IFieldStateEventListener EventListener { get; private set; }
        private XactContactControl _contactControl;

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as ContactFieldState;
            if (_fieldState == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            _contactControl.ContactTitle = _fieldState.Title;
            _contactControl.Enabled = !_fieldState.ReadOnly;
            _contactControl.Id = _fieldState.ViewId;
            _contactControl.SetListener(this);
            // The lambda captures this holder, so after the view is rebound it reports the newest
            // _fieldState. The data is cast to string, so any non-string value throws
            // InvalidCastException.
            _contactControl.PermissionRequest = (permission, data) =>
            {
                Bundle bundle = new Bundle();
                bundle.PutString(PermissionKey, permission);
                bundle.PutString(PhoneNumberKey, (string)data);
                EventListener?.OnFieldClicked(_fieldState, bundle);
            };
            _contactControl.ReconnectDialogsIfNecessary();
            _contactControl.UpdateContactData(_fieldState.Val);
            ShowHideError();
        }

        public void ShowHideError()
        {
            if(string.IsNullOrEmpty(_fieldState.Error))
            {
                _contactControl.HideError();
            }
            else
            {
                _contactControl.ShowError(_fieldState.Error);
            }
        }

        /// <summary>
        /// Clears the error, stores the contact and raises ValChanged, even when the saved contact
        /// equals the current value.
        /// </summary>
        public void OnSave(ContactModel savedData)
        {
            _fieldState.Error = null;
            _fieldState.Val = savedData;
            _fieldState.ValChanged?.Invoke(_fieldState.Id);
        }
    }
}
