/*
 * Drives the loss defaults preferences page by combining a type-of-loss presenter, a cause-of-loss
 * presenter and an address item built over the model's data. The constructor wires their change
 * events to handlers that pass each change on to the model. A type-of-loss change is also pushed
 * to the cause-of-loss presenter. The date and time of loss are edited separately but share one
 * model value. CleanUpPresenter removes the handlers the constructor adds.
 */
namespace Ixrerio.MP.Proj.Presenter.Preferences
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Collections.ObjectModel;
	using global::System.ComponentModel;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.Sys;
	using Ixrerio.MP.Contact.ViewModel;
	using Ixrerio.MP.CovLoss.Model;
	using Ixrerio.MP.CovLoss.Presenter;
	using Ixrerio.MP.Proj.Model.Preferences;

	public class LossDefaultsPresenter : PreferencePagePresenter<LossDefaultsModel>
	{
		private bool  _enableInputControls = true;

		#region construction
		public LossDefaultsPresenter([NotNull]LossDefaultsModel model)
			: base(model)
		{
			TypeOfLossPresenter = new TOLControlPresenter(_model.TolModel, null, model.Xm8State, false);

			// Stays empty when no type of loss is selected. It seeds the cause-of-loss presenter
			// created below.
			string tolCode = string.Empty;
			if (_model.TolModel.SelectedTypeOfLoss != null)
				tolCode = _model.TolModel.SelectedTypeOfLoss.Code;

			Dictionary<CountryType, ObservableCollection<StateInfo>> states;
			Dictionary<CountryType, string> countries;
			bool multipleCountries = model.Xm8State.IsAvailable(AvailableEnum.MultipleCountriesSupport);
			Countries.GetCountryInfo(multipleCountries, out states, out countries);
			Address = new AddressItem(_model.AddressDoc, model.Xm8State.Translator.AddressTypeDescToDisplay(_model.AddressDoc.Type), 
								      countries, states, false);
			// An address with no country gets a default: Canada when multiple-country support is
			// available, otherwise the USA.
			if (_model.AddressDoc.Country == CountryType.UNKNOWN)
				Address.Country = multipleCountries ? CountryType.CANADA : CountryType.USA;
			Address.AddressChanged += OnAddressChanged;

			CauseOfLossPresenter = new CauseOfLossControlPresenter(_model.ColModel, null, tolCode, false);

			// Subscribed only after both presenters exist, because TypeOfLossWasChanged calls into
			// CauseOfLossPresenter.
			TypeOfLossPresenter.TypeOfLossChanged += TypeOfLossWasChanged;
			CauseOfLossPresenter.CauseOfLossChanged += CauseOfLossWasChanged;
		}

		[DefaultValue(true)]
		public bool EnableInputControls
		{
			get { return _enableInputControls; }
			set { _enableInputControls = value; }
		}

		public XWDateTime DateOfLoss
		{
			get { return _model.DateOfLoss; }
			// Replaces only the year, month and day and keeps the stored time, so a stored
			// 14:30:00 survives picking a new date. Only DateOfLoss is notified, even though
			// TimeOfLoss reads the same value.
			set
			{
				if (value == null)
					value = XWDateTime.MinValue;

				XWDateTime temp = _model.DateOfLoss; 
				_model.DateOfLoss = new XWDateTime(value.Year, value.Month, value.Day, temp.Hour, temp.Minute, temp.Second);
				OnChange("DateOfLoss");
			}
		}

		public XWDateTime TimeOfLoss
		{
			get { return _model.DateOfLoss; }
			set
			{
				// Only the time parts change here and the stored date is kept. A null time from
				// the picker becomes XWDateTime.MinValue, so the time parts can still be read.
				if (value == null)
					value = XWDateTime.MinValue;
				XWDateTime temp = _model.DateOfLoss; 
				_model.DateOfLoss = new XWDateTime(temp.Year, temp.Month, temp.Day, value.Hour, value.Minute, value.Second);
				OnChange("TimeOfLoss");
			}
		}

		public string CatastropheCode
		{
			get { return _model.CatastropheCode; }
			set
			{
				_model.CatastropheCode = value;
				OnChange("CatastropheCode");
			}
		}

		public int CatCodeMaxLength
		{
			// Fixed at 15, the length of the longer mask in CatCodeMask.
			get { return 15; }
		}
		
		[NotNull]
		public string CatCodeMask
		{
			// The mask is two characters long when the Catastrophe feature is available and
			// fifteen characters otherwise.
			get { 
				if (_model.Xm8State.IsAvailable(AvailableEnum.Catastrophe))
					return new string('T', 2); 
				return new string('T', 15); 
			}
		}

		public AddressItem Address { get; private set; }
		public TOLControlPresenter TypeOfLossPresenter { get; private set; }
		public CauseOfLossControlPresenter CauseOfLossPresenter { get; private set; }

		public bool UseLastUsedCountry
		{
			get { return _model.UseLastUsedCountry; }
			set { 
				_model.UseLastUsedCountry = value;
				OnChange("UseLastUsedCountry");
			}
        }

		public CountryType LastUsedCountryType
		{
			get { return _model.LastUsedCountry; }
			set { 
				_model.LastUsedCountry = value;
				OnChange("LastUsedCountry");
			}
        }
		
		/// <summary>
		/// The changed address argument is ignored, and the model is only signalled.
		/// </summary>
		private void OnAddressChanged(IAddressItem address)
		{
			_model.AddressChanged();
		}

		private void CauseOfLossWasChanged()
		{
			_model.CauseOfLossWasChanged();
		}

		/// <summary>
		/// A null type of loss is passed on as an empty code and description. The cause-of-loss
		/// presenter is updated before the model is given the new code.
		/// </summary>
		private void TypeOfLossWasChanged([CanBeNull] TypeOfLossInfo typeOfLossInfo)
		{
			string typeOfLossCode = string.Empty;
			string typeOfLossDesc = string.Empty;
			if (typeOfLossInfo != null)
			{
				typeOfLossCode = typeOfLossInfo.Code;
				typeOfLossDesc = typeOfLossInfo.Desc;
			}

			CauseOfLossPresenter.SetTypeOfLoss(typeOfLossCode, typeOfLossDesc);

			_model.TypeOfLossWasChanged(typeOfLossCode);
		}
 
		/// <summary>
		/// Detaches the three handlers attached in the constructor. Until this runs, the address
		/// item and both child presenters keep references to this presenter through their events.
		/// </summary>
		public void CleanUpPresenter()
		{
			Address.AddressChanged -= OnAddressChanged;
			TypeOfLossPresenter.TypeOfLossChanged -= TypeOfLossWasChanged;
			CauseOfLossPresenter.CauseOfLossChanged -= CauseOfLossWasChanged;
		}

		#endregion construction
	}
}
