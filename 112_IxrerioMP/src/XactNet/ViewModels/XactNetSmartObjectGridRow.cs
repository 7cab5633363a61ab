/*
 * Row model for the communication grids. Most properties store a value and raise a change
 * notification under the property's own name, while Box, Properties, Stamp, Slot and SmrtObj are
 * plain properties without notification. The Send flag is written through to a record in SmrtObj,
 * looked up by Stamp. SendBoxEnabled reports whether that lookup would succeed, and Slot
 * identifies the row when the pending box accepts items.
 */
namespace Ixrerio.MP.XactNet.ViewModels
{
    using System;

    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Data;

    public class XactNetSmartObjectGridRow : VelmeRoGridRow
    {
        #region Private Variables
        private String _branchNumer;
        private String _claimNumer;
        private XWDateTime _date;
        private String _file;
        private String _from;
        private String _insured;
        private String _name;
        private String _profile;
        private Boolean _send;
        private String _size;
        private String _xactNetError;
        private String _to;
        private String _type;
        #endregion

        #region Public Properties
        public String Box { get; set; }

        public String BranchNumber
        {
            get { return _branchNumer; }
            set
            {
                _branchNumer = value;
                // The notification string must match the property name exactly, or bindings to
                // BranchNumber will not update.
                OnChange("BranchNumber");
            }
        }

        public String ClaimNumber
        {
            get { return _claimNumer; }
            set
            {
                _claimNumer = value;
                OnChange("ClaimNumber");
            }
        }

        public XWDateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnChange("Date");
            }
        }

        public String File
        {
            get { return _file; }
            set
            {
                _file = value;
                OnChange("File");
            }
        }

        public String From
        {
            get { return _from; }
            set
            {
                _from = value;
                OnChange("From");
            }
        }

        public String Insured
        {
            get { return _insured; }
            set
            {
                _insured = value;
                OnChange("Insured");
            }
        }

        public String Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnChange("Name");
            }
        }

        public String Profile
        {
            get { return _profile; }
            set
            {
                _profile = value;
                OnChange("Profile");
            }
        }

        public String Properties { get; set; }

        public Boolean Send
        {
            get { return _send; }
            set
            {
                _send = value;
                // The field is set first because MarkItemToSend reads it. The record is written
                // before the notification, and the flag keeps its new value even when no record is
                // written.
                this.MarkItemToSend();
                OnChange("Send");
            }
        }

        public Boolean SendBoxEnabled
        {
            // Computed on every read by looking up the record. No notification is raised for it,
            // so bindings see a change only when they read it again.
            get { return this.CanChangeSendStatus(); }
        }

        public String Size
        {
            get { return _size; }
            set
            {
                _size = value;
                OnChange("Size");
            }
        }

        public String XactNetError
        {
            get { return _xactNetError; }
            set
            {
                _xactNetError = value;
                OnChange("XactNetError");
            }
        }

        /// <summary>
        /// Key used to fetch this row's record from SmrtObj and to store it back.
        /// </summary>
        public String Stamp { get; set; }

        /// <summary>
        /// The value sent to AcceptInventoryItems for each selected row in the pending box.
        /// </summary>
        public Int32 Slot { get; set; }

        public String To
        {
            get { return _to; }
            set
            {
                _to = value;
                OnChange("To");
            }
        }

        public String Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnChange("Type");
            }
        }

        public ISmartObject SmrtObj { get; set; }
        #endregion

        /// <summary>
        /// Writes only when CanChangeSendStatus finds the record. The fetched record receives the
        /// current flag and is stored back under the same Stamp.
        /// </summary>
        private void MarkItemToSend()
        {
            SmartObjectRecord rec;
            if (this.CanChangeSendStatus(out rec) == false) return;
            rec.Send = _send;
            SmrtObj.Update(Stamp, rec);
        }

        private Boolean CanChangeSendStatus()
        {
            SmartObjectRecord rec;
            return this.CanChangeSendStatus(out rec);
        }

        /// <summary>
        /// Returns false when SmrtObj is null or its selection items for "O" are null; otherwise
        /// returns the result of Get for Stamp, which also fills rec. On the early return rec stays
        /// null.
        /// </summary>
        private Boolean CanChangeSendStatus(out SmartObjectRecord rec)
        {
            rec = null;
            if (SmrtObj == null || SmrtObj.GetSelectionItems("O", null) == null) return false;
            return SmrtObj.Get(Stamp, out rec);
        }
    }
}
