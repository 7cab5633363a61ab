/*
 * Defines a price list filter row with a name and a System flag, and the name may be null. Setters
 * call OnChange with COL_NAME or COL_SYSTEM only on a change, and GetColVal maps those constants
 * back to the values. Name is the only key column. CreateEmptyInstance gives a row with a null
 * name and System set to false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Class actually instantiated with the reflective generic row factory.")]
    public class PLFilterSLRow : SmartListRow
    {
        /// <summary>
        /// Assigns fields directly, so no OnChange is raised during construction.
        /// </summary>
        public PLFilterSLRow([CanBeNull] string name, bool system)
        {
            _name = name;
            _system = system;
        }

        /// <summary>
        /// Unlike most rows here, the empty instance holds a null name rather than an empty string.
        /// </summary>
        public static PLFilterSLRow CreateEmptyInstance()
        {
            return new PLFilterSLRow
            (
                null,
                false
            );
        }

        #region Properties

        public const string COL_NAME = "Name";

        [DataMember, CanBeNull]
        public string Name
        {
            get { return _name; }
            set
            {
                // Moving from null to "" counts as a change, because null and the empty string
                // differ under string inequality.
                if (value != _name)
                {
                    _name = value;
                    OnChange(COL_NAME);
                }
            }
        }

        public const string COL_SYSTEM = "System";

        /// <summary>The filter is a system supplied one and does not come from the IXRERIO database.</summary>
        [DataMember]
        public bool System
        {
            get { return _system; }
            set
            {
                if (value != _system)
                {
                    _system = value;
                    OnChange(COL_SYSTEM);
                }
            }
        }

        /// <summary>
        /// System comes back boxed as a bool, and any unknown name throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_NAME:
                    return Name;
                case COL_SYSTEM:
                    return System;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }
        #endregion /properties
        #region Implementation

        /// <summary>Field backing the name property.</summary>
        [CanBeNull]
        private string _name;

        /// <summary>Field backing the system property.</summary>
        private bool _system;

        /// <summary>
        /// Name alone is the key, held in one static array for all instances.
        /// </summary>
        private static readonly string[] _keyColumns = { COL_NAME };

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion /implementation
    }
}
