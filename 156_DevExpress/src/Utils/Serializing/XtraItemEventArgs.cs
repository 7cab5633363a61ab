/*
 * Event data handed to the reflective Xtra hooks: the owner object, the collection being
 * processed, and the property node for the current item or collection.
 */
using System;

using DevExpress.Utils.Serializing.Helpers;
namespace DevExpress.Utils.Serializing {
	public class XtraItemEventArgs : EventArgs {
		object owner, collection;
		XtraPropertyInfo item;
		public XtraItemEventArgs(object owner, object collection, XtraPropertyInfo item) {
			this.owner = owner;
			this.collection = collection;
			this.item = item;
		}
		public object Owner { get { return owner; } }
		public object Collection { get { return collection; } }
		public XtraPropertyInfo Item { get { return item; } }
	}
}
