/*
 * Implements IAccessible by passing each method call, property read and property write by name to
 * the static Accessor helpers, with this instance as the target.
 */
namespace DevExpress.XtraPrinting {
	public class Accessible : IAccessible {
		#region IAccessible Members
		object IAccessible.InvokeMethod(string name, object[] args) {
			return Accessor.InvokeMethod(this, name, args);
		}
		object IAccessible.GetProperty(string name) {
			return Accessor.GetProperty(this, name);
		}
		void IAccessible.SetProperty(string name, object value) {
			Accessor.SetProperty(this, name, value);
		}
		#endregion
	}
}
