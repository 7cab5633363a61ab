/*
 * Reads, writes and invokes members of any object by name. Properties go through TypeDescriptor
 * property descriptors, and methods go through reflection on public instance members.
 * GetProperties copies every descriptor value into a Hashtable. The two SetProperties overloads
 * apply name-value pairs and skip any name that has no matching property.
 */
namespace DevExpress.XtraPrinting {
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;

	public class Accessor {
		public static object GetProperty(object obj, string name) {
			// The collection returns null for an unknown name, so the call throws instead of
			// returning null.
			return TypeDescriptor.GetProperties(obj)[name].GetValue(obj);
		}

		public static void SetProperty(object obj, string name, object value) {
			TypeDescriptor.GetProperties(obj)[name].SetValue(obj, value);
		}

		public static void GetProperties(object obj, Hashtable ht) {
			foreach(PropertyDescriptor property in TypeDescriptor.GetProperties(obj)) {
				object val = property.GetValue(obj);
				string key = property.Name;
				// Hashtable.Add throws on a duplicate key, so the table passed in must not already
				// hold any of these property names.
				ht.Add(key, val);
			}
		}

		public static void SetProperties(object obj, Hashtable ht) {
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(obj);

			foreach(string key in ht.Keys) {
				PropertyDescriptor property = properties[key];
				if(property != null)
					property.SetValue(obj, ht[key]);
			}
		}

		public static void SetProperties(object obj, object[,] array) {
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(obj);
			// Each row holds the name in column 0 and the value in column 1, for example {{"Font",
			// f}}; any further columns are ignored.
			int count = array.GetLength(0);
			for(int i = 0; i < count; i++) {
				string key = (string)array[i, 0];
				object val = array[i, 1];
				PropertyDescriptor property = properties[key];
				if(property != null)
					property.SetValue(obj, val);
			}
		}
        public static object InvokeMethod(object obj, string name, object[] args) {
            // Only public instance methods are found; args must match a method's parameters or the
            // call throws.
            return obj.GetType().InvokeMember(name,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, obj,
                args);
        }
	}
}
