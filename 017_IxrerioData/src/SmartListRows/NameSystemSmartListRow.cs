/*
 * Provides an abstract base for list rows that hold a name and a System flag, so derived rows need
 * only constructors and a factory method. Setters call OnChange with NAME_COL or SYS_COL only when
 * the value changes. GetColVal returns the name or the boxed flag, and Name is the only key
 * column.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Class is actually instantiated by reflection via the generic row factory.")]
    public abstract class NameSystemSmartListRow : SmartListRow
    {
        /// <summary>
        /// Protected, so only derived rows can construct it. The name may be null, and the fields
        /// are set without raising OnChange.
        /// </summary>
        protected NameSystemSmartListRow([CanBeNull] string name, bool system)
        {
            _name = name;
            _system = system;
        }

        #region Properties

        public const string NAME_COL = "Name";
        public const string SYS_COL = "System";

        [DataMember, CanBeNull]
        public string Name
        {
            get { return _name; }
            set
            {
                // String inequality treats null and "" as different, so moving between them raises
                // OnChange with "Name".
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        [DataMember]
        public bool System
        {
            get { return _system; }
            set
            {
                if (value != _system)
                {
                    _system = value;
                    OnChange(SYS_COL);
                }
            }
        }

        /// <summary>
        /// Returns System as a boxed bool. Any column name other than "Name" or "System", matched
        /// case-sensitively, throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case SYS_COL:
                    return System;
                default:
                    throw new ArgumentException
                        (string.Format("Invalid column name: {0}", columnName),
                         "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion

        #region Implementation

        /// <summary>Field backing the Name property.</summary>
        [CanBeNull]
        private string _name;

        private bool _system;

        /// <summary>
        /// The field lives in this base class, so a single static array is shared by all derived
        /// row types.
        /// </summary>
        private static readonly string[] _keyColumns = { NAME_COL };

        #endregion /implementation
    }
}
