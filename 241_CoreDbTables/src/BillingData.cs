/*
 * Defines the billing_data table, whose rows pair an instance number and an uppercase code with a
 * sent flag and an XactDoc data column. The layout is built once and cached in a static field
 * shared by all instances. Layout upgrades create the table at version 21 and drop it at version
 * 44.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
    [Serializable]
    public class BillingData : CoreInstanceTable
    {
        private static TableLayout _layout;

        [NotNull]
        public static TableLayout GetLayout()
        {
            // Builds the layout on the first call and hands back the cached one afterwards.
            return _layout = _layout ?? CreateTableLayout();
        }

        [NotNull]
        private static TableLayout CreateTableLayout()
        {
            Column[] columns =
            {
                new Column("instance", Column.DataTypeEnum.INTEGER),
                new Column("code", Column.DataTypeEnum.STRING, false, 32, 0, false, true, null, StringCaseEnum.UPPERCASE, false),
                new Column("sent", Column.DataTypeEnum.BOOLEAN, true), Column.XactDocColumn("data", true, 2097152)
            };

            // Index i0 covers instance plus code and i1 covers instance plus sent, so lookups by
            // code or by sent state within one instance can use an index.
            Column[] indexColumns1 = { columns[0], columns[1] };
            Column[] indexColumns2 = { columns[0], columns[2] };
            Index[] indexes = { new Index("i0", indexColumns1, true, true), new Index("i1", indexColumns2, false, false) };

            return new TableLayout("billing_data", columns, indexes);
        }

        public BillingData([CanBeNull] Core.Db.Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
            : base(GetLayout(), database, tableOwner, coreTables)
        {
        }

        public BillingData([NotNull] BillingData peer)
            : base(peer)
        {
        }

        [NotNull]
        public override ITable ConstructCopy()
        {
            return new BillingData(this);
        }

        public override int InstanceColumn => 0;

        /// <summary>
        /// Each version case acts only when updateLayout is set; with descriptionsOnly given it
        /// records the planned statement instead of changing the database. Versions other than 21
        /// and 44 do nothing and succeed.
        /// </summary>
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            switch (layoutVersion)
            {
                case 21:
                {
                    if (updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(CreateTableDescription());
                        }
                        else if (!Create())
                        {
                            reason = RS.COULD_NOT_CREATE_TABLE;
                            return false;
                        }
                    }
                }
                    break;
                case 44:
                {
                    if (updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add($"Drop table {GetName(NameStyleEnum.UPPERCASE).ToUpper()}");
                        }
                        else if (!Drop())
                        {
                            reason = $"{RS.COULD_NOT_DELETE_THE_FOLLOWING_TABLES}: {GetName(NameStyleEnum.UPPERCASE).ToUpper()}";
                            return false;
                        }
                    }
                }
                    break;
            }

            // Reached by every non-failing path, including unmatched versions, so reason is null
            // whenever true is returned.
            reason = null;
            return true;
        }
    }
}
