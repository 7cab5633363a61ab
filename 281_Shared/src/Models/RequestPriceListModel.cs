/*
 * Holds the fields of a price list request: name, culture, country, postal code and profile.
 * Country and postal code live in helper models. The ISO code is converted to and from the country
 * on each access, and the postal code is formatted and validated against the current country.
 */
using System.Collections.Generic;
using Shared.Res;
using Jalterel.Core.Project.Busi;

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
            get { return CountryCode.GetCode(_countryModel.Country); }
            set { _countryModel.Country = CountryCode.GetFromCode(value); }
        }
        /// <summary>
        /// The getter formats by the current country, which is why the constructor sets
        /// IsoCountryCode before PostalCode.
        /// </summary>
        public string PostalCode
        {
            get { return _postalModel.GetFormattedPostalCode(_countryModel.Country); }
            set { _postalModel.Postal = value; }
        }
        public string ProfileDisplayName { get; set; }
        public string Profile { get; set; }

        public bool IsRequestingByName { get; set; }

        public RequestPriceListModel(string name,
                                     string plCulture,
                                     string isoCountryCode,
                                     string postalCode, 
                                     bool isRequestingByName)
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

        /// <summary>
        /// Must run before any property setter, since IsoCountryCode and PostalCode dereference the
        /// helper models; both profile fields start as the none text.
        /// </summary>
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
