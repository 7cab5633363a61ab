/*
 * Loads the current project's sketch properties, sorts them into display categories and builds
 * Android input controls for them. The constructor takes the workspace controller and a new
 * properties model from the current project model. When asked, it appends variable properties read
 * from the current selection before it computes the category list. Main groups yield TOTALS and
 * OTHER_VARIABLES entries, other objects yield only OTHER_VARIABLES, and the abbreviated-names
 * user preference decides which labels are kept. The Create methods each wrap one Property in a
 * control, tag it with the property ID and apply a shared margin layout.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Shared.Project.SketchProperties;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.UI.Logic;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.SketchCam.Shared;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Utilities;
using SRes = Shared.Res.RS;
using SRC = Shared.Res.RC;
using SSUtils = Shared.Util;

namespace EldeRex.Sketch
{
    public class SketchPropertiesLoader
    {
        /// <summary>
        /// Used by every view factory to construct controls and to resolve the drawable and color
        /// resources.
        /// </summary>
        private readonly Context _context;
        /// <summary>
        /// Set only by InitializeAllVariables, and null when that call found no dimensioned object
        /// or no document. RefreshData reads it to store the preference, so RefreshData needs an
        /// earlier call that found a document.
        /// </summary>
        private global::Sketch.Busi.Document _document;
        private WorkspaceController _controller;
        private Properties _properties;
        private bool _isMetric;
        /// <summary>
        /// Fixed at construction; it decides whether Initialize appends selection variables before
        /// the categories are gathered.
        /// </summary>
        private readonly bool _isAddAllVariables;

        /// <summary>
        /// Drives RefreshData's filtering. InitializeAllVariables overwrites it from the user
        /// preference and defaults it to true when the preference is missing or is not a bool.
        /// </summary>
        public bool ShowAbbrevVariables { get; set; }
        public SketchPropertiesModel SketchPropertiesModel { get; private set; }
        public List<PROP_GROUP_ID> Categories { get; private set; }

        public SketchPropertiesLoader(Context context, bool isAddAllVariables = false)
        {
            _context = context;
            _isAddAllVariables = isAddAllVariables;
            // Everything loads synchronously here, so ModelManager must already have a current
            // project model with a workspace controller.
            Initialize();
        }

        private void Initialize()
        {
            // Assigned first because AddAllVariables reads the selection from this controller.
            _controller = ModelManager.CurrentProjectModel.WorkspaceController;
            SketchPropertiesModel = ModelManager.CurrentProjectModel.SketchModelFactory.CreatbrimeRelPropertiesModel();
            // Captured before any variable Property is built, because each one is constructed with
            // this flag.
            _isMetric = _controller.IsMetric;
            _properties = SketchPropertiesModel.Properties;

            // This must run before GatherCategories so that the TOTALS and OTHER_VARIABLES entries from
            // AddAllVariables are counted as categories.
            if (_isAddAllVariables) {
                var allVars = AddAllVariables();
                _properties.AddRange(allVars);
            }

            Categories = GatherCategories(_properties);
        }

        /// <summary>
        /// Delegates to the collection's own lookup, so the result for an unknown ID depends on
        /// that collection.
        /// </summary>
        public Property GetProperty(PropID propId)
        {
            return _properties.Find(propId);
        }

        /// <summary>
        /// Builds the list of categories in the order they first appear, with the variable groups
        /// always placed at the end. If TOTALS or OTHER_VARIABLES appears anywhere, the result ends with TOTALS
        /// then OTHER_VARIABLES and has no VARIABLES. If neither appears but VARIABLES does, VARIABLES comes
        /// last. A null properties argument gives an empty list.
        /// </summary>
        private static List<PROP_GROUP_ID> GatherCategories(Properties properties)
        {
            bool needToInsertMainGroup = false;
            bool needToInsertAdditionalVariables = false;
            var categories = new List<PROP_GROUP_ID>();

            if (properties != null) {
                // Nulls are removed from the collection itself, not just skipped, so the loop
                // below and the later category and subgroup scans do not meet them.
                properties.RemoveAll(x => x == null);
                foreach (Property prop in properties) {
                    var category = prop.Category;
                    // VARIABLES, TOTALS and OTHER_VARIABLES are never added inside the loop, so
                    // this test stays true for them and each such property reruns its branch. A
                    // VARIABLES property that comes after a TOTALS one sets the main-group flag
                    // again, and the removal below undoes that.
                    if (!categories.Contains(category)) {
                        if (prop.Category == PROP_GROUP_ID.VARIABLES) {
                            needToInsertMainGroup = true;
                        } else if (prop.Category == PROP_GROUP_ID.TOTALS || 
                            prop.Category == PROP_GROUP_ID.OTHER_VARIABLES) {
                            needToInsertAdditionalVariables = true;
                            // Clearing this flag keeps VARIABLES from being added at the end of the
                            // list. Even if it were added, the block below removes it whenever
                            // TOTALS or OTHER_VARIABLES shows up.
                            needToInsertMainGroup = false; // Prefer the ordering Variables then Additional Variables.
                        } else {
                            categories.Add(category);
                        }
                    }
                }
            }

            // Example: property categories [A, TOTALS, B, VARIABLES] build [A, B] in the loop and
            // set both flags. VARIABLES is added here and then removed, and TOTALS and
            // OTHER_VARIABLES are appended, giving [A, B, TOTALS, OTHER_VARIABLES].
            if (needToInsertMainGroup) {
                categories.Add(PROP_GROUP_ID.VARIABLES);
            }

            if (needToInsertAdditionalVariables) {
                if (categories.Contains(PROP_GROUP_ID.VARIABLES)) 
                    categories.Remove(PROP_GROUP_ID.VARIABLES);
                categories.Add(PROP_GROUP_ID.TOTALS);
                categories.Add(PROP_GROUP_ID.OTHER_VARIABLES);
            }

            return categories;
        }

        /// <summary>
        /// A linear scan that keeps the collection's order and returns a new list, which is empty
        /// when nothing matches.
        /// </summary>
        public List<Property> GetPropertiesByCategory(PROP_GROUP_ID category)
        {
            var props = new List<Property>();
            foreach (var p in _properties) {
                if (p.Category == category) {
                    props.Add(p);
                }
            }
            return props;
        }

        /// <summary>
        /// Same scan as GetPropertiesByCategory, keyed on SubGroup instead.
        /// </summary>
        public List<Property> GetPropertiesFromSubGroup(PropSubGroupID subGroupId)
        {
            var props = new List<Property>();
            foreach (var p in _properties) {
                if (p.SubGroup == subGroupId) {
                    props.Add(p);
                }
            }
            return props;
        }

        #region Add All Variables

        /// <summary>
        /// Returns the list without adding it to the properties; Initialize appends the result only
        /// when the loader was constructed with isAddAllVariables.
        /// </summary>
        public List<Property> AddAllVariables()
        {
            var selectedObjs = _controller.GetSelectedObjs();
            // An empty selection returns an empty list, so not even the abbreviation toggle is
            // produced.
            if (selectedObjs.Length == 0) {
                return new List<Property>();
            }

            // First pick the first main group identified in the selection items
            // or exclude the first subgroup object.
            Dimensioned dimensioned = selectedObjs.FirstOrDefault((obj) =>
                obj.IsA(TypeID.Main) && obj.IsA(TypeID.Group) && (obj as Group)?.IsSubGroup() == false) as Dimensioned;

            // If there are no main groups pick the first group inside the selected
            // selection items.
            if (dimensioned == null) {
                // The first pick above needs a Main Group whose IsSubGroup returns false; for a
                // non-Group the null-conditional gives null, which fails the == false test. This
                // fallback takes the first Group of any kind, subgroups included. Each pick is
                // cast with as, so a match that is not Dimensioned becomes null and yields an
                // empty list.
                dimensioned = selectedObjs.FirstOrDefault((obj) => obj.IsA(TypeID.Group)) as Dimensioned;
            }

            return InitializeAllVariables(dimensioned);
        }

        /// <summary>
        /// Also callable directly with any Dimensioned, which skips the selection logic in
        /// AddAllVariables.
        /// </summary>
        public List<Property> InitializeAllVariables(global::Sketch.Busi.Dimensioned dimensioned)
        {
            var props = new List<Property>();
            _document = null;
            if (dimensioned != null) _document = ((Base)dimensioned).Document;
            // A null object or document returns an empty list at once: ShowAbbrevVariables is left
            // unchanged and no toggle is added.
            if (dimensioned == null || _document == null) return props;

            var isMainGroup = false;
            // A SUBMITTAL_HEADER never counts as a main group, even when it is Main and not a
            // subgroup.
            if (!((Base)dimensioned).IsA(TypeID.SUBMITTAL_HEADER)) {
                isMainGroup = !dimensioned.IsSubGroup() && ((Base)dimensioned).IsA(TypeID.Main);
            }

            // Main groups and SUBMITTAL_INTERIOR_METHOD objects go through GetMainGroupVarInfos,
            // which gives TOTALS plus OTHER_VARIABLES; all other objects get only OTHER_VARIABLES
            // entries.
            props = isMainGroup || ((Base)dimensioned).IsA(TypeID.SUBMITTAL_INTERIOR_METHOD) ?
                GetMainGroupVarInfos(dimensioned, _document) : GetObjectVarInfos(dimensioned, _document);
             
            // Get replace with Abbreviated variables.
            var showAbbrev = true;
            // A missing key or a non-bool value leaves the default of true.
            if (((Base)_document).Manager.StateVars.UserPrefs.TryGetValue("ShowAbbrevVariableNames", out var rawVal)
                && rawVal is bool) {
                showAbbrev = (bool)rawVal;
            }
            ShowAbbrevVariables = showAbbrev;
            
            // RefreshData also writes the flag back under the same preference key, so a missing
            // preference is stored as true after this call.
            var newProps = RefreshData(props);

            // The toggle for abbreviated names is added after filtering, so it always appears in
            // OTHER_VARIABLES whichever names are shown.
            var showAbbrevVarVisible = new Property(PropID.SHOW_ABBREVIATED_NAMES, _isMetric) {
                Category = PROP_GROUP_ID.OTHER_VARIABLES,
                UIName = RS.SHOW_ABBREVIATED_NAMES,
                Value = ShowAbbrevVariables,
                Mergable = false,
                Visible = true
            };

            // Appended after RefreshData has filtered, so the toggle is always the last entry
            // returned.
            newProps.Add(showAbbrevVarVisible);

            return newProps;
        }

        private List<Property> GetObjectVarInfos(Dimensioned dimensioned, global::Sketch.Busi.Document document)
        {
            var props = new List<Property>();

            var varDefs = new VariableDefs();
            // Fills varInfo and varDefs in parallel: index i gives the name and value from varInfo
            // and the unit from varDefs.
            dimensioned.GetVariables(out var varInfo, true, varDefs);

            var isSubmittal = ((Base)dimensioned).IsA(TypeID.SUBMITTAL, false)
                || ((Base)dimensioned).IsA(TypeID.SUBMITTAL_HEADER);
            int count = varInfo.Count;
            for (int i = 0; i < count; i++) {
                // Every variable property is created with the same PropID.VARIABLE0.
                var prop = new Property(PropID.VARIABLE0, _isMetric);
                // Read before the submittal skip, so the index into varDefs stays aligned with
                // varInfo even when an entry is dropped.
                VariableDef varDef = varDefs[i];
                string varName = varInfo.GetVar(i);
                // For submittal objects, any name that contains either substring is left out.
                if (isSubmittal && (varName.Contains("FLR_RPL") || varName.Contains("SQ"))) {
                    continue;
                }
                // The translated display label, upper-cased below, becomes the property's UIName.
                document.Host.TranslateCalcToDisplay(varName, out var label);
                prop.Category = PROP_GROUP_ID.OTHER_VARIABLES;
                prop.UIName = label.ToUpper();
                // A count unit shows the value cast to int, which truncates toward zero (3.9 gives
                // "3"). Any other unit uses fixed point with two decimals (4.5 gives "4.50"), and
                // the separator follows the current culture.
                prop.Value = varDef.unit == SKT_DIM_UNIT.SKT_DIM_COUNT
                    ? ((int)varInfo.GetValue(i)).ToString()
                    : varInfo.GetValue(i).ToString("f2");
                prop.IsVariable = true;
                prop.TextMask = "256c";
                props.Add(prop);
            }
            return props;
        }

        private List<Property> GetMainGroupVarInfos(Dimensioned dimensioned, global::Sketch.Busi.Document document)
        {
            var props = new List<Property>(); 

            var group = dimensioned as Group;
            // A Dimensioned that is not a Group yields an empty list here, so only the toggle is
            // returned later.
            if (group == null) return props;

            var varDefs = new VariableDefs();
            var varInfo = new SketchVars(30);

            // Do not get parent variables, because those are aggregated.
            group.GetAllVariables(varInfo, true, varDefs, false, false);

            var isSubmittal = ((Base)group).IsA(TypeID.SUBMITTAL, false)
                || ((Base)group).IsA(TypeID.SUBMITTAL_HEADER);

            // i is declared outside the loop so the second loop resumes where the first stopped.
            // The list splits at the first key that contains '.'. Example: keys [A, B, X.C, D]
            // make A and B TOTALS, and X.C and D OTHER_VARIABLES, although D has no dot.
            int i = 0;
            for (; i < varInfo.Count; i++) {
                var varKey = varInfo.GetVar(i);
                if (varKey.IndexOf('.') >= 0) {
                    break;
                }
                // In metric, the key that matches the resource string looked up as "SY" is left
                // out of the totals; the second loop skips two other resource keys instead.
                if (_isMetric && varKey.Equals(SRC.GetStr("SY"))) {
                    continue;
                }
                if (isSubmittal && (varKey.Contains("FLR_RPL") || varKey.Contains("SQ"))) {
                    continue;
                }

                document.Host.TranslateCalcToDisplay(varKey, out var label);
                var prop = new Property(PropID.VARIABLE0, _isMetric);
                // Indexed by the same i as varInfo, so name, value and unit stay aligned through
                // the skips.
                VariableDef varDef = varDefs[i];
                // In metric, every measured unit is replaced by SKT_DIM_SQUARE before the value is
                // formatted. Only the unitless check below reads this unit, so the numeric value
                // itself is not converted.
                if (_isMetric && varDef.unit != SKT_DIM_UNIT.SKT_DIM_COUNT) {
                    varDef.unit = SKT_DIM_UNIT.SKT_DIM_SQUARE;
                }
                prop.Category = PROP_GROUP_ID.TOTALS;
                prop.UIName = label.ToUpper();
                prop.Value = varDef.unit == SKT_DIM_UNIT.SKT_DIM_COUNT
                    ? ((int)varInfo.GetValue(i)).ToString()
                    : varInfo.GetValue(i).ToString("f2");
                prop.IsVariable = true;
                prop.TextMask = "256c";
                props.Add(prop);
            }

            for (; i < varInfo.Count; i++) {
                var varKey = varInfo.GetVar(i);
                // These metric skips apply only after the split point, and the submittal filter
                // below matches the one in the first loop.
                if (_isMetric && (varKey.Equals(SRC.GetStr("MAIN_SY")) || varKey.Equals(SRC.GetStr("SY0")))) {
                    continue;
                }
                if (isSubmittal && (varKey.Contains("FLR_RPL") || varKey.Contains("SQ"))) {
                    continue;
                }

                var prop = new Property(PropID.VARIABLE0, _isMetric);
                VariableDef varDef = varDefs[i];
                document.Host.TranslateCalcToDisplay(varKey, out var uiName);
                if (_isMetric && varDef.unit != SKT_DIM_UNIT.SKT_DIM_COUNT) {
                    varDef.unit = SKT_DIM_UNIT.SKT_DIM_SQUARE;
                }
                prop.Category = PROP_GROUP_ID.OTHER_VARIABLES;
                prop.UIName = uiName.ToUpper();
                prop.Value = varDef.unit == SKT_DIM_UNIT.SKT_DIM_COUNT
                    ? ((int)varInfo.GetValue(i)).ToString()
                    : varInfo.GetValue(i).ToString("f2");
                prop.IsVariable = true;
                prop.TextMask = "256c";
                props.Add(prop);
            }
            return props;
        }

        public List<Property> RefreshData(List<Property> allVars)
        {
            // The flag is saved to the document's user preferences before filtering, which
            // dereferences _document; InitializeAllVariables must have set it first.
            var properties = new List<Property>();
            var abbreviations = new List<Property>();
            ((Base)_document).Manager.StateVars.UserPrefs["ShowAbbrevVariableNames"] = ShowAbbrevVariables;

            foreach (var prop in allVars) {
                var label = prop.UIName;
                // With the flag on, labels without a dot are collected apart. Example: labels
                // ["A", "B.C"] give ["A"] when the flag is on and both when it is off. When the
                // flag is on but every label has a dot, all properties come back.
                if (ShowAbbrevVariables && label.IndexOf('.') < 0) {
                    abbreviations.Add(prop);
                } else {
                    properties.Add(prop);
                }
            }

            if (ShowAbbrevVariables && abbreviations.Any()) {
                return abbreviations;
            }
            return properties;
        }

        #endregion // End Add All Variables.

        #region Properties Page UI Views

        private Android.Views.View InternalCreateSpinner(Property prop, bool measureWithOpt, VelroFenSpinnerListener parent)
        {
            var spinner = new XactSpinner(_context);
            var spinnerOptions = new List<string>();
            var spinnerValues = new Dictionary<string, object>();
            // When measureWithOpt is set but Value is not a MeasureWithOpt, the plain Value is
            // matched instead.
            var rawData = measureWithOpt 
                && prop.Value is MeasureWithOpt mwo
                ? mwo.OptValue : prop.Value;
            var enumVal = rawData as Enum;
            var skddVal = rawData as SKDDItem;
            // Stays 0 when no option matches, so the first listed option is selected.
            var selectedIndex = 0;
            // Null options leave the spinner empty, which picks the deselected state below.
            var items = prop.GetOptions();
            if (items != null) {
                for (int i = 0; i < items.Length; i++) {
                    var spinnerItem = items[i];
                    var label = spinnerItem.DisplayString;
                    // For RoofWallHeight the option labelled SRes.MANUAL is dropped. Repeated
                    // labels and options with a null Item are skipped too, so the first option
                    // with a given label supplies its value in spinnerValues.
                    var isManualItem = prop.ID == PropID.RoofWallHeight && label == SRes.MANUAL;
                    // Each match overwrites selectedIndex, so the last matching option wins.
                    // Example: options [X, Y, X, Z] with the value equal to Z's item give labels
                    // [X, Y, Z] and index 2.
                    if (!spinnerOptions.Contains(label) && !isManualItem && spinnerItem.Item != null) {
                        var val = spinnerItem.Item;
                        spinnerOptions.Add(label);
                        spinnerValues.Add(label, val);
                        // The long and bool tests check both types before unboxing rawData, so a
                        // value of another type (or none) matches no option instead of throwing.
                        if (enumVal != null && enumVal.Equals(val)
                         || skddVal != null && skddVal.ItemCode == ((SKDDItem)val).ItemCode
                         || val is long && rawData is long && (long)rawData == (long)val
                         || val is bool && rawData is bool && (bool)rawData == (bool)val
                         || rawData != null && rawData.Equals(val)) {
                            // selectedIndex is an index into spinnerOptions, not into items.
                            selectedIndex = spinnerOptions.Count - 1;
                        }
                    }
                }
            }
            // With no options the spinner keeps a deselected option; otherwise it always has a
            // selection.
            var state = spinnerOptions.Count == 0
                ? Ixdalor.Helpers.States.SpinnerSelectionState.AlwaysHasDeselectedOption
                : Ixdalor.Helpers.States.SpinnerSelectionState.AlwaysHasSelection;
            spinner.SetOptions(spinnerOptions, state, string.Empty);
            spinner.Title = prop.UIName;
            spinner.SetListener(parent);
            // The tags store the property ID, the label-to-value map and the measure flag on the
            // view, for the code that handles its selection events.
            spinner.SetTag("PropID", prop.ID);
            spinner.SetTag("PropValues", spinnerValues);
            spinner.SetTag("MeasureWOpt", measureWithOpt);
            spinner.SetSelection(selectedIndex);
            spinner.Enabled = !prop.ReadOnly;
            ApplyMarginLayout(spinner);
            return spinner;
        }

        public Android.Views.View CreateSpinner(Property prop, VelroFenSpinnerListener parent = null)
        {
            return InternalCreateSpinner(prop, false, parent);
        }

        /// <summary>
        /// Matches the selection against the OptValue inside a MeasureWithOpt value rather than
        /// against the value itself.
        /// </summary>
        public Android.Views.View CreateSpinnerMeasureWithOpt(Property prop, VelroFenSpinnerListener parent = null)
        {
            return InternalCreateSpinner(prop, true, parent);
        }

        /// <summary>
        /// The title goes through the translator's VarCodeToDisplay. Only measurements are
        /// formatted with PropertyUtils and take Enabled from ReadOnly; otherwise the text is
        /// Value.ToString() and the control keeps its default enabled state.
        /// </summary>
        public XactTextView CreateTextView(Property prop, bool measurement = false, VelroFenTextViewListener parent = null)
        {
            XactTextView textView = new XactTextView(_context) {
                Prop = prop,
                Title = ModelManager.CurrentProjectModel.EstimateData.Xm8State.Translator.VarCodeToDisplay(prop.UIName),
                Text = measurement ? SSUtils.PropertyUtils.PropValueAsString(prop, _isMetric) : prop.Value.ToString()
            };
            textView.SetTag("PropID", prop.ID);
            textView.SetListener(parent);
            if (measurement) {
                textView.Enabled = !prop.ReadOnly;
            }
            ApplyMarginLayout(textView);
            return textView;
        }

        /// <summary>
        /// Same setup as CreateTextView, using the options variant of the control and listener.
        /// </summary>
        public XactTextViewWithOptions CreateTextViewWithOptions(Property prop, bool measurement = false, VelroFenTextViewWithOptionsListener parent = null)
        {
            XactTextViewWithOptions textViewWithOptions = new XactTextViewWithOptions(_context) {
                Prop = prop,
                Title = ModelManager.CurrentProjectModel.EstimateData.Xm8State.Translator.VarCodeToDisplay(prop.UIName),
                Text = measurement ? SSUtils.PropertyUtils.PropValueAsString(prop, _isMetric) : prop.Value.ToString()
            };
            textViewWithOptions.SetTag("PropID", prop.ID);
            textViewWithOptions.SetListener(parent);
            if (measurement) {
                textViewWithOptions.Enabled = !prop.ReadOnly;
            }
            ApplyMarginLayout(textViewWithOptions);
            return textViewWithOptions;
        }

        public XactCheckBox CreateCheckBox(Property prop, VelroFenCheckBoxListener parent = null)
        {
            // Convert.ToBoolean turns a null Value into false and parses a string Value, so a
            // string that is not a boolean throws FormatException.
            XactCheckBox checkBox = new XactCheckBox(_context) {
                Prop = prop,
                Text = prop.UIName,
                Checked = Convert.ToBoolean(prop.Value),
                Enabled = !prop.ReadOnly,
            };
            checkBox.SetTag("PropID", prop.ID);
            checkBox.SetListener(parent);
            ApplyMarginLayout(checkBox);
            return checkBox;
        }

        /// <summary>
        /// inputType defaults to plain text. Filters replace the control's InputFilters only when
        /// supplied, so passing null keeps the control's own filters.
        /// </summary>
        public XactEditText CreateEditText(Property prop, Android.Text.IInputFilter[] filters = null, VelroFenEditTextFocusListener parent = null, Android.Text.InputTypes inputType = Android.Text.InputTypes.ClassText)
        {
            XactEditText editText = new XactEditText(_context) {
                Prop = prop,
                Title = prop.UIName,
                Text = prop.Value.ToString(),
                Enabled = !prop.ReadOnly,
                InputType = inputType,
            };
            editText.SetTag("PropID", prop.ID);
            editText.SetFocusListener(parent);
            if (filters != null) {
                editText.InputFilters = filters;
            }
            ApplyMarginLayout(editText);
            return editText;
        }

        public XactEditTextWithButton CreateEditTextWithButton(Property prop, Android.Text.IInputFilter[] filters = null, VelroFenEditTextWithButtonFocusListener parent = null, VelroFenEditTextWithButtonListener buttonListener = null)
        {
            // Mutate gives this view its own drawable state, so the tint below does not spread to
            // other uses of the same resource.
            Drawable icon = ContextCompat.GetDrawable(_context, Skylight.Android.Resource.Drawable.ic_my_location_black_24dp).Mutate();
            icon.SetTint(ContextCompat.GetColor(_context, Skylight.Android.Resource.Color.colorPrimary));
            XactEditTextWithButton editText = new XactEditTextWithButton(_context) {
                Prop = prop,
                Enabled = !prop.ReadOnly,
                Title = prop.UIName,
                Text = prop.Value.ToString(),
                Icon = icon,
            };
            editText.SetTag("PropID", prop.ID);
            editText.SetFocusListener(parent);
            editText.SetListener(buttonListener);
            if (filters != null) {
                editText.InputFilters = filters;
            }
            ApplyMarginLayout(editText);
            return editText;
        }

        /// <summary>
        /// Every control gets LinearLayout params with full width and content height. The pixel
        /// margins are 10 left, 12 top, 10 right and none at the bottom.
        /// </summary>
        private static void ApplyMarginLayout(Android.Views.View view)
        {
            var layoutParams = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.WrapContent);
            layoutParams.SetMargins(10, 12, 10, 0);
            view.LayoutParameters = layoutParams;
        }

        #endregion // End Properties Page UI Views.
    }
}
