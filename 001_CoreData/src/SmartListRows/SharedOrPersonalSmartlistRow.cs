/*
 * Base row for smart list entries that are either shared or personal, tracked by two mutually
 * exclusive identifiers: setting Instance or Xid to a non-zero value clears the other.
 * IsSharedString derives from Xid alone, and both setters raise its change notification.
 */
namespace Core.Data.SmartListRows
{
    using Jalterel.Core.Project;
    using System;
    using System.Runtime.Serialization;
    using Jalterel.Core.Collections;
    using Jalterel.Core.ResourceStrings;
    using Core.Data.Res;

    [DataContract]
    public abstract class SharedOrPersonalSmartlistRow : SmartListRow
    {
        private int _instance;
        private long _xid;

        protected SharedOrPersonalSmartlistRow()
        {
        }
        #region Column Values

        [DataMember]
        public int Instance
        {
            get => _instance;
            set
            {
                if (value == _instance)
                {
                    return;
                }

                // A non-zero Instance zeroes _xid directly, so listeners get Instance and
                // IsSharedString notifications but no Xid one; setting Instance to 0 leaves Xid
                // untouched.
                if (value != 0)
                {
                    _xid = 0;
                }

                _instance = value;
                OnChange("Instance");
                OnChange("IsSharedString");
            }
        }

        [DataMember]
        public long Xid
        {
            get => _xid;
            set
            {
                if (value == _xid)
                {
                    return;
                }

                if (value != 0)
                {
                    _instance = 0;
                }

                _xid = value;
                OnChange("Xid");
                OnChange("IsSharedString");
            }
        }

        public override object GetColumnValue(string columnName)
        {
            switch (columnName)
            {
                case "IsSharedString":
                    return IsSharedString;
                case "Instance":
                    return Instance;
                case "Xid":
                    return Xid;
            }

            // Any name outside these three columns throws, so derived rows must answer their own
            // columns before calling this.
            throw new ArgumentException($"Invalid column name: {columnName}", nameof(columnName));
        }

        #endregion

        public virtual string IsSharedString => GetSharedString(_xid);

        public static string GetSharedString(long xid)
        {
            // A non-zero Xid means personal and zero means shared: Xid 42 gives RS.PERSONAL, and
            // after Instance = 5 clears Xid, the result is RS.SHARED.
            return xid != 0 ? RS.PERSONAL : RS.SHARED;
        }
    }
}
