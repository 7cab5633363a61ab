using System;
using System.Collections.Generic;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// A contact saved and found over a SQLite product database. The add/edit dialog's models
    /// (ContactNameModel, which AddEditContactModel and ContactInfoModel build) declare WPF events
    /// (RoutedEventHandler, PresentationCore) and do not load under Mono, so the save takes the
    /// steps those dialogs' close handlers take (ContactPagedSlViewModel.OnCloseContact: the
    /// contact's fields into ContactDocData, then the contact table's AddOrUpdateIfValidAsync), and the
    /// contact is found through Ixrerio.MP.Contact's own ContactDataHandler, the contact list's pager.
    /// </summary>
    public class ContactSaveFindTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ContactSaveFindTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8TableManagers NewDatabase()
        {
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var saved = new Settings(_dataPath, false)
            {
                Driver = DriverEnum.SQLite, Server = databaseFolder, Database = "ixrerio",
                Owner = "", User = "", Password = Server.Encrypt(""),
            };
            string reason;
            Assert.True(saved.SaveToXml(out reason), reason);
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            return managers;
        }

        private static List<ContactPagedSlRow> FindContacts(IContact table, ContactTypeEnum type)
        {
            var handler = new ContactDataHandler(table);
            var found = new List<ContactPagedSlRow>();
            handler.GetPagedDataCompleted += (s, e) => { foreach (ContactPagedSlRow row in e.ReturnRows) found.Add(row); };
            handler.Type = type;
            handler.GetPagedData();
            return found;
        }

        [Fact]
        public void AContactSavedIsFoundInTheContactList()
        {
            Xm8Tables tables = NewDatabase().Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");

            // The flat fields ContactDocData.FromDoc takes from the document; the document bytes stay
            // out (XactDoc.Save compresses through the Xceed licence check, which refuses here).
            var data = new ContactDocData { Code = "ANNA", Name = "Ann Adjuster", Position = "Adjuster", DocType = (int)ContactTypeEnum.Contact };
            string error = null;
            tables.Contact.AddOrUpdateIfValidAsync(ContactTypeEnum.Contact, false, "", data, e => error = e);
            Assert.Equal("", error);

            var contact = Assert.Single(FindContacts(tables.Contact, ContactTypeEnum.Contact));
            Assert.Equal("ANNA", contact.Code);
            Assert.Equal("Ann Adjuster", contact.Name);
            Assert.Equal("Adjuster", contact.Position);
            // The list of all types does not query the table: it pages nothing.
            Assert.Empty(FindContacts(tables.Contact, ContactTypeEnum.All));
        }
    }
}
