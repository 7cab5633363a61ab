/*
 * Holds one editable property's metadata, value and choice list, plus a list type that collects
 * such properties and merges several objects' lists into one shown list. A Property built from a
 * PropID reads its name, category, type and flags from the PropertyAttribute on that enum member,
 * then sets default units and increment from the metric flag. Merging takes one list as the base
 * and edits it in place: it marks entries whose values differ as multiple-valued, narrows their
 * options to the ones both share, and drops entries the other list lacks. Visibility is then set
 * per entry from each selected object's IsValidProperty. Data-driven properties are matched by
 * name path instead of ID alone, and a static update method runs level and document processors
 * chosen by flag bits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using PropAttr = Sketch.Data.Res.PropertyAttribute;
using PropRC = Sketch.Data.Res.RC;
using TGA = Sketch.Interface.Extras.SktMathExt;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Utils;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	/// <summary>
	/// A Busi Object. Class for an List of properties.
	/// </summary>
	[Serializable()]
	public class Properties : List<Property>
	{
        /// <summary>
        /// IDs from 403 through 1403 inclusive count as moisture readings in
        /// RemoveAllThatNotMergable.
        /// </summary>
        private const int FirstMoistureReadingPropID = 403;
        private const int LastMoistureReadingPropID = 1403;

        public Properties()
            : base()
        { }

        public Properties(int capacity)
            : base(capacity)
        { }

        public Properties(Properties props)
            : base(props)
        { 
        }
        
        /// <summary>
        /// Linear scan that returns the first entry with the ID, or null when none matches.
        /// </summary>
        public Property Find(PropID propID)
		{
			foreach (Property item in this)
			{
				if (item.ID == propID)
				{
					return item;
				}
			}
            return null;
		}

        /// <summary>
        /// Adds the same Property instance, so both lists then share it and edits through one show
        /// in the other.
        /// </summary>
        public void AddFromOtherListByID(PropID propID, Properties otherList)
        {
            if (otherList == null)
                return;

            Property p = otherList.Find(propID);
            if (p != null)
                Add(p);
        }

        /// <summary>
        /// The result holds the same instances, not copies, and is sized to this list's capacity.
        /// </summary>
        public Properties FindAllState(PropState state)
        {
            Properties props = new Properties(base.Capacity);
            foreach (Property prop in this)
            {
                if (prop.State == state)
                    props.Add(prop);
            }
            return props;
        }

        /// <summary>
        /// Matches are gathered first and removed afterwards, because removing from a List during
        /// foreach throws InvalidOperationException. Remove deletes the first entry equal to p;
        /// Property defines no Equals, so that is the same instance.
        /// </summary>
        public void RemoveAllThatRequiresItems()
        {
            Properties remove = new Properties(base.Capacity);
            foreach(Property p in this)
            {
                if(p.RequiresItems)
                    remove.Add(p);
            }

            foreach(Property p in remove)
            {
                Remove(p);
            }
        }

        public void RemoveAllThatNotMergable(bool allSameMoistureReadingsType)
        {
            Properties remove = new Properties(base.Capacity);
            foreach (Property p in this)
            {
                // Example: with allSameMoistureReadingsType false, a mergeable property with ID
                // 500 is removed; with it true, only entries whose Mergable is false go.
                bool removeFromMergedList = (                        
                    (false == p.Mergable) ||
                    ((false == allSameMoistureReadingsType) && ((int)p.ID >= FirstMoistureReadingPropID)
                        && ((int)p.ID <= LastMoistureReadingPropID)
                ));
                if (removeFromMergedList)
                    remove.Add(p);
            }

            foreach (Property p in remove)
            {
                Remove(p);
            }
        }

		/// <summary>
		/// Returns the index of the first entry with the ID, or -1 if none has it.
		/// </summary>
		public int FindIndexWithID(PropID propid)
		{
            Properties props = this;
            for (int i = 0; i < props.Count; ++i)
            {
                Property p = props[i];
                if (propid == p.ID)
                    return i;
            }
            return -1;
		}

        /// <returns>The data-driven property with the same path, or null.</returns>
        public DataDrivenProperty FindDataDrivenPropByPathName(DataDrivenProperty find)
        {
            // Entries that are not data-driven are skipped, and IDs are ignored; only the name
            // paths decide a match.
            for (int i = 0; i < Count; ++i)
            {
                Property p = this[i];
                if (p is DataDrivenProperty)
                {
                    DataDrivenProperty ddp = (DataDrivenProperty)p;
                    if (DoDataDrivenPathsMatchByName(ddp, find))
                        return ddp;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when both paths have the same length and each element is equal under string
        /// ==, which is ordinal. For example, [Lights, Inside] matches [Lights, Inside] but not
        /// [Lights]. Any null argument or null path gives false.
        /// </summary>
        public static bool DoDataDrivenPathsMatchByName(DataDrivenProperty prop, DataDrivenProperty other)
        {
            if (
                (prop == null) || (prop.Path == null) || (other == null) || (other.Path == null)
                )
                return false;

            if (prop.Path.Count == other.Path.Count)
            {
                for (int i = 0; i < other.Path.Count; ++i)
                {
                    if (other.Path[i] != prop.Path[i])
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// For an ordinary property a matching ID is enough. For a data-driven one, an entry with
        /// the same ID must also be data-driven, and then the path search runs over the whole list.
        /// The entry whose path matches can therefore differ from the one whose ID matched.
        /// </summary>
        public bool DoesExist(Property prop)
        {
            if (prop == null)
                return false;
            bool isDD = prop is DataDrivenProperty;
            for (int i = 0; i < Count; ++i)
            {
                Property p = this[i];
                if (prop.ID == p.ID)
                {
                    if (isDD)
                    {
                        if ((p is DataDrivenProperty) && (FindDataDrivenPropByPathName((DataDrivenProperty)prop) != null))
                            return true;
                    }
                    else
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// props must not be null, since DoesExist is called on it for each entry; removal is
        /// deferred for the same reason as in RemoveAllThatRequiresItems.
        /// </summary>
        public void RemoveAllThatNotExistsIn(Properties props)
        {
            Properties remove = new Properties(base.Capacity);
            foreach(Property p in this)
            {
                if (!props.DoesExist(p))
                    remove.Add(p);
            }

            foreach(Property p in remove)
            {
                Remove(p);
            }
        }
	}

	/// <summary>
	/// A Busi Object. Class for a Property.
	/// </summary>
	[Serializable]
	public class Property
	{
        /// <summary>
        /// IDs from 337 up to but not including 378 use the any-object visibility rule when roof
        /// wire faces are selected in group mode.
        /// </summary>
        private const int FirstGroupModePropID = 337;
        private const int GroupModePropIDLimit = 378;

        #region Fields

        /// <summary>
        /// Set by the constructors and Set; SetValuesInternal uses its enum member name to look up
        /// the attribute.
        /// </summary>
        private PropID _id;

        /// <summary>
        /// The collection of options
        /// </summary>
        private List<SktListItem> _options;

        /// <summary>
        /// The default display units
        /// </summary>
        private SktDimensionUnit _defaultUnits;
        /// <summary>
        /// Backing value for Increment; the setter can replace the given value with 50.
        /// </summary>
        private double _increment;
        /// <summary>
        /// Raw visibility flag; Visible masks it with AlwaysHidden in both directions.
        /// </summary>
        private bool _isVisible;
        #endregion


        #region Public Properties

        /// <summary>
        /// The name shown in the UI
        /// </summary>
        public virtual string UIName {get; set;}

        public PROP_GROUP_ID Category { get; set; }

        public PropSubGroupID SubGroup { get; set; }

        public PROP_TYPE PropType { get; set; }

        /// <summary>
        /// Can this be edited or not
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Does this property value need to be listed in the 
        /// Multiple property type list
        /// </summary>
        public bool Mergable { get; set; }
        
        public bool RequiresItems { get; set; }


        /// <summary>
        /// Stored as string so it can persist
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Type ValueType { get; set; }

        /// <summary>
        /// Type.ToString gives the full type name, and Type.GetType resolves that only for types it
        /// can find without an assembly name; an unresolved name sets ValueType to null, and the
        /// getter then throws NullReferenceException.
        /// </summary>
        public string ValueTypeStr
        {
            get
            {
                return ValueType.ToString();
            }
            set
            {
                ValueType = Type.GetType(value);
            }
        }

        /// <summary>
        /// The value and its units unless its an object
        /// In the case of objects, it is the object itself
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Accepts a boxed long or a SktID; any other value, including null, reads as SktID 0. The
        /// setter stores the SktID boxed.
        /// </summary>
        public SktID SktIDValue
        {
            get
            {
                if (Value is long)
                {
                    return (SktID)(long)Value;
                }
                if (Value is SktID)
                {
                    return (SktID)Value;
                }
                return (SktID)0;
            }
            set { Value = value; }
        }

        /// <summary>
        /// True exactly when SktIDValue would convert Value rather than fall back to 0.
        /// </summary>
        public bool IsSktIDValue
        {
            get
            {
                return Value is long || Value is SktID;
            }
        }

        /// <summary>
        /// Same pattern as SktIDValue, with a boxed int as the raw form; other values read as 0.
        /// </summary>
        public SktFaceID SktFaceIDValue
        {
            get
            {
                if (Value is int)
                {
                    return (SktFaceID)(int)Value;
                }
                if (Value is SktFaceID)
                {
                    return (SktFaceID)Value;
                }
                return (SktFaceID)0;
            }
            set { Value = value; }
        }

        public bool IsSktFaceIDValue
        {
            get
            {
                return Value is int || Value is SktFaceID;
            }
        }


        /// <summary>
        /// This sets the value neccessary for the slider to set the value
        /// </summary>
        public double Min { get; set; }

        /// <summary>
        /// This sets the value neccessary for the slider to set the value
        /// </summary>
        public double Max { get; set; }

        /// <summary>
        /// The default units to display the property
        /// for example, Measurements are in inches but can
        /// be displayed in metric
        /// </summary>
        public SktDimensionUnit DefaultUnits
        {
            get { return _defaultUnits; }
        }

        /// <summary>
        /// Worked cases: (Inch, true) ends as Meter with Increment 50, (Foot, false) stays Foot,
        /// and (Meter, false) stays Meter. The increment changes only when it currently equals one
        /// inch in internal units.
        /// </summary>
        public void SetDefaultUnits(SktDimensionUnit value, bool isMetric)
        {
            // Only foot, inch and millimetre are accepted. Any other unit falls
            // back to Inch and ignores isMetric.
            switch (value)
            {
                case SktDimensionUnit.Foot:
                case SktDimensionUnit.Inch:
                case SktDimensionUnit.Meter:
                    break;
                default:
                    _defaultUnits = SktDimensionUnit.Inch;
                    return;
            }

            if (value == SktDimensionUnit.Meter)
            {
                if (this.Increment == (int)SktUnits.FromInches(1))
                {
                    this.Increment = 50;
                }
                this._defaultUnits = value;
            }
            else if (isMetric)
            {
                _defaultUnits = SktDimensionUnit.Meter;
                // The Increment setter runs after _defaultUnits has become Meter, so the value
                // stored is 50.
                this.Increment = 50;
            }
            else
                _defaultUnits = value;
        }

        public PropID ID
        {
            get { return _id; }
            set
            { _id = value;}
        }

        /// <summary>
        /// Is true if other property values are exist for this property
        /// </summary>
        public bool IsMultipleValue { get; set; }

        /// <summary>
        /// True if a multiple value type is altered by the user. This will signify that all child values should have
        /// this property value set.
        /// </summary>
        public bool MultipleValueEdited { get; set; }

        /// <summary>
        /// If its a variable, assume the exchange format is a symbol name
        /// </summary>
        public bool IsVariable { get; set; }

        public string ImageResID { get; set; }

        public string ImageTitle { get; set; }

        public LockOptions LockState { get; set; }

        /// <summary>
        /// With Meter default units, an increment equal to one inch in internal units is stored as
        /// 50; every other value is kept. DefaultUnits must therefore be set before Increment for
        /// this to apply.
        /// </summary>
        public double Increment
        {
            get { return _increment; }
            set
            {
                if ((DefaultUnits == SktDimensionUnit.Meter || DefaultUnits == SktDimensionUnit.Meter)
                    && (value == SktUnits.FromInches(1)))
                {
                    _increment = 50;
                }
                else
                {
                    _increment = value;
                }
            }
        }

        public int SortIndex { get; set; }

        /// <summary>
        /// Entries of type SUBGROUP are never visible.
        /// </summary>
        public bool AlwaysHidden { get { return PropType == PROP_TYPE.SUBGROUP; } }

        public bool Visible
        {
            get { return _isVisible && !AlwaysHidden; }
            // Setting true on a SUBGROUP entry still stores false.
            set { _isVisible = value && !AlwaysHidden; }
        }

        /// <summary>
        /// State will determine how the property is handled during Object.ApplyProperty calls based on the decision table in osCore
        /// </summary>
        public PropState State { get; set; }

        /// <summary>
        /// When a value is set using a set property call, the host may set this message so the user can know why the value
        /// was rejected
        /// </summary>
        public string ErrorMessage { get; set; }

        public string TextMask { get; set; }

        public string DynamicRegEx { get; set; }

        public bool DynamicIsUpper { get; set; }

        public bool ChangedByGrid { get; set; }

        public int DecimalPlaces { get; set; }

        public bool UseIncrementForEqualityCheck { get; set; }

        #endregion

        /// <summary>
        /// _options stays null here, so AddOption, ClearOptions, MergeOptions and GetOptions throw
        /// until Set or a copy method assigns a list.
        /// </summary>
        public Property()
        {
            _id = PropID.NONE;
        }
        /// <summary>
        /// SetValuesInternal fills name, category, type and flags from the ID's attribute, then
        /// sets the default units from isMetric.
        /// </summary>
        public Property(PropID id, bool isMetric)
        {
            _id = id;
            SetValuesInternal(isMetric);
            _options = new List<SktListItem>(15);
        }
        public Property(PropID id, object value, bool isMetric)
        {
            _id = id;
            SetValuesInternal(isMetric);
            Value = value;
            _options = new List<SktListItem>(15);
        }
        /// <summary>
        /// The only constructor that also sets LockState and State.
        /// </summary>
        public Property(PropID id, object value, LockOptions lockState, PropState propState, bool isMetric)
        {
            _id = id;
            SetValuesInternal(isMetric);
            Value = value;
            _options = new List<SktListItem>(15);
            LockState = lockState;
            State = propState;
        }

        /// <summary>
        /// Reuses this instance for another ID. Min, Max, Increment, LockState, State and the other
        /// flags keep their earlier values, and if the new ID has no attribute, the previous ID's
        /// name and category stay as well.
        /// </summary>
        public void Set(PropID id, object value, bool isMetric)
        {
            _id = id;
            SetValuesInternal(isMetric);
            Value = value;
            if (_options == null)
            {
                _options = new List<SktListItem>(15);
            }
            _options.Clear();
        }

        /// <summary>
        /// Increment goes through its setter, so a one-inch increment under Meter units is stored
        /// as 50.
        /// </summary>
        public void SetRange(double min, double max, double increment)
        {
            Min = min;
            Max = max;
            Increment = increment;
        }

        /// <summary>
        /// For SKDD items - Load the information from the IPriceList
        /// and selected option
        /// </summary>
        public void LoadFromSKDDItems(IHost iHost, string listTag, string selectedPersistName, long objID, string objName, Level level)
        {
            // Options are rebuilt from scratch on every call. With no price list, one placeholder
            // option becomes the value and the method returns before any saved selection is read.
            ClearOptions();
            IPriceList pList = iHost.GetIPriceList(false);
            string currentProfile = iHost.ProfileCode;
            if (pList != null)
            {
                List<SKDDItem> items = (List<SKDDItem>)pList.GetTranslatedTaggedPLItemList(listTag, currentProfile, iHost.Translator);
                foreach (var item in items)
                {
                    AddOption(item, item.DisplayName);
                }
            }
            else
            {
                SKDDItem list = new SKDDItem(listTag, "NONE_OPTION", iHost.Translator);
                list.SetUntranslatedName(PropRC.GetStr("PRICE_LIST_NOT_AVAILABLE"));
                AddOption(list, list.DisplayName);
                Value = list;
                return;
            }

            SKDDItem ddItem;
            // An empty or null persist name leaves Value as it was; options are still refreshed.
            if (string.IsNullOrEmpty(selectedPersistName))
            {
                return;
            }
            ddItem = iHost.LoadDDItemFromPersistName(listTag, selectedPersistName, objID, objName);
            if (ddItem != null)
            {
                SktListItem val = new SktListItem(ddItem, ddItem.DisplayName);
                // Contains relies on SktListItem's Equals, so the saved item is appended only when
                // no equal option is already listed; either way it becomes Value.
                if (_options.Contains(val) == false)
                {
                    this.AddOption(ddItem, ddItem.DisplayName);
                }
                this.Value = ddItem;
            }
        }

        public void AddOption(object opt, string optName)
        {
            _options.Add(new SktListItem(opt, optName));
        }

        public void ClearOptions()
        {
            _options.Clear();
        }

        /// <summary>
        /// Keeps only options that otherProp also has. The i-- after RemoveAt stops the loop from
        /// skipping the element that moved into slot i. Example: [A, B, C] against [B] removes A,
        /// revisits B at index 0 and keeps it, then removes C.
        /// </summary>
        public void MergeOptions(Property otherProp)
        {
            for (int i = 0; i < _options.Count; i++)
            {
                if (otherProp._options.Contains(_options[i]) == false)
                {
                    _options.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// OPTION types return a copy of the options even when there are none, and GENERAL entries
        /// do so once they have options. YESNO returns two fixed items, false as No and true as
        /// Yes. Anything else returns null.
        /// </summary>
        public SktListItem[] GetOptions()
        {
            SktListItem[] optionsToReturn = null;

            if (PropType == PROP_TYPE.OPTION
                || (Category == PROP_GROUP_ID.GENERAL && _options.Count > 0))
            {
                optionsToReturn = _options.ToArray();
            }
            else if (PropType == PROP_TYPE.YESNO)
            {
                optionsToReturn = new SktListItem[2];
                optionsToReturn[0] = new SktListItem(false, Sketch.Data.Res.RS.NO);
                optionsToReturn[1] = new SktListItem(true, Sketch.Data.Res.RS.YES);
            }

            return optionsToReturn;
        }

        /// <summary>
        /// For a member, find its attributes and set as many "Value" and others as we can
        /// </summary>
        private void SetValuesInternal(bool isMetric)
        {
            PropAttr attr = null;
            // An ID that is not a single named enum member formats as a number; GetMember then
            // finds nothing and no attribute is read. Exactly one PropertyAttribute must be
            // present for any fields to be filled.
            MemberInfo[] minfo = _id.GetType().GetMember(_id.ToString());
            if (minfo.Length == 1)
            {
                object[] attrs = minfo[0].GetCustomAttributes(typeof(PropAttr), false);
                if (attrs.Length == 1)
                {
                    attr = (PropAttr)attrs[0];
                }
            }

            if (attr != null)
            {
                UIName = attr.Name;
                Category = attr.Category;
                SubGroup = attr.SubGroup;
                PropType = attr.PropType;
                ReadOnly = attr.ReadOnly;
                Mergable = attr.Mergable;
                RequiresItems = attr.RequiresItems;
                ValueType = attr.Type;
            }
            if (!isMetric)
            {
                SetDefaultUnits(SktDimensionUnit.Inch, isMetric);
            }
            else
            {
                SetDefaultUnits(SktDimensionUnit.Meter, isMetric);
            }
            // Visible is reset to true, still masked by AlwaysHidden, so a freshly built or reused
            // property starts out shown.
            Visible = true;
        }

        /// <summary>
        /// Invoked after setting a property.
        /// </summary>
        public static void UpdateAfterSetProperty(Document pDoc, Level pLevel, uint updateFlags)
        {
            // The raw bits are cast straight to UpdateType with no check.
            UpdateAfterSetProperty(pDoc, pLevel, (UpdateType) updateFlags);
        }

        public static void UpdateAfterSetProperty(Document pDoc, Level pLevel, UpdateType updateFlags)
        {
            UpdateAfterSetProperty(pDoc, pLevel, updateFlags, null);
        }
        /// <summary>
        /// Each flag is tested on its own, in this fixed order. ALL_LEVELS_SURFACES replaces the
        /// level-only surface update, and ALGORITHM also runs grouping, so GROUPING is not run
        /// twice. A null document returns early, but pLevel must be non-null whenever a level-based
        /// flag is set.
        /// </summary>
        public static void UpdateAfterSetProperty(Document pDoc, Level pLevel, UpdateType updateFlags, SktIDs affectedIDs)
        {
            if (pDoc == null)
            {
                return;
            }

            if ((updateFlags & UpdateType.COALESCE_WALLS) != 0x00)
            {
                pLevel.CoalesceWalls();
            }

            if ((updateFlags & UpdateType.ALL_LEVELS_SURFACES) != 0x00)
            {
                UpdateWallSurfacesProcessor updateWallSurfaces = new UpdateWallSurfacesProcessor(true);
                updateWallSurfaces.Process(pDoc);
            }
            else if ((updateFlags & UpdateType.SURFACES) != 0x00)
            {
                pLevel.UpdateSurfaces();
            }

            if ((updateFlags & UpdateType.WALL_OBJECTS) != 0x00)
            {
                foreach (RoofWall roofWall in pLevel.GetRoofWalls())
                {
                    UpdateWallObjectsProcessor upWallObjs = new UpdateWallObjectsProcessor(roofWall.ID, null, PointD.Origin);
                    upWallObjs.Process(pDoc);
                }
            }
            if ((updateFlags & UpdateType.CLEANUP) != 0x00)
            {
                pLevel.Cleanup();
            }

            if ((updateFlags & UpdateType.FLOORING) != 0x00)
            {
                pLevel.UpdateFlooring();   
            }

            if ((updateFlags & UpdateType.ALGORITHM) != 0x00)
            {
                UpdateAlgorithmProcessor updateAlg = new UpdateAlgorithmProcessor();
                updateAlg.Process(pDoc);
                UpdateGroupingProcessor updateGrp = new UpdateGroupingProcessor(affectedIDs);
                updateGrp.Process(pDoc);
            }            
            else if ((updateFlags & UpdateType.GROUPING) != 0x00)
            {
                UpdateGroupingProcessor updateGrp = new UpdateGroupingProcessor(affectedIDs);
                updateGrp.Process(pDoc);
            }

            if ((updateFlags & UpdateType.UNKNOWN_ROOF_LINE_TYPES) != 0x00)
            {

                foreach (RoofWireFrame wf in pLevel.ChildrenOfExactType<RoofWireFrame>())
                {
                    wf.UpdateUnknownLineTypes();
                }
            }
        }

        public virtual Property ShallowCopy()
        {
            // Fields are copied and Value is shared by reference, while the clone starts with a
            // new, empty option list instead of the original's options.
            Property p = (Property)MemberwiseClone();
            p._options = new List<SktListItem>(15);
            return p;
        }

        public virtual Property DeepCopy()
        {
            Property p = (Property)MemberwiseClone();
            // Only a MeasureWithOpt value is duplicated; any other reference value stays shared
            // with the original. The option list is copied into a new list that holds the same
            // items.
            if (p.ValueType == typeof(MeasureWithOpt))
                p.Value = new MeasureWithOpt(((MeasureWithOpt)this.Value).Value, ((MeasureWithOpt)this.Value).OptValue);

            if (_options != null)
            {
                p._options = new List<SktListItem>(_options);
            }
            else
                p._options = new List<SktListItem>(15);

            return p;
        }

        /// <summary>
        /// Returns allProps[0] itself after editing it in place, or null for an empty array.
        /// Unmergeable entries are dropped only when there is more than one list to merge.
        /// </summary>
        private static Properties FilterAndMergeProps(IHost iHost, Properties[] allProps, bool allSameMoistureReadingsType)
        {
            Properties propsToShow = null;

            if (allProps.Length > 0)
            {
                propsToShow = allProps[0];

                if(false == iHost.HasItems)
                {
                    propsToShow.RemoveAllThatRequiresItems();
                }
                if (allProps.Length > 1)
                {
                    propsToShow.RemoveAllThatNotMergable(allSameMoistureReadingsType);
                    for (int i = 1; i < allProps.Length; i++)
                    {
                        MergeProperties(propsToShow, allProps[i]);
                    }
                }
            }
            return propsToShow;
        }
        /// <summary>
        /// When the selection is one group, the base is allProps[mainGroupIdx], which must be a
        /// valid index. Unmergeable entries are not removed here, and every other list is merged
        /// into the base.
        /// </summary>
        public static Properties FilterAndMergeProps(IHost iHost, Properties[] allProps, bool allOneGroupSelected, bool allSameTypeSelected, bool allSameMoistureReadingsType, int mainGroupIdx)
        {
            if (!allOneGroupSelected)
                return FilterAndMergeProps(iHost, allProps, allSameMoistureReadingsType);

            Properties propsToShow = null;
            if (allProps.Length > 0)
            {
                propsToShow = allProps[mainGroupIdx];

                if (false == iHost.HasItems)
                {
                    propsToShow.RemoveAllThatRequiresItems();
                }
                if (allProps.Length > 1)
                {
                    for (int i = 0; i < allProps.Length; i++)
                    {
                        if (i != mainGroupIdx)
                            MergeProperties(propsToShow, allProps[i]);
                    }
                }
            }
            return propsToShow;
        }

        /// <summary>
        /// Example: the shown list has width 10 and props has width 12, so the shown width becomes
        /// multiple-valued. An entry in the shown list with no counterpart in props is removed at
        /// the end. Entries in props that are not mergeable or have a null value are skipped,
        /// although they still count as present for that final removal.
        /// </summary>
        private static void MergeProperties(Properties propsShown, Properties props)
        {
            if ((propsShown == null) || (props == null))
                return;

            for (int i = 0; i < props.Count; ++i)
            {
                Property p = props[i];
                if (!p.Mergable || p.Value == null)
                    continue;
                Property match;                
                if (p is DataDrivenProperty)
                {
                    match = propsShown.FindDataDrivenPropByPathName((DataDrivenProperty)p);                    
                }
                else
                {
                    int ndx = propsShown.FindIndexWithID(p.ID);
                    match = ndx >= 0 ? propsShown[ndx] : null;
                }

                if (match == null)
                    continue;

                // p's ValueType decides the comparison: doubles go through TGA.EQ instead of ==,
                // and match.Value is cast to double, so it must hold a double or be null.
                if (p.ValueType == typeof(double))
                {
                    if (match.Value != null && TGA.EQ((double)p.Value, (double)match.Value) == false)
                    {
                        match.IsMultipleValue = true;
                    }
                }
                else if (p.ValueType == typeof(MeasureWithOpt) && match.ValueType == typeof(MeasureWithOpt))
                {
                    MeasureWithOpt new1 = (MeasureWithOpt)p.Value;
                    MeasureWithOpt cur = (MeasureWithOpt)match.Value;

                    if (!new1.OptValue.Equals(cur.OptValue) || !TGA.EQ(new1.Value, cur.Value))
                        match.IsMultipleValue = true;
                }
                else if (p.Value.Equals(match.Value) == false)
                {
                    match.IsMultipleValue = true;
                }
                // Options are narrowed even when the values match, so the shown list keeps only
                // choices that every merged object offers.
                match.MergeOptions(p);

            }
            propsShown.RemoveAllThatNotExistsIn(props);

		}

        /// <summary>
        /// By default an entry is visible only if every object accepts it. When several objects are
        /// selected and the first is a RoofWireFace in group mode, IDs in the group-mode range need
        /// only one accepting object. For example, with three faces, ID 340 valid on one face is
        /// shown, while an ID outside the range valid on two of three is hidden.
        /// </summary>
        public static void UpdatePropertyVisibility(Base[] objs, Properties props)
        {
            if (objs == null || objs.Length == 0)
                return;

            if (objs.Length > 1 && objs[0].IsA(TypeID.RoofWireFace) && ((RoofWireFace)objs[0]).IsWireFaceGroupMode)
            {
                foreach (Property prop in props)
                {
                    bool show;
                    if ((int)prop.ID >= FirstGroupModePropID && (int)prop.ID < GroupModePropIDLimit)
                    {
                        show = false;
                        foreach (Base obj in objs)
                        {
                            if (obj.IsValidProperty(prop))
                            {
                                show = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        show = true;
                        foreach (Base obj in objs)
                        {
                            if (!obj.IsValidProperty(prop))
                            {
                                show = false;
                                break;
                            }
                        }
                    }
                    prop.Visible = show;
                }
            }
            else
                foreach (Property prop in props)
                {
                    bool show = true;
                    foreach (Base obj in objs)
                    {
                        if (!obj.IsValidProperty(prop))
                        {
                            show = false;
                            break;
                        }
                    }
                    prop.Visible = show;
                }
        }
		
		/// <summary>
		/// Mixed types inside one group hide every variable property and apply the all-objects rule
		/// to the rest; the other cases defer to the overload above, including its group-mode
		/// check.
		/// </summary>
		public static void UpdatePropertyVisibility(Base[] objs, Properties props, bool allOneGroupSelected, bool allSameTypeSelected)
		{
			if (allOneGroupSelected == false)
			{
				UpdatePropertyVisibility(objs, props);
			}
			else
			{
				if (allSameTypeSelected)
				{
					UpdatePropertyVisibility(objs, props);
				}
				else
				{
					//Not all the same type, filter out the variables.
                    foreach (Property prop in props)
                    {
                        bool show = true;
                        if (prop.IsVariable)
                        {
                            prop.Visible = false;
                        }
                        else
                        {
                            foreach (Base obj in objs)
                            {
                                if (!obj.IsValidProperty(prop))
                                {
                                    show = false;
                                    break;
                                }
                            }
                            prop.Visible = show;
                        }
                    }
				}
			}
		}
        
    }  // end class Property


    /// <summary>
    ///  Representation of a data-driven json system properties: DeckwrapHandRails, ShowRiserPanels; Lighting and stuff like DecK.js, Stairs.js, Furnitures.js
    /// </summary>
    public class DataDrivenProperty : Property
    {
        /// <summary>
        /// Backing field for UIName; base constructors fill it through the virtual setter before
        /// Path exists.
        /// </summary>
        private string _uiName;

        /// <summary>
        /// In the json, these paths are nested json. i.e. "Lights":{"Inside":{"CeilingLights":{"Width":60}}}
        /// </summary>
        public List<string> Path { get; set; }

        /// <summary>
        /// This can be I18N code from translation table or from data - don't know, so lets be dynamic here.
        /// </summary>        
        public override string UIName
        {
            get { return _uiName; }
            // Renaming keeps Path in step by replacing its last element; while Path is null or
            // empty, only the name changes.
            set
            {
                _uiName = value;
                if (Path != null && Path.Count > 0)
                    Path[Path.Count - 1] = value;
            }
        }

        //1
        public DataDrivenProperty(PropID id, bool isMetric, DataDrivenProperty parent)
            : base(id, isMetric)
        {
            // The base constructor has already set UIName from the attribute, so Construct appends
            // that name; constructors 2 and 4 then overwrite it with uiName.
            Construct(parent);
        }

        //2
        public DataDrivenProperty(PropID id, bool isMetric, DataDrivenProperty parent, string uiName)
            : base(id, isMetric)
        {
            Construct(parent);
            UIName = uiName;
        }

        //3
        public DataDrivenProperty(PropID id, object value, bool isMetric, DataDrivenProperty parent)
            : base(id, value, isMetric)
        {
            Construct(parent);
        }

        //4
        public DataDrivenProperty(PropID id, object value, bool isMetric, DataDrivenProperty parent, string uiName)
            : base(id, value, isMetric)
        {
            Construct(parent);
            UIName = uiName;
        }

        public override Property ShallowCopy()
        {
            // The base ShallowCopy is not called, so the clone shares _options and Value with the
            // original; only Path gets its own list.
            DataDrivenProperty p = (DataDrivenProperty)MemberwiseClone();
            p.Path = Path != null ? new List<string>(Path) : null;
            return p;
        }

        public override Property DeepCopy()
        {
            // Only Path is rebuilt, element by element; Value and _options stay shared with the
            // original.
            DataDrivenProperty p = (DataDrivenProperty)MemberwiseClone();
            if (Path != null)
            {
                p.Path = new List<string>(Path.Count);
                foreach (var name in Path)
                {
                    p.Path.Add(String.Copy(name));
                }
            }

            return p;
        }

        /// <summary>
        /// True when otherPath is strictly shorter than Path and is its prefix, i.e. names an
        /// ancestor. For Path [Lights, Inside, Width], [Lights, Inside] gives true, the full path
        /// gives false, and an empty list gives true.
        /// </summary>
        public bool IsInPath(List<string> otherPath)
        {
            if (otherPath != null && Path != null)
            {
                if (otherPath.Count < Path.Count)
                {
                    for (var i = 0; i < otherPath.Count; ++i)
                    {
                        if (this.Path[i] != otherPath[i])
                            return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a is strictly longer than b and starts with all of b's elements; this is the
        /// same test as IsInPath, with a as this property's Path and b as otherPath.
        /// </summary>
        public static bool ADecendsFromB(List<string> a , List<string> b)
        {
            if (a == null || b == null)
                return false;
            if (a.Count <= b.Count)
                return false;

            for (var i = 0; i < b.Count; ++i)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        private void Construct(DataDrivenProperty parent)
        {
            // The parent's path is copied, so adding to it leaves the parent unchanged; the
            // appended name is whatever UIName holds at this point. Without a parent the path has
            // one element.
            if (parent != null)
            {
                Path = parent.Path != null ? new List<string>(parent.Path) : new List<string>();
                Path.Add(UIName);
            }
            else
            {
                Path = new List<string>();
                Path.Add(UIName);
            }
        }
    }
}
