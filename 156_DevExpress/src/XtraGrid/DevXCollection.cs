/*
 * Base collection over an ArrayList that raises ItemAdded and CollectionChanged, with a
 * BeginUpdate/EndUpdate counter that mutes both events while any batch is open. Subclasses supply
 * CreateItem and AssignItem so that Assign can rebuild a copy of another collection.
 */
using System;
using System.Collections;

namespace DevExpress.XtraGrid {
	public abstract class DevXCollection : ICollection, IEnumerable {
		protected ArrayList items;
		object owner;
		/// <summary>
		/// Nesting depth of open batches; events fire only while this is zero.
		/// </summary>
		protected int lockUpdate;
		protected abstract void AssignItem(object item, object source);
		public event EventHandler ItemAdded;
		public event EventHandler CollectionChanged;
		public DevXCollection(object owner) {
			this.owner = owner;
			lockUpdate = 0;
			items = new ArrayList();
		}
		public virtual object Owner { get { return owner; } }
		/// <summary>
		/// Each copy is added before AssignItem runs, so subclass work in OnItemAdded, such as
		/// setting the item's back-reference, is already done when the copy reads its new owner.
		/// </summary>
		public virtual void Assign(DevXCollection source) {
			BeginUpdate(); 
			try {
				Clear();
				foreach(object item in source) {
					object newitem = CreateItem();
					Add(newitem);
					AssignItem(newitem, item);
				}
			}
			finally {
				EndUpdate();
			}
		}
		public virtual void Clear() {
			items.Clear();
			OnCollectionChanged(null);
		}
		public virtual void BeginUpdate() { lockUpdate ++; }
		/// <summary>
		/// Only the outermost EndUpdate raises a single CollectionChanged; ItemAdded events muted
		/// during the batch are not replayed.
		/// </summary>
		public virtual void EndUpdate() { if(--lockUpdate == 0) OnCollectionChanged(null); }
		public virtual object this[int index] { get { return items[index]; } }
		public virtual System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public virtual int Count { get { return items.Count; } }
		public virtual object SyncRoot { get { return items.SyncRoot; } }
		public virtual bool IsSynchronized { get { return items.IsSynchronized; } }
		void ICollection.CopyTo(Array array, int index) { items.CopyTo(array, index); }
		public virtual void Remove(object item) { 
			if(!Contains(item)) return;
			items.Remove(item); OnCollectionChanged(null); 
		}
		public virtual bool Contains(object item) { return items.Contains(item); }
		protected virtual object CreateItem() { return null; }
		protected virtual void Add(object item) {
			// An item already present is ignored without error and raises no event.
			if(Contains(item)) return;
			items.Add(item); OnItemAdded(item);
		}
		protected virtual void OnItemAdded(object item) {
			if(lockUpdate != 0) return;
			if(ItemAdded != null) ItemAdded(item, EventArgs.Empty);
		}
		internal virtual void OnCollectionChanged(object item) {
			if(lockUpdate != 0) return;
			if(CollectionChanged != null) CollectionChanged(item, EventArgs.Empty);
		}
	 }
}
