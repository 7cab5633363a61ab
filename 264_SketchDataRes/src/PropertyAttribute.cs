/*
 * Declares an attribute, allowed several times on any target, that describes one property: display
 * name, persist name, group and subgroup, value kind, CLR type, and read-only, mergable and
 * requires-items flags. Every constructor chains down to the ten-argument form, and that is the
 * only place fields are assigned. Name is resolved on each read through RC.GetStr, so the text
 * follows the UI culture at read time, not at construction.
 */
using System;
using Sketch.CoreEnumerations;


namespace Sketch.Data.Res {
	// ======================================================
	/// <summary>
	/// Describes an individual property.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class PropertyAttribute : Attribute
	{
		private readonly string _name;
		/// <summary>
		/// Format arguments for the looked-up name; for example "Level {0}" with {"3"} gives "Level
		/// 3". If _name is null or empty they are joined with spaces instead, so {"Wall","2"} gives
		/// "Wall 2".
		/// </summary>
		private readonly string[] _nameParameters;
		private readonly string _persistName;
		private readonly PROP_GROUP_ID _category;
		private readonly PropSubGroupID _subGroup;
		private readonly PROP_TYPE _propType;
		private readonly Type _type;
		private readonly bool _readOnly;
		private readonly bool _requiresItems;

		/// <summary>
		/// The name of the property. This is the name translated from the string tables.
		/// </summary>
		public string Name =>
			!string.IsNullOrEmpty(_name)
				? (_nameParameters == null || _nameParameters.Length == 0)
					? RC.GetStr(_name)
					: string.Format(RC.GetStr(_name), _nameParameters)
				: (_nameParameters != null && _nameParameters.Length > 0)
					? string.Join(" ", _nameParameters)
					: _name;

		/// <summary>
		/// Gets the name to use to load and persist the property.
		/// </summary>
		public string PersistName => _persistName;

		public PROP_GROUP_ID Category => _category;

		public PropSubGroupID SubGroup => _subGroup;

		public PROP_TYPE PropType => _propType;

		public Type Type => _type;

		public bool ReadOnly => _readOnly;

		/// <summary>
		/// The true initializer is always overwritten, since every constructor reaches the
		/// assignment in the ten-argument form.
		/// </summary>
		private readonly bool _mergable = true;

		/// <summary>
		/// Indicates if a property is mergable
		/// </summary>
		public bool Mergable => _mergable;

		public bool RequiresItems => _requiresItems;

		/// <summary>
		/// Unlike the named forms, this one yields an empty name, TEXT kind and string type, with
		/// read-only true and mergable false. With no parameters, Name then returns the empty
		/// string as is.
		/// </summary>
		public PropertyAttribute(PROP_GROUP_ID cat)
			: this(string.Empty, PROP_TYPE.TEXT, cat, PropSubGroupID.None, typeof(string), false, true, false, null) {
		}
		/// <summary>
		/// The shorter forms all default to no subgroup (None), not read-only, mergable, no required
		/// items and no persist name.
		/// </summary>
		public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, Type type)
			: this(name, propType, cat, PropSubGroupID.None, type, false, false, true, null) {
		}

		public PropertyAttribute(
			string name
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, Type type
			, string persistName)
			: this(name, propType, cat, PropSubGroupID.None, type, false, false, true, persistName) {
		}

		public PropertyAttribute(
			string name
			, string[] nameParams
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, Type type
			, string persistName)
			: this(name, nameParams, propType, cat, PropSubGroupID.None, type, false, false, true, persistName) {
		}

		public PropertyAttribute(
			string name
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, PropSubGroupID subGrpID
			, Type type
			, string persistName)
			: this(name, propType, cat, subGrpID, type, false, false, true, persistName) {
		}

		public PropertyAttribute(
			string name
			, string[] nameParams
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, PropSubGroupID subGrpID
			, Type type
			, string persistName)
			: this(name, nameParams, propType, cat, subGrpID, type, false, false, true, persistName) {
		}

		public PropertyAttribute(
			string name
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, Type type
			, bool requiresItems)
			: this(name, propType, cat, PropSubGroupID.None, type, requiresItems, false, true, null) {
		}

		public PropertyAttribute(
			string name
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, Type type
			, bool requiresItems
			, bool readOnly)
			: this(name, propType, cat, PropSubGroupID.None, type, requiresItems, readOnly, true, null) {
		}

		public PropertyAttribute(
			string name
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, Type type
			, bool requiresItems
			, bool readOnly
			, bool mergable)
			: this(name, propType, cat, PropSubGroupID.None, type, requiresItems, readOnly, mergable, null) {
		}

		/// <summary>
		/// Passes null name parameters, so Name looks up _name in the string tables without
		/// formatting it.
		/// </summary>
		public PropertyAttribute(
			string name
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, PropSubGroupID subgroup
			, Type type
			, bool requiresItems
			, bool readOnly
			, bool mergable
			, string persistName)
			: this(name, null, propType, cat, subgroup, type, requiresItems, readOnly, mergable, persistName) {
		}

		/// <summary>
		/// No argument is checked here. A null name with null or empty parameters makes Name return
		/// null. An empty array acts like null, so the looked-up string is used without formatting.
		/// </summary>
		public PropertyAttribute(
			string name
			, string[] nameParams
			, PROP_TYPE propType
			, PROP_GROUP_ID cat
			, PropSubGroupID subgroup
			, Type type
			, bool requiresItems
			, bool readOnly
			, bool mergable
			, string persistName) {
			_name = name;
			_nameParameters = nameParams;
			_propType = propType;
			_category = cat;
			_subGroup = subgroup;
			_type = type;
			_requiresItems = requiresItems;
			_readOnly = readOnly;
			_mergable = mergable;
			_persistName = persistName;
		}
	}
}
