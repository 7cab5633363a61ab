/*
 * Holds the property grid state for the current sketch selection. At construction it reads the
 * selected objects, flags roof objects when the selection mixes incompatible roof families, and
 * merges each object's properties into one shared collection. Edits flow through PropertyChanged,
 * which validates dependent properties per object, records an undo step and applies the value to
 * every selected object. It then re-reads the values so that differing values across the selection
 * are flagged. Lock toggles and Save push changes to the sketch and publish a workspace update
 * message through the messenger hub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Shared.IoC;
using Shared.Res;
using TinyMessenger;
using Jalterel.Core.Calculations;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.EstimateData;
using Xm8Operations;

namespace Shared.Project.SketchProperties
{
    public class SketchPropertiesModel
    {
        /// <summary>
        /// Section titles that IsValidGroup rejects. Matching is exact and case-sensitive.
        /// </summary>
        private static List<string> InvalidGroups = new List<string>{"DISPLAY", "CONSTRUCTION", "DEBUG_GRP", "FRAMING", "SUB_GROUP"};
        private Properties _properties; 
        private Base[] _selectedObjects;
        /// <summary>
        /// True when any merged property has a lock state other than NONE. UpdateProperties then
        /// refreshes every property regardless of validity.
        /// </summary>
        private bool _lockMode;
        private ISketchOperations _sketchOps;
        private GroupNamesHelper _groupNamesHelper;

        public Action<string> Error { get; set; }

        public bool IsMetric
        {
            get { return _sketchOps.IsMetric; }
        }

        public Properties Properties
        {
            get { return _properties; }
        }

        public SketchPropertiesModel(ISketchOperations sketchOps)
        {
            _sketchOps = sketchOps;
            _groupNamesHelper = new GroupNamesHelper(sketchOps);

            SetupSelectedObjects();
            SetupPropertiesFromSelectedObjects();
        }
            
        /// <summary>
        /// With more than one object and a mix of roof families, each REGION_ROOF2 StdRoof2 gets
        /// MultiRoofTypeSelected set, and the |= never clears it here. Otherwise, for any non-empty
        /// selection including a single object, the flag is cleared on each REGION_ROOF2 object.
        /// </summary>
        private void SetupSelectedObjects()
        {
            _selectedObjects = _sketchOps.GetSelectedObjs();

            if (ShouldCheckMultipleRoofType())
            {
                foreach (Base sketchObject in _selectedObjects)
                {
                    var roof = sketchObject as StdRoof2;
                    if (roof != null)
                    {
                        roof.MultiRoofTypeSelected |= sketchObject.IsA(TypeID.REGION_ROOF2);
                    }
                }
            }
            else if (SelectedObjectsAvailable())
            {
                foreach (Base sketchObject in _selectedObjects)
                {
                    if (sketchObject.IsA(TypeID.REGION_ROOF2))
                    {
                        ((StdRoof2) sketchObject).MultiRoofTypeSelected = false;
                    }
                }
            }
        }

        private bool ShouldCheckMultipleRoofType()
        {
            return _selectedObjects != null && _selectedObjects.Length > 1 && IsMultipleRoofTypesSelected(_selectedObjects);
        }

        private bool SelectedObjectsAvailable()
        {
            return _selectedObjects != null && _selectedObjects.Length != 0;
        }

        /// <summary>
        /// Returns true as soon as both families appear among REGION_ROOF2 objects: gable, side
        /// hip, hip, hip valley or transition on one side, and shed or mansard on the other. Gable
        /// plus shed gives true, while gable plus hip gives false. Other roof types and non-roof
        /// objects are ignored.
        /// </summary>
        private static bool IsMultipleRoofTypesSelected(Base[] selectedObjects)
        {
            if (selectedObjects == null)
            {
                return false;
            }

            var seenGableSideHip = false;
            var seenShedMansard = false;
            
            foreach (Base selectedObject in selectedObjects)
            {
                if (!selectedObject.IsA(TypeID.REGION_ROOF2))
                {
                    continue;
                }

                switch (((Roof2) selectedObject).RoofType)
                {
                    case RoofType.GABLE:
                    case RoofType.SIDE_HIP:
                    case RoofType.HIP:
                    case RoofType.HIP_VALLEY:
                    case RoofType.TRANSITION: 
                        seenGableSideHip = true;
                        if (seenShedMansard)
                        {
                            return true;
                        }
                        break;
                    case RoofType.SHED:
                    case RoofType.MANSARD:
                        seenShedMansard = true;
                        if (seenGableSideHip)
                        {
                            return true;
                        }
                        break;
                }
            }
            
            return false;
        }
            
        /// <summary>
        /// With an empty selection _properties stays null. Otherwise each object's properties are
        /// read separately, and FilterAndMergeProps combines them using the group selection stats,
        /// so the grid shows one merged set.
        /// </summary>
        private void SetupPropertiesFromSelectedObjects()
        {
            if (_selectedObjects.Length == 0) 
            {
                return; 
            }
            
            Properties[] groupProperties = new Properties[_selectedObjects.Length];

            _sketchOps.GetGroupSelectStats(out var enclosingGroupSelected, out var anyGroupSelected);

            for (int i = 0; i < _selectedObjects.Length; ++i)
            {
                var sketchObject = _selectedObjects[i];
                var sketchObjectProperties = new Properties();
                _sketchOps.GetProperties(sketchObjectProperties, sketchObject);
                groupProperties[i] = sketchObjectProperties;
            }

            var propertiesForSelectedObjects = _sketchOps.FilterAndMergeProps(groupProperties, enclosingGroupSelected, anyGroupSelected, 0);

            _sketchOps.UpdatePropertyVisibility(propertiesForSelectedObjects, enclosingGroupSelected, anyGroupSelected);

            IEnumerable<Property> lockedProperties = propertiesForSelectedObjects.Where(prop => prop.LockState != LockOptions.NONE);
            _lockMode = lockedProperties.Count() > 0;

            _properties = propertiesForSelectedObjects;
        }
    
        public bool IsValidGroup(string sectionTitle)
        {
            if (sectionTitle == null)
            {
                return false;
            }
            
            return !InvalidGroups.Contains(sectionTitle);
        }

        /// <summary>
        /// A property is shown only if it has a UI name, is visible and is not a category header.
        /// </summary>
        public bool IsValidProperty(Sketch.Busi.Property property)
        {
            return !string.IsNullOrEmpty(property.UIName) && property.Visible && property.PropType != PROP_TYPE.CATEGORY;
        }

        /// <summary>
        /// Returns false without changing anything for null or read-only properties. Any failure is
        /// reported through the Error callback rather than thrown.
        /// </summary>
        public bool PropertyChanged(Sketch.Busi.Property property)
        {
            if (property == null || property.ReadOnly)
            {
                return false;
            }

            var dependentPropertiesMap = GetDependentPropertiesMap(property);
            var dependentPropertiesValid = AreDependentPropertiesValid(property, dependentPropertiesMap);

            // reset state
            property.State = PropState.VALID;
            // State was reset just above, after the dependency check, so a failed check still
            // leaves the property VALID. This captured message is what gets reported in that case.
            string errorMessage = property.ErrorMessage;

            bool propertyChanged = false;
            if (dependentPropertiesValid)
            {
                // One undo step is recorded before any selected object is changed.
                _sketchOps.AddUndo();
                UpdateType flags = UpdateType.NONE;

                var autoAdjust = ChangedDependentAutoAdjustProperties(dependentPropertiesMap, property, ref flags, out errorMessage);

                if (string.IsNullOrEmpty(errorMessage))
                {
                    // When an auto-adjusting dependent property stopped the update, the change
                    // counts as made, but the workspace update and the grid refresh are skipped.
                    if (!autoAdjust)
                    {
                        PropertyChanged(flags);
                        UpdateProperties();
                    }

                    propertyChanged = true;
                }
                else
                {
                    propertyChanged = false;
                    Error?.Invoke(errorMessage);
                }
            }
            else
            {
                propertyChanged = false;
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    Error?.Invoke(errorMessage);
                }
            }

            return propertyChanged;
        }

        private Properties GetDependentProperties(Properties origProps)
        {
            Properties props = new Properties(origProps.Count);
            foreach (Property p in origProps)
            {
                if (p.Visible)
                {
                    props.Add(p);
                }
            }

            return props;
        }

        /// <summary>
        /// Maps each selected object to the visible subset of its dependent properties for this
        /// property. Objects with none get an empty collection, which AreDependentPropertiesValid
        /// skips.
        /// </summary>
        private Dictionary<Base, Properties> GetDependentPropertiesMap(Sketch.Busi.Property property)
        {
            Dictionary<Base, Properties> dependentPropertiesMap = new Dictionary<Base, Properties>(_selectedObjects.Length);

            foreach (Base selectedObject in _selectedObjects)
            {
                var dependentProps = selectedObject.GetDependentProps(property, _properties);
                Properties subProps = new Properties(dependentProps.Count + 1);
                if (dependentProps.Count > 0)
                {
                    subProps.AddRange(GetDependentProperties(dependentProps));
                }

                dependentPropertiesMap[selectedObject] = subProps;
            }

            return dependentPropertiesMap;
        }

        /// <summary>
        /// An INVALID_PROPERTY_STATE result is tolerated here and left for
        /// ChangedDependentAutoAdjustProperties. Any other non-OK result from any object fails the
        /// whole edit.
        /// </summary>
        private bool AreDependentPropertiesValid(Sketch.Busi.Property property, Dictionary<Base, Properties> dependentPropertiesMap)
        {
            foreach (KeyValuePair<Base, Properties> keyValue in dependentPropertiesMap)
            {
                if (keyValue.Value.Count == 0) 
                {
                    continue;
                }

                var result = keyValue.Key.ArePropertyValuesValid(property, keyValue.Value);
                if (result.Code != ResultCodes.OK && result.Code != ResultCodes.INVALID_PROPERTY_STATE)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the property on each selected object in order. INVALID_PROPERTY_STATE with an
        /// auto-adjusting dependent returns true at once, leaving later objects unset. A message
        /// set for an invalid value or entry is overwritten by a later object's error but not
        /// cleared by a later success, so any failure makes PropertyChanged report an error.
        /// </summary>
        private bool ChangedDependentAutoAdjustProperties(Dictionary<Base, Properties> dependentPropertiesMap, Sketch.Busi.Property property, ref UpdateType flags, out string errorMessage)
        {
            errorMessage = null;

            foreach (Base sketchObject in _selectedObjects)
            {
                Properties dependentProperties = dependentPropertiesMap[sketchObject];
                Result result = sketchObject.SetProperty(property, ref flags, dependentProperties);

                switch (result.Code)
                {
                    case ResultCodes.INVALID_PROPERTY_STATE:
                        if ((from depProp in dependentProperties where depProp.State == PropState.AUTOADJUST select depProp).ToList().Count > 0)
                        {
                            return true;
                        }

                        break;
                    case ResultCodes.INVALID_PROPERTY_VALUE:
                        errorMessage = RS.SKETCH_PICKER_INVALID_MEASUREMENT;
                        break;
                    case ResultCodes.IN_VALID_ENTRY:
                        errorMessage = result.Desc;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Values are read from the first selected object, and with several objects
        /// CheckPropertyUpdate compares the rest against it. Properties that fail the validity
        /// check keep their old values unless lock mode is on.
        /// </summary>
        private void UpdateProperties()
        {
            foreach (Property property in _properties)
            {
                if (_lockMode || PropAndDependentPropsValid(property))
                {
                    property.ClearOptions();
                    property.IsMultipleValue = false;

                    if (_selectedObjects.Length != 0)
                    {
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

        /// <summary>
        /// False if the property itself is INVALID, or if any visible dependent property that an
        /// object reports as valid is INVALID.
        /// </summary>
        private bool PropAndDependentPropsValid(Property prop)
        {
            if (prop.State == PropState.INVALID)
            {
                return false;
            }
            
            foreach (Base b in _selectedObjects)
            {
                Properties deps = b.GetDependentProps(prop, _properties);
                List<Property> visible = GetDependentProperties(deps);

                foreach (Property v in visible)
                {
                    if (b.IsValidProperty(v) && v.State == PropState.INVALID)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        
        /// <summary>
        /// Compares each further object's value against the first object's value. When both convert
        /// to double the test is numeric with DoubleEQ, so an int 10 and a double 10.0 count as
        /// equal. Values that fail conversion fall back to Equals. A null first value skips the
        /// comparison, but options are still merged from every object.
        /// </summary>
        private void CheckPropertyUpdate(Property property)
        {
            object lastValue = property.Value;
            for (int i = 1; i < _selectedObjects.Length; i++)
            {
                Property selectedProp = new Property(property.ID, IsMetric);
                _selectedObjects[i].GetProperty(selectedProp.ID, selectedProp);
                if (lastValue != null)
                {
                    try
                    {
                        property.IsMultipleValue |= !SysMath.DoubleEQ(Convert.ToDouble(lastValue), Convert.ToDouble(selectedProp.Value));
                    }
                    catch (FormatException) 
                    {
                        if (!lastValue.Equals(selectedProp.Value))
                        {
                            property.IsMultipleValue = true;
                        }
                    }
                    catch (InvalidCastException)
                    {
                        if (!lastValue.Equals(selectedProp.Value))
                        {
                            property.IsMultipleValue = true;
                        }
                    }
                }
                property.MergeOptions(selectedProp);
            }
        }
        
        /// <summary>
        /// The lock state flips once and is then applied to every selected object.
        /// </summary>
        public void LockChanged(Sketch.Busi.Property property)
        {
            property.LockState =  (property.LockState == LockOptions.LOCKED ? LockOptions.UNLOCKED : LockOptions.LOCKED);
            EndEditLock(property);
        }

        /// <summary>
        /// Marks the edit as coming from the grid, sets the lock on every selected object, then
        /// updates the workspace with UPD_SELECT_OBJ. No undo step is recorded and the grid values
        /// are not re-read here.
        /// </summary>
        private void EndEditLock(Property property)
        {
            property.ChangedByGrid = true;
            property.MultipleValueEdited = false;

            foreach (Base sketchObject in _selectedObjects)
            {
                sketchObject.SetPropertyLocked(property.ID, property.LockState == LockOptions.LOCKED);
            }

            PropertyChanged(UpdateType.UPD_SELECT_OBJ);
        }

        /// <summary>
        /// Applies the update flags to the sketch first, then publishes the workspace message with
        /// this model as sender.
        /// </summary>
        private void PropertyChanged(UpdateType updateFlags)
        {
            _sketchOps.UpdateAfterPropertyChange(updateFlags);
            IoCContainer.Instance.Resolve<ITinyMessengerHub>().Publish(new SketchPropertiesUpdateWorkspaceMessage(this));
        }
        
        /// <summary>
        /// Collects the visible properties that share the option property's SubGroup, excluding the
        /// option property itself.
        /// </summary>
        public Properties GetOptionProperties(Sketch.Busi.Property optionProperty)
        {
            Properties optionProperties = new Properties();
            
            foreach (Sketch.Busi.Property property in _properties)
            {
                if (ShowOptionProperty(optionProperty, property))
                {
                    optionProperties.Add(property);
                }
            }

            return optionProperties;
        }
        
        private bool ShowOptionProperty(Sketch.Busi.Property optionProperty, Sketch.Busi.Property subProperty)
        {
            return subProperty.SubGroup == optionProperty.SubGroup && subProperty.ID != optionProperty.ID && subProperty.Visible;
        }

        /// <summary>
        /// Marks the document modified and publishes the same workspace message as a property
        /// change, without applying any update flags.
        /// </summary>
        public void Save()
        {
            _sketchOps.SetDocModified();
            IoCContainer.Instance.Resolve<ITinyMessengerHub>().Publish(new SketchPropertiesUpdateWorkspaceMessage(this));
        }

        public List<string> GetGroupNames()
        {
            return _groupNamesHelper.GetGroupNames();
        }
    }
}
