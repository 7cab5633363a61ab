/*
 * Holds an editable postal address for WPF binding and validation: city, country, county, state,
 * zip and a collection of street lines. Each text setter raises PropertyChanged only when the
 * value differs. Changes inside the street collection are re-raised as a StreetAddress change,
 * whether items are added or removed or an item's own property changes, so a listener on this
 * object sees edits to any line. Validation through IDataErrorInfo applies only while IsRequired
 * is set, and the static country lists decide which fields are mandatory.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Collections.Specialized;
using System.ComponentModel;
using Core.Sys;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
	public class Address : INotifyPropertyChangedHandler, INotifyPropertyChanged, IDataErrorInfo
	{
		private string _city;
		private string _country;
		private string _county;
		private string _state;
		private ObservableCollection<StreetAddressItem> _streetAddress;
		private string _zip;

		/// <summary>
		/// A copy takes the other address's street collection itself rather than a new one, so both
		/// instances share the same line items, and IsRequired is not copied. Without a source, all
		/// text is empty and four blank street lines are created.
		/// </summary>
		public Address(Address address = null)
		{
			if (address != null)
			{
				this.City = address.City;
				this.Country = address.Country;
				this.County = address.County;
				this.State = address.State;
				this.StreetAddress = address.StreetAddress;
				this.Zip = address.Zip;
			}
			else
			{
				this.City = string.Empty;
				this.Country = string.Empty;
				this.County = string.Empty;
				this.State = string.Empty;
				this.StreetAddress = new ObservableCollection<StreetAddressItem>
				{
					new StreetAddressItem(""),
					new StreetAddressItem(""),
					new StreetAddressItem(""),
					new StreetAddressItem("")
				};
				this.Zip = string.Empty;
			}
		}

		#region Implementation of IDataErrorInfo

		/// <summary>
		/// A non-empty result marks the bound field as invalid, and a single space does so without
		/// showing message text. Example: with IsRequired set and a country listed in
		/// IsCountryKnown, an empty City returns a space; with a country outside that list City is
		/// never flagged, but an empty Zip still is.
		/// </summary>
		public string this[string propertyName]
		{
			get
			{
				if (!this.IsRequired)
					return "";

				switch (propertyName)
				{
					case "Country":
						if (!string.IsNullOrEmpty(this.Country))
							return string.Empty;
						return " ";
					case "City":
						if (IsCountryKnown(this.Country) && string.IsNullOrEmpty(this.City))
							return " ";
						return string.Empty;
					case "State":
						if (AddressIncludesState(this.Country) && string.IsNullOrEmpty(this.State))
							return " ";
						return string.Empty;
					case "Zip":
						if (string.IsNullOrEmpty(this.Zip))
							return " ";
						return string.Empty;
					default:
						return "";
				}
			}
		}

		#endregion

		public string Error { get; set; }

		#region Public Properties

		public bool IsRequired { get; set; }

		/// <summary>
		/// Every country in this list is also in IsCountryKnown, so a country that needs a state
		/// also needs a city.
		/// </summary>
		public static bool AddressIncludesState(string countryName)
		{
			return countryName == RS.COUNTRY_USA || countryName == RS.COUNTRY_CANADA ||
					   countryName == RS.COUNTRY_UK || countryName == RS.COUNTRY_IRELAND || countryName == RS.COUNTRY_AUSTRALIA || countryName == RS.COUNTRY_BRAZIL;
		}

		public static bool IsCountryKnown(string countryName)
		{
			return countryName == RS.COUNTRY_USA || countryName == RS.COUNTRY_CANADA || countryName == RS.COUNTRY_UK || countryName == RS.COUNTRY_IRELAND
				   || countryName == RS.COUNTRY_AUSTRALIA || countryName == RS.COUNTRY_BRAZIL
				   || countryName == RS.COUNTRY_BELGIUM || countryName == RS.COUNTRY_FRANCE || countryName == RS.COUNTRY_GERMANY || countryName == RS.COUNTRY_SPAIN ||
				   countryName == RS.COUNTRY_NEDERLAND || countryName == RS.COUNTRY_NEWZEALAND;
		}

		public string City
		{
			get { return this._city; }
			set
			{
				if (value != this._city)
				{
					this._city = value;
					this.OnChange(() => this.City);
				}
			}
		}

		public string Country
		{
			get { return this._country; }
			set
			{
				if (value != this._country)
				{
					this._country = value;
					this.OnChange(() => this.Country);
				}
			}
		}

		public string County
		{
			get { return this._county; }
			set
			{
				if (value != this._county)
				{
					this._county = value;
					this.OnChange(() => this.County);
				}
			}
		}

		public string State
		{
			get { return this._state; }
			set
			{
				if (value != this._state)
				{
					this._state = value;
					this.OnChange(() => this.State);
				}
			}
		}

		public ObservableCollection<StreetAddressItem> StreetAddress
		{
			// Never returns null, because a missing collection is created on first read.
			get { return this._streetAddress ?? (this._streetAddress = new ObservableCollection<StreetAddressItem>()); }
			set
			{
				// Disconnect from old addresss
				if (value == this._streetAddress) return;

				// Handlers are removed from the old collection and its items before switching, so
				// a replaced collection no longer raises notices here. The new value must not be
				// null, since handlers are attached to it directly.
				if (this._streetAddress != null)
				{
					this._streetAddress.CollectionChanged -= OnStreetAddressChanged;
					foreach (var item in this.StreetAddress)
					{
						item.PropertyChanged -= this.OnStreetAddressItemChanged;
					}
				}

				this._streetAddress = value;
				this._streetAddress.CollectionChanged += OnStreetAddressChanged;
				foreach (var item in this.StreetAddress)
				{
					item.PropertyChanged += this.OnStreetAddressItemChanged;
					// Items take IsRequired only at this point, so IsRequired has to be set before
					// the collection is assigned; changing it later does not reach existing items.
					item.IsRequired = this.IsRequired;
				}
				this.OnChange(() => this.StreetAddress);
			}
		}

		public string Zip
		{
			get { return this._zip; }
			set
			{
				if (value != this._zip)
				{
					this._zip = value;
					this.OnChange(() => this.Zip);
				}
			}
		}

		#endregion


		/// <summary>
		/// Keeps item subscriptions in step with the collection: added items are watched and
		/// removed items are released.
		/// </summary>
		private void OnStreetAddressChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (StreetAddressItem item in e.NewItems)
				{
					item.PropertyChanged += this.OnStreetAddressItemChanged;
				}
			}
			if (e.OldItems != null)
			{
				foreach (StreetAddressItem item in e.OldItems)
				{
					item.PropertyChanged -= this.OnStreetAddressItemChanged;
				}
			}

			this.OnChange(() => this.StreetAddress);
		}

		private void OnStreetAddressItemChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnChange(() => this.StreetAddress);
		}

		#region Implementation of INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Implementation of INotifyPropertyChangedHandler

		public void OnChange<T>(Expression<System.Func<T>> propertyExpression)
		{
			INotifyPropertyChangedExtensions.OnChange((INotifyPropertyChangedHandler)this, propertyExpression);
		}

		public virtual void OnChange(string propertyName)
		{
			var handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
		~Address()
		{
			this.StreetAddress.CollectionChanged -= this.OnStreetAddressChanged;
			foreach (var item in this.StreetAddress)
			{
				item.PropertyChanged -= this.OnStreetAddressItemChanged;
			}
		}
	}
}
