/*
 * Shows addresses as entries that carry options, and sets a maximum of four entries. Each entry
 * stores its AddressModel as a tag, and every getter reads the model back from that tag.
 * SetAddressList loads a whole list. Edits come back through OnSave, which adds the address when
 * the id is NewId and otherwise updates it, then logs an analytics event. Only one address stays
 * primary at a time. An entry whose SameAsType names another entry's address type follows that
 * entry when it is updated and is removed along with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using EldeRex.AndroidShared.Utilities;
using Shared;
using Shared.Models;
using Shared.Project;
using Shared.Project.Personnel;
using Shared.Res;
using Shared.Util;
using Shared.Logging;

namespace EldeRex.AndroidShared.Controls
{
	public class XactAddressViewer : XactViewer
	{
		/// <summary>
		/// Tag key under which each entry keeps its AddressModel; every read and write of the model
		/// in this class goes through it.
		/// </summary>
		private const string AddressModelTagKey = "Model";

		/// <summary>
		/// Passed as the id to OnSave to mean a new address rather than the key of an existing
		/// entry.
		/// </summary>
		public const int NewId = -1;
		/// <summary>
		/// Option ids handed to XactOptions.Add; Edit is used only by the contact subclass.
		/// </summary>
		public const int PropertyRequest = 0;
		public const int RoofRequest = 1;
		public const int Map = 2;
		public const int Delete = 3;
		public const int Edit = 4;

		public ContactModel ContactModel { get; set; }
		public int AddressCount => _entries.Count;

		public List<string> AddressTypes { get; set; } = new List<string>();
		public bool HasRoofProviders { get; set; }
		public bool HasPropertyProviders { get; set; }
		/// <summary>
		/// When true, SetOptions offers only Map, and Add and Update switch TextEnabled off on the
		/// entry.
		/// </summary>
		public bool MapOptionOnly { get; set; }
		public override DataEntryType DataEntryType => DataEntryType.Touch;

		public XactAddressViewer(Context context) : base(context)
		{
		}

		public XactAddressViewer(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public XactAddressViewer(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected override void Initialize(IAttributeSet attrs, int defStyle)
		{
			base.Initialize(attrs, defStyle);

			MaxEntries = 4;
			Text = $"+{RS.ADD_ADDRESS}";
			SetContentDescription(Resources.GetString(Resource.String.desc_add_address));

			ShowAddButton = true;
			MapOptionOnly = false;
		}

		/// <summary>
		/// Replaces all content: the entry map and child views are cleared before each model is
		/// added in list order, so a second call does not duplicate addresses.
		/// </summary>
		public void SetAddressList(List<AddressModel> addressList)
		{
			_entries.Clear();
			_container.RemoveAllViews();

			foreach (var item in addressList)
			{
				Add(item);
			}

			UpdateUI();
		}

		public void SetAddressList(AddressJSON[] addresses)
		{
			var addressModels = addresses.Select(addressJSON => new AddressModel(addressJSON)).ToList();
			SetAddressList(addressModels);
		}

		/// <summary>
		/// Any id other than NewId goes to Update, which returns false and changes nothing when
		/// that key is not in the entry map.
		/// </summary>
		public void OnSave(int id, AddressModel model)
		{
			if (id == NewId)
			{
				Add(model);
				LogAddressAddedAnalytic(model);
			}
			else
			{
				Update(id, model);
				LogAddressUpdatedAnalytic(model);
			}
		}

		public void OnSave(int id, AddressJSON address)
		{
			var addressModel = new AddressModel();
			addressModel.FromAddressJSON(address);
			OnSave(id, addressModel);
		}

		/// <summary>
		/// Removing an address also removes every entry whose SameAsType equals its AddressType.
		/// For example, deleting a "Home" entry also drops entries marked same as "Home". An entry
		/// without an AddressModel tag skips that step.
		/// </summary>
		public override void Remove(XactTextViewWithOptions entry)
		{
			if (entry.GetTag(AddressModelTagKey, null) is AddressModel addressModel)
			{
				GetSameAsAddressItems(addressModel).ForEach(item => base.Remove(item.Item1));
			}

			base.Remove(entry);
		}

		/// <summary>
		/// UpdateIsPrimary runs before the entry is inserted, so when the new model is primary the
		/// flag is cleared on the entries already present.
		/// </summary>
		public void Add(AddressModel model)
		{
			var entry = new XactTextViewWithOptions(GetContext());
			entry.Title = GetBodyTitle(model);
			entry.Text = model.ToString();
			entry.SetTag(AddressModelTagKey, model);

			string addressType = model.AddressType;
			XactOptions options = entry.GetOptions();
			SetOptions(model, options, addressType, entry.Enabled);

			UpdateIsPrimary(entry.Id, entry);

			if (model.IsPrimary)
			{
				Add(entry, 0);
			}
			else
			{
				Add(entry, -1);
			}

			entry.SetContentDescription(
			    Resources.GetString(Resource.String.desc_address) +
			    "_" + GetEntryId(entry).ToString());

			entry.TextEnabled = !MapOptionOnly;

			UpdateUI();
		}

		/// <summary>
		/// Returns false when id is not a key of the entry map. Linked entries are looked up by the
		/// old model's AddressType before the new model replaces it. For example, changing an entry
		/// from Home to Work retargets a SameAsType of Home to Work and copies the new address
		/// fields into that entry.
		/// </summary>
		public bool Update(int id, AddressModel model)
		{
			if (!_entries.ContainsKey(id)) return false;

			var entry = _entries[id];
			var entryAddressModel = GetAddressModel(entry);

			GetSameAsAddressItems(entryAddressModel).ForEach(item =>
			{
				item.Item2.SameAsType = model.AddressType;
				item.Item2.CopyAddressFields(model);
				Update(item.Item1, item.Item2);
			});

			Update(_entries[id], model);
			return true;
		}

		/// <summary>
		/// Refreshes an entry in place from the model: text, tag, rebuilt options, primary
		/// exclusivity and title.
		/// </summary>
		private void Update(XactTextViewWithOptions entry, AddressModel model)
		{
			entry.Text = model.ToString();
			entry.SetTag(AddressModelTagKey, model);

			string addressType = model.AddressType;
			XactOptions options = entry.GetOptions();
			SetOptions(model, options, addressType, entry.Enabled);

			UpdateIsPrimary(entry.Id, entry);

			entry.Title = GetBodyTitle(model);

			UpdateUI();

			entry.SetContentDescription(Resources.GetString(Resource.String.desc_address) + "_" + GetEntryId(entry).ToString());
			entry.TextEnabled = !MapOptionOnly;
		}

		public string GetBodyTitle(AddressModel model)
		{
			return model.GetAddressTypeWithPrimaryDisplayString();
		}

		/// <summary>
		/// Options are cleared first so that a rebuild does not duplicate them. Property and roof
		/// requests need the mobile-property type, a non-global region, the matching provider flag
		/// and MapOptionOnly off. Map is always added. Delete needs the entry to be enabled at this
		/// moment and MapOptionOnly to be off.
		/// </summary>
		protected virtual void SetOptions(AddressModel addressModel, XactOptions options, string addressType, bool entryEnabled)
		{
			options.Clear();
			if (addressType == RS.MOBILE_PROPERTY && !RegionUtil.IsGlobal && HasPropertyProviders && !MapOptionOnly)
			{
				options.Add(PropertyRequest, RS.PROPERTY_INSIGHT_REQUEST,
				            Resource.Drawable.file_document_box_white_24dp);
			}

			if (addressType == RS.MOBILE_PROPERTY && !RegionUtil.IsGlobal && HasRoofProviders && !MapOptionOnly)
			{
				options.Add(RoofRequest, RS.REQ_ROOF_INSIGHT,
				            Resource.Drawable.home_roof_white_24dp);
			}

			options.Add(Map, RS.MAP, Resource.Drawable.map_white_24dp);
			if (entryEnabled && !MapOptionOnly)
			{
				options.Add(Delete, RS.DELETE, Resource.Drawable.delete_white_24dp);
			}
		}

		public void SetAddressList(AddressModel[] addresses)
		{
			var addressList = new List<AddressModel>(addresses);
			SetAddressList(addressList);
		}

		/// <summary>
		/// Order follows the enumeration of the entry map; an entry without a tag yields a null
		/// element.
		/// </summary>
		public List<AddressModel> GetAddressList()
		{
			var addresses = new List<AddressModel>();

			foreach (var entry in _entries)
			{
				var addressModel = (AddressModel) entry.Value.GetTag(AddressModelTagKey, null);
				addresses.Add(addressModel);
			}

			return addresses;
		}

		public AddressJSON[] GetAddresses()
		{
			// The as-cast with ?. yields a null element instead of an exception when a tag is
			// missing or is not an AddressModel.
			return _entries
			       .Select(entry => (entry.Value.GetTag(AddressModelTagKey, null) as AddressModel)?.CreateAddressJSON())
			       .ToArray();
		}

		public AddressJSON GetAddress(XactTextViewWithOptions entry)
		{
			return (entry.GetTag(AddressModelTagKey, null) as AddressModel)?.CreateAddressJSON();
		}

		public AddressModel GetAddressModel(XactTextViewWithOptions entry)
		{
			return entry.GetTag(AddressModelTagKey, null) as AddressModel;
		}

		public string GetFormattedAddress(XactTextViewWithOptions entry)
		{
			var address = entry.GetTag(AddressModelTagKey, null) as AddressModel;
			// Joins street, city, state or county, postal code and full country name with single
			// spaces, or returns an empty string when the entry has no model.
			return address != null
				? $"{address.Street} {address.City} {address.StateCounty} {address.Postal} {CountryModel.GetFullCountryName(address.CountryType)}"
				: string.Empty;
		}

		/// <summary>
		/// Copies AddressTypes and removes each type already used by an entry, except
		/// currentAddressType, so an entry being edited keeps its own type. For example, types
		/// Home, Work and Other with entries Home and Work and current Work give Work and Other;
		/// the empty default removes every used type.
		/// </summary>
		public List<string> GetAvailableAddressTypes(string currentAddressType = "")
		{
			var availableTypes = new List<string>(AddressTypes);
			foreach (var entry in _entries)
			{
				var entryAddressModel = (AddressModel) entry.Value.GetTag(AddressModelTagKey, null);
				var addressType = entryAddressModel.AddressType;
				if (addressType != currentAddressType)
				{
					availableTypes.Remove(addressType);
				}
			}

			return availableTypes;
		}

		/// <summary>
		/// Does nothing unless the given entry's model is primary. Otherwise it clears IsPrimary on
		/// every other entry's model in place and recomputes that entry's title, skipping the map
		/// key equal to inId.
		/// </summary>
		private void UpdateIsPrimary(int inId, XactControl inEntry)
		{
			var addressModel = (AddressModel) inEntry.GetTag(AddressModelTagKey, null);
			if (!addressModel.IsPrimary) return;

			foreach (var entry in _entries)
			{
				if (entry.Key == inId) continue;

				addressModel = (AddressModel) entry.Value.GetTag(AddressModelTagKey, null);
				addressModel.IsPrimary = false;
				entry.Value.Title = GetBodyTitle(addressModel);
			}
		}

		/// <summary>
		/// Pairs each entry with its model and keeps the pairs whose SameAsType equals the given
		/// model's AddressType.
		/// </summary>
		private List<(XactTextViewWithOptions, AddressModel)> GetSameAsAddressItems(AddressModel addressModel) =>
			_entries.Values.Select(e => (e, e.GetTag(AddressModelTagKey, null) as AddressModel))
			        .Where(other => other.Item2.SameAsType == addressModel.AddressType)
			        .ToList();
        
		/// <summary>
		/// Reports the untranslated type fields, whether Street2 and Street3 are non-empty, and the
		/// contact type, which is null when ContactModel is unset.
		/// </summary>
		private void LogAddressAddedAnalytic(AddressModel model)
		{
			var untranslatedAddressType = model.UntranslatedAddressType;
			var untranslatedSameAsType = model.UntranslatedSameAsType;
			var street1PopulatedOld = !string.IsNullOrEmpty(model.Street2);
			var street2PopulatedOld = !string.IsNullOrEmpty(model.Street3);
			var contactType = ContactModel?.ContactType.ToString();

			ContactsLogger.AddressAdded(
			    untranslatedAddressType,
			    untranslatedSameAsType,
			    street1PopulatedOld,
			    street2PopulatedOld,
			    contactType);
		}

		private void LogAddressUpdatedAnalytic(AddressModel model)
		{
			var untranslatedAddressType = model.UntranslatedAddressType;
			var untranslatedSameAsType = model.UntranslatedSameAsType;
			var street1PopulatedOld = !string.IsNullOrEmpty(model.Street2);
			var street2PopulatedOld = !string.IsNullOrEmpty(model.Street3);
			var contactType = ContactModel?.ContactType.ToString();

			ContactsLogger.AddressUpdated(
			    untranslatedAddressType,
			    untranslatedSameAsType,
			    street1PopulatedOld,
			    street2PopulatedOld,
			    contactType);
		}
	}
}
