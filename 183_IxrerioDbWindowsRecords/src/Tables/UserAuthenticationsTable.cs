// Written for the build: the table of the users' sign-in tokens that 130's UserDeviceSettings reads and writes
// (see WindowsKeyValueTable.cs); a record is stored as XML under its Fendanex id.
using System.IO;
using System.Xml.Serialization;
using Ixrerio.Db.Windows.Records;
using Ixrerio.IDb.Windows.ITables;

namespace Ixrerio.Db.Windows.Tables
{
    public class UserAuthenticationsTable : WindowsKeyValueTable, IUserAuthenticationsTable
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(UserAuthentication));

        public UserAuthenticationsTable()
            : base("UserAuthentications", "FendanexId", "UserAuthenticationValue")
        {
        }

        public bool TryGetRecord(string fendanexId, out UserAuthentication record)
        {
            string value;
            record = fendanexId != null && TryGetValue(fendanexId, out value)
                ? (UserAuthentication)Serializer.Deserialize(new StringReader(value))
                : null;
            return record != null;
        }

        public bool TryGetRecordDefaultNewObject(string fendanexId, out UserAuthentication record)
        {
            if (!TryGetRecord(fendanexId, out record))
                record = new UserAuthentication { FendanexId = fendanexId };
            return true;
        }

        public bool TryAddOrUpdateUserRecord(UserAuthentication record)
        {
            var writer = new StringWriter();
            Serializer.Serialize(writer, record);
            return AddOrUpdate(record.FendanexId, writer.ToString());
        }
    }
}
