/*
 * Data types for water mitigation readings, nested level to zone to reading sets. A zone groups
 * its reading sets by reading type. Each set maps day keys to numeric values for one named object.
 */
using System.Collections.Generic;

using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public class WaterMitigationLevel
    {
        public SktID LevelID;
        public string LevelName;
        public List<ZoneData> ZoneDatas = new List<ZoneData>();
    }

    public class ZoneData
    {
        public SktID ZoneID;
        public string ZoneName;

        /// <summary>
        /// Attributes and Equipment start null, unlike Readings, so callers must create them before
        /// use.
        /// </summary>
        public Dictionary<string, string> Attributes;

        /// <summary>
        /// For each Readings.Value.Reading.Key, for everyday of the readings, there is an equipment listing.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Equipment;

        public void AddWaterMitigationReading(string readingType, WaterMitigationReadings readings)
        {
            // Creates the list for a reading type on first use. Several sets of one type then
            // accumulate in the order added. The readings object is stored as given.
            List<WaterMitigationReadings> readingList;
            if (!Readings.TryGetValue(readingType, out readingList))
            {
                readingList = new List<WaterMitigationReadings>();
                Readings.Add(readingType, readingList);
            }

            readingList.Add(readings);
        }

        /// <summary>
        /// You can have more than one ReadingType, e.g. UID,
        /// </summary>
        public Dictionary<string, List<WaterMitigationReadings>> Readings = new Dictionary<string, List<WaterMitigationReadings>>();
    }

    public class WaterMitigationReadings
    {
        public string ReadingType;
        public string ObjectName;
        public Dictionary<string, double> DayReadingPairs = new Dictionary<string, double>();
    }
}
