// Written for the build: the table that links the system account to the app user who last signed in on it (041's
// login presenters write it after a sign-in or sync and read it for offline sign-in and the single sign-on choice);
// a WindowsUserAssociation is stored as XML under the account name (see WindowsKeyValueTable.cs).
using System;
using System.IO;
using System.Xml.Serialization;
using Ixrerio.Db.Windows.Records;
using Ixrerio.IDb.Windows.ITables;

namespace Ixrerio.Db.Windows.Tables
{
    public class WindowsUserAssociationsTable : WindowsKeyValueTable, IWindowsUserAssociationTable
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(WindowsUserAssociation));

        public WindowsUserAssociationsTable()
            : base("WindowsUserAssociations", "WindowsUser", "WindowsUserAssociationValue")
        {
        }

        public bool TryGetRecord(string windowsUser, out WindowsUserAssociation record)
        {
            string value;
            record = windowsUser != null && TryGetValue(windowsUser, out value)
                ? (WindowsUserAssociation)Serializer.Deserialize(new StringReader(value))
                : null;
            return record != null;
        }

        public bool FendanexIdMatchesCurrentWindowsUser(string fendanexId)
        {
            WindowsUserAssociation record;
            return !string.IsNullOrEmpty(fendanexId) && TryGetRecord(Environment.UserName, out record)
                && string.Equals(record.FendanexId, fendanexId, StringComparison.OrdinalIgnoreCase);
        }

        public string GetAlternateId(string windowsUser)
        {
            WindowsUserAssociation record;
            return TryGetRecord(windowsUser, out record) ? record.AlternateId : null;
        }

        public bool AddOrUpdateCurrentUserRecord(string fendanexId, string alternateId)
        {
            var record = new WindowsUserAssociation
            {
                FendanexId = fendanexId,
                AlternateId = alternateId,
                WindowsUser = Environment.UserName
            };
            var writer = new StringWriter();
            Serializer.Serialize(writer, record);
            return AddOrUpdate(record.WindowsUser, writer.ToString());
        }
    }
}
