/*
 * Stores per-instance system settings in the "system" table, keyed by an instance column that
 * InstanceColumn exposes to the Xm8InstanceTable base. Each row holds a request-updates flag, a
 * next-remind date and an activities document kept compressed in an XactDoc column. Get
 * decompresses that document into an ActivitiesDoc, and Update compresses it back with
 * CompressDoc. The async wrappers call the synchronous methods and hand the result to
 * SysAction.RunAction.
 */
using System;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class SysSettings : Xm8InstanceTable, ISysSettings
    {
        // column layout/indexes
        private const int colInstance = 0;
        private const int colServicePacks = 1;
        private const int colActivities = 2;
        private const int colRemind = 3;

        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                var cols = new[]
                    {
                        new Column("instance", Column.DataTypeEnum.Integer, false),
                        new Column("requestupdates", Column.DataTypeEnum.Boolean, false),
                        Column.XactDocColumn("activities", true, 1024*1024),
                        new Column("nextremind", Column.DataTypeEnum.DateTime, true),
                    };
                // The single unique primary index on instance allows one settings row per
                // instance.
                var indexes = new[]
                    {
                        new Index(
                            "i0",
                            new[] { cols[colInstance], },
                            isUnique: true,
                            isPrimary: true
                            ),
                    };
                _layout = new TableLayout("system", cols, indexes);
            }
            return _layout;
        }

        public SysSettings(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
        }

        public SysSettings(SysSettings table)
            : base(table)
        {
        }

        public override ITable ConstructCopy()
        {
            return new SysSettings(this);
        }

        public override int InstanceColumn { get { return colInstance; } }

        /// <summary>
        /// record is always assigned a new object, even when the method returns false, so callers
        /// get defaults rather than null. An XDbException is turned into false; other exceptions
        /// propagate.
        /// </summary>
        public bool Get(out SysSettingsRecord record)
        {
            record = new SysSettingsRecord();
            var cols = new[]
                       {
                           colServicePacks,
                           colActivities,
                           colRemind,
                       };
            try
            {
                DataRowCollection rows;
                // No conditions are passed here, and only the first returned row is read.
                if (GetDataRows(
                        cols,
                        null,
                        null,
                        out rows
                        ) && rows.Count > 0)
                {
                    var row = rows[0];
                    record.RequestServicePacks = GetColumnAsBoolean(colServicePacks, row);
                    record.NextRemind = GetColumnAsXDateTime(colRemind, row);
                    Ixrerio.Data.ClaimDoc.ActivitiesDoc tryActivities = new Ixrerio.Data.ClaimDoc.ActivitiesDoc();
                    bool invalidFormat;
                    // The boolean result, not invalidFormat, decides the return value, so an
                    // obsolete document still gives true while Activities is left null.
                    var success = GetDecompressedDocFromRow(colActivities, row, tryActivities, out invalidFormat);
                    // If the settings doc is in an obsolete format, it is treated as if not present.
                    if (invalidFormat)
                    {
                        tryActivities = null;
                    }
                    if (success)
                    {
                        record.Activities = (ActivitiesDoc) tryActivities;
                    }
                    return success;
                }
                return false;
            }
            catch (XDbException)
            {
                return false;
            }
        }

        /// <summary>
        /// If compression fails, false is returned before the table is touched. When the update
        /// does not report exactly one row, the same values are inserted, so the first save creates
        /// the row.
        /// </summary>
        public bool Update(SysSettingsRecord record)
        {
            byte[] activitiesCompressed;
            if (!CompressDoc(record.Activities, colActivities, out activitiesCompressed))
            {
                return false;
            }
            var cols = new[]
                       {
                           new ColumnValue(colInstance, Instance),
                           new ColumnValue(colServicePacks, record.RequestServicePacks),
                           new ColumnValue(colRemind, record.NextRemind),
                           new ColumnValue(colActivities, activitiesCompressed),
                       };
            if (Update(cols, null) == 1)
            {
                return true;
            }
            return Insert(cols);
        }

        public void GetAsync(
            [NotNull] Action<SysSettingsRecord> onComplete
            )
        {
            // The result of Get is ignored, so onComplete receives the record even when reading
            // failed, with default or partly filled values.
            SysSettingsRecord record = null;
            Get(out record);

            SysAction.RunAction(onComplete, record);
        }

        public void UpdateAsync(
            [NotNull] SysSettingsRecord record,
            [NotNull] Action<bool> onComplete
            )
        {
            // Update runs first, because the argument is evaluated before RunAction is called, so
            // onComplete receives the finished result.
            SysAction.RunAction(
                onComplete,
                Update(record)
                );
        }
    }
}
