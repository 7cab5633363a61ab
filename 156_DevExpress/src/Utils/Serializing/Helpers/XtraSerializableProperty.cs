/*
 * Turns objects into a tree of named property nodes and back, using reflection and the
 * XtraSerializableProperty attribute. SerializeObject walks an object's attributed properties in
 * Order. It produces plain value nodes, nested Content nodes, or collection nodes whose children
 * are named Item1, Item2 and so on. DeserializeObject matches nodes to properties by name and
 * writes values back. Owners can steer both directions through non-public instance methods found
 * by name, such as ShouldSerialize, Clear, Find and Create hooks, and IXtraSerializable objects
 * get start and end notifications around each pass.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace DevExpress.Utils.Serializing.Helpers {
	/// <summary>
	/// Its Items collection is marked for serialization, and XtraCreateItemsItem carries the name
	/// GetMethodNameItem builds for Items with action Create, so deserialization finds it as the
	/// create hook; returning null means no item is created.
	/// </summary>
	public class SerializeTest {
		internal object XtraCreateItemsItem(XtraItemEventArgs e) {
			return null;
		}
		[ XtraSerializableProperty ]
		public ArrayList Items { get { return items; } }
		ArrayList items = new ArrayList();
	}
	public class XtraPropertyCollection : System.Collections.CollectionBase {
		public XtraPropertyInfo this[int index] { get { return List[index] as XtraPropertyInfo; } }
		/// <summary>
		/// Linear scan that returns the first node with an equal name, or null when none matches.
		/// </summary>
		public XtraPropertyInfo this[string name] { 
			get { 
				foreach(XtraPropertyInfo item in this) {
					if(item.Name == name) return item;
				}
				return null;
			} 
		}
		public void AddRange(XtraPropertyInfo[] props) {
			foreach(XtraPropertyInfo item in props) Add(item);
		}
		public void Add(XtraPropertyInfo prop) { List.Add(prop); }
	}
	/// <summary>
	/// One node of the serialized tree: a name, a value, and a child collection only for key nodes;
	/// non-key nodes keep ChildProperties null.
	/// </summary>
	public class XtraPropertyInfo {
		bool isKey;
		string name;
		XtraPropertyCollection childProperties;
		public object Value;
		public XtraPropertyInfo() : this("", null) { }
		public XtraPropertyInfo(string name) : this(name, null) { }
		public XtraPropertyInfo(string name, object val) : this(name, val, false) { }
		public XtraPropertyInfo(string name, object val, bool isKey) {
			this.childProperties = null;
			this.name = name;
			this.Value = val;
			this.isKey = isKey;
			if(IsKey) this.childProperties = new XtraPropertyCollection();
		}
		public string Name { 
			get { return name; } 
			set {
				name = value;
			}
		}
		public bool IsKey { get { return isKey; } }
		/// <summary>
		/// String values are converted to the target type by ObjectConverter; any other value is
		/// returned unchanged.
		/// </summary>
		public virtual object ValueToObject(Type type) {
			if(Value is string) return ObjectConverter.StringToObject(Value.ToString(), type);
			return Value;
		}
		public XtraPropertyCollection ChildProperties { get { return childProperties; } }
	}
	public class SerializeHelper {
		class PropertyComparer : System.Collections.IComparer {
			/// <summary>
			/// Nulls sort first, then properties without the attribute before those with it, then
			/// by the attribute's Order; e.g. Order 2 against Order 5 gives a negative result, so
			/// the Order 2 property is serialized first.
			/// </summary>
			int System.Collections.IComparer.Compare(object a, object b) {
				PropertyDescriptor aProp = a as PropertyDescriptor;
				PropertyDescriptor bProp = b as PropertyDescriptor;
				if(aProp == bProp) return 0;
				if(aProp == null) return -1;
				if(bProp == null) return 1;
				XtraSerializableProperty aAttr = aProp.Attributes[typeof(XtraSerializableProperty)] as XtraSerializableProperty;
				XtraSerializableProperty bAttr = bProp.Attributes[typeof(XtraSerializableProperty)] as XtraSerializableProperty;
				if(aAttr == bAttr) return 0;
				if(aAttr == null) return -1;
				if(bAttr == null) return 1;
				return Comparer.Default.Compare(aAttr.Order, bAttr.Order);
			}
		}
		protected static PropertyDescriptorCollection SortProps(PropertyDescriptorCollection props) {
			props.Sort(new PropertyComparer());
			return props;
		}
		public static XtraPropertyInfo[] SerializeObject(object obj) {
			// Returns null for a null object or for one with no properties.
			if(obj == null) return null;
			ArrayList props = new ArrayList();
			IXtraSerializable serializable = obj as IXtraSerializable;
			// OnStartSerializing runs before any property is read and OnEndSerializing runs in the
			// finally block, so the pair is kept even when serialization throws.
			if(serializable != null) serializable.OnStartSerializing();
			try {
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(obj);
				if(pdc == null || pdc.Count == 0) return null;
				pdc = SortProps(pdc);
				foreach(PropertyDescriptor prop in pdc) {
					XtraSerializableProperty attr = prop.Attributes[typeof(XtraSerializableProperty)] as XtraSerializableProperty;
					if(attr != null && attr.Serialize) {
						object val = prop.GetValue(obj);
						// Optional veto hook named Xtra + ShouldSerialize + property name, e.g.
						// XtraShouldSerializeItems; returning false skips the property.
						System.Reflection.MethodInfo ss = GetMethod(obj, GetMethodName(prop.Name, "ShouldSerialize"));
						if(ss != null && ((bool)ss.Invoke(obj, null) == false)) continue;
						if(attr.SerializeCollection) SerializeCollection(attr, prop.Name, props, val, obj);
						else {
							XtraPropertyInfo xprop = null;
							// Content properties serialize the referenced object recursively as
							// child nodes of a key node; a null reference writes no node at all.
							if(attr.Visibility == XtraSerializationVisibility.Content) {
								if(val == null) continue;
								xprop = new XtraPropertyInfo(prop.Name, null, true);
								xprop.ChildProperties.AddRange(SerializeObject(val));
							}
							else xprop = new XtraPropertyInfo(prop.Name, prop.GetValue(obj));
							props.Add(xprop);
						}
					}
				}
				return props.ToArray(typeof(XtraPropertyInfo)) as XtraPropertyInfo[];
			} finally {
				if(serializable != null) serializable.OnEndSerializing();
			}
		}
		protected static object ExtractItemName(object item) {
			if(item == null) return null;
			System.Reflection.PropertyInfo name = item.GetType().GetProperty("Name");
			if(name == null) return null;
			return name.GetValue(item, null);
		}
		public static void SerializeCollection(XtraSerializableProperty attr, string name, ArrayList props, object collection, object owner) {
			ICollection col = collection as ICollection;
			if(col == null) return;
			bool simple = attr.Visibility == XtraSerializationVisibility.SimpleCollection;
			// The root collection node is a key node; its Value starts at 0 and ends as the item
			// count.
			XtraPropertyInfo xProp = new XtraPropertyInfo(name, 0, true);
			int count = 0;
			foreach(object item in col) {
				// Items are named Item1, Item2 and so on; simple items are non-key nodes holding
				// the item itself, and other visibilities get a child collection.
				XtraPropertyInfo info = new XtraPropertyInfo("Item" + (++count).ToString(), null, !simple);
				// Filter hook, e.g. XtraShouldSerializeCollectionItemsItem for Items; the node
				// briefly carries the item so the hook can inspect it, and a rejected item gives
				// its number back so the next item reuses it.
				System.Reflection.MethodInfo ss1 = GetMethod(owner, GetMethodNameItem(name, "ShouldSerializeCollection"));
				if(ss1 != null) {
					info.Value = item;
					if((bool)ss1.Invoke(owner, new object[]{new XtraItemEventArgs(owner, collection, info)}) == false) { 
						count--; 
						continue;
					}
					info.Value = null;
				}
				if(attr.Visibility == XtraSerializationVisibility.NameCollection) {
					object iname = ExtractItemName(item);
					if(iname == null) continue;
					info.Value = iname;
				}
				if(attr.Visibility == XtraSerializationVisibility.SimpleCollection) info.Value = item;
				if(attr.Visibility == XtraSerializationVisibility.Collection) info.ChildProperties.AddRange(SerializeObject(item));
				xProp.ChildProperties.Add(info);
			}
			// DeserializeCollection reads this count and looks up Item1 through ItemN.
			xProp.Value = count;
			props.Add(xProp);
		}
		public static void DeserializeCollection(XtraSerializableProperty attr, XtraPropertyInfo root, object owner, object collection) {
			if(!(collection is ICollection) || owner == null) return;
			// Clearing prefers an owner hook such as XtraClearItems and falls back to IList.Clear
			// only when no hook exists.
			if(attr.ClearCollection) {
				System.Reflection.MethodInfo clear = GetMethod(owner, GetMethodName(root.Name, "Clear"));
				if(clear != null) clear.Invoke(owner, new object[]{ new XtraItemEventArgs(owner, collection, root) });
				else {
					if(collection is IList) ((IList)collection).Clear();
				}
			}
			int count = Convert.ToInt32(root.Value);
			if(count < 1) return;
			for(int n = 1; n < count + 1; n++) {
				XtraPropertyInfo node = root.ChildProperties["Item" + n.ToString()];
				// Numbers with no node are skipped, so gaps in the sequence are tolerated.
				if(node != null) DeserializeCollectionItem(attr, root, owner, collection, node);
			}
		}
		static string GetMethodNameItem(string prop, string action) {
			return GetMethodName(prop, action) + "Item";
		}
		static string GetMethodName(string prop, string action) {
			return "Xtra" + action + prop;
		}
		/// <summary>
		/// Walks up the base types because reflection with NonPublic does not return private
		/// methods declared on a base class; the first match from the most derived type wins.
		/// </summary>
		static System.Reflection.MethodInfo GetMethod(object obj, string name) {
			Type type = obj.GetType();
			while(type != null) {
				System.Reflection.MethodInfo info = type.GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				if(info != null) return info;
				type = type.BaseType;
			}
			return null;
		}
		protected static void DeserializeCollectionItem(XtraSerializableProperty attr, XtraPropertyInfo root, object owner, object collection, XtraPropertyInfo item) {
			if(!(collection is ICollection)) return;
			object itemObj = null;
			// The find hook, e.g. XtraFindItemsItem, is tried first; the create hook, e.g.
			// XtraCreateItemsItem, runs only when nothing was found.
			if(attr.UseFindItem) {
				System.Reflection.MethodInfo find = GetMethod(owner, GetMethodNameItem(root.Name, "Find"));
				if(find != null) itemObj = find.Invoke(owner, new object[]{new XtraItemEventArgs(owner, collection, item)});
			}
			if(itemObj == null && attr.UseCreateItem) {
				System.Reflection.MethodInfo create = GetMethod(owner, GetMethodNameItem(root.Name, "Create"));
				if(create != null) itemObj = create.Invoke(owner, new object[]{new XtraItemEventArgs(owner, collection, item)});
			}
			if(itemObj != null) {
				// Name collections add the found or created object as is; nothing else in the node
				// is applied.
				if(attr.Visibility == XtraSerializationVisibility.NameCollection) {
					if(collection is IList) ((IList)collection).Add(itemObj);
					return;
				}
				// Simple items are converted from the node's value to the runtime type of the
				// object the hook returned, and the converted value is what gets added; other
				// visibilities restore the node's child properties onto the returned object
				// without adding it here.
				if(attr.Visibility == XtraSerializationVisibility.SimpleCollection) {
					itemObj = item.ValueToObject(itemObj.GetType());
					if(collection is IList) ((IList)collection).Add(itemObj);
				}
				else DeserializeObject(itemObj, item.ChildProperties);
			}
		}
		public static void DeserializeObject(object obj, IList sprops) {
			if(sprops == null) return;
			IXtraSerializable serializable = obj as IXtraSerializable;
			if(serializable != null) serializable.OnStartDeserializing();
			try {
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(obj);
				if(pdc == null || pdc.Count == 0) return;
				foreach(PropertyDescriptor prop in pdc) {
					XtraSerializableProperty attr = prop.Attributes[typeof(XtraSerializableProperty)] as XtraSerializableProperty;
					if(attr != null && attr.Serialize) {
						// Properties are matched to nodes by name; a property with no node keeps
						// its current value.
						XtraPropertyInfo propInfo = FindProperty(sprops, prop.Name);
						if(propInfo != null) {
							// Each property is restored in its own try block whose catch ignores
							// errors, so one failing conversion or setter does not stop the
							// remaining properties.
							try {
								if(attr.SerializeCollection) {
									object collection = prop.GetValue(obj);
									DeserializeCollection(attr, propInfo, obj, collection);
								}
								else if(attr.Visibility == XtraSerializationVisibility.Content) {
									// Content properties are restored into the object the property
									// already references; a null reference is skipped, never
									// replaced.
									object val = prop.GetValue(obj);
									if(val == null) continue;
									DeserializeObject(val, propInfo.ChildProperties);
								}
								else {
									object val = propInfo.ValueToObject(prop.PropertyType);
									prop.SetValue(obj, val);
								}
							}
							catch { 
							}
						}
					}
				}
			} finally {
				if(serializable != null) serializable.OnEndDeserializing();
			}
		}
		public static XtraPropertyInfo FindProperty(IList props, string name) {
			// The first node with an equal name wins, and null is returned when none match.
			foreach(XtraPropertyInfo prop in props) {
				if(prop.Name == name) return prop;
			}
			return null;
		}
	}
}
