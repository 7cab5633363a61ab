using System;

using Core.Sys;
using Core.Db.Database;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    //**********************************************************************
    /// <summary>
    /// The abstract Ixrerio instance table class.
    /// </summary>
    //**********************************************************************
	[Serializable]
    public abstract class Xm8InstanceTable: InstanceTable, IXm8InstanceTable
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
        /// Constructor.
        /// </summary>
        /// <param name="layout">Table layout</param>
        /// <param name="database">Database to connect</param>
        /// <param name="tableOwner">Name of database owner (optional).</param>
		/// <param name="xm8Tables">Associated tables manager. Maybe null</param>
        //-------------------------------------------------------------
        protected Xm8InstanceTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner,
                                   [CanBeNull] Xm8Tables xm8Tables):
            base(layout, database, tableOwner, xm8Tables==null ? 0: xm8Tables.Instance)
        {
            // A null manager gives the base an instance of 0, so rows written through such a table
            // carry instance 0.
            _xm8Tables= xm8Tables;
        }

        //-------------------------------------------------------------
        /// <summary>
        /// Copy constructor.
        /// </summary>
        //-------------------------------------------------------------
        protected Xm8InstanceTable([NotNull]Xm8InstanceTable table):
            base(table)
        {
            // The copy shares the same tables manager as the source table.
            _xm8Tables= table._xm8Tables;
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
                // Unlike the profile table, this setter does not refresh any core tables
                // reference; only the field (which Manager reports) is updated.
                _xm8Tables= value;
            }
        }

        //-------------------------------------------------------------
        /// <summary>
        /// The table's manager: the associated tables manager. Maybe null.
        /// </summary>
        //-------------------------------------------------------------
        [CanBeNull]
        public override TableManager Manager
        {
            get { return _xm8Tables; }
        }
        #endregion
    }
}
