using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Shared.IoC;
using Shared.Res;
using Sketch.Busi;
using Jalterel.Core.Calculations;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using TinyMessenger;
using Xm8Operations;
using SysMath = Core.Sys.SysMath;

namespace Shared.Project.SketchProperties
{
    /// <summary>
    /// Holds the merged property set for the shapes currently selected in the sketch. It applies
    /// edits and lock changes to every selected shape.
    /// </summary>
    public class SketchPropertiesModel
    {
        public SketchPropertiesModel(ISketchOperations sketchOps)
        {
            _sketchOps = sketchOps;
            _groupNamesHelper = new GroupNamesHelper(sketchOps);
            // Selection must be captured first, because the property setup below reads
            // _selectedObjects.
            SetupSelectedObjects();
            SetupPropertiesFromSelectedObjects();
        }

        void SetupSelectedObjects()
        {
            _selectedObjects = _sketchOps.GetSelectedObjs();
            // When the selection mixes the two roof families, every selected roof is flagged as
            // multi-type. Otherwise any stale flag left on a roof is cleared.
            if (ShouldCheckMultipleRoofType())
            {
                // Every element is cast to StdRoof2 here. This branch is only reached when roofs
                // are present, but the cast is not limited to roofs.
                foreach (Base selectedObject in _selectedObjects)
                {
                    ((StdRoof2) selectedObject).MultiRoofTypeSelected |= selectedObject.IsA(TypeID.StdRoof2);
                }
            }
            else if (SelectedObjectsAvailable())
            {
                foreach (Base selectedObject in _selectedObjects)
                {
                    if (selectedObject.IsA(TypeID.StdRoof2))
                    {
                        ((StdRoof2) selectedObject).MultiRoofTypeSelected = false;
                    }
                }
            }
        }

        bool ShouldCheckMultipleRoofType()
        {
            return SelectedObjectsAvailable() && IsMultipleRoofTypesSelected(_selectedObjects);
        }

        bool SelectedObjectsAvailable()
        {
            return _selectedObjects != null && _selectedObjects.Length != 0;
        }

        /// <summary>
        /// True only if at least one roof is MultipleSlope/Shed/PYRAMID/Hip/Barrel and at least one
        /// other is Turret/Custom. Other roof types and non-roof shapes are ignored. For example, a
        /// Hip and a Turret give true, and two Hips give false.
        /// </summary>
        static bool IsMultipleRoofTypesSelected(Base[] selectedObjects)
        {
            if (selectedObjects == null)
            {
                return false;
            }

            var hasStandardRoofType = false;
            var hasTurretOrCustomRoof = false;
            foreach (Base target in selectedObjects)
            {
                if (target.IsA(TypeID.StdRoof2))
                {
                    switch (((Roof2) target).RoofType)
                    {
                        case RoofType.MultipleSlope:
                        case RoofType.Shed:
                        case RoofType.PYRAMID:
                        case RoofType.Hip:
                        case RoofType.Barrel:
                            hasStandardRoofType = true;
                            if (hasTurretOrCustomRoof)
                            {
                                return true;
                            }

                            break;
                        case RoofType.Turret:
                        case RoofType.Custom:
                            hasTurretOrCustomRoof = true;
                            if (hasStandardRoofType)
                            {
                                return true;
                            }

                            break;
                    }
                }
            }

            return false;
        }

        void SetupPropertiesFromSelectedObjects()
        {
            // With no selection, _properties stays null. Callers that read Properties must handle
            // that.
            if (_selectedObjects.Length == 0)
            {
                return;
            }

            Properties[] perObjectProperties = new Properties[_selectedObjects.Length];
            _sketchOps.GetGroupSelectStats(out var selected, out var anyLocked, out var allLocked);
            for (var i = 0; i < _selectedObjects.Length; i++)
            {
                Base target = _selectedObjects[i];
                Properties properties = new Properties();
                _sketchOps.GetProperties(properties, target);
                perObjectProperties[i] = properties;
            }

            // Merges each shape's properties into one set, taking account of the group's lock
            // state. The set is in lock mode if any merged property carries a lock.
            Properties mergedProperties =
                _sketchOps.FilterAndMergeProps(perObjectProperties, selected, anyLocked, allLocked, 0);
            _sketchOps.UpdatePropertyVisibility(mergedProperties, selected, anyLocked);

            IEnumerable<Property> source = mergedProperties.Where(prop => prop.LockState != LockOptions.None);
            _lockMode = source.Count() > 0;
            _properties = mergedProperties;
        }

        public bool IsValidGroup(string sectionTitle)
        {
            return sectionTitle != null && !InvalidGroups.Contains(sectionTitle);
        }

#if false // No caller; PROP_TYPE.Notes is a property type no version of the enum holds.
        public bool IsValidProperty(Property property)
        {
            return !string.IsNullOrEmpty(property.UIName) && property.Visible && property.PropType != PROP_TYPE.Notes;
        }
#endif

        public bool IsMetric => _sketchOps.IsMetric;

        public Properties Properties => _properties;

        public Action<string> Error { get; set; }

        /// <summary>
        /// Applies an edit to all selected shapes. Returns false for read-only or invalid edits and
        /// reports the error through Error. Read-only or null input is rejected before any undo
        /// step is recorded.
        /// </summary>
        public bool PropertyChanged(Property property)
        {
            if (property == null || property.ReadOnly)
            {
                return false;
            }

            var dependentPropertiesMap = GetDependentPropertiesMap(property);
            var dependentPropertiesValid = AreDependentPropertiesValid(property, dependentPropertiesMap);
            // The state is marked OK before the outcome is known, so a rejected edit still
            // leaves it OK.
            property.State = PropState.OK;
            var errorDesc = property.ErrorMessage;
            var result = false;
            if (dependentPropertiesValid)
            {
                // The undo point is recorded before any shape changes, so one undo reverts the
                // edit on every selected shape.
                _sketchOps.AddUndo();
                UpdateType updateFlags = 0;
                var dependentPropertyChanges = ChangedDependentAutoAdjustProperties(dependentPropertiesMap,
                    property, ref updateFlags, out errorDesc);
                if (string.IsNullOrEmpty(errorDesc))
                {
                    // When a dependent property was auto-adjusted on a shape with children, the
                    // refresh and the broadcast are skipped here and the method still reports
                    // success.
                    if (!dependentPropertyChanges)
                    {
                        PropertyChanged(updateFlags);
                        UpdateProperties();
                    }


                    result = true;
                }
                else
                {
                    result = false;
                    Error?.Invoke(errorDesc);
                }
            }
            else
            {
                result = false;
                if (!string.IsNullOrEmpty(errorDesc))
                {
                    Error?.Invoke(errorDesc);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps only the visible properties, so hidden dependents are never validated or
        /// rewritten.
        /// </summary>
        Properties GetDependentProperties(Properties origProps)
        {
            Properties properties = new Properties(origProps.Count);
            foreach (Property prop in origProps)
            {
                if (prop.Visible)
                {
                    properties.Add(prop);
                }
            }

            return properties;
        }

        Dictionary<Base, Properties> GetDependentPropertiesMap(Property property)
        {
            var dictionary = new Dictionary<Base, Properties>(_selectedObjects.Length);
            foreach (var obj in _selectedObjects)
            {
                var dependentProps = obj.GetDependentProps(property, _properties);
                var properties = new Properties(dependentProps.Count + 1);
                if (dependentProps.Count > 0)
                {
                    properties.AddRange(GetDependentProperties(dependentProps));
                }

                // Every selected shape gets an entry, even when it has no dependents.
                // ChangedDependentAutoAdjustProperties relies on that for its lookup.
                dictionary[obj] = properties;
            }

            return dictionary;
        }

        bool AreDependentPropertiesValid(Property property, Dictionary<Base, Properties> dependentPropertiesMap)
        {
            foreach (KeyValuePair<Base, Properties> keyValuePair in dependentPropertiesMap)
            {
                if (keyValuePair.Value.Count != 0)
                {
                    Result result = keyValuePair.Key.ArePropertyValuesValid(property, keyValuePair.Value);
                    // RC_OK_CHANGED_OTHER_PROPS (accepted, other properties adjusted) counts as
                    // acceptable, so the edit goes ahead with its dependents adjusted.
                    if (result.Code != ResultCodes.RC_OK && result.Code != ResultCodes.RC_OK_CHANGED_OTHER_PROPS)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        bool ChangedDependentAutoAdjustProperties(Dictionary<Base, Properties> dependentPropertiesMap,
            Property property, ref UpdateType flags, out string errorMessage)
        {
            errorMessage = null;
            // All shapes are updated even after an error. When several shapes fail, the message
            // from the last one wins. An early return on RC_OK_CHANGED_OTHER_PROPS stops the
            // remaining shapes from being updated.
            foreach (var obj in _selectedObjects)
            {
                var properties = dependentPropertiesMap[obj];
                var result = obj.SetProperty(property, ref flags, properties);
                var code = result.Code;

                switch (code)
                {
                    case ResultCodes.RC_VALIDATION_FAILED:
                        errorMessage = Shared.Res.RS.SKETCH_PICKER_INVALID_MEASUREMENT;
                        break;
                    case ResultCodes.RC_OK_CHANGED_OTHER_PROPS:
                        if (properties
                                .Where(depProp => depProp.State == PropState.AutoAdjust).ToList().Count > 0)
                        {
                            return true;
                        }

                        break;
                    case ResultCodes.RC_ERROR:
                        errorMessage = result.Desc;
                        break;
                }
            }

            return false;
        }

        void UpdateProperties()
        {
            foreach (var property in _properties)
            {
                // In lock mode every property is re-read. Otherwise properties awaiting rewrite,
                // or with dependents awaiting rewrite, keep their edited values.
                if (_lockMode || PropAndDependentPropsValid(property))
                {
                    property.ClearOptions();
                    property.IsMultipleValue = false;
                    if (_selectedObjects.Length != 0)
                    {
                        // The first selected shape supplies the displayed value, and the other
                        // shapes are then compared against it.
                        _selectedObjects[0].GetProperty(property.ID, property);
                        if (_selectedObjects.Length > 1)
                        {
                            CheckPropertyUpdate(property);
                        }
                    }
                }
            }

            _sketchOps.UpdatePropertyVisibility(_properties);
        }

        bool PropAndDependentPropsValid(Property prop)
        {
            if (prop.State == PropState.Invalid)
            {
                return false;
            }

            foreach (var t in _selectedObjects)
            {
                var dependentProps = t.GetDependentProps(prop, _properties);
                foreach (var property in GetDependentProperties(dependentProps))
                {
                    if (t.IsValidProperty(property) &&
                        property.State == PropState.Invalid)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Marks a property as mixed when any other selected shape differs. Numbers are compared
        /// with SysMath.DoubleEQ so that tiny rounding differences don't count. Values that don't
        /// convert to a number are compared with Equals instead.
        /// </summary>
        void CheckPropertyUpdate(Property property)
        {
            var value = property.Value;
            for (var i = 1; i < _selectedObjects.Length; i++)
            {
                var property2 = new Property(property.ID, IsMetric);
                _selectedObjects[i].GetProperty(property2.ID, property2);

                if (value != null)
                {
                    try
                    {
                        property.IsMultipleValue |= !SysMath.DoubleEQ(Convert.ToDouble(value),
                            Convert.ToDouble(property2.Value));
                    }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException)
                    {
                        if (!value.Equals(property2.Value))
                        {
                            property.IsMultipleValue = true;
                        }
                    }
                }

                property.MergeOptions(property2);
            }
        }

        public void LockChanged(Property property)
        {
            // The lock state flips once and is then applied to every selected shape.
            property.LockState = property.LockState == LockOptions.Locked
                ? LockOptions.Unlocked
                : LockOptions.Locked;
            EndEditLock(property);
        }

        void EndEditLock(Property property)
        {
            property.ChangedByGrid = true;
            property.MultipleValueEdited = false;
            foreach (var t in _selectedObjects)
            {
                t.SetPropertyLocked(property.ID, property.LockState == LockOptions.Locked);
            }

            PropertyChanged(UpdateType.Locks);
        }

        private void PropertyChanged(UpdateType updateFlags)
        {
            _sketchOps.UpdateAfterPropertyChange(updateFlags);
            // Tells the workspace to redraw after the sketch has been updated.
            var messagingClient = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            messagingClient.Publish(new SketchPropertiesUpdateWorkspaceMessage(this));
        }

        public Properties GetOptionProperties(Property optionProperty)
        {
            Properties properties = new Properties();
            foreach (Property property in _properties)
            {
                if (ShowOptionProperty(optionProperty, property))
                {
                    properties.Add(property);
                }
            }

            return properties;
        }

        bool ShowOptionProperty(Property optionProperty, Property subProperty)
        {
            return subProperty.SubGroup == optionProperty.SubGroup && subProperty.ID != optionProperty.ID &&
                   subProperty.Visible;
        }

        public void Save()
        {
            _sketchOps.SetDocModified();

            var messagingClient = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            messagingClient.Publish(new SketchPropertiesUpdateWorkspaceMessage(this));
        }

        public List<string> GetGroupNames()
        {
            return _groupNamesHelper.GetGroupNames();
        }

        #region Data

        private Properties _properties;
        private Base[] _selectedObjects;
        private bool _lockMode;
        private ISketchOperations _sketchOps;
        /// <summary>
        /// Section titles that are never shown in the properties UI.
        /// </summary>
        private static List<string> InvalidGroups = new List<string>
        {
            "DISPLAY", "CONSTRUCTION", "DEBUG_GRP", "FRAMING", "SUB_GROUP"
        };
        private GroupNamesHelper _groupNamesHelper;

        #endregion
    }

    public class SketchPropertiesUpdateWorkspaceMessage : GenericTinyMessage<string>
    {
        public SketchPropertiesUpdateWorkspaceMessage(object sender)
            : base(sender, Key)
        {
        }

        #region Data

        private const string Key = nameof(SketchPropertiesUpdateWorkspaceMessage);

        #endregion
    }
}
