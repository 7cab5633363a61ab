// Written for the build: the table of the Control Center grids' column layouts (036's BaseDataGrid saves a grid's
// columns as JSON and loads them when the grid is set up), one payload per device Xid and UserLayoutType
// (see WindowsKeyValueTable.cs).
using Ixrerio.Db.Windows.Records;
using Ixrerio.Db.Windows.Records.Types;

namespace Ixrerio.Db.Windows.Tables
{
    public class UserLayoutTable : WindowsKeyValueTable
    {
        private readonly long _xid;

        public UserLayoutTable(long xid)
            : base("UserLayout", "XidDataType", "Payload")
        {
            _xid = xid;
        }

        private string Key(UserLayoutType layoutType)
        {
            return _xid + ":" + (int)layoutType;
        }

        public bool TryGetUserLayout(UserLayoutType layoutType, out UserLayout layout)
        {
            string payload;
            layout = TryGetValue(Key(layoutType), out payload)
                ? new UserLayout { Xid = _xid, DataType = (int)layoutType, Payload = payload }
                : null;
            return layout != null;
        }

        public bool AddOrUpdate(UserLayoutType layoutType, string payload)
        {
            return AddOrUpdate(Key(layoutType), payload);
        }
    }
}
