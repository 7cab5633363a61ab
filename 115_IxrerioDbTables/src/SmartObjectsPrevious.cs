/*
 * Describes the "smart_objects" table of a previous database: per instance, message-like rows
 * keyed by a stamp, with box, auto and send flags, routing fields, user code and device id.
 * Filtering for all rows adds a restriction to boxes "I" and "O". UpdateLayout upgrades the stored
 * table for layout step 4 by adding device_id and its index, using the Index object that GetLayout
 * saves in _index5.
 */
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    public class SmartObjectsPrevious : SimpleInstanceTable
    {
        /// <summary>
        /// colUser and colDeviceID are positions 16 and 17 in the columns array; only indexed
        /// columns have constants.
        /// </summary>
        const int colInstance = 0;
        const int colStamp = 1;
        const int colBox = 2;
        const int colAuto = 3;
        const int colSend = 4;
        const int colUser = 16;
        const int colDeviceID = 17;

        /// <summary>
        /// Set by GetLayout, which the constructor runs, so UpdateLayout must only be called on a
        /// constructed table or CreateIndex gets null.
        /// </summary>
        private static Index _index5;

        #region Definition

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // box is one character and carries an extra true flag that the other string columns
            // here do not pass.
            Column[] columns =
			    {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("stamp", Column.DataTypeEnum.String, false, 12, 0),
                    new Column("box", Column.DataTypeEnum.String, true, 1, 0, true),
                    new Column("auto", Column.DataTypeEnum.Boolean, false, 0, 0),
                    new Column("send", Column.DataTypeEnum.Boolean, false, 0, 0),
                    new Column("directory", Column.DataTypeEnum.String, true, 8, 0),
                    new Column("from_", Column.DataTypeEnum.String, true, 40, 0),
                    new Column("to_", Column.DataTypeEnum.String, true, 512, 0),
                    new Column("type", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("options", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("srcapp", Column.DataTypeEnum.String, true, 30, 0),
                    new Column("destapp", Column.DataTypeEnum.String, true, 30, 0),
                    new Column("version", Column.DataTypeEnum.String, true, 50, 0),
                    new Column("properties", Column.DataTypeEnum.String, true, 2048, 0),
                    new Column("datetime", Column.DataTypeEnum.DateTime, false, 20, 0),
                    new Column("size_", Column.DataTypeEnum.Integer, false, 0, 0),
                    new Column("user_code", Column.DataTypeEnum.String, false, 256, 0),
                    new Column("device_id", Column.DataTypeEnum.String, true, 64, 0)
    		    };

            Column[] index_i0_columns =
			    {
				    columns[colInstance],
				    columns[colStamp],
			    };

            Column[] index_i1_columns =
			    {
				    columns[colInstance],
				    columns[colBox],
				    columns[colStamp],
			    };

            Column[] index_i2_columns =
			    {
				    columns[colInstance],
				    columns[colBox],
				    columns[colAuto],
				    columns[colStamp],
			    };

            Column[] index_i3_columns =
			    {
				    columns[colInstance],
				    columns[colSend],
				    columns[colUser],
				    columns[colStamp],
			    };

            Column[] index_i4_columns =
			    {
				    columns[colInstance],
				    columns[colUser],
				    columns[colStamp],
			    };

            // i5 leads with device_id, unlike every other index, which leads with instance.
            Column[] index_i5_columns =
			    {
				    columns[colDeviceID],
				    columns[colBox],
				    columns[colInstance],
			    };

            Index[] indexes =
			    {
				    new Index("i0", index_i0_columns, true, true),
				    new Index("i1", index_i1_columns, true, false),
				    new Index("i2", index_i2_columns, true, false),
				    new Index("i3", index_i3_columns, true, false),
				    new Index("i4", index_i4_columns, true, false),
				    new Index("i5", index_i5_columns, false, false),
			    };

            // Keeps the i5 definition so UpdateLayout can create it alone on an older table.
            _index5 = indexes[5];

            return new TableLayout("smart_objects", columns, indexes);
        }

        internal SmartObjectsPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database) { }

        #endregion

        #region Local Methods

        /// <summary>
        /// When the filter level includes all rows, the result is also limited to box values "I"
        /// and "O", so rows with other box values or a null box are dropped.
        /// </summary>
        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            var where = base.GetFilterConditions(filterLevel);

            if (FilterIncludesAll(filterLevel))
            {
                where.And(new WhereCondition(colBox, WhereCondition.CompareTypeEnum.InList, new[] { "I", "O" }));
            }

            return where;
        }

        #endregion

        #region Table Customization

        /// <summary>
        /// Only step 4 does anything, and only when updateLayout is set; updateData is not used. A
        /// false result from AddNewColumns comes with its reason, but a CreateIndex failure leaves
        /// reason null.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            reason = null;

            switch (layoutVersion)
            {
                default:
                    break;

                //Added DeviceID column in B2016007 (the shared layout step 4, the one PreviousDatabase calls this with)
                case 4:
                    if (updateLayout)
                    {
                        int[] deviceColumn = new int[] { colDeviceID };
                        // The column has to exist before CreateIndex builds i5 over it.
                        if (!AddNewColumns(deviceColumn, out reason))
                            return false;
                        if (!CreateIndex(_index5))
                            return false;
                    }
                    break;
            }

            return true;
        }
        #endregion
    }

}
