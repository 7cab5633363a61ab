/*
 * Binds an AddressFieldState to an address-list control inside a RecyclerView row. Taps are turned
 * into Bundles that go to the field event listener, using the key constants declared here. Bind
 * must run before any tap handler, because every handler reads _fieldState, and removal also reads
 * Saver. Removing an entry is the one action handled locally: the remaining list is written back
 * through Saver. Adding, editing, copying and any other option are handed to the listener.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Newtonsoft.Json;
using Shared;
using System;
using System.Collections.Generic;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
	public class AddressViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder, VelroFenViewerListener, IErrorViewHolder
	{
		/// <summary>
		/// Bundle keys shared with whatever handles OnFieldClicked, which reads these entries back
		/// out of the extra data.
		/// </summary>
		public const string AddressIndexKey = "AddressIndexKey";
		public const string AddressJsonKey = "AddressJsonKey";
		public const string AddressOptionIdKey = "AddressOptionIdKey";
		public const string FormattedAddressKey = "FormattedAddressKey";
		public const string AvailableAddressTypesKey = "AvailableAddressTypesKey";

		AddressFieldState _fieldState;
		XactAddressViewer _addressViewer;

		public AddressViewHolder(View view, IFieldStateEventListener eventListener)
			: base(view)
		{
			_addressViewer = view.FindViewById<XactAddressViewer>(Resource.Id.fs_addresses);
			_addressViewer.SetListener(this);

			EventListener = eventListener;
		}

		#region IFieldStateViewHolder

		public IState State => _fieldState;
		public IFieldStateSaver Saver { get; private set; }
		public IFieldStateEventListener EventListener { get; private set; }

		public void Bind(IFieldState field, IFieldStateSaver saver)
		{
			_fieldState = field as AddressFieldState;

			// Bind throws ArgumentException when the field is not an AddressFieldState or when no
			// saver is given.
			if (_fieldState == null || saver == null)
			{
				throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
			}

			Saver = saver;
			_addressViewer.AddressTypes = _fieldState.AddressTypes;
			_addressViewer.HasRoofProviders = _fieldState.HasRoofProviders;
			_addressViewer.HasPropertyProviders = _fieldState.HasPropertyProviders;
			// A read-only field offers only the map option on each entry and hides the add button.
			_addressViewer.MapOptionOnly = _fieldState.ReadOnly;
			_addressViewer.ShowAddButton = !_fieldState.ReadOnly;
			// A null Val is shown as an empty list instead of failing.
			_addressViewer.SetAddressList(_fieldState.Val ?? new AddressJSON[0]);

			_addressViewer.Id = _fieldState.ViewId;

			ShowHideError();
		}

		#endregion

		#region VelroFenViewerListener

		public void OnClick(XactViewer view)
		{
			// Any pending error is cleared before the add request is handed off.
			_fieldState.Error = null;

			var extraData = new Bundle();
			extraData.PutStringArrayList(AvailableAddressTypesKey, _addressViewer.GetAvailableAddressTypes(""));

			EventListener?.OnFieldClicked(_fieldState, extraData);
		}

		public void OnEntryClick(XactViewer view, XactTextViewWithOptions entry)
		{
			// Taps on entries of a read-only field are ignored.
			if (_fieldState.ReadOnly) return;

			_fieldState.Error = null;

			var extraData = new Bundle();

			var address = _addressViewer.GetAddress(entry);
			extraData.PutString(AddressJsonKey, JsonConvert.SerializeObject(address));
			// The index is -1 when no stored address compares equal to the tapped one.
			extraData.PutInt(AddressIndexKey, GetIndexOfAddress(address));
			extraData.PutStringArrayList(AvailableAddressTypesKey, _addressViewer.GetAvailableAddressTypes(address.AddressType));

			EventListener?.OnFieldClicked(_fieldState, extraData);
		}

		public void OnOptionClick(XactViewer view, XactTextViewWithOptions entry, int optionId)
		{
			// Option 3 removes the entry in place, and option 2 copies it. Any other id is
			// forwarded with only the option id in the bundle.
			const int removeOptionId = 3;
			const int copyOptionId = 2;

			if (optionId == removeOptionId)
			{
				_addressViewer.Remove(entry);

				var addresses = _addressViewer.GetAddresses();
				// ValChanged fires only when UpdateVal reports that the stored value changed.
				if (Saver.UpdateVal(_fieldState, addresses))
				{
					_fieldState.ValChanged?.Invoke(_fieldState.Id);
				}
			}
			else
			{
				var extraData = new Bundle();
				extraData.PutInt(AddressOptionIdKey, optionId);

				if (optionId == copyOptionId)
				{
					// Only the copy option adds the entry's formatted address text to the bundle.
					extraData.PutString(FormattedAddressKey, _addressViewer.GetFormattedAddress(entry));
				}

				EventListener?.OnFieldClicked(_fieldState, extraData);
			}
		}

		#endregion

		#region IErrorViewHolder

		public void ShowHideError()
		{
			if (!string.IsNullOrEmpty(_fieldState.Error))
			{
				_addressViewer.ShowError(_fieldState.Error);
			}
			else
			{
				_addressViewer.HideError();
			}
		}

		#endregion

		/// <summary>
		/// This is a linear search that uses AddressSaver.AddressesAreEqual rather than reference
		/// equality, and it returns the first match. For example, if Val holds three addresses and
		/// the second one compares equal, the result is 1.
		/// </summary>
		private int GetIndexOfAddress(AddressJSON address)
		{
			for (int i = 0; i < _fieldState.Val.Length; i++)
			{
				if (AddressSaver.AddressesAreEqual(_fieldState.Val[i], address))
				{
					return i;
				}
			}

			return -1;
		}
	}
}
