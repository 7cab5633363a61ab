/*
 * A smart-list row that is either shared or personal, decided by two mutually exclusive keys: a
 * nonzero Instance clears Xid, and a nonzero Xid clears Instance. A nonzero Xid marks the row
 * personal; otherwise it is shared. Each key change raises change notices for its own column and
 * for the IsSharedString column. GetColVal serves these three column names to the smart-list base
 * and rejects any other name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Data.Res;

namespace Core.Data.SmartListRows
{
    [DataContract]
    public abstract class SharedOrPersonalSmartlistRow : SmartListRow
    {
        public const string IS_SHARED = "IsSharedString";
        public const string INSTANCE_COL = "Instance";
        public const string XID_COL = "Xid";

        private int _instance;
        private long _xid;

        protected SharedOrPersonalSmartlistRow()
        {
        }

        protected SharedOrPersonalSmartlistRow(int instance, long xid)
        {
            this.Instance = instance;
            this.Xid = xid;
        }

        [DataMember]
        public int Instance
        {
            get { return _instance; }
            set
            {
                if (value != _instance)
                {
                    // Example: with Xid 42, setting Instance to 7 sets Xid to 0, so IsSharedString
                    // turns from personal to shared. The Xid column gets no change notice of its
                    // own.
                    if (value != 0)
                    {
                        _xid = 0;
                    }

                    _instance = value;

                    OnChange(INSTANCE_COL);
                    OnChange(IS_SHARED);
                }
            }
        }

        [DataMember]
        public long Xid
        {
            get { return _xid; }
            set
            {
                if (value != _xid)
                {
                    if (value != 0)
                    {
                        _instance = 0;
                    }

                    _xid = value;

                    OnChange(XID_COL);
                    OnChange(IS_SHARED);
                }
            }
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case IS_SHARED:
                    return this.IsSharedString;
                case INSTANCE_COL:
                    return this.Instance;
                case XID_COL:
                    return this.Xid;
                default:
                    // Any name other than the three column constants throws ArgumentException.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public virtual string IsSharedString => GetSharedString(this._xid);

        public static string GetSharedString(long xid)
        {
            return xid != 0 ? RS.PERSONAL : RS.SHARED;
        }

        public static bool ContainsSharedRow(List<SmartListRow> rows)
        {
            if (rows == null)
            {
                return false;
            }

            foreach (var row in rows)
            {
                // Only rows of this type with Xid 0 count. Rows of other types are ignored, and a
                // null list gives false.
                if (row is SharedOrPersonalSmartlistRow sharedRow && sharedRow.Xid == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
