/*
 * Row model for a list of attachment records holding an ID, a description, a sent/received date
 * and a type. Unlike AttachedDocumentRow, its properties are auto-properties that report no
 * changes.
 */
using System;
using Core.Data;

namespace Ixrerio.Data.SmartListRows
{
    public class AttachmentDocumentRow : SmartListRow
    {
        public const string PROPERTY_NAME_DESCRIPTION = "Description";
        public const string PROPERTY_NAME_DATE_SENT_RECEIVED = "DateSentReceived";
        public int ID { get; set; }
        public string Description { get; set; }
        public DateTime DateSentReceived { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Description and date together form the row's key columns.
        /// </summary>
        private readonly string[] _keyColumns = { PROPERTY_NAME_DESCRIPTION, PROPERTY_NAME_DATE_SENT_RECEIVED };

        public AttachmentDocumentRow(int id,string description, DateTime dateSentReceived, string type)
        {
            ID = id;
            Description = description;
            DateSentReceived = dateSentReceived;
            Type = type;
        }

        /// <summary>
        /// Only Description and DateSentReceived are served, the date boxed as a DateTime. Asking
        /// for ID or Type by name throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case PROPERTY_NAME_DESCRIPTION: return Description;
                case PROPERTY_NAME_DATE_SENT_RECEIVED: return DateSentReceived;
                default: throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
