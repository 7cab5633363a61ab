/*
 * Exposes address field label strings as read-only instance properties. Each property returns one
 * RS resource value on every get, with nothing cached here.
 */
using Core.Data.Res;

namespace Core.UI.Extended;

/// <summary>
/// Label translations for the SingleAddressControl.
/// </summary>
public class SingleAddressControlTranslations {

    /// <summary>
    /// Property names do not map one to one onto resource keys; for example, CityLabel returns
    /// CITY_CNTY_PC.
    /// </summary>
    public string CityLabel {
        get {
            return RS.CITY_CNTY_PC;
        }
    }
    public string CityStZipLabel {
        get {
            return RS.CITY_ST_ZIP_LABEL;
        }
    }

    public string StreetLabel {
        get {
            return RS.STREET_LABEL;
        }
    }

    public string PostcodeCityLabel {
        get {
            return RS.ZIP_CITY;
        }
    }

    public string CityProvCodeLabel {
        get {
            return RS.CITY_PROV_PC_LABEL;
        }
    }

    public string CountyPostcodeLabel {
        get {
            return RS.COUNTY_PC_LABEL;
        }
    }

    public string CityProvinceLabel {
        get {
            return RS.CITY_PROVINCE_LABEL;
        }
    }

    public string PostcodeLabel {
        get {
            return RS.POSTCODE_LABEL;
        }
    }

    public string CityStateCodeLabel {
        get {
            return RS.CITY_ST_CODE_LABEL;
        }
    }

    public string CityCodeLabel {
        get {
            return RS.CITY_CODE_LABEL;
        }
    }

}
