/*
 * Declares an audit-record table keyed by AuditKey, with existence checks, filtered queries, and
 * add, update and delete calls.
 */
using Core.Sys;
using System;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
	public interface IAudit : ICoreTable
	{
		bool Exists([NotNull] AuditKey key);

		/// <summary>
		/// Every filter and the out list are marked CanBeNull; the bool reports how the call went.
		/// </summary>
		bool GetRecs(
			[CanBeNull]		string[] instances, 
			[CanBeNull]		string profile, 
			[CanBeNull]		string table, 
			[CanBeNull]		string type,
			[CanBeNull]		XWDateTime after, 
			[CanBeNull]		out List<AuditRecord> recs);

		bool Add([NotNull] AuditRecord rec);
		bool AddOrUpdate(bool? exists, [NotNull] AuditRecord rec);
		bool Update([NotNull] AuditKey key, [NotNull] AuditRecord rec);
		bool Delete([NotNull] AuditKey key);

		/// <summary>
		/// Delivers the same filtered query through onComplete, as a bool and a list, instead of a
		/// return value and an out list.
		/// </summary>
		void GetRecsAsync(
			[CanBeNull]		string[] instances, 
			[CanBeNull]		string profile, 
			[CanBeNull]		string table, 
			[CanBeNull]		string type, 
			[CanBeNull]		XWDateTime after, 
			Action<bool, List<AuditRecord>> onComplete);
	}
}
