/*
 * Shows a list of phone rows, each a text entry with call, edit and delete options and a
 * PhoneModel stored on it under the "Model" tag. Lists come in through SetPhoneList or OnSave and
 * go back out through GetPhones or GetPhoneList, both of which read those tags. Adding or updating
 * a primary phone clears the primary flag on the other rows' models and rewrites their titles, so
 * only one row shows as primary. CallOptionOnly must be set before rows are added, because it is
 * read when each row's options are built.
 */
using EldeRex.AndroidShared.Utilities;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Core.Sys;
using Shared;
using Shared.Models;
using Res = Shared.Res;

namespace EldeRex.AndroidShared.Controls
{
	public class XactPhoneViewer : XactViewer
	{
		/// <summary>
		/// Null until PhoneTypes is set, and the getter falls back to PhoneModel.GetPhoneTypes()
		/// until then.
		/// </summary>
		private List<string> _phoneTypes;

		public List<string> PhoneTypes
		{
			private get => _phoneTypes ?? PhoneModel.GetPhoneTypes();
			set
			{
				_phoneTypes = value;
				// Caps the row count at one per phone type, matching GetAvailablePhoneTypes, which
				// offers only the types no other row uses.
				MaxEntries = _phoneTypes.Count;
			}
		}

		/// <summary>
		/// Option ids handed to options.Add, used to tell which option was chosen.
		/// </summary>
		public const int Call = 0;
		public const int Delete = 1;
		public const int Edit = 2;

		public bool CallOptionOnly { get; set; } = false;

		/// <summary>
		/// Id passed to OnSave for a phone that has no row yet.
		/// </summary>
		public static int NewId = -1;

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		public XactPhoneViewer(Context context) : base(context)
		{
		}

		public XactPhoneViewer(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public XactPhoneViewer(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{

		}

		protected override void Initialize(IAttributeSet attrs, int defStyle)
		{
			base.Initialize(attrs, defStyle);
			MaxEntries = PhoneModel.GetPhoneTypes().Count;
			Text = $"+{Res.RS.ADD_PHONE}";
			SetContentDescription(Resources.GetString(Resource.String.phones));
			ShowAddButton = true;
			CallOptionOnly = false;
		}

		public void Add(PhoneModel model, bool phoneCallVisible = true)
		{
			var entry = new XactTextViewWithOptions(GetContext());
			entry.SetListener(this);
			entry.SetTag("Model", model);
			entry.Title = GetBodyTitle(model);
			entry.Text = GetBodyText(model);
			
			var options = entry.GetOptions();
			// Call needs both device telephony support and phoneCallVisible, and Edit and Delete
			// are left out when CallOptionOnly is true.
			if (IntentUtils.HasTelephonyFeature(GetContext()) && phoneCallVisible)
			{
				options.Add(Call, Res.RS.CALL, Resource.Drawable.ic_phone_blue_24dp);
			}
			if (!CallOptionOnly)
			{
				options.Add(Edit, Res.RS.EDIT, Resource.Drawable.action_edit);
				options.Add(Delete, Res.RS.DELETE, Resource.Drawable.action_delete);
			}

			// Runs before base.Add, and when the new model is primary it clears the flag on rows
			// already present.
			UpdateIsPrimary(entry.Id, entry);
			base.Add(entry, -1);
			entry.TextEnabled = !CallOptionOnly;

			entry.SetContentDescription($"{Resources.GetString(Resource.String.phone)}_{GetEntryId(entry)}");
			// With CallOptionOnly set on a device without telephony, no options are added and the
			// options button is hidden.
			ShowOptions = options.OptionsCount > 0;
		}

		/// <summary>
		/// Any id other than NewId goes to Update, which returns false and changes nothing when no
		/// row has that id.
		/// </summary>
		public void OnSave(int id, PhoneModel phoneModel)
		{
			if (id == NewId)
			{
				Add(phoneModel);
			}
			else
			{
				Update(id, phoneModel);
			}
		}

		/// <summary>
		/// Converts the JSON into a new PhoneModel first, then follows the same add-or-update rule.
		/// </summary>
		public void OnSave(int id, PhoneJSON phone)
		{
			var phoneModel = new PhoneModel();
			phoneModel.FromPhoneJSON(phone);
			if (id == NewId)
			{
				Add(phoneModel);
			}
			else
			{
				Update(id, phoneModel);
			}
		}

		private static string GetBodyTitle(PhoneModel model)
		{
			var title = model.PhoneType;
			if (model.IsPrimary)
			{
				title += $" ({Res.RS.PRIMARY})";
			}

			return title;
		}

		private static string GetBodyText(PhoneModel model)
		{
			string row;
			var maskedModel = new MaskedTextModel();
			var extMaskedModel = new MaskedTextModel();

			maskedModel.Mask = model.PhoneMask;
			extMaskedModel.Mask = model.PhoneExtMask;
			// Each part is shown through its mask when TrySetUnmaskedText accepts it, and as
			// stored otherwise; the extension line is added only for a non-empty extension, giving
			// the number, a newline, the abbreviation label and the extension.
			var num = model.Number;
			if (maskedModel.TrySetUnmaskedText(num))
			{
				num = maskedModel.TextNoPadding;
			}
			row = num;
			var ext = model.Extension;

			if (!string.IsNullOrEmpty(ext))
			{
				if (extMaskedModel.TrySetUnmaskedText(ext))
				{
					ext = extMaskedModel.TextNoPadding;
				}
				row += $"\n{Res.RS.LBL_EXTENSION_ABBREVIATION} {ext}";
			}

			return row;
		}

		public bool Update(int id, PhoneModel model)
		{
			if (!_entries.ContainsKey(id))
			{
				return false;
			}

			// Reuses the existing row and swaps its model, so the row's position and id stay the
			// same.
			var entry = _entries[id];
			entry.SetTag("Model", model);
			entry.Text = GetBodyText(model);
			// Runs before this row's title is rebuilt because it only rewrites the other rows'
			// titles.
			UpdateIsPrimary(entry.Id, entry);
			entry.Title = GetBodyTitle(model);
			entry.TextEnabled = !CallOptionOnly;

			UpdateUI();

			entry.SetContentDescription($"{Resources.GetString(Resource.String.phone)}_{GetEntryId(entry)}");
			return true;
		}

		public void SetPhoneList(List<PhoneModel> phoneList, bool phoneCallVisible = true)
		{
			// Clears both the entry map and the container views so the new list replaces the old
			// rows instead of being appended to them.
			_entries.Clear();
			var container = (ViewGroup)_container;
			container.RemoveAllViews();
			foreach (var phone in phoneList)
			{
				Add(phone, phoneCallVisible);
			}
		}

		public void SetPhoneList(PhoneModel[] phones) => SetPhoneList(new List<PhoneModel>(phones));

		public void SetPhoneList(PhoneJSON[] phones) =>
			SetPhoneList(phones.Select(phone =>
			{
				var model = new PhoneModel();
				model.FromPhoneJSON(phone);
				return model;
			}).ToList());

		public string GetPhoneNumber(XactTextViewWithOptions entry)
		{
			var model = entry.GetTag("Model", null) as PhoneModel;
			// Joins number and extension with three commas, for example number 100 with extension
			// 7 gives "100,,,7"; dialers treat commas as pauses.
			var num = $"{model?.Number},,,{model?.Extension}";
			return num;
		}

		public PhoneJSON GetPhone(XactTextViewWithOptions entry)
		{
			return (entry.GetTag("Model", null) as PhoneModel)?.CreatePhoneJSON();
		}

		public PhoneJSON[] GetPhones() => _entries
			.Select(entry => (entry.Value.GetTag("Model", null) as PhoneModel)?.CreatePhoneJSON())
			.ToArray();

		public List<PhoneModel> GetPhoneList()
		{
			var phones = new List<PhoneModel>();
			foreach (var entry in _entries)
			{
				var model = (PhoneModel)entry.Value.GetTag("Model", null);
				phones.Add(model);
			}
			return phones;
		}

		public List<string> GetAvailablePhoneTypes(string currentPhoneType)
		{
			var ignoredType = currentPhoneType;

			// Leaving out currentPhoneType lets a row being edited keep its own type. For example,
			// with types Home, Work and Mobile and rows Home and Work, editing Work returns Work
			// and Mobile.
			var usedTypes = _entries.Select(entry => (entry.Value.GetTag("Model", null) as PhoneModel)?.PhoneType)
				.Where(phoneType => phoneType != ignoredType);
			return PhoneTypes
				.Where(phoneType => !usedTypes.Contains(phoneType))
				.ToList();
		}

		private void UpdateIsPrimary(int inId, XactControl inEntry)
		{
			// Returns early for a non-primary row or a row without a PhoneModel, leaving the other
			// rows untouched.
			if (!((inEntry.GetTag("Model", null) as PhoneModel)?.IsPrimary ?? false))
			{
				return;
			}
			
			_entries
				.Where(entry => entry.Key != inId)
				.Select(entry => entry.Value)
				.ForEach(entry =>
				{
					if (entry.GetTag("Model", null) is PhoneModel phoneModel)
					{
						phoneModel.IsPrimary = false;
						entry.Title = GetBodyTitle(phoneModel);
					}
				});
		}
	}
}
