/*
 * Builds MapPinData from an estimate selection and tests it for coordinates. Latitude and
 * longitude are saved to an IEstimate table using a given CultureInfo.
 */
using System.Globalization;
using Ixrerio.Interface.ITables;

namespace Ixdalor.Helpers
{
    public interface IMapHelper
    {
        MapPinData MapPinDataFromEstimateSelectionItem(EstimateSelectionItem estimate);
        bool ShouldLookupLatLon(MapPinData mapPinData);
        bool HasLatLon(MapPinData mapPinData);
        bool ShouldShowProjectOnMap(EstimatePrimaryKey estKey);

        void SaveLatLonToTable(double lat, double lon, EstimatePrimaryKey estKey, IEstimate estimateTable, CultureInfo culture);

        string[] GetMapLayerStrings();
        /// <summary>
        /// Converts between an int map-type constant and a position in the GetMapLayerStrings
        /// array.
        /// </summary>
        int GetMapLayerStringsIndexFromMapTypeConstant(int mapTypeConstant);
        int GetMapTypeConstantFromMapLayerString(string mapLayerString);
    }
}
