/*
 * Gives base-instance tables access to their Xm8Tables container, which also serves as the table's
 * Manager. The container's BaseInstance is passed to the core base class, or 0 when no container
 * is given. Copies share the same container reference.
 */
using System;
using Core.Sys;
using Core.Data;
using Core.Db.Database;
using Ixrerio.Data;
using Ixrerio.Busi;

namespace Ixrerio.Db.Tables {
	[Serializable()]
	public abstract class Xm8BaseInstanceTable : Core.Db.Database.BaseInstanceTable, Ixrerio.Interface.ITables.IXm8BaseInstanceTable {
		#region Fields
		protected Xm8Tables _xm8Tables;
		#endregion // Fields
		#region Constructors
		/// <summary>
		/// A null xm8Tables is allowed; the table then works with base instance 0, and Manager
		/// returns null.
		/// </summary>
		protected Xm8BaseInstanceTable ([NotNull] Core.Db.Database.TableLayout layout, [CanBeNull] Core.Db.Database.Database database,
			[CanBeNull] string tableOwner, [CanBeNull] Xm8Tables xm8Tables) :
			base (layout, database, tableOwner, xm8Tables == null ? 0 : xm8Tables.BaseInstance) {
			_xm8Tables = xm8Tables;
		}
		protected Xm8BaseInstanceTable ([NotNull] Xm8BaseInstanceTable table) :
			base (table) {
			_xm8Tables = table._xm8Tables;
		}
		#endregion // Constructors
		#region Properties
		[CanBeNull]
		public Xm8Tables Xm8Tables {
			get {
				return _xm8Tables;
			}
			// Manager reports the local field, so both always refer to the same Xm8Tables.
			internal set {
				_xm8Tables = value;
			}
		}
		[CanBeNull]
		public override TableManager Manager {
			get {
				return _xm8Tables;
			}
		}
		#endregion // Properties
	}
}
