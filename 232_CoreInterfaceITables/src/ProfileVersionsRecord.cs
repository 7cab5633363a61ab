/*
 * Holds one profile version row: an ID, a version string and an expiration date moved to the last
 * second of its day. CRC folds the three into a checksum, and TestCRC records whether a supplied
 * value matches it.
 */
namespace Core.Interface.ITables
{
    using Core.Sys;
    using System;

    public class ProfileVersionsRecord
    {
        #region Properties

        private int _id;
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _version;
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private XWDateTime _expirationDate;
        public XWDateTime ExpirationDate
        {
            get { return _expirationDate; }
            // A date of 14 March at 09:30 is kept as 14 March 23:59:59; null and empty dates are
            // stored unchanged.
            set
            {
                // the new date is in write-through UTC since dates on the server are UTC
                _expirationDate = value == null || value.IsEmpty ? value :
                    new XWDateTime(value.Year, value.Month, value.Day, 23, 59, 59, SaveFormat.DateTime);
            }
        }

        public int CRC
        {
            get
            {
                // Because the date is normalised on set, any two times on the same day give the
                // same checksum.
                var crc = _id +
                    _version +
                    (_expirationDate == null ? string.Empty : _expirationDate.DateTime.Ticks.ToString());
                return (int)(CRCClass.GetCRC(crc, 0) % Int32.MaxValue);
            }
        }

        public bool CheckCRC { get; private set; }

        #endregion

        #region Methods

        public bool TestCRC(int crc)
        {
            CheckCRC = (crc == CRC);
            return CheckCRC;
        }

        #endregion
    }
}
