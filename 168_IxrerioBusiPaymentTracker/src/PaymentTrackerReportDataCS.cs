/*
 * Gathers report data for one payment tracker. PopulateData builds the AdminData header from the
 * client contact and the estimate, and returns the address format and coverage count through out
 * parameters. It also accumulates all amounts and regenerates their worksheet items. GetCoverages
 * lists one ID and display-name pair for each coverage kept in the amounts' CovDataList.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Busi.PaymentTracker
{
    public class PTData
    {
        public PTData(PTInfo ptInfo)
        {
            _ptInfo = ptInfo;
        }

        /// <summary>
        /// Leaves _ptInfo null, so only instances built with a PTInfo can use PopulateData and
        /// GetCoverages.
        /// </summary>
        public PTData()
        {
        }

        public AdminData PopulateData(out bool addressFormatIsUK, out int numCov)
        {
            AdminData data = new AdminData();
            ClientDoc client = _ptInfo.EstData.Contacts.Client;
            data.Insured = client.Name;

            // For the PropertyEval product build, the country name is appended as an extra address
            // line.
            bool isSimplifiedPT = BuildType.Product == BuildProductEnum.PropertyEval;

            AddressDoc address;
            // Prefers the address tagged "Property", falls back to the primary address, and
            // otherwise uses the not-available text.
            if (client.Addresses.Get("Property", out address) || client.Addresses.GetPrimary(out address))
            {
                data.Address = address.AllStreets("\n", ", ") + "\n" + address.CityStatePostal
                               + (isSimplifiedPT ? ("\n" + Country.GetName(address.Country)) : string.Empty);
            }
            else
            {
                data.Address = RS.PMT_TRACKER_NA;
            }

            // The UK flag is false whenever address is null.
            addressFormatIsUK = address != null && address.Format == AddressFormats.UK;
          
            PhoneDoc phone;
            // Tries the "Home" phone first, then the primary phone, then the not-available text.
            if (client.ContactMethods.GetPhone("Home", out phone))
                data.Phone = phone.GetFullPhoneNumber(false);
            else if (client.ContactMethods.GetPrimaryPhone(out phone))
                data.Phone = phone.GetFullPhoneNumber(false);
            else
            {
                data.Phone = RS.PMT_TRACKER_NA;
            }
            data.Date = _ptInfo.EstData.Adm.DateOfLoss.DateTime;
            // Counts every coverage in the estimate. This can exceed the number of CovDataList
            // entries, because coverages without worksheet rows are skipped there.
            numCov = _ptInfo.EstData.Adm.CoverageLossInfo.Coverages.Count;
            // Recomputes the totals and regenerates every coverage's worksheet rows before
            // returning, so amounts read afterwards reflect the current estimate.
            _ptInfo.Amounts.AccumulateAll(true);
            return data;
        }

        public List<PTCoverageData> GetCoverages()
        {
            // A new list is built on each call, and the field keeps only the latest result.
            _coverages = new List<PTCoverageData>();
            foreach (int covID in _ptInfo.Amounts.CovDataList.Keys)
            {
                _coverages.Add(new PTCoverageData { Id = covID, DisplayName = _ptInfo.EstData.GetCovDisplayName(covID) });
            }
            return _coverages;
        }

        private PTInfo _ptInfo;

        private List<PTCoverageData> _coverages;
    }
    public class PTCoverageData
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _displayName;

        [NotNull]
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

    }
}
