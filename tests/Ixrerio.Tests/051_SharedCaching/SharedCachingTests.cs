/*
 * Exercises the shared caching library against real files in a per-test temporary folder. The
 * first tests cover the file, attachment and price-list image caches: they save, read, look up by
 * hashed name and delete entries. Another test points the network layer at a closed local port to
 * see how downloads fail. A small BaseSqliteDatabase subclass checks that a batch of inserts is
 * all-or-nothing. The last tests check that DatabaseMigrator raises a file's user_version one step
 * at a time and leaves a missing file alone. Dispose removes the whole folder after each test.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;
using Mono.Data.Sqlite;
using Shared.Caching;
using Shared.Caching.SqliteDatabaseMigration;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Networking.Errors;
using TinyMessenger;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedCachingTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance gets its own
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "SharedCachingTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The check is needed because a test such as the missing-file migration never creates
            // the folder.
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Only joins the path; nothing is created.
        /// </summary>
        private string Sub(string name) => Path.Combine(_folder, name);

        [Fact]
        public void AttachmentCacheStoresAnAttachmentReadsItBackAndDeletesItFromBothFolders()
        {
            // A stale one-byte copy of photo1.jpg is placed in the cache folder first, so Delete
            // can be seen clearing both folders.
            var cache = new AttachmentCache(new FileSystem(), Sub("attachments"), Sub("cache"));
            Directory.CreateDirectory(Sub("cache"));
            File.WriteAllBytes(Path.Combine(Sub("cache"), "photo1.jpg"), new byte[] { 1 });

            // After the save, BytesFor returns the new bytes and PathFor points into the
            // attachments folder, not the cache folder.
            cache.SaveToCache("photo1.jpg", new byte[] { 7, 8 });

            Assert.True(cache.IsAttachmentAvailable("photo1.jpg"));
            Assert.Equal(new byte[] { 7, 8 }, cache.BytesFor("photo1.jpg"));
            Assert.Equal(Path.Combine(Sub("attachments"), "photo1.jpg"), cache.PathFor("photo1.jpg"));

            cache.Delete("photo1.jpg");

            Assert.False(cache.IsCached("photo1.jpg"));
            Assert.False(File.Exists(Path.Combine(Sub("cache"), "photo1.jpg")));
        }

        [Fact]
        public void AnEmptyFileIsNotCachedThoughItCanBeRead()
        {
            var cache = new FileCache(new FileSystem(), Sub("cache"));
            // A zero-byte entry does not count as cached, yet BytesFor returns an empty array for
            // it.
            cache.SaveToCache("note.wav", new byte[0]);

            Assert.False(cache.IsCached("note.wav"));
            Assert.Empty(cache.BytesFor("note.wav"));
        }

        [Fact]
        public void PriceListImagesAreFiledUnderTheMd5OfTheirName()
        {
            var cache = new PriceListItemImageCache(new FileSystem(), Sub("images"));
            Directory.CreateDirectory(Sub("images"));
            // MD5("abc") = 900150983cd24fb0d6963f7d28e17f72
            File.WriteAllBytes(Path.Combine(Sub("images"), "900150983cd24fb0d6963f7d28e17f72"), new byte[] { 5 });

            // The name "abd" hashes to a different file name, so it is not found.
            Assert.True(cache.IsCached("abc"));
            Assert.Equal(new byte[] { 5 }, cache.BytesFor("abc"));
            Assert.False(cache.IsCached("abd"));
        }

        [Fact]
        public async Task DownloadsFromAServerThatIsNotThereFailAsLostInternetButThePlaceholderImageIsNeverAskedFor()
        {
            // Port 0 lets the OS pick a free port. Stopping the listener leaves that port closed,
            // so connections to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The messenger hub is registered as a singleton before the network factory is
            // initialized.
            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            NetworkFactoryInitializer.Initialize(new HttpConfiguration
            {
                BaseUrl = "http://127.0.0.1:" + port,
                Logger = new NullMobileLogger(),
                ErrorMessageBuilder = new ErrorMessageBuilder()
            });

            var attachments = new AttachmentCache(new FileSystem(), Sub("attachments"), Sub("cache"));
            // The refused connection comes out as NetworkTaskException with LostInternet, and
            // nothing is cached.
            var failure = await Assert.ThrowsAsync<NetworkTaskException>(() => attachments.Download("P-1", "photo1.jpg"));
            Assert.Equal(NetworkTaskException.ErrorType.LostInternet, failure.Error);
            Assert.False(attachments.IsCached("photo1.jpg"));

            var images = new PriceListItemImageCache(new FileSystem(), Sub("images"));
            // The image cache reports the same failure as a false result rather than an exception.
            Assert.False(await images.Download("XNOG", GraphicsInfo.TypeEnum.PriceListItem));
        }

        /// <summary>
        /// TablesExist always answers true. InitializeDatabase only creates the file.
        /// </summary>
        private class NotesDatabase : BaseSqliteDatabase
        {
            public NotesDatabase(string directory) : base(directory) { }
            public override int DatabaseVersion => 1;
            public override string DatabaseFileName => "notes.db3";
            protected override void InitializeDatabase(string directory) => CreateFile();
            public override void CreateTables(SqliteConnection connection) => Create(connection, true, "CREATE TABLE Notes (Name TEXT PRIMARY KEY, Body TEXT)");
            public override void DeleteTables(SqliteConnection connection) => Delete(connection, true, "DROP TABLE Notes");
            protected override bool TablesExist(SqliteConnection connection) => true;

            /// <summary>
            /// Creates the file if needed and returns an open connection, which the caller
            /// disposes.
            /// </summary>
            public SqliteConnection Open()
            {
                InitializeDatabase(null);
                var connection = new SqliteConnection(MakeConnectionString());
                connection.Open();
                return connection;
            }

            /// <summary>
            /// All queries go to the base Insert in one call, with the true flag.
            /// </summary>
            public int Add(SqliteConnection c, params string[] queries) => Insert(c, true, queries).Count;
            public long Count(SqliteConnection c) => SelectScalar<long>(c, "SELECT COUNT(*) FROM Notes").Single();
            public string BodyOf(SqliteConnection c, string name) => SelectScalar<string>(c, "SELECT Body FROM Notes WHERE Name = '" + name + "'").Single();
        }

        [Fact]
        public void ASqliteCacheStoresAnEntryInItsFileAndReadsItBackAndABatchWithAFailingQueryStoresNothing()
        {
            var database = new NotesDatabase(Sub("db"));
            using (var connection = database.Open())
            {
                database.CreateTables(connection);

                database.Add(connection, "INSERT INTO Notes VALUES ('roof', 'hail  damage')");
                Assert.Equal("hail  damage", database.BodyOf(connection, "roof"));

                // The second insert repeats the primary key 'roof' and throws. The count of 1
                // shows that the 'wall' row from the same batch was not kept either.
                Assert.ThrowsAny<SqliteException>(() => database.Add(connection,
                    "INSERT INTO Notes VALUES ('wall', 'dent')", "INSERT INTO Notes VALUES ('roof', 'again')"));
                Assert.Equal(1L, database.Count(connection));
            }
            // The file stays on disk after its connection is disposed.
            Assert.True(File.Exists(Path.Combine(Sub("db"), "notes.db3")));
        }

        private class AddColumn : IDatabaseMigration
        {
            private readonly string _column;
            private readonly long _nextVersion;
            public AddColumn(string column, long nextVersion) { _column = column; _nextVersion = nextVersion; }

            public void Migrate(SqliteConnection connection)
            {
                // Adds the column and sets user_version in one command, so a step both changes the
                // schema and declares its resulting version.
                using (var command = new SqliteCommand("ALTER TABLE Notes ADD COLUMN " + _column + " INTEGER; PRAGMA user_version = " + _nextVersion, connection))
                    command.ExecuteNonQuery();
            }
        }

        private class Migrations : IDatabaseMigrationFactory
        {
            /// <summary>
            /// Public so a test can make the second step report a wrong version.
            /// </summary>
            public long SecondStepSetsVersion = 2;
            /// <summary>
            /// Version 0 gets the step that sets 1. Any other version gets the step that sets
            /// SecondStepSetsVersion.
            /// </summary>
            public IDatabaseMigration CreateDatabaseMigration(long version) =>
                version == 0 ? new AddColumn("Size", 1) : new AddColumn("Kind", SecondStepSetsVersion);
        }

        /// <summary>
        /// A plain SQLite file whose user_version is still SQLite's default of 0.
        /// </summary>
        private string NotesFileAtVersionZero()
        {
            Directory.CreateDirectory(_folder);
            var file = Sub("results.db3");
            using (var connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new SqliteCommand("CREATE TABLE Notes (Name TEXT)", connection))
                    command.ExecuteNonQuery();
            }
            return file;
        }

        private static long UserVersion(string file)
        {
            using (var connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new SqliteCommand("PRAGMA user_version", connection))
                    return (long)command.ExecuteScalar();
            }
        }

        [Fact]
        public void MigratorStepsTheDatabaseUpOneVersionAtATime()
        {
            var file = NotesFileAtVersionZero();

            // Trace: from 0, the first step adds Size and sets 1; the second step adds Kind and
            // sets 2, which meets the target.
            DatabaseMigrator.RunIfNeeded(file, 2L, new Migrations());

            Assert.Equal(2L, UserVersion(file));
            DatabaseMigrator.RunIfNeeded(file, 2L, null); // already there: no step is asked for
        }

        [Fact]
        public void AStepThatDoesNotSetTheNextVersionStopsTheMigration()
        {
            var file = NotesFileAtVersionZero();

            // After the step from 1 the file reports 3 instead of 2, so the migrator throws a
            // message naming that step.
            var failure = Assert.ThrowsAny<Exception>(() => DatabaseMigrator.RunIfNeeded(file, 2L, new Migrations { SecondStepSetsVersion = 3 }));

            Assert.Contains("from version \"1\" to version \"2\"", failure.Message);
        }

        [Fact]
        public void MigratorLeavesAMissingDatabaseFileAlone()
        {
            // With no file there, RunIfNeeded neither creates one nor throws.
            DatabaseMigrator.RunIfNeeded(Sub("none.db3"), 2L, new Migrations());

            Assert.False(File.Exists(Sub("none.db3")));
        }
    }
}
