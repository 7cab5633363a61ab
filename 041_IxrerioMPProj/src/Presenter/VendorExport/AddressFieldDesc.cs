/*
 * Adapts an editable Address to the dynamic-field framework, so one field can edit either the loss
 * address of an insured party or a vendor contact. SetValue loads one of those documents into the
 * name, address and coordinates, and GetValue builds a new document of the same kind from the
 * current state, with IsLossAddress choosing which kind. Each change to the address, its street
 * lines, the name or the coordinates raises OnFieldChanged with a freshly built document. When the
 * country changes, the list of state abbreviations is rebuilt for that country.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Core.Interface.ITables;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
	public class AddressFieldDesc : DynamicFieldDesc, IDisposable
	{
		private Address _address;
		private double _latitude;
		private double _longitude;
		private string _name;
		private string[] _states = new string[] { };

		public RelayCommand<TextChangedArgs> CountryTextChangedCommand { get; private set; }

		public AddressFieldDesc()
		{
			// Typing in the country box writes straight into Address.Country, and OnAddressChanged
			// then refreshes States and reports the field change.
			Action<TextChangedArgs> countryTextChanged = e => 
				this.Address.Country = e.NewValue;

			this.CountryTextChangedCommand = new RelayCommand<TextChangedArgs>(countryTextChanged);
			if (this.Address != null)
				this._address.PropertyChanged += this.OnAddressChanged;
		}

		public AddressFieldDesc(EstData estData, string defaultCountry = "USA") : this()
		{
			// This path starts with three blank street lines, matching the three street fields
			// that GetValue writes.
			this.Address = new Address { Country = defaultCountry, StreetAddress = new ObservableCollection<StreetAddressItem>{ new StreetAddressItem(""), new StreetAddressItem(""), new StreetAddressItem("") }};
			this.InitCountries(estData);
		}

		public void InitCountries(EstData estData)
		{
			// Without estimate data, Countries stays null and States keeps its current value.
			if (estData == null)
				return;

			Dictionary<CountryType, List<StateInfo>> dumb;

			Dictionary<CountryType, string> countriesRaw;
			// The flag passed is whether international postal data is available in the estimate's
			// state; only the country names from the second out value are kept.
			Jalterel.Core.Project.Busi.Countries.GetCountryInfo(((ICoreState)estData.Xm8State).IsAvailable(AvailableEnum.InternationalPostal), out dumb, out countriesRaw);
			this.Countries = countriesRaw.Values.ToArray();
			var countryInfo = State.GetCountryInfo(Jalterel.Core.Project.Busi.Country.GetFromName(this.Address.Country));
			if (countryInfo != null)
				this.States = countryInfo.GetAbbreviatedStates().ToArray();
		}

		private void OnAddressChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a country change rebuilds States. A country with no info empties the list,
			// while Address.State itself is left as it is.
			if (e.PropertyName == "Country")
			{
				var countryInfo = State.GetCountryInfo(Jalterel.Core.Project.Busi.Country.GetFromName(((Address)sender).Country));
				if (countryInfo != null)
					this.States = countryInfo.GetAbbreviatedStates().ToArray();
				else
					this.States = new string[] { };
			}
			// Runs for every address property, including the StreetAddress notices raised by edits
			// to a single line.
			this.OnFieldChanged(this.GetValue());
		}

		public Address Address
		{
			get
			{
				// Reading the property creates a default Address through the setter, so the change
				// handler is attached to it too.
				if (this._address == null)
					this.Address = new Address();
				return this._address;
			}
			set
			{
				if (value == this._address) return;
				if (this._address != null)
					this._address.PropertyChanged -= this.OnAddressChanged;
				this._address = value;
				if (this.Address != null)
					this._address.PropertyChanged += this.OnAddressChanged;
			}
		}

		public double Latitude
		{
			get { return this._latitude; }
			set
			{
				// Latitude, Longitude and Name notify on every assignment, even when the value is
				// unchanged.
				this._latitude = value;
				this.OnChange(() => this.Latitude);
				this.OnFieldChanged(this.GetValue());
			}
		}

		public double Longitude
		{
			get { return this._longitude; }
			set
			{
				this._longitude = value;
				this.OnChange(() => this.Longitude);
				this.OnFieldChanged(this.GetValue());
			}
		}

		public string[] States
		{
			get { return this._states; }
			private set
			{
				if (value != this._states)
				{
					this._states = value;
					this.OnChange(() => this.States);
				}
			}
		}
		public string[] Countries { get; private set; }

		public string Name
		{
			get { return this._name; }
			set
			{
				this._name = value;
				this.OnFieldChanged(this.GetValue());
				this.OnChange(() => this.Name);
			}
		}

		public bool IsLossAddress { get; set; }

		public bool IsAddressVisible { get; set; } = true;

		//These are transient used to non notify set values, if null, these values are generated on the fly
		public VendorContactDoc VendorContactDoc { get; set; }
		public InsuredInfoDoc InsuredInfoDoc { get; set; }

		#region Overrides of DynamicFieldDesc
		public override string this[string propertyName]
		{
			get
			{
				if (this.IsRequired)
				{
					switch (propertyName)
					{
						case "Name":
							if (string.IsNullOrEmpty(this.Name))
								return " ";
							return string.Empty;
					}
				}
				return string.Empty;
			}
		}

		public override void SetValue(string value, bool notifyOnPropertyChanged = true, bool overrideIfNull = true)
		{
			//not implemented, but needed since this inherits from DynamicFieldDesc.  
			//We are inheriting from DynamicFieldDesc to use some of its empty implementations.
		}


		public void SetValue(object addressDoc, bool notifyFieldChanged = true)
		{
			this.NotifyFieldChanged = notifyFieldChanged;
			// A null document keeps the name, country and other fields and only replaces the
			// street lines with three blanks.
			if (addressDoc == null)
			{
				this.Address.StreetAddress = new ObservableCollection<StreetAddressItem>()
				{ 
					new StreetAddressItem(""), 
					new StreetAddressItem(""), 
					new StreetAddressItem("") 
				};
				return;
			}
				
			// Any other document type is ignored and leaves the field unchanged.
			if (addressDoc is InsuredInfoDoc)
				this.SetValue(addressDoc as InsuredInfoDoc);
			else if (addressDoc is VendorContactDoc)
				this.SetValue(addressDoc as VendorContactDoc);
			this.NotifyFieldChanged = true;
		}

		public bool SetValue(InsuredInfoDoc insuredDoc)
		{
			if (insuredDoc == null)
				return false;
			// IsLossAddress is set before Name because the Name setter builds a document through
			// GetValue, and this flag chooses which kind of document that is.
			this.IsLossAddress = true;
			// A private copy is kept so that GetValue can later carry the phone numbers, which
			// this field does not edit.
			this.InsuredInfoDoc = new InsuredInfoDoc();
			this.InsuredInfoDoc.Assign(insuredDoc);
			this.Name = insuredDoc.Name;
			var addr = insuredDoc.LossAddressDoc;
			this.Address = new Address
			{
				City = addr.City,
				Country = addr.Country,
				State = addr.State,
				StreetAddress = new ObservableCollection<StreetAddressItem>
					{
						new StreetAddressItem(addr.Street1),
						new StreetAddressItem(addr.Street2),
						new StreetAddressItem(addr.Street3)
					},
				Zip = addr.Postal
			};
			this.Latitude = addr.Latitude;
			this.Longitude = addr.Longitude;
			// The new Address gets its Country inside the initializer, before this field
			// subscribes to it, so this call replays the country change to rebuild States and
			// report the field.
			this.Address.OnChange("Country");
			return true;
		}

		public bool SetValue(VendorContactDoc vendorContact)
		{
			if (vendorContact == null)
				return false;
			// A copy is kept so that GetValue can carry the email and phone forward; vendor
			// contacts take no coordinates.
			this.VendorContactDoc = new VendorContactDoc();
			this.VendorContactDoc.Assign(vendorContact);
			this.IsLossAddress = false;
			this.Name = vendorContact.Name;
			this.Address = new Address
			{
				City = vendorContact.City,
				Country = vendorContact.Country,
				State = vendorContact.State,
				StreetAddress = new ObservableCollection<StreetAddressItem>
					{
						new StreetAddressItem(vendorContact.Street1),
						new StreetAddressItem(vendorContact.Street2),
						new StreetAddressItem(vendorContact.Street3)
					},
				Zip = vendorContact.Postal
			};
			this.Address.OnChange("Country");
			return true;
		}


		public override object GetValue()
		{
			Type dummy;
			return this.GetValue(out dummy);
		}

		public override object GetValue(out Type returnType)
		{
			// Only the first three street lines are written: missing lines become empty strings
			// and any further lines are dropped. Example: with two lines, Street3 is an empty
			// string.
			if (this.IsLossAddress)
			{
				var addrDoc = new InsuredInfoDoc
				{
					Name = this.Name,
					LossAddressDoc =
					{
						City = this.Address.City,
						Country = this.Address.Country,
						State = this.Address.State,
						Street1 = this.Address.StreetAddress.Count > 0 ? this.Address.StreetAddress[0].StreetItem : "",
						Street2 = this.Address.StreetAddress.Count > 1 ? this.Address.StreetAddress[1].StreetItem : "",
						Street3 = this.Address.StreetAddress.Count > 2 ? this.Address.StreetAddress[2].StreetItem : "",
						Postal = this.Address.Zip,
						Latitude = this.Latitude,
						Longitude = this.Longitude
					}
				};
				// Without a kept document, the phone fields stay at the new document's defaults.
				if (this.InsuredInfoDoc != null)
				{
					addrDoc.HomePhone = this.InsuredInfoDoc.HomePhone;
					addrDoc.CellPhone = this.InsuredInfoDoc.CellPhone;
					addrDoc.BusinessPhone = this.InsuredInfoDoc.BusinessPhone;
				}
				returnType = typeof(InsuredInfoDoc);
				return addrDoc;
			}
			else
			{
				var vendorDoc = new VendorContactDoc
				{
					FieldName = this.Path,
					Name = this.Name,
					City = this.Address.City,
					Country = this.Address.Country,
					State = this.Address.State,
					Street1 = this.Address.StreetAddress.Count > 0 ? this.Address.StreetAddress[0].StreetItem : "",
					Street2 = this.Address.StreetAddress.Count > 1 ? this.Address.StreetAddress[1].StreetItem : "",
					Street3 = this.Address.StreetAddress.Count > 2 ? this.Address.StreetAddress[2].StreetItem : "",
					Postal = this.Address.Zip,
				};

				if (this.VendorContactDoc != null)
				{
					vendorDoc.FieldName = this.Path;
					vendorDoc.Email = this.VendorContactDoc.Email;
					vendorDoc.Phone = this.VendorContactDoc.Phone;							
				}
				returnType = typeof(VendorContactDoc);
				return vendorDoc;
			}
		}

		/// <summary>
		/// resultText is always empty, so only the return value carries the outcome. Unlike the
		/// Address indexer, whitespace-only text counts as missing here, and a vendor contact also
		/// needs a name while a loss address does not. Example: a vendor contact with country
		/// RS.COUNTRY_GERMANY needs a city but not a state, since that country is in IsCountryKnown
		/// but not in AddressIncludesState.
		/// </summary>
		public override bool GetIsValid(out string resultText)
		{
			resultText = "";
			if (this.IsRequired)
			{
				//first check if we have street address
				var value = this.GetValue();
				var vendorAddress = value as VendorContactDoc;
				if (vendorAddress != null)
				{
					if (string.IsNullOrWhiteSpace(vendorAddress.Name))
						return false;
					if (string.IsNullOrWhiteSpace(vendorAddress.Country))
						return false;
					if (string.IsNullOrWhiteSpace(vendorAddress.Street1))
						return false;

					if (Address.IsCountryKnown(vendorAddress.Country) && string.IsNullOrWhiteSpace(vendorAddress.City))
						return false;

					if (Address.AddressIncludesState(vendorAddress.Country) && string.IsNullOrWhiteSpace(vendorAddress.State))
						return false;

					if (string.IsNullOrWhiteSpace(vendorAddress.Postal))
						return false;
					return true;
				}
				var insuredAddress = value as InsuredInfoDoc;

				if (insuredAddress != null)
				{
					if (string.IsNullOrWhiteSpace(insuredAddress.LossAddressDoc.Country))
						return false;
					if (string.IsNullOrWhiteSpace(insuredAddress.LossAddressDoc.Street1))
						return false;

					if (Address.IsCountryKnown(insuredAddress.LossAddressDoc.Country) && string.IsNullOrWhiteSpace(insuredAddress.LossAddressDoc.City))
						return false;

					if (Address.AddressIncludesState(insuredAddress.LossAddressDoc.Country) && string.IsNullOrWhiteSpace(insuredAddress.LossAddressDoc.State))
						return false;

					if (string.IsNullOrWhiteSpace(insuredAddress.LossAddressDoc.Postal))
						return false;
					return true;
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Detaches from the current address so that the address's event no longer holds on to this
		/// field.
		/// </summary>
		public void Dispose()
		{
			if (this._address != null)
				this._address.PropertyChanged -= this.OnAddressChanged;
		}
	}
}
