using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Contact.Presenter;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Global.Presenter
{
	/// <summary>
	/// This is the Presenter for the Roof Request Note page.
	/// </summary>
	public class RoofRequestNotePresenter : PresenterDialog<RoofRequestNoteModel>
	{
		private PhoneControlModel _phoneModel;


		/// <summary>
		/// Constructor used to initilize the presenter with the supplied view and model.
		/// </summary>
		/// <param name="model">Model that provides data and operations used by the view of this presenter.</param>
		public RoofRequestNotePresenter(RoofRequestNoteModel model)
			: base(model)
		{
			// Setup Supported Measurement Service Provider list.
			foreach (MsrProviderDoc providerDoc in Providers)
			{
				// The alternate button is offered only when a primary provider exists and at least
				// one other provider is listed.
				if (providerDoc.IsPrimary)
				{
					// Hide "Alternate" button if there are no alternate service providers available
					model.AlternateAvailable = (Providers.Count > 1);
					// Show primary service provider by default.
					UseAlternate = false;
				}
			}

			// Set default provider
			if (Providers != null && Providers.Count > 0)
			{
				// The first provider in the list becomes the default, whether or not it is the
				// primary one.
				SelectedProvider = Providers[0];
			}


			// Setup Buttons
			OkCommand = new RelayCommand(OnOkClicked);
			CancelCommand = new RelayCommand(OnCancelClicked);
			PricingLinkCommand = new RelayCommand(OnPricingLinkClicked);


			{
				// Filled by GetCountryInfo, which is called here only to load the country and
				// state lists.
				Dictionary<CountryType, System.Collections.ObjectModel.ObservableCollection<StateInfo>> dummy;
				Dictionary<CountryType, string> dummyToState;
				bool showCaCountry = model.Xm8State.IsAvailable(AvailableEnum.FireregConTypeOfCAwith3Options);

				// Load the list of countries and states
				Countries.GetCountryInfo(showCaCountry, out dummy, out dummyToState);
				
				// Set before Initialize and InitForm so the phone form starts without the same-as
				// option or error text.
				_phoneModel = new PhoneControlModel { SameAsVisible = false, PhoneErrorVisible = false};

				_phoneModel.Initialize(null, model.ContactMethods, "Business",
					model.Xm8State.Xm8Tables.Core.Lists, model.Xm8State);
				_phoneModel.InitForm();
				PhonePresenter = new PhoneControlPresenter(_phoneModel);
			}

			{
				// The address list contains only the single address of the note
				AddressesDoc multiAddressListHack = new AddressesDoc();
				// The single address of the note is wrapped in a list because the address model
				// works on a list of addresses.
				multiAddressListHack.Add(model.Address);
				MultiAddressModel = new MultiAddressModel(multiAddressListHack, "", model.Xm8State, null)
				{
					ShowGPSCoordinates = false,
					EnableAddressModifications = true 
				};

				// Address edits are turned off for requests covering several projects.
				MultiAddressModel.EnableAddressModifications = !model.MultiProj;
			}

		} // constructor RoofRequestNotePresenter(RoofRequestNoteModel model)


		/// <summary>
		/// Abstract method that is required by PresenterDialog class.  This method is called after the generic
		/// constructor creates the presenter and provides the code behind the view with the presenter object that is
		/// created.  This method begins the setup of the view, which was not able to be initialized with teh correct
		/// presenter, which was created after the IntializeComponent routine was called.
		/// </summary>
		public override void Initialized()
		{
		} // method Initialized()

		public MultiAddressModel MultiAddressModel { get; private set; }

		public RelayCommandBase OkCommand { get; private set; }
		public RelayCommandBase CancelCommand { get; private set; }
		public RelayCommandBase PricingLinkCommand { get; private set; }
		public PhoneControlPresenter PhonePresenter { get; set; }

		/// <summary>
		/// Collects the data the user still has to enter for Roof Measurements.
		/// </summary>
		/// <returns>List of strings, with each entry refering to a data element that the user must enter for Roof Measurements.</returns>
		public List<string> GetMissingInfo()
		{
			List<string> missingInfo =
				EstData.GetMissingRoofMeasurementInfo(_model.MultiProj, _model.Address, _model.GetContactDoc(), _model.ClaimNumber, _model.Xm8State);

			return missingInfo;
		}

		/// <summary>
		/// This method is called when the OK button is clicked.
		/// </summary>
		void OnOkClicked()
		{
			List<string> missingInfo = GetMissingInfo();

			// The dialog closes with a true result only when no required data is missing;
			// otherwise it stays open.
			if (missingInfo.Count == 0)
			{
				_model.DialogResult = true;
				CloseWindow();
			}
			else
			{
				// Let the user know that data is missing.
				string warningString = RS.IDS_TERM_REQUIRED_DATA_MISSING + ":\n";

				foreach (string s in missingInfo)
				{
					// Each missing item goes on its own line under the heading.
					warningString = string.Concat(warningString, s + "\n");
				}

				ShowError(warningString);
			}
		}

		/// <summary>
		/// This is called when the cancel button is clicked.
		/// </summary>
		void OnCancelClicked()
		{
			CloseWindow();
		}

		/// <summary>
		/// Takes info from current selected provider and handles launch logic.
		/// </summary>
		void OnPricingLinkClicked()
		{
			string url = FormatPricingUrl(_model.SelectedProvider, _model.Xm8State);

			string errorMessage;
			// Any launch error is written to errorMessage, which is not shown to the user.
			App.LaunchAppForFile(url, out errorMessage);
		}

		/// <summary>
		/// Returns the pricing url from the supplied provider.
		/// </summary>
		public static string FormatPricingUrl(MsrProviderDoc providerDoc, IXm8State xm8State)
		{
			bool isUrl = false;
			string pricingUrl = providerDoc.PricingURL;

			// A blank primary link falls back to the second link, which is treated as a complete
			// address and returned without the site prefix.
			if (string.IsNullOrWhiteSpace(pricingUrl))
			{
				isUrl = true;
				pricingUrl = providerDoc.PricingURL2;
			}

			// Placeholders are filled only when the link contains {3}; the arguments are product,
			// company type, profile code and version in that order.
			if (pricingUrl.Contains("{3}"))
			{
				int instanceProduct = (int)xm8State.InstanceProduct;
				int companyType = (int)xm8State.CompanyType;
				string profileCode = xm8State.ProfileCode ?? string.Empty;
				string version = VersionData.CurrentVersionActualValue ?? string.Empty;
				// Dots in the version become underscores; for example "1.2.3" becomes "1_2_3".
				version = version.Replace('.', '_');
				pricingUrl = string.Format(pricingUrl, instanceProduct, companyType, profileCode, version);
			}

			if (isUrl)
			{
				return pricingUrl;
			}

			// A relative primary link is joined onto the site address to form the full link.
			string siteUrl = Urls.GetURL(UrlEnum.CyvotiaCo, UrlPrefixEnum.WWW, BuildProductEnum.Unknown);
			string url = Urls.Combine(siteUrl, pricingUrl);

			return url;
		}

		#region Dialog Content


		public string Title
		{
			get { return _model.Title; }
		}

		public string SubHeader
		{
			get { return _model.SubHeader; }
		}

		public string NoteLabel
		{
			get { return _model.NoteLabel; }
		}

		public string Note
		{
			get { return _model.Note; }
			set
			{
				_model.Note = value;
				OnChange(() => Note);
			}
		}

		public string ContactName
		{
			get { return _model.ContactName; }
			set
			{
				_model.ContactName = value;
				OnChange(() => ContactName);
			}
		}

		public string EmailText
		{
			get { return _model.ContactMethods.Email.Address; }
			set
			{
				_model.ContactMethods.Email.Address = value;
				OnChange(() => EmailText);
			}
		}

		// Allow customer to switch between alternate and primary measurement service provider
		public bool UseAlternate
		{
			get { return _model.UseAlternate; }
			set
			{
				_model.UseAlternate = value;
				// The alternate link is shown only while the primary provider is in use, so both
				// properties are raised together.
				OnChange("UseAlternate");
				OnChange("ShowAlternateLink");
			}
		}

		public bool AlternateAvailable
		{
			get { return _model.AlternateAvailable; }
		}

		public bool ShowAlternateLink
		{
			get { return _model.AlternateAvailable && !UseAlternate; }
		}

		public bool ShowPricingLink
		{
			// SelectedProvider must be set before this is read; it stays null when the provider
			// list is empty.
			get { return (!string.IsNullOrWhiteSpace(SelectedProvider.PricingURL)) || (!string.IsNullOrWhiteSpace(SelectedProvider.PricingURL2)); }
		}

		// List of measurement service providers which will be displayed on the Roof Measurement press
		public List<MsrProviderDoc> Providers
		{
			get { return _model.Providers; }
		}

		// Currently selected measurement service provider
		public MsrProviderDoc SelectedProvider
		{
			get { return _model.SelectedProvider; }
			set
			{
				_model.SelectedProvider = value;
				OnChange(() => SelectedProvider);
				// The pricing link and its text both depend on the provider, so they are refreshed
				// with it.
				OnChange("ShowPricingLink");
				OnChange("PricingText");
			}
		}

		public string PricingText
		{
			get { return SelectedProvider.PricingText; }
		}

		public bool MultiProj
		{
			get { return _model.MultiProj; }
		}

		public bool IsClaimNumberEnabled
		{
			// The claim number can be edited only for a single project.
			get { return !MultiProj; }
		}

		/// <summary>
		/// User-editable claim number control with two-way binding.
		/// </summary>
		public string ClaimNumber
		{
			get { return _model.ClaimNumber; }
			set 
			{ 
				_model.ClaimNumber = value;
				OnChange(() => ClaimNumber);
			}
		}

		#endregion
	}
}
