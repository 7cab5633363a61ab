/*
 * A plain settable record of the insured's name, address, phone and date of loss, used as report
 * header data. PTData.PopulateData fills one through the parameterless constructor and the
 * setters.
 */
using System;

namespace Ixrerio.Busi.PaymentTracker
{
    public class AdminData
    {
        public AdminData(string insured, string address, string phone, DateTime date)
        {
            _insured = insured;
            _address = address;
            _phone = phone;
            _date = date;
        }

        /// <summary>
        /// The strings start empty rather than null. _date stays at default(DateTime), which is
        /// DateTime.MinValue, until Date is set.
        /// </summary>
        public AdminData()
        {
            _insured = "";
            _address = "";
            _phone = "";
        }

        private string _insured;
        public string Insured
        {
            get { return _insured; }
            set { _insured = value; }
        }

        private string _address;

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _phone;

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        private DateTime _date;

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }
        /// <summary>
        /// This property was created so that XtraReports could support the format feature.
        /// </summary>
        /// <value>The date STR.</value>
        public string DateStr
        {
            // Formats the date with the current culture's short date pattern on every read, so it
            // follows any later change to Date.
            get { return _date.ToShortDateString(); }
        }
    }
}
