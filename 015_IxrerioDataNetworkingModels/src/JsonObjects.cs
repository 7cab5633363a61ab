/*
 * Plain shapes for address, date and phone data as they arrive in JSON. The static helpers in
 * GetProjectsResponse turn them into document types.
 */
using System;

namespace Ixrerio.Data.NetworkingModels
{
    public class JSONAddress
    {
        public string Type { get; set; }
        /// <summary>
        /// Format and Country are integer codes that the address helper casts to enums.
        /// </summary>
        public int Format { get; set; }
        public string Street { get; set; }
        public string Street2 { get; set; }
        public string Street3 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string State { get; set; }
        public string Postal { get; set; }
        public int Country { get; set; }
        public bool Primary { get; set; }
        /// <summary>
        /// Coordinates stay as text and are copied unchanged into the address document.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }

    public class JSONDate
    {
        /// <summary>
        /// Date text that GetXWDateFromJSONDate parses; null or empty means no date.
        /// </summary>
        public string Data { get; set; }
    }

    public class JSONPhone
    {
        public string PhoneUnformatted { get; set; }
        public string Type { get; set; }
        public bool Primary { get; set; }
        public string Extension { get; set; }
    }
}
