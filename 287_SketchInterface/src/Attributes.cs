using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;

namespace Sketch.Interface
{
#if false // repeat of Sketch.CoreEnumerations.SketchResIDAttribute, which builds; see Sketch.Interface.csproj
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class SketchResIDAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Gets or sets the resource ID for the tool or panel.
        /// </summary>
        public string RCID { get; private set; }

        public SketchResIDAttribute(string rcID)
        {
            RCID = rcID;
        }

        /// <summary>
        /// Returns null when the enum value has no single matching member or no SketchResID
        /// attribute, for example a combined flags value whose name is not one member.
        /// </summary>
        public static string GetSketchResID(Enum e)
        {
            string sketchResID = null;
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(SketchResIDAttribute), false);

                if (1 == attrs.Length)
                {
                    sketchResID = ((SketchResIDAttribute)attrs[0]).RCID;
                }
            }
            return sketchResID;
        }

        /// <summary>
        /// Lets code that reads DescriptionAttribute get the resource ID as the description.
        /// </summary>
        public override string Description
        {
            get
            {
                return RCID;
            }
        }
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.GroupIDAttribute, which builds; see Sketch.Interface.csproj
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class GroupIDAttribute : Attribute
    {
        /// <summary>
        /// Gets the group ID.
        /// </summary>
        public int GroupID { get; private set; }

        public GroupIDAttribute(int id)
        {
            GroupID = id;
        }

        /// <summary>
        /// Returns 0 when the value has no GroupID attribute, so 0 also stands for "no group".
        /// </summary>
        public static int GetGroupID(Enum e)
        {
            int groupId = 0;
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(GroupIDAttribute), false);

                if (1 == attrs.Length)
                {
                    groupId = ((GroupIDAttribute)attrs[0]).GroupID;
                }
            }
            return groupId;
        }
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.ItemCodeAttribute, which builds; see Sketch.Interface.csproj
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class ItemCodeAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the item cost code.
        /// </summary>
        public string ItemCode
        {
            get { return _itemCode; }
        }
        private string _itemCode = "";

        public ItemCodeAttribute(string itemCode)
        {
            _itemCode = itemCode;
        }

        /// <summary>
        /// Returns an empty string, never null, when no item code is attached.
        /// </summary>
        public static string GetCode(Enum e)
        {
            string itemCode = "";
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(ItemCodeAttribute), false);

                if (1 == attrs.Length)
                {
                    itemCode = ((ItemCodeAttribute)attrs[0]).ItemCode;
                }
            }
            return itemCode;
        }
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.PersistAsAttribute, which builds; see Sketch.Interface.csproj
    // Used when we need a property name for parsing, serializing and de-serializing,
    // e.g. Prefs.
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class PersistAsAttribute : Attribute
    {
        public string FieldName
        {
            get { return _fieldName; }
        }
        private string _fieldName = "";

        public PersistAsAttribute(string fieldName)
        {
            _fieldName = fieldName;
        }

        // Constructor joining the 2 parts of a field name with delimiter (with delimiter).
        // Used for setup settings that refer to options that we want
        // independently configurable, e.g. MaterialsTake-off.SpaceRoundUp.
        public PersistAsAttribute(string fieldNamePart1, string delimeter, string fieldNamePart2)
        {
            _fieldName = string.Format("{0}{1}{2}", fieldNamePart1, delimeter, fieldNamePart2);
        }

        /// <summary>
        /// Returns an empty string when the enum value carries no PersistAs attribute.
        /// </summary>
        public static string GetPersistName(Enum e)
        {
            string persistName = "";
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(PersistAsAttribute), false);

                if (1 == attrs.Length)
                {
                    persistName = ((PersistAsAttribute)attrs[0]).FieldName;
                }
            }
            return persistName;
        }

        // Scan all the Enum members having a specified Type, return the Enum member with
        // the matching persist name.
        public static Enum GetEnum(string persistName, System.Type t)
        {
            MemberInfo[] members = t.GetMembers();
            foreach (MemberInfo mi in members)
            {
                object[] attrs = mi.GetCustomAttributes(typeof(PersistAsAttribute), false);
                if (null != attrs && 1 == attrs.Length && persistName == ((PersistAsAttribute)attrs[0]).FieldName)
                {
                    // The member name comes from reflection on the same type, so parsing it back
                    // gives that enum value.
                    return (Enum)Enum.Parse(t, mi.Name, true);
                }
            }
            return null;
        }
    }
#endif

    // The Attributes below are legacy for Prefs
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TypeAttribute : Attribute
    {
        private readonly Type _type;
        public Type Type
        {
            get { return _type; }
        }

        private readonly string _persistName = "";
        public string PersistName
        {
            get { return _persistName; }
        }

        private readonly string _uiName;
        public string UIName
        {
            get { return _uiName; }
        }

        private readonly string _uiNamePlural;
        public string UINamePlural
        {
            get { return _uiNamePlural; }
        }

        public TypeAttribute(Type type, string persistName, string uiName, string uiNamePlural)
        {
            _type = type;
            _persistName = persistName;
            _uiName = uiName;
            _uiNamePlural = uiNamePlural;
        }
    }

#if false // repeat of Sketch.Data.Res.PropertyAttribute, which builds; see Sketch.Interface.csproj
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class PropertyAttribute : Attribute
    {
        private readonly string _name;
        public string Name
        {
            // A null or empty name is returned as it is; any other name is treated as a resource
            // key and looked up.
            get { return string.IsNullOrEmpty(_name) ? _name : RC.GetStr(_name); }
        }

        private readonly string _persistName;
        public string PersistName
        {
            get { return _persistName; }
        }

        private readonly PROP_GROUP_ID _category;
        public PROP_GROUP_ID Category
        {
            get { return _category; }
        }

        private readonly PropSubGroupID _subGroup;
        public PropSubGroupID SubGroup
        {
            get { return _subGroup; }
        }

        private readonly PROP_TYPE _propType;
        public PROP_TYPE PropType
        {
            get { return _propType; }
        }

        private readonly Type _type;
        public Type Type
        {
            get { return _type; }
        }

        private readonly bool _readOnly;
        public bool ReadOnly
        {
            get { return _readOnly; }
        }

        private readonly bool _mergable = true;
        public bool Mergable
        {
            get { return _mergable; }
        }

        private readonly bool _requiresItems;
        public bool RequiresItems
        {
            get { return _requiresItems; }
        }

        #region constructors
        /// <summary>
        /// Category-only form: no name, text type, mergeable, and not read-only.
        /// </summary>
        public PropertyAttribute(PROP_GROUP_ID cat)
            : this(string.Empty, PROP_TYPE.TEXT, cat, PropSubGroupID.None, typeof(string), false, true, false, null)
        {
        }

        public PropertyAttribute(string name, string persistName)
            : this(name, PROP_TYPE.TEXT, PROP_GROUP_ID.NONE, PropSubGroupID.None, typeof(string), false, true, false, persistName)
        {
        }

        /// <summary>
        /// Unlike the constructors that take a Type, this one leaves ReadOnly false and Mergable
        /// true.
        /// </summary>
        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat)
            : this(name, propType, cat, PropSubGroupID.None, typeof(string), false, true, true, null)
        {
        }

        /// <summary>
        /// From here on, constructors that take a Type set ReadOnly to true, unless a readOnly
        /// argument is passed.
        /// </summary>
        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, Type type)
            : this(name, propType, cat, PropSubGroupID.None, type, false, false, true, null)
        {
        }

        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, Type type, string persistName)
            : this(name, propType, cat, PropSubGroupID.None, type, false, false, true, persistName)
        {
        }

        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, PropSubGroupID subGrpID, Type type, string persistName)
            : this(name, propType, cat, subGrpID, type, false, false, true, persistName)
        {
        }

        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, Type type, bool requiresItems)
            : this(name, propType, cat, PropSubGroupID.None, type, requiresItems, false, true, null)
        {
        }

        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, Type type, bool requiresItems, bool readOnly)
            : this(name, propType, cat, PropSubGroupID.None, type, requiresItems, readOnly, true, null)
        {
        }

        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, Type type, bool requiresItems, bool readOnly, bool mergable)
            : this(name, propType, cat, PropSubGroupID.None, type, requiresItems, readOnly, mergable, null)
        {
        }

        public PropertyAttribute(string name, PROP_TYPE propType, PROP_GROUP_ID cat, PropSubGroupID subgroup, Type type, bool requiresItems, bool readOnly, bool mergable, string persistName)
        {
            _name = name;
            _propType = propType;
            _category = cat;
            _subGroup = subgroup;
            _type = type;
            _requiresItems = requiresItems;
            _readOnly = readOnly;
            _mergable = mergable;
            _persistName = persistName;
        }
        #endregion
    }
#endif

#if false // repeat of Sketch.CoreEnumerations.PropGroupAttribute, which builds; see Sketch.Interface.csproj
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class PropGroupAttribute : Attribute
    {
        private readonly string _rcID;
        private readonly bool _isCollapsedByDefault;

        public PropGroupAttribute(string rcID, bool isCollapsedByDefault)
        {
            _rcID = rcID;
            _isCollapsedByDefault = isCollapsedByDefault;
        }

        public static string GetRCID(Enum e)
        {
            string rcid = null;
            PropGroupAttribute attr = GetInstanceFromEnum(e);
            if (null != attr)
            {
                rcid = attr._rcID;
            }
            return rcid;
        }

        public static bool GetIsCollapsedByDefault(Enum e)
        {
            // A group that has no PropGroup attribute is treated as collapsed.
            bool isCollapsed = true;
            PropGroupAttribute attr = GetInstanceFromEnum(e);
            if (null != attr)
            {
                isCollapsed = attr._isCollapsedByDefault;
            }
            return isCollapsed;
        }

        private static PropGroupAttribute GetInstanceFromEnum(Enum e)
        {
            PropGroupAttribute attr = null;
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(PropGroupAttribute), false);
                if (1 == attrs.Length)
                {
                    attr = (PropGroupAttribute)attrs[0];
                }
            }
            return attr;
        }
    }
#endif

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class DescRCSketchAttribute : DescriptionAttribute
    {
        public DescRCSketchAttribute(string text) : base(text) { }

        /// <summary>
        /// The stored text is a resource key; it is translated each time it is read, and an empty
        /// key gives back the empty text.
        /// </summary>
        public override string Description
        {
            get
            {
                string descr = base.Description;
                if (!string.IsNullOrEmpty(descr))
                {
                    descr = RC.GetStr(descr);
                }
                return descr;
            }
        }

        public static string GetRCSketchAttribute(Enum e)
        {
            string attr = "";
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(DescRCSketchAttribute), false);

                if (1 == attrs.Length)
                {
                    attr = ((DescRCSketchAttribute)attrs[0]).Description;
                }
            }
            return attr;
        }
    }

#if false // repeat of Sketch.CoreEnumerations.UiNameAttribute, which builds; see Sketch.Interface.csproj
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class UiNameAttribute : Attribute
    {
        /// <summary>
        /// For user interface menus.
        /// </summary>
        private readonly string _name;
        public string Name
        {
            get { return _name; }
        }

        public UiNameAttribute(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Returns the translated menu name, or an empty string when the value has no single UiName
        /// attribute.
        /// </summary>
        public static string GetUiName(Enum e)
        {
            string attr = "";
            Type type = e.GetType();
            MemberInfo[] members = type.GetMember(e.ToString());

            if ((null != members) && (1 == members.Length))
            {
                object[] attrs = members[0].GetCustomAttributes(typeof(UiNameAttribute), false);

                if (1 == attrs.Length)
                {
                    attr = RC.GetStr(((UiNameAttribute)attrs[0]).Name);
                }
            }
            return attr;
        }
    }
#endif
}
