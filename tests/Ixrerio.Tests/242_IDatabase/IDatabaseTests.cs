/*
 * Tests IDbUtils conversions of DataRow columns and raw values into strings, booleans, numbers,
 * dates and blobs, plus its text helpers, and the InstanceXidKey, BlobFileRecord and KeysTable
 * types. DBNull reads as an empty or zero value unless the caller asks for null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Interface.IDatabase;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class IDatabaseTests
    {
        [Fact]
        public void ColumnValuesMapToPlainTypes()
        {
            var table = new DataTable();
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("flag", typeof(string));
            table.Columns.Add("count", typeof(long));
            // The flag column holds whatever ObjectToString writes for true, which the asserts
            // below expect to be "Y" and to read back as true.
            table.Rows.Add(DBNull.Value, IDbUtils.ObjectToString(true, false), 7L);
            DataRow row = table.Rows[0];

            Assert.Equal("", IDbUtils.ColumnAsString(row, "name"));
            // Passing true as the third argument returns null for DBNull instead of an empty
            // string.
            Assert.Null(IDbUtils.ColumnAsString(row, "name", true));
            Assert.Equal("Y", IDbUtils.ColumnAsString(row, "flag"));
            Assert.True(IDbUtils.ObjectToBoolean(row["flag"]));
            Assert.Equal(7, IDbUtils.ColumnAsInteger(row, "count"));
            Assert.Equal(0, IDbUtils.ObjectToInteger(DBNull.Value));
            Assert.Null(IDbUtils.ObjectToBlob(DBNull.Value));
        }

        /// <summary>
        /// Blank text counts as false, while "True" counts as true.
        /// </summary>
        [Theory]
        [InlineData("N", false)]
        [InlineData("  ", false)]
        [InlineData("True", true)]
        public void TextReadsAsBoolean(string text, bool expected)
        {
            Assert.Equal(expected, IDbUtils.ObjectToBoolean(text));
        }

        [Fact]
        public void DateTimeValueKeepsItsTime()
        {
            Assert.Null(IDbUtils.ObjectToXDateTime(DBNull.Value));
            // A DateTime carrying a time of day keeps it and sets SavesTime.
            XWDateTime read = IDbUtils.ObjectToXDateTime(new DateTime(2020, 5, 6, 7, 8, 9));
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), read.DateTime);
            Assert.True(read.SavesTime);
        }

        /// <summary>
        /// The "#:" marker starts a model that runs to a space, a comma or the end, or sits in
        /// quotes. The marker and model are cut out together with one adjoining space. For example,
        /// "Wall #:W2, tall" gives "Wall, tall" and "W2". With no marker the text is unchanged and
        /// the model is empty.
        /// </summary>
        [Theory]
        [InlineData("Door #:'X 1' wide", "Door wide", "X 1")]
        [InlineData("Wall #:W2, tall", "Wall, tall", "W2")]
        [InlineData("Sink #:S9", "Sink", "S9")]
        [InlineData("Plain text", "Plain text", "")]
        public void ModelIsSplitOutOfText(string text, string rest, string model)
        {
            Assert.Equal(rest, IDbUtils.SplitOutModel(text, out string found));
            Assert.Equal(model, found);
        }

        [Fact]
        public void UnknownTypesAreDroppedAndReported()
        {
            // The mapper returns -1 for text it cannot read, and -1 is passed as the unknown
            // marker. So "x" is dropped from the output and the call returns false.
            bool all = IDbUtils.StringsToTypes(new[] { "1", "x", "3" },
                s => int.TryParse(s, out int n) ? n : -1, -1, out int[] types);
            Assert.False(all);
            Assert.Equal(new[] { 1, 3 }, types);
        }

        [Fact]
        public void UnknownNullTypesAreDroppedAndReported()
        {
            bool all = IDbUtils.StringsToTypes(new[] { "a", "x" },
                s => s == "a" ? "A" : null, null, out string[] types);
            Assert.False(all);
            Assert.Equal(new[] { "A" }, types);
        }

        [Fact]
        public void KeyOrdersByInstanceThenXidAndReadsBackItsText()
        {
            var key = new InstanceXidKey(1, 9);
            // Instance is compared first, so 1|9 sorts before 2|0; with equal instances the larger
            // Xid sorts later.
            Assert.True(key.Compare(new InstanceXidKey(2, 0), FieldsToCompareEnum.All) < 0);
            Assert.True(key.Compare(new InstanceXidKey(1, 10), FieldsToCompareEnum.All) < 0);

            var read = new InstanceXidKey();
            // ToString and FromString round-trip to a key equal to the original.
            Assert.True(read.FromString(key.ToString()));
            Assert.True(read.Equals((ITableKey)key));
            var filter = (InstanceXidFilter)key.ToFilter();
            Assert.Equal(1, filter.Instance);
            Assert.Equal(9L, filter.Xid);
        }

        [Fact]
        public void BadKeyTextLeavesKeyUnchanged()
        {
            var key = new InstanceXidKey(1, 9);
            // Text whose second part is not a number, or that has three parts, is refused, and the
            // key keeps its old values.
            Assert.False(key.FromString("5|notanumber"));
            Assert.Equal(1, key.Instance);
            Assert.False(key.FromString("5|6|7"));
            Assert.Equal("1|9", key.ToString());
        }

        [Fact]
        public void KeyValuesGiveBlobFileNames()
        {
            // Key values are joined with dots; AddKeyValuesToFileList adds every prefix of the
            // values, shortest first.
            Assert.Equal("A.7", BlobFileRecord.KeyValuesToFile(new[] { "A", "7" }));
            var files = new List<string>();
            BlobFileRecord.AddKeyValuesToFileList(new[] { "a", "b", "c" }, files);
            Assert.Equal(new[] { "a", "a.b", "a.b.c" }, files);
        }

        [Fact]
        public void KeysTableCopiesColumnsKeyAndRows()
        {
            var source = new DataTable("source");
            source.Columns.Add("id", typeof(int));
            source.PrimaryKey = new[] { source.Columns[0] };
            source.Rows.Add(4);

            // The source keeps its single column afterwards, so the columns are copied rather than
            // moved.
            var keys = new KeysTable(source);
            Assert.Equal("source", keys.TableName);
            Assert.Equal("id", keys.PrimaryKey[0].ColumnName);
            Assert.Equal(4, keys.Rows[0]["id"]);
            Assert.Single(source.Columns);
        }
    }
}
