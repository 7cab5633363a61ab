/*
 * Defines the table layouts of the previous database: each class builds its column list and
 * indexes in a static GetLayout, and its constructor passes that layout to a base table class
 * bound to PreviousDatabase.Database. The col constants in each class are positions in that
 * class's columns array, used to pick index columns and to read row fields, so they must follow
 * the array order. Most classes only declare a schema, but a few add behaviour. ListsPrevious
 * hands its base a fixed list of type names, and NarrativeSectionsPrevious reads rows sorted by
 * their order column. MacrosPrevious and NetAddressGroupsPrevious react to layout version numbers,
 * and the latter copies stored address-group documents into the instance data table while
 * temporarily switching its own Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Core.Data.Res;
using Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// Schema of the inventory table, keyed per instance; it only supplies a layout and adds no
    /// behaviour of its own.
    /// </summary>
    public class InventoryPrevious : SimpleInstanceTable
    {
        /// <summary>
        /// Each constant is an index into the columns array of GetLayout, e.g. colVersion is 6
        /// because version comes after instance, target, workstation, id, product and description
        /// (positions 0 to 5); reordering the array without updating these would make the indexes
        /// cover the wrong columns.
        /// </summary>
        private const int colInstance = 0;
        private const int colTarget = 1;
        private const int colWorkstation = 2;
        private const int colID = 3;
        private const int colVersion = 6;

        /// <summary>
        /// Builds a fresh set of Column and Index objects on every call, so each table object
        /// constructed from it gets its own layout instances.
        /// </summary>
        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("target", Column.DataTypeEnum.Integer, false),
                new Column("workstation", Column.DataTypeEnum.String, false, 32),
                new Column("id", Column.DataTypeEnum.Integer, false),
                new Column("product", Column.DataTypeEnum.String, true, 32),
                new Column("description", Column.DataTypeEnum.String, true, 80),
                new Column("version", Column.DataTypeEnum.Integer, false),
                new Column("size", Column.DataTypeEnum.Integer, false),
                new Column("info", Column.DataTypeEnum.String, true, 1024),
                new Column("status", Column.DataTypeEnum.Integer, false),
                new Column("intended_profiles", Column.DataTypeEnum.String, true, 512),
                new Column("completed_profiles", Column.DataTypeEnum.String, true, 512),
                new Column("type", Column.DataTypeEnum.Integer, true),
                Column.BlobColumn("ini_file", true, 4096, string.Empty, false)
            };

            // The i0 index spans instance, target, workstation and id, in that order; it is the
            // only index in this table built with both boolean flags set to true.
            Index iInventory = new Index("i0",
                new Column[]
                {
                    columns[colInstance], 
                    columns[colTarget],
                    columns[colWorkstation],
                    columns[colID]
                },
                true, true);

            // The i1 index looks rows up by instance and id only, without target or workstation.
            Index iInventory1 = new Index("i1",
                new Column[]
                {
                    columns[colInstance],
                    columns[colID]
                },
                false, false);

            // The i2 index orders instance and target before version, so rows of one target sit
            // together in version order.
            Index iInventory2 = new Index("i2",
                new Column[]
                {
                    columns[colInstance],
                    columns[colTarget],
                    columns[colVersion]
                },
                false, false);

            Index[] indexes = new Index[] { iInventory, iInventory1, iInventory2 };

            return new TableLayout("inventory", columns, indexes);
        }

        /// <summary>
        /// Only the inner Database of the PreviousDatabase is passed on; the wrapper itself is not
        /// kept by this class.
        /// </summary>
        internal InventoryPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        {}
    }

    /// <summary>
    /// Schema of the inventory_items table, one row per instance and name.
    /// </summary>
    public class InventoryItemsPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colName = 1;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The type column is the only one here given the extra arguments 1, 0 and true after
            // its type and flag.
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("name", Column.DataTypeEnum.String, false, 32),
                new Column("type", Column.DataTypeEnum.String, true, 1, 0, true),
                new Column("description", Column.DataTypeEnum.String, true, 512)
            };

            Index iName = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colName]
                },
                true, true);

            Index[] indexes = new Index[] { iName };

            return new TableLayout("inventory_items", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database; nothing else is stored.
        /// </summary>
        internal InventoryItemsPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }

    }

    /// <summary>
    /// Schema of the lists table, whose rows are grouped by a type name; the constructor gives the
    /// base class the full set of accepted type names from TYPES.AllTypes.
    /// </summary>
    public class ListsPrevious : SimpleInstanceTypeTable
    {
        private const int colInstance = 0;
        private const int colType = 1;
        private const int colCode = 2;

        /// <summary>
        /// Holds the type names stored in the type column of the lists table.
        /// </summary>
        public class TYPES
        {
            public const string TYPE_ADDRESS_TYPE = "AddressType";
            public const string TYPE_CONTACT_GROUP = "ContactGroup";
            public const string TYPE_CONTACT_SOURCE = "ContactSource";
            public const string TYPE_CONTACT_STATUS = "ContactStatus";
            public const string TYPE_EXPENSE_CODES = "ExpenseCodes";
            public const string TYPE_IMPORTANT_DATE_TYPE = "ImpDateType";
            public const string TYPE_PHONE_TYPE = "PhoneType";
            public const string TYPE_RELATIONSHIP_TYPE = "RelType";
            public const string TYPE_UNITS = "Units";
            public const string TYPE_INITIALIZED_PROFILES = "InitializedProfs";
            /// <summary>
            /// Although private, this name is still included in AllTypes, so the base table
            /// receives it along with the public ones.
            /// </summary>
            private const string RESOURCE_CLASS = "ResourceClass";

            /// <summary>
            /// Cache for AllTypes, filled on the first read of the property and reused afterwards.
            /// </summary>
            private static string[] _allTypes;

            [NotNull]
            public static string[] AllTypes
            {
                // On first use, builds the array of all eleven names and caches it. Concurrent
                // first reads may each build an array, but every array holds the same names. Later
                // reads return the cached array itself, so a caller that changes an element
                // changes it for every later caller too.
                get
                {
                    string[] ret = _allTypes;
                    if (ret == null)
                    {
                        ret = new string[] 
                        { 
                            TYPE_ADDRESS_TYPE,
                            TYPE_CONTACT_GROUP,
                            TYPE_CONTACT_SOURCE,
                            TYPE_CONTACT_STATUS,
                            TYPE_EXPENSE_CODES,
                            TYPE_IMPORTANT_DATE_TYPE,
                            TYPE_PHONE_TYPE,
                            TYPE_RELATIONSHIP_TYPE,
                            TYPE_UNITS,
                            TYPE_INITIALIZED_PROFILES,
                            RESOURCE_CLASS
                        };
                        _allTypes = ret;
                    }
                    return ret;
                }
            }
        }

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // The type column is declared with 16; the longest name in AllTypes, InitializedProfs,
            // has exactly 16 characters, so a longer type name would exceed that figure.
            Column[] columns = new Column[]
	        {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("type", Column.DataTypeEnum.String, false, 16, 0, false, true),
                new Column("code", Column.DataTypeEnum.String, false, 64),
                new Column("description", Column.DataTypeEnum.String, true, 256),
	        };

            // The i0 index covers instance, type and code, in the same order as colInstance,
            // colType and colCode.
            Index iList = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colType],
                    columns[colCode]
                },
                true, true);

            Index[] indexes = new Index[] {iList};

            return new TableLayout("lists", columns, indexes);
        }

        /// <summary>
        /// Passes TYPES.AllTypes as the third base argument, so the base class receives the cached
        /// shared array.
        /// </summary>
        internal ListsPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database, TYPES.AllTypes)
        {
        }
    }

    /// <summary>
    /// Schema of the locks table, which has four indexes over an instance-scoped id, object, owner
    /// and computer/process.
    /// </summary>
    public class LocksPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colID = 1;
        private const int colObjectType = 2;
        private const int colObjectName = 3;
        private const int colLockType = 4;
        private const int colOwner = 5;
        /// <summary>
        /// colProcess is 8 and colCompName is 9 because count (6) and product (7) sit between owner
        /// (5) and process in the columns array.
        /// </summary>
        private const int colProcess = 8;
        private const int colCompName = 9;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("id", Column.DataTypeEnum.Integer, false),
                new Column("obj_type", Column.DataTypeEnum.String, true, 3),
                new Column("obj_name", Column.DataTypeEnum.String, true, 64),
                new Column("lock_type", Column.DataTypeEnum.Integer, false),
                new Column("owner", Column.DataTypeEnum.String, true, 256, 0, false, true),
                new Column("count", Column.DataTypeEnum.Integer, false),
                new Column("product", Column.DataTypeEnum.Integer, false),
                new Column("process", Column.DataTypeEnum.String, true, 40, 0, false, true),
                new Column("comp_name", Column.DataTypeEnum.String, true, 256, 0, false, true),
                new Column("last_access", Column.DataTypeEnum.DateTime, false, 20)
            };

            // The i0 index identifies a lock by instance and id.
            Index iLock0 = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colID]
                },
                true, true);

            // The i1 index groups locks by object type and name, then lock type, within an
            // instance.
            Index iLock1 = new Index("i1",
                new Column[]
                {
                    columns[colInstance],
                    columns[colObjectType], 
                    columns[colObjectName],
                    columns[colLockType]
                },
                false, false);

            
            // The i2 index finds the locks of one owner within an instance.
            Index iLock2 = new Index("i2",
                new Column[]
                {
                    columns[colInstance], 
                    columns[colOwner]
                },
                false, false);

            // The i3 index puts comp_name before process, the reverse of their order in the
            // columns array.
            Index iLock3 = new Index("i3",
                new Column[]
                {
                    columns[colInstance], 
                    columns[colCompName],
                    columns[colProcess]
                },
                false, false);

            Index[] indexes = new Index[] { iLock0, iLock1, iLock2, iLock3 };

            return new TableLayout("locks", columns, indexes);
        }

        internal LocksPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }


    /// <summary>
    /// Schema of the macros table, plus a layout upgrade that adds the type column.
    /// </summary>
    public class MacrosPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colName = 1;
        /// <summary>
        /// colType is 5, the last column; it is the one UpdateLayout adds when upgrading to layout
        /// version 2.
        /// </summary>
        private const int colType = 5;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("name", Column.DataTypeEnum.String, false, 30),
                new Column("description", Column.DataTypeEnum.String, true, 60),
                Column.BlobColumn("macro", true, 262144, ".zip", true),
                new Column("category", Column.DataTypeEnum.String, true, 30),
                new Column("type", Column.DataTypeEnum.String, true, 30)
            };

            Index iMacro = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colName]
                },
                true, true);

            Index[] indexes = new Index[] { iMacro };

            return new TableLayout("macros", columns, indexes);
        }

        internal MacrosPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }

        /// <summary>
        /// Only layout version 2 with updateLayout true does any work: it adds the type column, and
        /// if AddNewColumns fails, returns false with the reason that call produced. Every other
        /// version, and version 2 without updateLayout, returns true with a null reason.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            switch (layoutVersion)
            {
                case 2:
                    if (updateLayout)
                    {
                        // Lists column positions rather than names; AddNewColumns takes them from
                        // this table's layout.
                        int[] columnsToAdd = new int[] { colType };
                        if (!AddNewColumns(columnsToAdd, out reason))
                        {
                            return false;
                        }
                    }
                    break;
            }
            // Reached on every path that did not fail, so reason is always assigned before
            // returning true.
            reason = null;
            return true;
        }
    }

    /// <summary>
    /// Schema of the manufacturers table, one row per instance and name.
    /// </summary>
    public class ManufacturersPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colName = 1;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("name", Column.DataTypeEnum.String, false, 60),
                new Column("address", Column.DataTypeEnum.String, true, 110),
                new Column("website", Column.DataTypeEnum.String, true, 60)
            };

            // The i0 index on instance and name.
            Index iManufacturer = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colName]
                },
                true, true);

            Index[] indexes = new Index[] { iManufacturer };

            return new TableLayout("manufacturers", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal ManufacturersPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }

    /// <summary>
    /// Schema of the message_templates table, one row per instance and name.
    /// </summary>
    public class MessageTemplatesPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colName = 1;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("name", Column.DataTypeEnum.String, false, 12),
                new Column("description", Column.DataTypeEnum.String, true, 58),
                new Column("text", Column.DataTypeEnum.String, true, 2048)
            };

            // The i0 index on instance and name.
            Index iTemplate = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colName]
                },
                true, true);

            Index[] indexes = new Index[] { iTemplate };

            return new TableLayout("message_templates", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal MessageTemplatesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }

    /// <summary>
    /// Schema of the messages table, keyed per instance, user and name, with a second index that
    /// places inbox before name.
    /// </summary>
    public class MessagesPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colUserID = 1;
        private const int colName = 2;
        /// <summary>
        /// colInbox is 3, so it refers to the boolean inbox column, which the i1 index uses.
        /// </summary>
        private const int colInbox = 3;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("userid", Column.DataTypeEnum.String, false, 256),
                new Column("name", Column.DataTypeEnum.String, false, 12),
                new Column("inbox", Column.DataTypeEnum.Boolean, false),
                new Column("from_", Column.DataTypeEnum.String, true, 40),
                new Column("to_", Column.DataTypeEnum.String, true, 40),
                new Column("subject", Column.DataTypeEnum.String, true, 58),
                new Column("date_", Column.DataTypeEnum.DateTime, false, 20),
                new Column("status", Column.DataTypeEnum.Integer, false, 1),
                new Column("message", Column.DataTypeEnum.String, true, 2048),
                Column.BlobColumn("data", true, 33554432, ".zip", false)
            };

            // The i0 index covers instance, userid and name.
            Index iMessage = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colUserID],
                    columns[colName]
                },
                true, true);

            // The i1 index inserts inbox between userid and name, so a user's inbox and outbox
            // rows form separate groups in name order; its flags are true and false, unlike i0.
            Index iMessage1 = new Index("i1",
                new Column[]
                {
                    columns[colInstance],
                    columns[colUserID], 
                    columns[colInbox],
                    columns[colName]
                },
                true, false);

            Index[] indexes = new Index[] { iMessage, iMessage1 };

            return new TableLayout("messages", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal MessagesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }

    /// <summary>
    /// Schema of the model_opening_stmts table, a profile-scoped table whose profile column is
    /// built with StringCaseEnum.Upper.
    /// </summary>
    public class ModelOpeningStmtsPrevious : SimpleProfileTable
    {
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colName = 2;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                new Column("name", Column.DataTypeEnum.String, false, 32),
                Column.BlobColumn("text", true, 32768, ".rtf", true)
            };

            // The i0 index covers instance, profile and name, so the same name may appear under
            // several profiles.
            Index iOpenStmt = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colProfile],
                    columns[colName]
                },
                true, true);

            Index[] indexes = new Index[] { iOpenStmt };

            return new TableLayout("model_opening_stmts", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal ModelOpeningStmtsPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }

    /// <summary>
    /// Schema of the narrative_sections table, plus a reader that returns rows sorted by the order_
    /// column.
    /// </summary>
    public class NarrativeSectionsPrevious : SimpleInstanceTable
    {
        private const int colInstance = 0;
        private const int colOrder = 1;
        private const int colName = 2;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("order_", Column.DataTypeEnum.Integer, false),
                new Column("name", Column.DataTypeEnum.String, false, 32),
                new Column("instructions", Column.DataTypeEnum.String, true, 660)
            };

            // The i0 index on instance and name.
            Index iName = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colName]
                },
                true, true);

            // The i1 index on instance and order_, which GetDataRows sorts by.
            Index iOrder = new Index("i1",
                new Column[]
                {
                    columns[colInstance],
                    columns[colOrder]
                },
                true, false);

            Index[] indexes = new Index[] { iName, iOrder };

            return new TableLayout("narrative_sections", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal NarrativeSectionsPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }

        /// <summary> Gets the rows in the table in this instance, in the order they were
        /// added to the section. </summary>
        public bool GetDataRows([CanBeNull] out DataRowCollection rows)
        {
            // Sorts only on order_ (colOrder is 1), using every column and the base filter
            // conditions; the boolean passed to OrderBy is false.
            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colOrder, false) };
            return GetDataRows(GetAllColumns(), GetFilterConditions(), orderBy, out rows);
        }
    }

    /// <summary>
    /// Schema of the net_address_groups table, plus a data step at layout version 14 that copies
    /// each stored group document into the instance data table.
    /// </summary>
    public class NetAddressGroupsPrevious : SimpleProfileTable
    {
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colName = 2;
        /// <summary>
        /// colDoc is 6, the data blob column after description, user_code and public.
        /// </summary>
        private const int colDoc = 6;

        /// <summary>
        /// Kept so ConvertAddressGroups can reach the InstanceData table of the same previous
        /// database.
        /// </summary>
        [NotNull]
        private readonly PreviousDatabase _previousDatabase;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                new Column("name", Column.DataTypeEnum.String, false, 12),
                new Column("description", Column.DataTypeEnum.String, true, 40),
                new Column("user_code", Column.DataTypeEnum.String, true, 256),
                new Column("public", Column.DataTypeEnum.Boolean, true),
                Column.BlobColumn("data", true, 8192, ".zip", true)
            };

            Index iAddGroup = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colProfile],
                    columns[colName]
                },
                true, true);

            Index[] indexes = new Index[] { iAddGroup };

            return new TableLayout("net_address_groups", columns, indexes);
        }

        /// <summary>
        /// Unlike most tables here, keeps the PreviousDatabase itself as well as passing its
        /// Database to the base.
        /// </summary>
        internal NetAddressGroupsPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        {
            _previousDatabase = database;
        }

        /// <summary>
        /// reason is set to null first so every return path assigns it. Conversion runs only for
        /// version 14 and only when updateLayout is false, so a layout-only pass at version 14 does
        /// nothing.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, [CanBeNull] out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                case 14:
                    if (!updateLayout)
                    {
                        // A false return from ConvertAddressGroups happens only when the rows
                        // cannot be read; failures on single groups still return true with a
                        // non-null reason.
                        if (!ConvertAddressGroups(out reason))
                        {
                            return false;
                        }
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Reads all address-group rows and groups them by instance, then group name, then profile.
        /// Each document is then written into InstanceData under type NetAddressGroup. Per-group
        /// failures are collected into reason while the method still returns true.
        /// </summary>
        private bool ConvertAddressGroups([CanBeNull] out string reason)
        {
            List<string> failedNames = new List<string>();
            // Only instance, profile, name and the document blob are read; the other columns are
            // not needed.
            int[] columnNumbers = new int[] { colInstance, colProfile, colName, colDoc };
            DataRowCollection rows;
            // Passes null for the filter and the order, so rows of every instance are read; a null
            // collection counts as a failure too.
            if (!GetDataRows(columnNumbers, null, null, out rows) || rows == null)
            {
                reason = "Could not get address groups from database";
                return false;
            }
            // The loop below sets Instance for each instance found; the finally block restores
            // this saved value even if an exception escapes.
            int savedInstance = Instance;
            try
            {
                // Nesting is instance, then group name, then profile, then row; the profile level
                // shows how many profiles share one group name.
                Dictionary<int, Dictionary<string, Dictionary<string, DataRow>>> instanceGroupsDictionary =
                    new Dictionary<int, Dictionary<string, Dictionary<string, DataRow>>>();
                foreach (DataRow row in rows)
                {
                    // Null rows are skipped. The instance entry is created before the name and
                    // profile checks, so an instance may end up with no groups.
                    if (row == null)
                        continue;
                    int instance = GetColumnAsInteger(colInstance, row);
                    Dictionary<string, Dictionary<string, DataRow>> groupsDictionary;
                    if (!instanceGroupsDictionary.TryGetValue(instance, out groupsDictionary))
                    {
                        groupsDictionary = new Dictionary<string, Dictionary<string, DataRow>>();
                        instanceGroupsDictionary.Add(instance, groupsDictionary);
                    }
                    // A row with a null name is skipped, and so is a row with a null profile
                    // below, so neither ever reaches InstanceData.
                    string groupName = GetColumnAsString(colName, row);
                    if (groupName == null)
                        continue;
                    Dictionary<string, DataRow> profileGroupsDictionary;
                    if (!groupsDictionary.TryGetValue(groupName, out profileGroupsDictionary))
                    {
                        profileGroupsDictionary = new Dictionary<string, DataRow>();
                        groupsDictionary.Add(groupName, profileGroupsDictionary);
                    }
                    string profile = GetColumnAsString(colProfile, row);
                    if (profile == null)
                        continue;
                    // Dictionary.Add throws on a duplicate key, so two rows with the same
                    // instance, name and profile end the conversion with an exception after
                    // Instance is restored.
                    profileGroupsDictionary.Add(profile, row);
                }
                // Every converted group is added to this one InstanceData table, switching only
                // this table's Instance for each instance key.
                InstanceDataPrevious instanceTable = _previousDatabase.InstanceData;
                foreach (var instanceEntry in instanceGroupsDictionary)
                {
                    // Sets this table's Instance to the instance of the groups being converted
                    // before reading their documents.
                    Instance = instanceEntry.Key;
                    var groupsDictionary = instanceEntry.Value;
                    foreach (var groupEntry in groupsDictionary)
                    {
                        string groupName = groupEntry.Key;
                        var profileGroupsDictionary = groupEntry.Value;
                        foreach (var profileEntry in profileGroupsDictionary) {
                            DataRow row = profileEntry.Value;
                            string targetName = groupName;
                            // A group name used by only one profile keeps its name. If several
                            // profiles share it, each copy gets a suffix: group Sales in profiles
                            // AB and CD becomes Sales_AB and Sales_CD.
                            if (profileGroupsDictionary.Count > 1)
                            {
                                targetName += "_" + profileEntry.Key;
                            }
                            if (targetName == null)
                                continue;
                            NetAddressGroupDoc doc = new NetAddressGroupDoc();
                            bool isEmpty;
                            // Decompresses the blob into a new NetAddressGroupDoc; on failure, the
                            // target name is recorded and the next profile is tried.
                            if (!GetDecompressedDocFromRow(colDoc, row, doc, out isEmpty))
                            {
                                failedNames.Add(targetName);
                                continue;
                            }
                            // An empty document is skipped without being recorded as a failure.
                            if (isEmpty)
                                continue;
                            // The document is renamed to the target name, suffix included, so its
                            // Name matches the key it is added under.
                            doc.Name = targetName;
                            // The entry is added under type NetAddressGroup with the document's
                            // own description; a false result only records the name.
                            if (!instanceTable.Add("NetAddressGroup", targetName, doc.Description, doc))
                            {
                                failedNames.Add(targetName);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Restores the Instance saved before the loop, whether the loop finished or threw.
                Instance = savedInstance;
            }
            // With no failures, reason is null. Otherwise it lists every failed target name, e.g.
            // "Unable to convert address groups (Sales_AB, Net)". The method still returns true.
            reason = (failedNames.Count == 0) ? null : String.Format("Unable to convert address groups ({0})", String.Join(", ", failedNames.ToArray()));
            return true;
        }
    }

    /// <summary>
    /// Schema of the pcas table, a profile-scoped table keyed by a seven-column index.
    /// </summary>
    public class PcasPrevious : SimpleProfileTable
    {
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colCode = 2;
        private const int colState = 3;
        private const int colCountry = 4;
        /// <summary>
        /// colLink is 6 and colType is 7 because the doc blob at position 5 sits between country
        /// and link.
        /// </summary>
        private const int colLink = 6;
        private const int colType = 7;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("instance", Column.DataTypeEnum.Integer, false),
                new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Upper),
                new Column("code", Column.DataTypeEnum.String, false, 25),
                new Column("state", Column.DataTypeEnum.String, false, 2, 0, true),
                new Column("country", Column.DataTypeEnum.Integer, false, 3),
                Column.BlobColumn("doc", true, 32768, ".zip", true),
                new Column("link", Column.DataTypeEnum.Boolean, false, -1),
                new Column("type", Column.DataTypeEnum.String, false, 32)
            };

            // The i0 index orders profile, link, country, state and type before code, unlike the
            // column order in which code comes third.
            Index iPca = new Index("i0",
                new Column[]
                {
                    columns[colInstance],
                    columns[colProfile],
                    columns[colLink],
                    columns[colCountry],
                    columns[colState],
                    columns[colType],
                    columns[colCode]
                },
                true, true);

            Index[] indexes = new Index[] { iPca };

            return new TableLayout("pcas", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal PcasPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }

    /// <summary>
    /// Schema of the phases table, which is keyed by base_instance rather than an instance column
    /// and derives from SimpleBaseInstanceTable.
    /// </summary>
    public class PhasesPrevious : SimpleBaseInstanceTable
    {
        private const int colPhase = 0;
        private const int colDesc = 1;
        /// <summary>
        /// colBaseInstance is 3, the last column, yet both indexes list it first.
        /// </summary>
        private const int colBaseInstance = 3;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            Column[] columns = new Column[]
            {
                new Column("phase_id", Column.DataTypeEnum.Integer, false),
                new Column("description", Column.DataTypeEnum.String, true, 40),
                new Column("preds", Column.DataTypeEnum.String, true, 64),
                new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0")
            };

            // The i0 index identifies a phase by base_instance and phase_id.
            Index iPhase = new Index("i0",
                new Column[]
                {
                    columns[colBaseInstance],
                    columns[colPhase]
                },
                true, true);

            // The i1 index covers base_instance and description, with flags true and false like
            // NarrativeSectionsPrevious's order index.
            Index iDesc = new Index("i1",
                new Column[]
                {
                    columns[colBaseInstance],
                    columns[colDesc]
                },
                true, false);

            Index[] indexes = new Index[] { iPhase, iDesc };

            return new TableLayout("phases", columns, indexes);
        }

        /// <summary>
        /// Binds the layout to the previous database's inner Database.
        /// </summary>
        internal PhasesPrevious([NotNull] PreviousDatabase database)
            : base(GetLayout(), database.Database)
        { }
    }
}
