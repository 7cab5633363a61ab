/*
 * Holds the fields of a price list request, keeping the country in a CountryModel and the postal
 * code in a PostalCodeModel. The ISO code is converted on each get and set, and the postal code is
 * formatted and validated against the current country. Initialize must run before any property
 * that reaches those two models.
 */
using Core.Sys;
using Shared.Res;
using Jalterel.Core.Project.Busi;
using System.Collections.Generic;

namespace Shared.Models
{
    public class RequestPriceListModel
    {
        private CountryModel _countryModel;
        private PostalCodeModel _postalModel;

        public string Name { get; set; }
        public string PLCulture { get; set; }
        public string IsoCountryCode
        {
            // Getter and setter convert between the ISO code string and the country model's value,
            // so the string itself is never stored.
            get { return CountryCode.GetCode(_countryModel.Country); }
            set { _countryModel.Country = CountryCode.GetFromCode(value); }
        }

        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        public string PostalCode
        {
            // The stored value is raw; the getter formats it for whichever country is set at the
            // time of reading.
            get { return _postalModel.GetFormattedPostalCode(_countryModel.Country); }
            set { _postalModel.Postal = value; }
        }

        public string ProfileDisplayName { get; set; }

        public string Profile { get; set; }

        public bool IsRequestingByName { get; set; }

        public RequestPriceListModel(string name, string plCulture, string isoCountryCode, string postalCode, bool isRequestingByName)
        {
            Initialize();
            Name = name;
            PLCulture = plCulture;
            IsoCountryCode = isoCountryCode;
            PostalCode = postalCode;
            IsRequestingByName = isRequestingByName;
        }

        public RequestPriceListModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            _countryModel = new CountryModel();
            _postalModel = new PostalCodeModel();
            ProfileDisplayName = RS.NONE;
            Profile = RS.NONE;
        }

        public List<string> GetCountries()
        {
            return _countryModel.GetCountries();
        }

        public bool ValidatePostal(out string error)
        {
            return _postalModel.IsPostalValid(_countryModel.Country, out error);
        }
    }
}
