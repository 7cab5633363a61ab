/*
 * Collects summary items and raises SummaryChanged whenever the set of items or an item changes;
 * DataManager subscribes and recalculates summaries. Each change renumbers every item's
 * internalIndex to its list position. BeginUpdate/EndUpdate batch changes so the event and the
 * ActiveCount refresh happen once, at the outermost EndUpdate. ActiveCount counts items whose
 * SummaryType is not None.
 */
namespace DevExpress.Data{
	using System;
	using System.Collections;
	using DevExpress.XtraGrid;

	public class SummaryItems: System.Collections.ICollection {
		protected ArrayList items;
		internal DataManager dataManager;
		private object owner;
		public SummaryItems(object owner) {
			this.owner = owner;
			lockUpdate = 0;
			activeCount = 0;
			dataManager = null;
			items = new ArrayList();
		}
		
		public virtual object Owner { get { return owner; }}

		/// <summary>
		/// The update block turns all the clears and adds into one SummaryChanged at the end, and
		/// the try/finally keeps the lock balanced if copying fails.
		/// </summary>
		public virtual void Assign(SummaryItems source) {
			BeginUpdate();
			try {
				Clear();
				for(int i = 0; i < source.Count; i++) {
					SummaryItem item = source.CreateItem();
					Add(item);
					item.Assign(source[i]);
				}
			} finally { 
				EndUpdate();
			}
		}

		public virtual void Clear() {
			items.Clear();
			OnItemChanged(null);
		}
	#region ISyncUpdate
		protected int lockUpdate;
		public virtual void BeginUpdate() { lockUpdate ++; }
		/// <summary>
		/// Only the outermost EndUpdate refreshes ActiveCount and raises the event.
		/// </summary>
		public virtual void EndUpdate() { if(-- lockUpdate == 0) OnItemChanged(null); }
	#endregion
	#region ICollection
		public virtual System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public virtual SummaryItem this[int index] { get { return items[index] as SummaryItem; }}
		public virtual int Count { get { return items.Count; }}
		public virtual object SyncRoot { get { return items.SyncRoot; }}
		public virtual bool IsSynchronized { get { return items.IsSynchronized; }}
		void System.Collections.ICollection.CopyTo(System.Array array, int index) { items.CopyTo(array, index); } 
	#endregion
		protected int activeCount;
		public virtual int ActiveCount { get { return activeCount; }}
		public virtual void Remove(SummaryItem item) {
			if(!Contains(item)) return;
			items.Remove(item);
			OnItemChanged(null);
		}
		public virtual int IndexOf(SummaryItem item) { return items.IndexOf(item); }
		public virtual bool Contains(SummaryItem item) { return items.Contains(item); }
		/// <summary>
		/// An item of type None adds nothing to ActiveCount, so no change event is raised for it.
		/// </summary>
		public virtual SummaryItem Add() { return Add(SummaryItemType.None, ""); }
		public virtual SummaryItem Add(SummaryItemType summaryType, string fieldName) {
			SummaryItem item = CreateItem();
			item.SummaryType = summaryType;
			item.FieldName = fieldName;
			Add(item);
			return item;
		}
		/// <summary>
		/// Subclasses override this to make their own item type; Assign also uses it on the source
		/// collection.
		/// </summary>
		protected virtual SummaryItem CreateItem() { return new SummaryItem(); }
		/// <summary>
		/// Adding an item already present does nothing. The owner is set before the item joins the
		/// list, and a None-typed item causes no notification.
		/// </summary>
		internal void Add(SummaryItem item) {
			if(Contains(item)) return;
			item.SetOwner(this);
			items.Add(item);
			if(item.SummaryType != SummaryItemType.None)
				OnItemChanged(item);
		}
		public event EventHandler SummaryChanged;
		internal void OnItemChangedCore(SummaryItem item) {
			OnItemChanged(item);
		}
		/// <summary>
		/// Indexes are renumbered even while updates are locked, so they stay correct during a
		/// batch, while the ActiveCount refresh and the event wait for the lock to clear. The
		/// sender is the changed item, or null for bulk changes.
		/// </summary>
		protected virtual void OnItemChanged(SummaryItem item) {
			int count = Count;
			for(int i = 0;i < count; i ++) {
				this[i].internalIndex = i;
			}
			if(lockUpdate != 0) return;
			UpdateActiveCount();
			if(SummaryChanged != null) SummaryChanged(item, EventArgs.Empty);
		}

		internal void SetDataManager(DataManager manager) {
			dataManager = manager;
		}
		protected virtual void UpdateActiveCount() {
			activeCount = 0;
			int count = Count;
			for(int i = 0;i < count;i ++) {
				if(this[i].SummaryType != SummaryItemType.None) activeCount ++;
			}
		}
	}
}
