using System;

using Core.Data;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    /// <summary>
    /// Entry in the vendor invoice summary table.
    /// </summary>
    public class VendorInvoiceSLRow : SmartListRow
    {
        internal const string ID_COL = "ID";
        internal const string VEND_COMP_COL = "VendorCompany";
        internal const string CREATION_DATE_COL = "CreationDate";
        internal const string CREATION_TIME_COL = "CreationTime";
        internal const string IS_SUPPLEMENT_COL = "IsSupplementDisplay";

        private string _id;
        private string _vendorCompany;
        private string _creationDate;
        private string _creationTime;

        public string IsSupplementDisplay { get; set; }

        /// <summary>
        /// Initializes a new instance of the VendorInvoiceSLRow class.
        /// </summary>
        public VendorInvoiceSLRow(
            string id, 
            string vendorCompany, 
            string creationDate, 
            string creationTime, 
            bool isSupplement)
        {
            _id = id;
            _vendorCompany = vendorCompany;
            _creationDate = creationDate;
            _creationTime = creationTime;
            // Starts at "No" so the IsSupplement setter below sees a change only for true; for
            // false it stays "No" and raises no notification.
            IsSupplementDisplay = "No";
            IsSupplement = isSupplement;
        }

        /// <summary>
        /// Gets or sets the id of the vendor payment.
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }

            set
            {
                if (value != _id)
                {
                    _id = value;
                    base.OnChange(ID_COL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vendor company name.
        /// </summary>
        public string VendorCompany
        {
            get
            {
                return _vendorCompany;
            }

            set
            {
                if (value != _vendorCompany)
                {
                    _vendorCompany = value;
                    base.OnChange(VEND_COMP_COL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the creation date of the vendor payment.
        /// </summary>
        public string CreationDate
        {
            get
            {
                return _creationDate;
            }
            set
            {
                // Compares through the getter, which returns the same field, so the effect matches
                // the other setters.
                if (value != CreationDate)
                {
                    _creationDate = value;
                    base.OnChange(CREATION_DATE_COL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the creation time of the vendor payment.
        /// </summary>
        public string CreationTime
        {
            get
            {
                return _creationTime;
            }

            set
            {
                if (value != _creationTime)
                {
                    _creationTime = value;
                    base.OnChange(CREATION_TIME_COL);
                }
            }
        }

        public bool IsSupplement
        {
            // The flag is derived from the display string, so IsSupplementDisplay is the only
            // stored state; setting that string to anything other than "Yes" reads back as false.
            get { return IsSupplementDisplay == "Yes"; }
            set
            {
                if(value != IsSupplement)
                {
                    // Only "Yes" and "No" are written here, keeping the getter's comparison
                    // consistent.
                    IsSupplementDisplay = value ? "Yes" : "No";
                    base.OnChange(IS_SUPPLEMENT_COL);
                }
            }
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case ID_COL:
                    return ID;
                case VEND_COMP_COL:
                    return VendorCompany;
                case CREATION_DATE_COL:
                    return CreationDate;
                case CREATION_TIME_COL:
                    return CreationTime;
                case IS_SUPPLEMENT_COL:
                    // Returns the bool rather than the "Yes"/"No" text, so this column yields a
                    // different type than the IsSupplementDisplay property.
                    return IsSupplement;
                default:
                    // Unknown names fail loudly, so a column key added above also needs a case
                    // here.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// The vendor company, then the id, act as the row key; the id gives each row its own key
        /// value when two rows share a company.
        /// </summary>
        static private readonly string[] _keyColumns = new string[] { VEND_COMP_COL, ID_COL };


        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
    }
}
