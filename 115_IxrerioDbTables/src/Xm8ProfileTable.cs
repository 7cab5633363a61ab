using System;

using Core.Sys;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    //**********************************************************************
    /// <summary>
    /// The abstract Ixrerio profile table class.
    /// </summary>
    //**********************************************************************
	[Serializable]
    public abstract class Xm8ProfileTable: ProfileTable, IXm8Table
    {
        #region Attributes
        //=============================================================
        // Protected attributes.
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// As Xm8Tables object.
        /// </summary>
        //-------------------------------------------------------------
        protected Xm8Tables _xm8Tables;

        #endregion
        #region Construction
        //=============================================================
        // (Protected) Constructors.
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// Constructor for table having no original (this will be leading afterwards).
        /// </summary>
        /// <param name="layout">Table layout</param>
        /// <param name="database">Database to connect</param>
        /// <param name="tableOwner">Name of database owner*optional).</param>
		/// <param name="xm8Tables">Associated tables manager. Maybe null (check "Instance" later on)</param>
        //-------------------------------------------------------------
        protected Xm8ProfileTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner,
                                  [CanBeNull] Xm8Tables xm8Tables):
            base(layout, database, tableOwner, xm8Tables==null ? null: xm8Tables.CoreTables)
        {
            // Kept even when null, so the Xm8Tables property reports null until the manager is
            // assigned later through the internal setter.
            _xm8Tables= xm8Tables;
        }

        protected Xm8ProfileTable([NotNull]Xm8ProfileTable peer):
            base(peer)
        {
            // The copy shares the same tables manager as the peer; the manager is not duplicated.
            _xm8Tables= peer._xm8Tables;
        }

        #endregion
        #region Properties & Indexers
        //=============================================================
        // Public Properties
        //=============================================================
        //-------------------------------------------------------------
        /// <summary>
        /// Associated tables manager. Maybe null.
        /// </summary>
        //-------------------------------------------------------------
        [CanBeNull]
        public Xm8Tables Xm8Tables
        {
            get { return _xm8Tables; }
            internal set
            {
                // A null manager leaves the previous _coreTables in place, so clearing Xm8Tables
                // does not clear the core tables reference.
                if (value != null)
                    _coreTables = value.CoreTables;
                // Manager reports the field once it is set, so the base table and this class
                // always point at the same manager.
                _xm8Tables= value;
            }
        }

        //-------------------------------------------------------------
        /// <summary>
        /// The associated tables manager; until one is set, the core tables the table was made with.
        /// </summary>
        //-------------------------------------------------------------
        [CanBeNull]
        public override TableManager Manager
        {
            get { return _xm8Tables != null ? (TableManager)_xm8Tables : base.Manager; }
        }
        #endregion
    }
}
