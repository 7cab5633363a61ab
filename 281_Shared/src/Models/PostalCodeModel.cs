/*
 * Holds one postal code and formats it as it is assigned, using one of two address formats chosen
 * by whether the region is global. It also formats, validates and picks an input mask for a given
 * country. Init stores the region flag before any value is assigned, so the setter uses the same
 * format for the life of the instance. IsPostalValid reads the region flag again on each call
 * instead of using the stored one. GetFormattedPostalCode and SetUpPostalCodeMask depend only on
 * the country passed in, not on the region.
 */
using Core.Data;
using Core.Sys.NoRes;
using Shared.Res;
using System;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using AddressFormats = Jalterel.Core.Project.AddressFormats;
using ZipCodeFormatting = Jalterel.Core.Project.Calculations.ZipCodeFormatting;

namespace Shared.Models
{
    public class PostalCodeModel
    {
        #region Properties

        private string _postal;
        private string _postalCodeMask;
        /// <summary>
        /// Set once in Init from the region flag, so a later change to that flag does not change
        /// how the setter formats.
        /// </summary>
        private bool _isGlobal;

        /// <summary>
        /// Postal Property
        /// </summary>
        /// <value>The postal.</value>
        [NotNull]
        public string Postal
        {
            get { return _postal; }
            set
            {
                // Null and empty values skip formatting and are stored exactly as given.
                if (!string.IsNullOrEmpty(value))
                {
                    value = ZipCodeFormatting.FormatPostal(_isGlobal ? AddressFormats.Format1 : AddressFormats.Format0, value);
                }
                _postal = value;
            }
        }

        /// <summary>
        /// Gets the postal code mask.
        /// </summary>
        /// <value>
        /// The postal code mask.
        /// </value>
        [NotNull]
        public string PostalCodeMask
        {
            // Stays null until SetUpPostalCodeMask is called with one of the countries its switch
            // lists.
            get { return _postalCodeMask; }
        }

        #endregion

        #region Constructor

        public PostalCodeModel()
        {
            Init();
        }


        public PostalCodeModel(string postalCode)
        {
            // Init has to run before Postal is assigned, because the setter reads _isGlobal, which
            // would otherwise still be false and select Format0.
            Init();
            Postal = postalCode;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the formatted postal code.
        /// </summary>
        /// <param name="countryType">Type of the country.</param>
        public string GetFormattedPostalCode(CountryType countryType)
        {
            // A null code is returned as null; an empty string is still passed to the formatter.
            if (_postal == null)
                return _postal;

            // The result depends on the country, not on _isGlobal. For example, a code stored in
            // Format1 under a global region comes back in Format0 when US is requested.
            switch (countryType)
            {
                case CountryType.US:
                case CountryType.US_Minimum:
                    return ZipCodeFormatting.FormatPostal(AddressFormats.Format0, _postal);
                default:
                    return ZipCodeFormatting.FormatPostal(AddressFormats.Format1, _postal);
            }
        }

        /// <summary>
        /// Determines whether [is postal valid] [the specified error message].
        /// </summary>
        /// <param name="countryType">Type of the country.</param>
        /// <param name="error">The error.</param>
        /// <returns>
        ///   <c>true</c> if [is postal valid] [the specified error message]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPostalValid(CountryType countryType, out string error)
        {
            error = null;
            bool returnValue;
            // Reads the region flag at call time, which can differ from the value Init stored in
            // _isGlobal.
            if (Util.RegionUtil.IsGlobal)
            {
                if (countryType == CountryType.World_Minimum)
                {
                    returnValue = true; //country not required -- skip validation
                }
                else
                {
                    // A null or empty code fails at once without calling the validator; otherwise
                    // the unformatted form of the code is checked against Format1.
                    returnValue = !String.IsNullOrEmpty(_postal) && ZipCodeFormatting.ValidatePostal(AddressFormats.Format1, countryType, ZipCodeFormatting.Unformatted(_postal), false);
                }
            }
            else
            {
                returnValue = !String.IsNullOrEmpty(_postal) && ZipCodeFormatting.ValidatePostal(AddressFormats.Format0, countryType, ZipCodeFormatting.Unformatted(_postal), false);
            }

            if (!returnValue)
            {
                // error stays null whenever validation passes, so callers can rely on it only when
                // the result is false.
                error = RS.INVALID_POSTAL;
            }

            return returnValue;
        }


        /// <summary>
        /// Sets up postal code mask based on selected country
        /// </summary>
        public void SetUpPostalCodeMask(CountryType countryType)
        {
            // A country missing from this switch leaves the mask from the previous call unchanged,
            // while World_Minimum clears it to an empty string.
            switch (countryType)
            {
                case CountryType.US:
                    _postalCodeMask = MaskConstants.MaskDefs[6];
                    break;
                case CountryType.US_Minimum:
                    _postalCodeMask = MaskConstants.MaskDefs[7];
                    break;
                case CountryType.Australia:
                    _postalCodeMask = MaskConstants.MaskDefs[14];
                    break;
                case CountryType.India:
                    _postalCodeMask = MaskConstants.MaskDefs[15];
                    break;
                case CountryType.Philippines:
                    _postalCodeMask = MaskConstants.MaskDefs[18];
                    break;
                case CountryType.SouthAfrica:
                    _postalCodeMask = MaskConstants.MaskDefs[17];
                    break;
                case CountryType.SouthKorea:
                    _postalCodeMask = MaskConstants.MaskDefs[16];
                    break;
                case CountryType.Thailand:
                    _postalCodeMask = MaskConstants.MaskDefs[19];
                    break;
                case CountryType.UnitedKingdom:
                    _postalCodeMask = MaskConstants.MaskDefs[20];
                    break;
                case CountryType.UnitedArabEmirates:
                    _postalCodeMask = MaskConstants.MaskDefs[22];
                    break;
                case CountryType.NewZealand:
                    _postalCodeMask = MaskConstants.MaskDefs[21];
                    break;
                case CountryType.World_Minimum:
                    _postalCodeMask = string.Empty;
                    break;
            }
        }
        #endregion

        #region Private Init Methods

        private void Init()
        {
            _isGlobal = Util.RegionUtil.IsGlobal;
        }

        #endregion
    }
}
