using System;
using System.Collections.Generic;
using System.IO;
using Shared.CSV;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Shared's CSV log files: CsvSerializer writes one object a row and reads the rows back; CsvUpdate rewrites a
    /// file in place through a sibling ".out" file.
    /// </summary>
    public class CsvFileTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "CsvFileTests-" + Guid.NewGuid().ToString("N"));

        public CsvFileTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        public class Row
        {
            public string Name { get; set; }
            public DateTime? Seen { get; set; }
            public int NameLength => Name == null ? 0 : Name.Length;
        }

        /// <summary>
        /// A nullable date is written as ticks and a read-only property as a column; both rows read back.
        /// </summary>
        [Fact]
        public void NullableDatesAndReadOnlyColumnsReadBack()
        {
            var seen = new DateTime(2024, 5, 6, 7, 8, 9);
            var serializer = new CsvSerializer<Row>();
            var stream = new MemoryStream();
            serializer.Serialize(stream, new Row { Name = "roof", Seen = seen }, false);
            var first = stream.ToArray();
            stream = new MemoryStream();
            serializer.Serialize(stream, new Row { Name = "deck" }, true);
            var bytes = new byte[first.Length + stream.ToArray().Length];
            first.CopyTo(bytes, 0);
            stream.ToArray().CopyTo(bytes, first.Length);

            IList<Row> rows = serializer.Deserialize(new MemoryStream(bytes));

            Assert.Equal(2, rows.Count);
            Assert.Equal("roof", rows[0].Name);
            Assert.Equal(seen, rows[0].Seen);
            Assert.Equal("deck", rows[1].Name);
            Assert.Null(rows[1].Seen);
        }

        /// <summary>
        /// A row the update cannot read fails the update and leaves the file as it was, rows after it included.
        /// </summary>
        [Fact]
        public void AFailedUpdateKeepsEveryRow()
        {
            string file = Path.Combine(_dir, "log.csv");
            string[] lines =
            {
                "Date,IsNew",
                "\"" + DateTime.Now.Ticks + "\",\"True\"",
                "\"" + DateTime.Now.AddDays(-30).Ticks + "\",\"True\"",
                "\"not a date\",\"True\"",
                "\"" + DateTime.Now.Ticks + "\",\"True\"",
            };
            File.WriteAllLines(file, lines);

            Assert.Throws<Exception>(() => new CsvUpdate(file).DoUpdate(new List<string>(), false));

            Assert.Equal(lines, File.ReadAllLines(file));
            Assert.False(File.Exists(file + CsvUpdate.OutFileExtension));
        }
    }
}
