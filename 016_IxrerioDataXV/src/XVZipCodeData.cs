using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace Ixrerio.Data.XV {
    public class XVZipCodeRecord {
        public string  StartZip           { get; set; }
        public string  EndZip             { get; set; }

        public int ClimateCode
        {
            get; set;
        }

        public string SeismicZone
        {
            get; set;
        }

        public int Accessibility
        {
            get; set;
        }

        public int FinishIndicator
        {
            get; set;
        }

        public int Supervision
        {
            get; set;
        }

        public string ArchitectFees
        {
            get; set;
        }

        public int Overhead
        {
            get; set;
        }

        public int Profit
        {
            get; set;
        }

        public string PermitFees
        {
            get; set;
        }
    }

    /// <summary>
    /// Cost records keyed by starting postal code. Lookup falls back to range matching when there
    /// is no exact key.
    /// </summary>
    public class XVZipCodeData : SysSortedList<string, XVZipCodeRecord> {
        private XVCountryCode _countryCode;

        public XVZipCodeData() {
        }

        public XVCountryCode CountryCode {
            get { return _countryCode; }
            set { _countryCode = value; }
        }

        public XVZipCodeData(int capacity) {
            SetInitialCapacity(capacity);
        }

        public bool FindZipCodeRecord([NotNull] string zip, out XVZipCodeRecord pRecord) {
            XVZipCodeRecord record;
            // The exact key match uses zip unchanged, without removing '-' or spaces.
            if (TryGetValue(zip, out record)) {
                pRecord = record;
                return true;
            }
            // Checks the closest record at or before zip, then the record one position lower. A
            // failed index lookup makes GetByIndex return false.
            int index = FindEqualOrClosestPrior(zip);
            if (GetByIndex(index, out record) && IsWithinRange(_countryCode, zip, record)) {
                pRecord = record; //element at index matches exactly or is a record before matching record
                return true;
            }

            //this is the last resort, this row just below the one in element at index
            //therefore check if zip is between IndexZipRange[index-1].zipHighEnd and IndexZipRange[index].zipLowEnd
            if (GetByIndex(index-1, out record) && IsWithinRange(_countryCode, zip, record)) {
                pRecord = record;
                return true;
            }
            pRecord = null;
            return false; // no record found containing matching zip
        }

        private static bool IsWithinRange(XVCountryCode countryCode, [NotNull] string zip, XVZipCodeRecord pRecord) {
            switch (countryCode) {
                case XVCountryCode.Canada:
                    return IsWithinRangeForCanada(zip, pRecord);
                default:
                    return IsWithinRangeForUSA(zip, pRecord);
            }
        }

        //// Zip Code is within range if
        //// IndexZipRange[index-1].zipHighEnd < zip <= IndexZipRange[index].zipLowEnd
        //// like in:
        ////            Datarow          Zip Code            relevant part
        //// 
        ////			    99003
        ////	           99004-99499   99024        <-------  
        ////				  99500
        //// 
        //// normalize the given zip code to five digits by attaching some number of zeros, it makes no difference
        //// if '-' exists, thus remove('-')

        private static bool IsWithinRangeForUSA([NotNull] string zip, XVZipCodeRecord record) {
            if (record == null) {
                return false;
            }
            // The range check pads StartZip with "0000" and EndZip with "9999". For start "99004",
            // end "99499" and zip "99024-1234", the compare is "990240000"… "994999999" against
            // "990241234".
            string zipCode = zip.Replace("-", "");
            string s1 = record.StartZip;
            string s2 = record.EndZip;

            s1 = s1 + "0000";
            s2 = s2 + "9999";
            // The result depends only on the sign pattern -1, 0 or 1 returned by String.Compare.
            int cmp1 = String.Compare(s1, zipCode);
            int cmp2 = String.Compare(s2, zipCode);
            return (cmp1 == 0 || cmp2 == 0 || (cmp1 == -1 && cmp2 == 1));
        }

        private static bool IsWithinRangeForCanada([NotNull] string zip, XVZipCodeRecord record) {
            if (record == null) {
                return false;
            }
            string zipCode = zip.Replace(" ", "");
            string s1 = record.StartZip; //start with this
            string s2 = record.EndZip;

            //"0A0", "9Z9" 
            s1 = s1 + "0A0";
            s2 = s2 + "9Z9";
            int cmp1 = String.Compare(s1, zipCode);
            int cmp2 = String.Compare(s2, zipCode);

            return (cmp1 == 0 || cmp2 == 0 || (cmp1 == -1 && cmp2 == 1));
        }
    }
}
