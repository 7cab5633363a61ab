/*
 * Defines the grid row for one work order, which holds a name, company and contact. It also
 * defines a type converter that turns such a row into a work-order transfer item keyed by its
 * name. Each setter reports a change only when the value actually differs, and Name is the row's
 * only key column.
 */
using Core.Data;
using System;
using System.ComponentModel;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.WorkOrderDoc;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class WorkOrderSLRowConverter : TypeConverter
    {
        /// <summary>
        /// A plain overload, not an override of TypeConverter. For XfrItem it gives the same answer
        /// as the context overload.
        /// </summary>
        public bool CanConvertTo(Type destinationType)
        {
            if (destinationType == typeof(XfrItem))
            {
                return true;
            }
            return base.CanConvertTo(destinationType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(XfrItem))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Any WorkOrderSLRow becomes an XfrItem of type WorkOrder that carries only the row
            // name, whatever destinationType was requested. Other values go to the base converter.
            if (value is WorkOrderSLRow)
            {
                WorkOrderSLRow row = value as WorkOrderSLRow;
                XfrItem item = new XfrItem(XfrDataType.WorkOrder, "", row.Name, "");
                return item;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [TypeConverter(typeof(WorkOrderSLRowConverter))]
    public class WorkOrderSLRow : SmartListRow
    {
        internal const string NAME_COL = "Name";
        internal const string COMPANY_COL = "Company";
        internal const string CONTACT_COL = "Contact";
        /// <summary>
        /// A shared array returned by ColumnKeys; Name alone identifies a row.
        /// </summary>
        private static readonly string[] _keyColumns = { NAME_COL };
        private string _name;
        private string _company;
        private string _contact;

        public WorkOrderSLRow(string name, string company, string contact)
        {
            _name = name;
            _company = company;
            _contact = contact;
        }

        public string Name
        {
            get { return _name; }
            set { if (_name != value) { _name = value; OnChange(NAME_COL); } }
        }
        public string Company
        {
            get { return _company; }
            set { if (_company != value) { _company = value; OnChange(COMPANY_COL); } }
        }
        public string Contact
        {
            get { return _contact; }
            set { if (_contact != value) { _contact = value; OnChange(CONTACT_COL); } }
        }

        /// <summary>
        /// The column name must match one of the three constants exactly; any other name throws
        /// ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL: return Name;
                case COMPANY_COL: return Company;
                case CONTACT_COL: return Contact;
            }
            throw new ArgumentException($"Invalid column name: {columnName}", nameof(columnName));
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
