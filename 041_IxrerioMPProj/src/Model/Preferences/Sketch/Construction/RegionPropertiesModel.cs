/*
 * Holds the editable properties of one region for a preferences screen, reading and writing every
 * value through a string-keyed dictionary supplied by the caller. Initialize stores its inputs,
 * builds the country list from the state, and then asks RegionProperties for the region's settings
 * document; the callback from that request may switch the model to read-only. The text properties
 * return an empty string until the dictionary holds a selected-country entry. Every setter writes
 * straight into the caller's dictionary, so edits show up there with no separate save step.
 */
namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    using global::System;
    using global::System.Collections.Generic;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Sys;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj;

    public class RegionPropertiesModel : IPreferenceModel
    {
        /// <summary>
        /// Keys into HashRegionProperty; each property below reads and writes the entry stored
        /// under one of these.
        /// </summary>
        public String REGION_NAME = "RegionName";

        public String REGION_DESCRIPTION = "RegionDescription";

        public String REGION_NOTES = "RegionNotes";

        public String ZIP_START = "StartZipCode";

        public String ZIP_END = "EndZipCode";

        public String SELECTED_COUNTRY = "SelectedCountry";

        /// <summary>
        /// Backs every region property; the model keeps the caller's reference rather than a copy,
        /// so setting a property changes the caller's dictionary.
        /// </summary>
        [NotNull]
        public Dictionary<String, Object> HashRegionProperty;

        /// <summary>
        /// Assigned only by Initialize, which also passes it to the settings lookup.
        /// </summary>
        internal RegionSettingsContainerDoc RegionSettingsContainerDoc
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null until the asynchronous lookup started in Initialize calls back with a
        /// non-null document.
        /// </summary>
        internal RegionSettingsDoc RegionSettingsDoc
        {
            get;
            set;
        }

        /// <summary>
        /// State must be assigned before LoadCountryList runs, because that method queries it for
        /// availability. An empty originalRegionName is replaced by a fixed placeholder before the
        /// lookup, so a region with no name yet is looked up under that placeholder.
        /// </summary>
        public void Initialize(Boolean readOnly, [NotNull] IXm8State xm8State, 
            [NotNull] String originalRegionName, Boolean isSystem, 
            [NotNull] Dictionary<String, Object> hashRegionProperty, [NotNull] 
            RegionSettingsContainerDoc regionSettingsContainerDoc)
        {
            HashRegionProperty = hashRegionProperty;
            IsSystem = isSystem;
            ReadOnly = readOnly;
            State = xm8State;
            this.RegionSettingsContainerDoc = regionSettingsContainerDoc;

            LoadCountryList();

            OriginalRegionName = originalRegionName.Length == 0 ? 
                "NEW_REGION_TEMP_NAME" : originalRegionName;

            // The callback may run after Initialize returns; a null document leaves
            // RegionSettingsDoc and ReadOnly as they were.
            RegionProperties.GetRegionSettingsDocAsync(State, OriginalRegionName, IsSystem, 
                regionSettingsContainerDoc, delegate(RegionSettingsDoc regionSettingsDoc)
            {
                if (regionSettingsDoc != null)
                {
                    RegionSettingsDoc = regionSettingsDoc;

                    // Read-only is forced when the description is null or the region is not the
                    // default region, and this callback can only turn ReadOnly on, never off. A
                    // null description comes from a null value stored under the description key; a
                    // missing selected-country entry yields an empty string instead.
                    if (RegionDescription == null || (!regionSettingsDoc.IsDefaultRegion))
                    {
                        ReadOnly = true;
                    }
                }
            });
        }

        /// <summary>
        /// Replaces CountryNameList on each call. When the state reports the Canadian option, the
        /// list gets the three Canadian names; otherwise it gets the two US names.
        /// </summary>
        public void LoadCountryList()
        {
            CountryNameList = new List<String>();

            if (State.IsAvailable(AvailableEnum.Canadian))
            {
                CountryNameList.Add(Country.GetName(CountryType.CANADA));
                CountryNameList.Add(Country.GetName(CountryType.CAD_Imperial));
                CountryNameList.Add(Country.GetName(CountryType.CAD_Metric));
            }
            else
            {
                CountryNameList.Add(Country.GetName(CountryType.US_Imperial));
                CountryNameList.Add(Country.GetName(CountryType.US_Metric));
            }
        }

        public Boolean IsSystem { get; set; }

        [NotNull]
        public String OriginalRegionName { get; set; }

        [NotNull]
        public IXm8State State { get; set; }

        [NotNull]
        public List<String> CountryNameList { get; set; }

        /// <summary>
        /// The getter returns 0 when there is no entry. The setter reads the current entry before
        /// writing, so the key must already exist and hold an Int32, or the lookup or cast throws;
        /// an equal value is not rewritten.
        /// </summary>
        public Int32 SelectedCountry
        {
            get
            {
                if (!HashRegionProperty.ContainsKey(SELECTED_COUNTRY))
                {
                    return 0;
                }

                return (Int32)HashRegionProperty[SELECTED_COUNTRY];
            }

            set
            {
                if ((Int32)HashRegionProperty[SELECTED_COUNTRY] != value)
                {
                    HashRegionProperty[SELECTED_COUNTRY] = value;
                }
            }
        }

        /// <summary>
        /// The getter returns an empty string only when the selected-country key is absent. Once
        /// that key exists, it indexes the start-zip key directly, so that entry must exist as
        /// well.
        /// </summary>
        [NotNull]
        public String StartZipCode
        {
            get
            {
                if (!HashRegionProperty.ContainsKey(SELECTED_COUNTRY))
                {
                    return "";
                }

                return (String)HashRegionProperty[ZIP_START];
            }

            set
            {
                HashRegionProperty[ZIP_START] = value;
            }
        }

        [NotNull]
        public String EndZipCode
        {
            get
            {
                if (!HashRegionProperty.ContainsKey(SELECTED_COUNTRY))
                {
                    return "";
                }

                return (String)HashRegionProperty[ZIP_END];
            }

            set
            {
                HashRegionProperty[ZIP_END] = value;
            }
        }

        /// <summary>
        /// Uses the same lookup rule as StartZipCode; nothing here checks the value against
        /// MaxLengthName.
        /// </summary>
        [NotNull]
        public String RegionName
        {
            get
            {
                if (!HashRegionProperty.ContainsKey(SELECTED_COUNTRY))
                {
                    return "";
                }

                return (String)HashRegionProperty[REGION_NAME];
            }

            set
            {
                HashRegionProperty[REGION_NAME] = value;
            }
        }

        [NotNull]
        public String RegionDescription
        {
            get
            {
                if (!HashRegionProperty.ContainsKey(SELECTED_COUNTRY))
                {
                    return "";
                }

                return (String)HashRegionProperty[REGION_DESCRIPTION];
            }

            set
            {
                HashRegionProperty[REGION_DESCRIPTION] = value;
            }
        }

        [NotNull]
        public String RegionNotes
        {
            get
            {
                if (!HashRegionProperty.ContainsKey(SELECTED_COUNTRY))
                {
                    return "";
                }

                return (String)HashRegionProperty[REGION_NOTES];
            }

            set
            {
                HashRegionProperty[REGION_NOTES] = value;
            }
        }

        /// <summary>
        /// Fixed limits of 80, 256 and 2000 characters for name, description and notes; the setters
        /// above do not enforce them.
        /// </summary>
        public Int32 MaxLengthName
        {
            get
            {
                return 80;
            }
        }

        public Int32 MaxLengthDescription
        {
            get
            {
                return 256;
            }
        }

        public Int32 MaxLengthNotes
        {
            get
            {
                return 2000;
            }
        }

        [NotNull]
        public MaskType ZipCodeMaskType { get; set; }

        /// <summary>
        /// Set by the caller, and also forced to true by the callback in Initialize.
        /// </summary>
        public Boolean ReadOnly { get; set; }
    }
}
