/*
 * Declares billing-data records keyed by string code, with lookups by one or many codes, a query
 * for unsent records, batch marking as sent, and batch deletion. Each bool-returning method has an
 * Async twin that reports its bool, and any records, through a callback.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
	public interface IBillingData : ICoreInstanceTable
	{
		bool Get(string code, out BillingDataRecord rec);
		bool Get(List<string> codes, out List<BillingDataRecord> recs);
		bool GetUnsent(out List<BillingDataRecord> recs);
		bool Add(BillingDataRecord rec);
		bool Update(string code, BillingDataRecord rec);
		bool MarkAsSent(List<string> codes);
		bool Delete(List<string> codes);

		/// <summary>
		/// The callback gets the success flag first, then the record.
		/// </summary>
		void GetAsync(string code, Action<bool, BillingDataRecord> onComplete);
		void GetAsync(List<string> codes, Action<bool, List<BillingDataRecord>> onComplete);
		void GetUnsentAsync(Action<bool, List<BillingDataRecord>> onComplete);
		void AddAsync(BillingDataRecord rec, Action<bool> onComplete);
		void UpdateAsync(string code, BillingDataRecord rec, Action<bool> onComplete);
		void MarkAsSentAsync(List<string> codes, Action<bool> onComplete);
		void DeleteAsync(List<string> codes, Action<bool> onComplete);
	}
}
