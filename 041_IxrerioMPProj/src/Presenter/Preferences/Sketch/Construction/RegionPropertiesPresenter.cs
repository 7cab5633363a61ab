using System;
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Core.Data;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction
{
    /// <summary>
    /// <summary>Presenter encapsulating logic for the Region Properties dialog.</summary>
    /// </summary>
    public class RegionPropertiesPresenter:PreferencePagePresenter<RegionPropertiesModel>
    {
        #region Properties

        /// <summary>
        /// <summary>Gets the region list.</summary>
        /// </summary>
        /// <value>The region list.</value>
        [NotNull]
        public RegionSettingsContainerDoc RegionSettingsContainerDoc
        {
            get { return _model.RegionSettingsContainerDoc; }
        }

        /// <summary>
        /// <summary>Gets or sets the zip code mask type.  This can include USA, Canada, Europe, and other.</summary>
        /// </summary>
        /// <value>The type of the zip code mask.</value>
        [NotNull]
        public MaskType ZipCodeMaskType
        {
            get { return _model.ZipCodeMaskType; }
            set
            {
                _model.ZipCodeMaskType = value;
                OnChange("ZipCodeMaskType");
            }
        }

        /// <summary>
        /// <summary>Gets or sets true if a read-only dialog and false otherwise.</summary>
        /// </summary>
        /// <value>True if the dialog is read-only.</value>
        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
            set { _model.ReadOnly = value; }
        }

        /// <summary>
        /// <summary>Gets or sets the current active state.</summary>
        /// </summary>
        /// <value>The state of the IXRERIO.</value>
        [NotNull]
        public IXm8State State
        {
            get { return _model.State; }
            set { _model.State = value; }
        }

        /// <summary>
        /// <summary>Gets or sets the original region name.</summary>
        /// </summary>
        /// <value>The name of the original region.</value>
        [NotNull]
        public string OriginalRegionName
        {
            get { return _model.OriginalRegionName; }
            set
            {
                _model.OriginalRegionName = value;
            }
        }

        /// <summary>
        /// <summary>Gets or sets the country name list.</summary>
        /// </summary>
        /// <value>The country name list.</value>
        [NotNull]
        public List<string> CountryNameList
        {
            get { return _model.CountryNameList; }
            set { _model.CountryNameList = value; }
        }

        /// <summary>
        /// <summary>Gets or sets the selected country.</summary>
        /// </summary>
        /// <value>The selected country.</value>
        public int SelectedCountry
        {
            get { return _model.SelectedCountry; }
            set
            {
                // The old value is read from the hash table, not from the property. Negative
                // values, such as IndexOf returning -1 for an unknown country, are ignored, and
                // the country stays as it was.
                if (((int)_model.HashRegionProperty[_model.SELECTED_COUNTRY]) != value && value>=0)
                {
                    _model.SelectedCountry = value;

                    // When you change the country, you always clear the zip codes on both the 
                    // start and end zip code boxes.
                    StartZipCode = EndZipCode = String.Empty;
                    SetZipCodeMaskForCountry(CountryCode.GetCode(Core.Data.Country.GetFromName(this.CountryNameList[this.SelectedCountry])));
                    OnChange("SelectedCountry");
                    OnChange("StartZipCode");
                    OnChange("EndZipCode");
                    OnChange("ZipCodeMaskType");
                }
            }
        }

        /// <summary>
        /// <summary>Gets or sets the start zip code.</summary>
        /// </summary>
        /// <value>The start zip code.</value>
        [NotNull]
        public string StartZipCode
        {
            get { return _model.StartZipCode; }
            set { _model.StartZipCode = value; OnChange("StartZipCode"); }
        }

        /// <summary>
        /// <summary>Gets or sets the end zip code.</summary>
        /// </summary>
        /// <value>The end zip code.</value>
        [NotNull]
        public string EndZipCode
        {
            get { return _model.EndZipCode; }
            set { _model.EndZipCode = value; OnChange("EndZipCode"); }
        }

        /// <summary>
        /// <summary>Name of current selected region.</summary>
        /// </summary>
        /// <value>Name of the region.</value>
        [NotNull]
        public string RegionName
        {
            get { return _model.RegionName; }
            set { _model.RegionName = value; OnChange("RegionName"); }
        }

        /// <summary>
        /// <summary>Gets or sets a description of the region.</summary>
        /// </summary>
        /// <value>The region description.</value>
        [NotNull]
        public string RegionDescription
        {
            get { return _model.RegionDescription; }
            set { _model.RegionDescription = value; OnChange("RegionDescription"); }
        }

        /// <summary>
        /// <summary>Notes associated with current selected region.</summary>
        /// </summary>
        /// <value>The region notes.</value>
        [NotNull]
        public string RegionNotes
        {
            get { return _model.RegionNotes; }
            set { _model.RegionNotes = value; OnChange("RegionNotes"); }
        }

        /// <summary>
        /// <summary>Gets or sets the properties hash map.</summary>
        /// </summary>
        /// <value>The properties hash map.</value>
        [NotNull]
        public Dictionary<string, Object> HashRegionProperty
        {
            get { return _model.HashRegionProperty; }
        }

        /// <summary>
        /// <summary>Gets a value indicating whether this instance is system.</summary>
        /// </summary>
        /// <value><c>true</c> if this instance is system; otherwise, <c>false</c>.</value>
        public bool IsSystem
        {
            get { return _model.IsSystem; }
        }

        /// <summary> Gets the maximum length of the name. </summary>
        /// <value> The maximum length of the name. </value>
        public int MaxLengthName
        {
            get { return _model.MaxLengthName; }
        }

        /// <summary> Gets the maximum length of the description. </summary>
        /// <value> The maximum length of the description. </value>
        public int MaxLengthDescription
        {
            get { return _model.MaxLengthDescription; }
        }

        /// <summary> Gets the maximum length of the notes. </summary>
        /// <value> The maximum length of the notes. </value>
        public int MaxLengthNotes
        {
            get { return _model.MaxLengthNotes; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The order of these values decides which error is reported first; validation stops at the
        /// first failure. FAIL_NONE is sent with a successful result.
        /// </summary>
        public enum FAILINGMODE
        {
            EMPTY_NAME=0,
            DUPLICATE_NAME,
            INCOMPLETE_START_ZIP,
            INCOMPLETE_END_ZIP,
            START_ZIP_BLANK_SPACE,
            END_ZIP_BLANK_SPACE,
            END_ZIP_PRECEEDS_START_ZIP,
            START_ZIP_ANOTHER_RANGE,
            END_ZIP_ANOTHER_RANGE,
            ANOTHER_RANGE_IN_THIS_RANGE,
            FAIL_NONE
        }

        /// <summary>
        /// <summary>Constructor.</summary>
        /// </summary>
        /// <param name="model">The model.</param>
        public RegionPropertiesPresenter([NotNull]RegionPropertiesModel model) : base(model)
        {
            SetRegionProperties(model.OriginalRegionName);
        }

        private void SetRegionProperties([NotNull]String originalRegionName)
        {
            // Pull up all the properties and data.
            if ((HashRegionProperty != null) && (HashRegionProperty.Count == 0))
            {
                SetupHashProperties();

                if (_model.RegionSettingsDoc == null)
                {
                    // Get the region doc based on the region name.
                    RegionProperties.GetRegionSettingsDocAsync(State, originalRegionName, IsSystem, RegionSettingsContainerDoc, regionSettingsDoc =>
                    {
                        if (regionSettingsDoc != null)
                        {
                            _model.RegionSettingsDoc = regionSettingsDoc;
                        }
                    });  
                }

                // set up the control widgets.
                GetSettingsFromDoc(_model.RegionSettingsDoc);
            }
            else
            {
                StartZipCode = (string)(HashRegionProperty[_model.ZIP_START]);
                EndZipCode = (string)(HashRegionProperty[_model.ZIP_END]);
                RegionName = (string)(HashRegionProperty[_model.REGION_NAME]);
                RegionDescription = (string)(HashRegionProperty[_model.REGION_DESCRIPTION]);
                RegionNotes = (string)(HashRegionProperty[_model.REGION_NOTES]);
                // SelectedCountry is restored last, because the setter clears both zip codes
                // whenever the value differs from the stored one.
                SelectedCountry = (int)(HashRegionProperty[_model.SELECTED_COUNTRY]);
            }

            // Sets zip code mask.
            SetZipCodeMaskForCountry(CountryCode.GetCode(Core.Data.Country.GetFromName(CountryNameList[SelectedCountry])));
        }

        private void GetSettingsFromDoc([NotNull]RegionSettingsDoc regionSettingsDoc)
        {
            if (regionSettingsDoc != null)
            {
                var name = regionSettingsDoc.Name;
                var description = regionSettingsDoc.Description;

                RegionName = State.Translator.MiscStrToDisplay(name);
                RegionDescription = State.Translator.MiscStrToDisplay(description);
                RegionNotes = regionSettingsDoc.Notes;
                // An empty country code defaults to the first country in the list, when the list
                // has any entries.
                if (regionSettingsDoc.Country.Length == 0)
                {
                    if (CountryNameList.Count > 0)
                    {
                        SelectedCountry = 0;
                    }
                }
                else
                {
                    // The country is set before the zip codes, because setting the country clears
                    // them.
                    SelectedCountry = CountryNameList.IndexOf(Core.Data.Country.GetNameFromCode(regionSettingsDoc.Country));
                }

                StartZipCode = regionSettingsDoc.ZipStart;
                EndZipCode = regionSettingsDoc.ZipEnd;
            }
        }

        /// <summary>
        /// Keys are only added when missing, so values already entered are never overwritten. The
        /// country index defaults to 0, the first entry.
        /// </summary>
        private void SetupHashProperties()
        {
            if (!HashRegionProperty.ContainsKey(_model.ZIP_START))
            {
                HashRegionProperty.Add(_model.ZIP_START, "");
            }
            if (!HashRegionProperty.ContainsKey(_model.ZIP_END))
            {
                HashRegionProperty.Add(_model.ZIP_END, "");
            }
            if (!HashRegionProperty.ContainsKey(_model.REGION_NAME))
            {
                HashRegionProperty.Add(_model.REGION_NAME, "");
            }
            if (!HashRegionProperty.ContainsKey(_model.REGION_DESCRIPTION))
            {
                HashRegionProperty.Add(_model.REGION_DESCRIPTION, "");
            }
            if (!HashRegionProperty.ContainsKey(_model.REGION_NOTES))
            {
                HashRegionProperty.Add(_model.REGION_NOTES, "");
            }
            if (!HashRegionProperty.ContainsKey(_model.SELECTED_COUNTRY))
            {
                HashRegionProperty.Add(_model.SELECTED_COUNTRY, 0);
            }
        }

        // USA, Canada and UK get their own masks.  Otherwise this function is 
        // still generic enough to handle any country for zip code entry.
        private void SetZipCodeMaskForCountry([NotNull]string country)
        {
            if (country == CountryCode.GetCode(CountryType.USA))
            {
                ZipCodeMaskType = MaskType.ZipCode5;
            }
            else if (country == CountryCode.GetCode(CountryType.CANADA))
            {
                ZipCodeMaskType = MaskType.ZipCodeCanadian;
            }
            else if (country == CountryCode.GetCode(CountryType.UK))
            {
                ZipCodeMaskType = MaskType.ZipCodeUnitedKingdom;
            }
            else
            {
                ZipCodeMaskType = MaskType.Default;
            }
        }

        /// <summary>Saves the data.</summary>
        /// <param name="modified">Output parameter.  Gets a value indicating whether modified.</param>
        /// <returns>True if it succeeds, false if it fails.</returns>
        public bool SaveData(out bool modified)
        {
            // This gives a synchronous result only if SaveDataAsync calls onComplete before
            // returning. Otherwise the result is false and modified is false.
            var result = false;
            var valueAsync = false;
            SaveDataAsync((resultAsync, valueAsync2) =>
            {
                result = resultAsync;
                valueAsync = valueAsync2;
            });
            modified = valueAsync;

            return result;
        }

        /// <summary>Saves the data asynchronous.</summary>
        /// <param name="onComplete">Called when all asynchronous operations within this method complete.  result is a value indicating whether this operation succeeded.  modified is a value indicating whether the data has been modified.</param>
        public void SaveDataAsync([NotNull]Action<bool, bool> onComplete)
        {
            bool modified = false;
            var regionSettingsDocContainer = RegionSettingsContainerDoc;

            RegionSettingsDoc regionSettingsDoc;
            // This is a linear scan for the doc whose name matches OriginalRegionName. If nothing
            // matches, the loop ends on whatever doc GetNext last left in place.
            if (regionSettingsDocContainer.GetFirst(out regionSettingsDoc))
            {
                do
                {
                    if (regionSettingsDoc.Name == OriginalRegionName)
                    {
                        // regionSettingsDoc is the found region doc with the right key!
                        break;
                    }
                } while (regionSettingsDocContainer.GetNext(ref regionSettingsDoc));
            }

            // Now set all the properties to the regionSettingsDoc.
            if (HashRegionProperty.ContainsKey(_model.REGION_NAME))
            {
                string newRegionName = State.Translator.MiscStrFromDisplay((string)(HashRegionProperty[_model.REGION_NAME]));
                if (regionSettingsDoc.Name != newRegionName)
                {
                    regionSettingsDoc.Name = newRegionName;
                    modified = true;
                }
            }
            if (HashRegionProperty.ContainsKey(_model.REGION_DESCRIPTION))
            {
                string desc = State.Translator.MiscStrFromDisplay((string)(HashRegionProperty[_model.REGION_DESCRIPTION]));
                if (regionSettingsDoc.Description != desc)
                {
                    regionSettingsDoc.Description = desc;
                    modified = true;
                }
            }
            if (HashRegionProperty.ContainsKey(_model.REGION_NOTES))
            {
                string notes = (string)(HashRegionProperty[_model.REGION_NOTES]);
                if (regionSettingsDoc.Notes != notes)
                {
                    regionSettingsDoc.Notes = notes;
                    modified = true;
                }
            }
            if (HashRegionProperty.ContainsKey(_model.ZIP_START))
            {
                string zipStart = (string)(HashRegionProperty[_model.ZIP_START]);
                if (regionSettingsDoc.ZipStart != zipStart)
                {
                    regionSettingsDoc.ZipStart = zipStart;
                    modified = true;
                }
            }
            if (HashRegionProperty.ContainsKey(_model.ZIP_END))
            {
                string zipEnd = (string)(HashRegionProperty[_model.ZIP_END]);
                if (regionSettingsDoc.ZipEnd != zipEnd)
                {
                    regionSettingsDoc.ZipEnd = zipEnd;
                    modified = true;
                }
            }
            if (HashRegionProperty.ContainsKey(_model.SELECTED_COUNTRY))
            {
                int selectedCountry = (int)(HashRegionProperty[_model.SELECTED_COUNTRY]);
                // The stored index is mapped back to a country code through CountryNameList, so
                // the list must have the same order it had when the index was set.
                string countryCode = CountryCode.GetCode(Core.Data.Country.GetFromName(_model.CountryNameList[selectedCountry]));

                if (regionSettingsDoc.Country != countryCode)
                {
                    regionSettingsDoc.Country = countryCode;
                    modified = true;
                }
            }

            // Nothing is written, and no timestamp is set, unless at least one field differs. The
            // callback then reports success with modified set to false.
            var saveResult = modified;
            if (saveResult)
            {
                regionSettingsDoc.Modified = DateTime.Now;

                // Update data stream to doc.
                byte[] docData;
                if (!regionSettingsDoc.Save(out docData, true))     // Saves to byte[] 
                {
                    // A failed serialization still reports modified as true, because the doc
                    // object has already been changed in memory.
                    SysAction.RunAction(onComplete, false, true);

                    return;
                }

                RegionProperties.AddOrUpdateRegionSettingsAsync(State, docData, IsSystem, success =>
                {
                    SysAction.RunAction(onComplete, success, true);
                });
            }
            else
            {
                SysAction.RunAction(onComplete, true, false);
            }
        }

        /// <summary>Validates the region properties.</summary>
        /// <param name="isUSA">              true if this instance is usa.</param>
        /// <param name="isCanada">           true if this instance is canada.</param>
        /// <param name="startZipCode">       Zip code of the start.</param>
        /// <param name="endZipCode">         Zip code of the end.</param>
        /// <param name="failMode">           Output parameter.  The fail mode.</param>
        /// <param name="regionSettingsDoc">  Output parameter.  The region settings document.</param>
        /// <returns>True if it is valid, false if it fails.</returns>
        public bool ValidateRegionProperties(bool isUSA, bool isCanada, string startZipCode, string endZipCode,
            out FAILINGMODE failMode, out RegionSettingsDoc regionSettingsDoc) 
        {
            // These values stay at their defaults unless the async chain completes before the call
            // returns. This wrapper relies on every callback being invoked inline.
            var result1 = false;
            var valueAsync1 = FAILINGMODE.EMPTY_NAME;
            var valueAsync2 = (RegionSettingsDoc)null;

            ValidateRegionPropertiesAsync(isUSA, isCanada, startZipCode, endZipCode, (result1Async, valueAsync1Async, valueAsync2Async) =>
            {
                result1 = result1Async;
                valueAsync1 = valueAsync1Async;
                valueAsync2 = valueAsync2Async;
            });

            failMode = valueAsync1;
            regionSettingsDoc = valueAsync2;

            return result1;
        }

        /// <summary>
        /// <summary>Validates the region properties.</summary>
        /// <summary>Called when all validation for a region property completes.  result is a value indicating whether the change(s) are valid.  regionSettingsDoc is the region settings document.</summary>
        /// </summary>
        public void ValidateRegionPropertiesAsync(bool isUSA,
            bool isCanada,
            [NotNull]string startZipCode, 
            [NotNull]string endZipCode, 
            [NotNull]Action<bool, FAILINGMODE, RegionSettingsDoc> onComplete)
        {
            // A new empty doc is returned on failures that have no clashing region, so callers
            // never receive null. The overlap lookups replace it with the doc they find.
            var regionSettingsDoc = new RegionSettingsDoc();
            var failMode = FAILINGMODE.FAIL_NONE;

            if (RegionName.Length == 0)
            {
                failMode = FAILINGMODE.EMPTY_NAME;
                SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                return;
            }

            var newName = State.Translator.MiscStrFromDisplay(RegionName);

            // The duplicate-name lookup runs only when the name has changed, so keeping the
            // original name never matches the region itself. The translated name is compared, not
            // the displayed text.
            if (newName != OriginalRegionName)
            {
                // Check for duplicate region name.
                RegionProperties.GetRegionSettingsDocAsync(State, newName, IsSystem, RegionSettingsContainerDoc, duplicateRegionSettingsDoc =>
                {
                    if (duplicateRegionSettingsDoc != null)
                    {
                        // duplicate region name exists
                        failMode = FAILINGMODE.DUPLICATE_NAME;
                        SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                        // Returning here stops the tail, so onComplete is called exactly once on
                        // every path.
                        return;
                    }

                    ValidateRegionPropertiesAsyncTail(isUSA, isCanada, startZipCode, endZipCode, failMode, regionSettingsDoc, onComplete);
                });

                // This return stops the synchronous tail below from also running. Without it,
                // onComplete would fire twice when the name changes.
                return;
            }

            ValidateRegionPropertiesAsyncTail(isUSA, isCanada, startZipCode, endZipCode, failMode, regionSettingsDoc, onComplete);
        }

        private void ValidateRegionPropertiesAsyncTail(bool isUSA, bool isCanada, [NotNull]string startZipCode, [NotNull]string endZipCode, FAILINGMODE failMode, [NotNull]RegionSettingsDoc regionSettingsDoc, [NotNull]Action<bool, FAILINGMODE, RegionSettingsDoc> onComplete)
        {
            if (isUSA || isCanada)
            {
                // The lengths are fixed by country: USA codes are 5 characters and Canadian codes
                // are 6. Masked input such as "K1A0B1" is taken to be 6 characters with no
                // separator. Other countries skip the length and blank checks entirely.
                int zipLength = isUSA ? 5 : 6;

                // verify that start and end zip codes are in the right format
                if (startZipCode.Length != zipLength)
                {
                    failMode = FAILINGMODE.INCOMPLETE_START_ZIP;
                    SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                    return;
                }

                // Only US codes are rejected for blanks. A space left by the mask marks a partly
                // typed code, for example "123 5".
                if (isUSA)
                {
                    if (startZipCode.IndexOf(' ') != -1)
                    {
                        failMode = FAILINGMODE.START_ZIP_BLANK_SPACE;
                        SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                        return;
                    }
                }

                if (endZipCode.Length != zipLength)
                {
                    failMode = FAILINGMODE.INCOMPLETE_END_ZIP;
                    SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                    return;
                }

                if (isUSA)
                {
                    if (endZipCode.IndexOf(' ') != -1)
                    {
                        failMode = FAILINGMODE.END_ZIP_BLANK_SPACE;
                        SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                        return;
                    }
                }
            }


            // Only this ordering test uses the StartZipCode and EndZipCode properties; the length
            // and blank checks above use the startZipCode and endZipCode arguments. The comparison
            // is an ordinal-culture string compare, not a numeric one, so it gives the right order
            // only when both codes have the same length and layout, as the mask and the length
            // checks keep them.
            if (StartZipCode.CompareTo(EndZipCode) > 0)
            {
                // start zip code is after end zip code.
                failMode = FAILINGMODE.END_ZIP_PRECEEDS_START_ZIP;
                SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                return;
            }

            // Check zip codes against zip codes in other regions
            var countryCode = CountryCode.GetCode(Core.Data.Country.GetFromName(this.CountryNameList[this.SelectedCountry]));

            // Three lookups run in this order, each waiting for the one before: the start code
            // inside another region, then the end code inside another region, then another region
            // lying wholly inside this range. The first hit stops the chain, and the doc it
            // returns goes back to the caller so the message can name the region that clashes.
            // OriginalRegionName is passed so the region being edited is not counted against
            // itself.
            RegionProperties.GetRegionSettingsDocOverlapZipCodeRangeAsync(State, countryCode, StartZipCode, OriginalRegionName, IsSystem, RegionSettingsContainerDoc, (result, regionSettingsDocAsync) =>
            {
                regionSettingsDoc = regionSettingsDocAsync;
                if (result)
                {
                    failMode = FAILINGMODE.START_ZIP_ANOTHER_RANGE;
                    SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                    return;
                }

                RegionProperties.GetRegionSettingsDocOverlapZipCodeRangeAsync(State, countryCode, EndZipCode, OriginalRegionName, IsSystem, RegionSettingsContainerDoc, (result1, regionSettingsDocAsync2) =>
                {
                    regionSettingsDoc = regionSettingsDocAsync2;
                    if (result1)
                    {
                        failMode = FAILINGMODE.END_ZIP_ANOTHER_RANGE;
                        SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                        return;
                    }

                    RegionProperties.GetRegionSettingsDocContainsEntireZipCodeRangeAsync(State, countryCode, StartZipCode, EndZipCode, OriginalRegionName, IsSystem, RegionSettingsContainerDoc, (result2, regionSettingsDocAsync3) =>
                        {
                            regionSettingsDoc = regionSettingsDocAsync3;
                            if (result2)
                            {
                                failMode = FAILINGMODE.ANOTHER_RANGE_IN_THIS_RANGE;
                                SysAction.RunAction(onComplete, false, failMode, regionSettingsDoc);

                                return;
                            }

                            SysAction.RunAction(onComplete, true, failMode, regionSettingsDoc);
                        });
                });
            });
        }
         
        #endregion
    }
}
