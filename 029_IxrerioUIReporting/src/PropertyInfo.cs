/*
 * Holds one row of a report-designer property grid: a label, a tooltip key, a group, an editor
 * kind and a default value, plus two parallel lists that map what a drop-down shows to what gets
 * stored. An object is built in one of two ways. It can start from an answer-base id, which
 * FillPropertyInfo turns into an operator type and a label. Or it can start from an explicit
 * operator type passed through Initialize. Both paths then run SetRelatedInfo, which rebuilds the
 * option lists and picks the cell editor for that operator. DefaultValue and DefaultDisplayValue
 * keep each other in step by translating through those lists, so the lists must be filled before a
 * default is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Data;
using Ixrerio.UI.Global;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;

using Core.Data;
using Core.Data.Res;
using Core.Rpt.Data;
using Core.Interface.ITables;
using Ixrerio.UI.WinForms;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;

namespace Ixrerio.UI.Reporting {
    /// <summary>
    /// The IEditableObject hooks below are empty, so no snapshot is taken and each property setter
    /// writes straight to its field; ending or cancelling a grid edit leaves the fields as they
    /// are.
    /// </summary>
    public class PropertyInfo: System.ComponentModel.IEditableObject {        
        bool _readOnly;
        /// <summary>
        /// Set to true only by the id constructor; the other constructors leave it false, and
        /// IsABItem has no setter, so this is fixed once construction ends.
        /// </summary>
        bool _abItem;

        /// <summary>
        /// Stays 0 unless the id constructor or the ID setter assigns it; FillPropertyInfo casts it
        /// to ABID to choose the operator and label.
        /// </summary>
        int _id;                        // this is an A/B ID

        /// <summary>
        /// Label for the row, taken from GetPropertyDescription, from a caller's string, or from
        /// FillPropertyInfo; it stays empty for A/B ids that no case there names.
        /// </summary>
        string _desc = "";
        /// <summary>
        /// Shown text paired with _defaultValue below; each of the two setters recomputes the other
        /// through the option lists, so the pair only agrees for text those lists contain.
        /// </summary>
        string _defaultDisplayValue = "";
        string _defaultValue = "";
        string _group = "";

        /// <summary>
        /// Index-aligned with _optionValueList: entry i here is shown for the value stored at entry
        /// i there. When the value list is empty, the shown text is itself the stored value.
        /// SetRelatedInfo clears and refills both on every call.
        /// </summary>
        List<string> _optionDisplayList = new List<string>();
        List<string> _optionValueList = new List<string>();

        /// <summary>
        /// Starts as OprText, so an object whose A/B id matches no case in FillPropertyInfo still
        /// ends up with a text editor.
        /// </summary>
        private OprType _oprID = OprType.OprText;  
        /// <summary>
        /// SetRelatedInfo picks this, but Initialize then overwrites it with the constructor
        /// argument, so for those constructors the caller's value wins.
        /// </summary>
        private CellEditorType _cellType;

        /// <summary>
        /// Read only by SetRelatedInfo's OprAssociated case; only the token constructor sets it,
        /// and it does so before Initialize runs.
        /// </summary>
        Token _token;
        /// <summary>
        /// Sibling properties whose labels SetRelatedInfo's OprTokenList case scans for options.
        /// </summary>
        PropertyInfos _infos;
        TokenType _tokType;
        PropertyToolTip _toolTip;

        /// <summary>
        /// NodePath, DataPath, EvalParentDataPath and TokType are plain storage for callers; no
        /// logic in this class reads them.
        /// </summary>
        string _nodePath = "";
        string _dataPath = "";
        string _evalParentDataPath = "";

        /// <summary>
        /// Supplies CultureCode for the date examples and the label-token sort key, and the
        /// availability check in FillPropertyInfo. Every constructor assigns it before
        /// SetRelatedInfo or FillPropertyInfo can dereference it.
        /// </summary>
        IXm8State _xm8State;

        #region Constructors
        public PropertyInfo(IXm8State xm8State, int id) {
            // Stored before FillPropertyInfo runs, because its coverage cases and the date-format
            // branch of SetRelatedInfo call into this state.
            _xm8State = xm8State;
            _abItem = true;
            // Sets the operator, label, option lists and editor kind. The default value and group
            // stay empty, and the tooltip key stays at its enum default.
            FillPropertyInfo(id);
        }
        public PropertyInfo(IXm8State xm8State, OprType oprID, PropertyToolTip propertyToolTipID, string defaultValue, string group, CellEditorType cellType) {
            // The label is looked up from the tooltip key. No sibling collection is passed, so
            // _infos stays null.
            Initialize(xm8State, oprID, GetPropertyDescription(propertyToolTipID), propertyToolTipID, defaultValue, group, cellType, null);
        }
        public PropertyInfo(IXm8State xm8State, OprType oprID, string desc, string defaultValue, string group, CellEditorType cellType) {
            // The caller supplies the label, and the tooltip key becomes PropertyToolTip.Empty.
            Initialize(xm8State, oprID, desc, PropertyToolTip.Empty, defaultValue, group, cellType, null );
        }
        public PropertyInfo(IXm8State xm8State, OprType oprID, string desc, PropertyToolTip propertyToolTipID, string defaultValue, string group, CellEditorType cellType, PropertyInfos infos) {
            Initialize(xm8State, oprID, desc, propertyToolTipID, defaultValue, group, cellType, infos );
        }
        public PropertyInfo(IXm8State xm8State, OprType oprID, PropertyToolTip propertyToolTipID, string defaultValue, string group, CellEditorType cellType, PropertyInfos infos) {
            Initialize(xm8State, oprID, GetPropertyDescription(propertyToolTipID), propertyToolTipID, defaultValue, group, cellType, infos);
        }

        public PropertyInfo(IXm8State xm8State, OprType oprID, PropertyToolTip propertyToolTipID, string defaultValue, string group, CellEditorType cellType, Token t, PropertyInfos infos) {
            // The token is stored before Initialize so that SetRelatedInfo's OprAssociated case
            // can see it; setting it afterwards would leave that drop-down without its token
            // options.
            _token = t;
            Initialize(xm8State, oprID, GetPropertyDescription(propertyToolTipID), propertyToolTipID, defaultValue, group, cellType, infos);
        }
        #endregion

        private void Initialize(IXm8State xm8State, OprType oprID, string desc, PropertyToolTip toolTipID, string defaultValue, string group, CellEditorType cellType, PropertyInfos infos) {
            _xm8State = xm8State;
            _oprID = oprID;
            
            // Runs before DefaultValue is assigned, because the DefaultValue setter maps the
            // stored value through the lists this call fills; if the order were reversed, the
            // shown default would fall back to the raw value.
            SetRelatedInfo(_oprID);

            _desc = desc;
            DefaultValue = defaultValue;
            _group = group;
            // Replaces the editor kind SetRelatedInfo just chose with the caller's choice.
            _cellType = cellType;
            _toolTip = toolTipID;
            _infos = infos;
        }

        #region IEditableObject Members
        // Implements IEditableObject.BeginEdit.
        public void BeginEdit() {
            //IEditableObject interface implemented
        }
        // Implements IEditableObject.CancelEdit.
        public void CancelEdit() {
            //IEditableObject interface implemented
        }
        // Implements IEditableObject.EndEdit.
        public void EndEdit() {
            //IEditableObject interface implemented
        }
        #endregion

        // AB Properties
        public int ID { get { return _id; } set { _id = value;  } }

        /// <summary>
        /// Set only during construction. SetRelatedInfo works from its own argument and does not
        /// change this field.
        /// </summary>
        public OprType OprID {
            get { return _oprID; }
        }

        /// <summary>
        /// Sibling objects read this through the OprTokenList case, where only labels that begin
        /// with "TOK" become options.
        /// </summary>
        public string Desc {
            get {
                return _desc;
            }
            set { _desc = value; }
        }

        public string DefaultValue {
            get { return _defaultValue; }
            // Example with OprBool: assigning "1" makes the shown default RS.REP_UI_TRUE; a value
            // that matches no option is shown as it is.
            set {
            _defaultValue = value;
            // Set _defaultDisplayValue since it is not received from db
            SetDefaultDisplayValue();
            }
        }

        // if this value is from optionDisplayList  instead of optionValueList? then convert it to 
        // actual values from optionValueList first
        public string DefaultDisplayValue {
            get { return _defaultDisplayValue; }
            set {
                // Keeps the text exactly as given and derives the stored value from it. For
                // OprIterativeSecBool, RS.REP_UI_TRUE_FILL_PAGE yields "2", while text found in no
                // list is stored unchanged.
                _defaultDisplayValue = value;
                _defaultValue = GetActualValue(value);
            }
         }

        public CellEditorType CellType {
            // No setter, so outside code reads but cannot change the editor kind that the
            // constructors settled.
            get { return _cellType; }
        }

        public string Group {
            get { return _group; }
            set { _group = value;}
        }

        public List<string> OptionDisplayList {
            // Returns the live list rather than a copy. SetRelatedInfo clears and refills this
            // same object, so a caller holding the reference sees the new options after a rebuild.
            get { return _optionDisplayList; }
        }

        public List<string> OptionValueList {
            get { return _optionValueList; }
        }

        // tells wheter this property is read only or not
        public bool ReadOnly {
            get { return _readOnly; }
            set { _readOnly = value; }
        }
        // tells whether this is an AB property or not
        public bool IsABItem {
            get {
                // Fixed at construction: true for objects built from an A/B id, false otherwise.
                return _abItem;
            }
        }
        public string NodePath {
            get { return _nodePath; }
            set { _nodePath = value; }
        }
        public string DataPath {
            get { return _dataPath; }
            set { _dataPath = value; }
        }

        public TokenType TokType {
            get { return _tokType; }
            set { _tokType = value; }
        }
        public PropertyToolTip PropertyToolTipID {
            // No setter. For objects built from an A/B id it keeps the enum default.
            get { return _toolTip; }

        }
        public string EvalParentDataPath {
            get { return _evalParentDataPath; }
            set { _evalParentDataPath = value; }
        }

        /// <summary>
        /// GetActualValue returns the actual value in its type (8, 5,...)
        /// </summary>
        /// <param name="str"> optiondisplay that selected </param>
        /// <returns> the option value in string </returns>
        public string GetActualValue(string str) {
            // With no value list the option text already is the stored value, so the input comes
            // back unchanged. This covers free-text operators and display-only lists such as
            // OprAlignment.
            if (_optionValueList.Count == 0)
                return str;                      // The OptionDisplayList have the same value as the option value list no need to convert
            else {
                // Linear, case-sensitive search; the first display entry that matches wins, and
                // its index selects the value. Each SetRelatedInfo case that fills both lists
                // gives them the same length, so that index is valid for those lists. Example:
                // OprOP with "NON_OP" returns "390".
                for (int i = 0; i < _optionDisplayList.Count; i++) {
                    if (str == _optionDisplayList[i])
                        return _optionValueList[i];
                }
                // Text that is not among the options, such as a value typed by hand, is returned
                // as is rather than rejected.
                return str;
            }
        }
        // Sets _defaultDisplayValue from a given _defaultValue
        private void SetDefaultDisplayValue() {
            // Works in the opposite direction to GetActualValue: when there is no value list, the
            // shown default equals the stored default.
            if (_optionValueList.Count == 0) {
                _defaultDisplayValue = _defaultValue;
            }
            else {                
                if (_optionDisplayList.Count != 0) {
                    // Searches the stored values and shows the display entry at the same index.
                    // Example: OprNegativeSymbol with "()" shows "(123.10)".
                    for (int i = 0; i < _optionValueList.Count; i++) {
                        if (_defaultValue == _optionValueList[i]) {
                            _defaultDisplayValue = _optionDisplayList[i];
                            // Returning here keeps the assignments after the loop from replacing
                            // the matched display text.
                            return;
                        }
                    } 
                    _defaultDisplayValue = _desc;
                }
                // When no stored value matches, or the display list is empty, the stored default
                // is shown as it is.
                _defaultDisplayValue = _defaultValue;
            }
        }

        /// <summary>
        /// <para> 
        /// This routine should be called outside of the FillPropertyInfo for row selection 
        /// based on the operator. The FillPropertyInfo does not set the RelatedInfo</para>
        /// <para> 
        /// Sets What row is and which cell editor is choosen when focus is on specific cell
        /// </para>
        /// </summary>
        /// <param name="oprID"></param>
        public void SetRelatedInfo(OprType oprID) {            
            // Both lists are cleared first, so calling this again with another operator replaces
            // the options instead of appending to the old ones.
            _optionDisplayList.Clear();
            _optionValueList.Clear();

            // Cases that add only display entries leave the value list empty, which makes
            // GetActualValue store the shown text. Every case that adds to both lists adds equal
            // counts in matching order.
            switch (oprID) {
                case OprType.OprActivity:
                    // Display-only, so the chosen symbol itself is what gets stored.
                    _optionDisplayList.AddRange(new string[] { "&", "+", "-", "*" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprAlignment:
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_CENTER, RS.REP_UI_PROP_LEFT, RS.REP_UI_PROP_RIGHT });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprBool:
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_TRUE, RS.REP_UI_FALSE });
                    // The stored values stay the same whichever localized words the resources
                    // show.
                    _optionValueList.AddRange(new string[] { "1", "0" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprBoolAll:
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_TRUE, RS.REP_UI_FALSE, "*" });
                    _optionValueList.AddRange(new string[] { "1", "0", "*" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprBorderStyle:
                    // This case sets no editor kind, so _cellType keeps whatever it held before
                    // this call.
                    _optionDisplayList.AddRange(new string[] {RS.REP_UI_PROP_BORDER_STYLE_DASH,RS.REP_UI_PROP_BORDER_STYLE_DASHDOT,RS.REP_UI_PROP_BORDER_STYLE_DASHDOTDOT,
					                RS.REP_UI_PROP_BORDER_STYLE_DOT,RS.REP_UI_PROP_BORDER_STYLE_SOLID});
                    _optionValueList.AddRange(new string[] { "1", "2", "3", "4", "5" });
                    break;

                case OprType.OprCoverage:
                    // One wildcard option, shown and stored as "*".
                    _optionDisplayList.AddRange(new string[] { "*"});
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprNegativeSymbol:
                    // Each entry shows a sample number in one style, and the stored value is that
                    // style's marker; for example "(123.10)" stores "()".
                    _optionDisplayList.AddRange(new string[] { "-123.10", "(123.10)", "<123.10>"});
                    _optionValueList.AddRange(new string[] { "-123.10", "()", "<>" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprOP:
                    _optionDisplayList.AddRange(new string[] { "OP", "NON_OP", "*"});
                    // Numeric strings are stored at the same index as each shown label, and "*"
                    // maps to itself.
                    _optionValueList.AddRange(new string[] { "389", "390", "*" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprProfile:
                    // No options are listed here; only the editor kind changes.
                    _cellType = CellEditorType.ButtonEdit;
                    break;

                case OprType.OprRepairBy:
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_CONTRACTOR, RS.REP_UI_PROP_HOMEOWNER, "*"});
                    _optionValueList.AddRange(new string[] { "33", "109", "*" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprSubTotal:
                    // Twenty labels pair in order with twenty stored codes. For example, the third
                    // label, RS.REP_UI_PROP_LABOR_BASE, stores "473".
                    _optionDisplayList.AddRange(new string[] { 
					    RS.REP_UI_PROP_SUBTOTAL, RS.REP_UI_PROP_LABOR, RS.REP_UI_PROP_LABOR_BASE,
					    RS.REP_UI_PROP_LABOR_BURDEN, RS.REP_UI_PROP_LABOR_OVERHEAD, RS.REP_UI_PROP_MATERIAL,
					    RS.REP_UI_PROP_CONTRACTOR_SUPPLIED_MAT, RS.REP_UI_PROP_NON_CONTRACTOR, RS.REP_UI_PROP_EQUIPMENT,
					    RS.REP_UI_PROP_SOFT_COSTS, RS.REP_UI_PROP_MARKET_CONDITIONS, 
					    RS.REP_UI_PROP_HOMEOWNER_ADJ, RS.REP_UI_PROP_OVERHEAD_BASE, RS.REP_UI_PROP_OVERHEAD,
					    RS.REP_UI_PROP_PROFIT_BASE, RS.REP_UI_PROP_PROFIT, RS.REP_UI_PROP_MARGIN_BASE, RS.REP_UI_PROP_MARGIN, 
					    RS.REP_UI_PROP_MARKUP_BASE, RS.REP_UI_PROP_MARKUP});
                    _optionValueList.AddRange(new string[]  { "194", "126", "473", "474", "475", "135", "386",
										                "387", "84", "190", "496", "477", "478", "150", "479", "159", "629", "627", "630", "628"});
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprText:
                    _cellType = CellEditorType.TextEdit;
                    break;

                case OprType.OprDecimal:
                    _cellType = CellEditorType.DecimalEdit;
                    break;

                case OprType.OprValType:
                    // "DEPREC" is shown as a literal rather than a resource string, and it stores
                    // "168".
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_RCV, "DEPREC"});
                    _optionValueList.AddRange(new string[] { "167", "168" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprWrapStyle:
                    // Display-only, so the chosen localized label is itself the stored value.
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_NO_WRAPPING, RS.REP_UI_PROP_CHOP, RS.REP_UI_PROP_WRAP });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprTimeFormat:

                    // The first two entries are resource strings and the other four are literal
                    // keys. With no value list, each shown entry is what gets stored.
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_SHORT_TIME_FORMAT, 
					    RS.REP_UI_PROP_LONG_TIME_FORMAT, "HH_MM_AMPM", "HH_MM_SS_AMPM", "HH_MM_24HR", "HH_MM_SS_24HR" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprDateFormat:
                    // Fallback examples, used when the state has no culture code.
                    string shortDate = "7/4/2003";
                    string longDate = "Friday, July 4, 2003";
                    // Formats a fixed date in the state's culture so that the first two entries
                    // show that culture's short and long date patterns.
                    if (!string.IsNullOrEmpty(_xm8State.CultureCode)) {
                        // The current culture is captured before the switch and restored after
                        // formatting, so the rest of the application keeps its culture.
                        System.Globalization.CultureInfo oldCi = Core.Sys.Cultures.CurrentInfo;
                        Core.Sys.Cultures.Current = _xm8State.CultureCode;
                        DateTime dt = new DateTime(2003, 7, 4); //set a date for english friendly display examples in the estimate style dropdown.
                        shortDate = dt.ToShortDateString();
                        longDate = dt.ToLongDateString();

                        Core.Sys.Cultures.CurrentInfo = oldCi; //reset app culture.
                    }
                    
                    // Shown entries are sample dates and stored entries are format keys, nine of
                    // each in matching order; for example "07/04/03" stores
                    // "MM_DD_YY_SLASH_SEPERATED".
                    _optionDisplayList.AddRange(new string[] { shortDate, longDate, "07/04/2003", "07/04/03", "04/07/2003", "04/07/03", "04", "July, 2003", "July 04, 2003" });
                    _optionValueList.AddRange(new string[] { RS.REP_UI_PROP_SHORT_DATE, RS.REP_UI_PROP_LONG_DATE, "MM_DD_YYYY_SLASH_SEPERATED", "MM_DD_YY_SLASH_SEPERATED",
										                "DD_MM_YYYY_SLASH_SEPERATED", "DD_MM_YY_SLASH_SEPERATED", "DD", "TEXT_MONTH_COMMA_YYYY", "TEXT_MONTH_DD_YYYY"});
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprDirection:
                    // Display-only: the shown direction label is stored as is.
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_HORIZ, RS.REP_UI_PROP_VERT });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprMarkType:
                    _optionDisplayList.AddRange(new string[] { "X", RS.REP_UI_PROP_CHECKMARK });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprNoneMarkType:
                    // Same as OprMarkType, but with a leading none entry.
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_NONE, "X", RS.REP_UI_PROP_CHECKMARK });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprSizeMode:
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_NORMAL, RS.REP_UI_PROP_STRETCH_IMAGE, RS.REP_UI_PROP_AUTO_SIZE, RS.REP_UI_PROP_CENTER_IMG });
                    _cellType = CellEditorType.ComboBox;                    
                    break;

                case OprType.OprImageAlign:
                    // Reuses the same NORMAL resource label as OprSizeMode.
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_NORMAL, RS.REP_UI_PROP_TOP });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprAssociated:
                    // Only a LabelToken yields options here; any other token, or none, leaves both
                    // lists empty and the editor kind unchanged.
                    if (_token is LabelToken) {
                        LabelToken t = (LabelToken)_token;
                        // The none entry goes in before sorting and only the selectable tokens are
                        // reordered, so it always stays first.
                        _optionDisplayList.Add(Core.Data.Strings.NoneString);
                        if (t.SelectableTokens != null){
                            // Reorders the token's own list in place, so the token keeps the new
                            // order after this call returns.
                            AlphabetizeLabelTokenList(t.SelectableTokens);
                            // Each shown entry is the token's Description, while label tokens are
                            // sorted by their culture text, so the shown strings need not appear
                            // in their own alphabetical order.
                            for (int i = 0; i < t.SelectableTokens.Count; i++)
                                _optionDisplayList.Add(t.SelectableTokens[i].Description);
                        }
                        _cellType = CellEditorType.ComboBox;
                    }
                    break;

                case OprType.OprItemCnt:
                    // Two localized labels that store "652" and "651" in that order.
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_PROP_ROOM_ITEM_COUNT, RS.REP_UI_PROP_EST_ITEM_COUNT });
                    _optionValueList.AddRange(new string[] { "652", "651" });
                    _cellType = CellEditorType.ComboBox;
                    break;

                case OprType.OprTokenList:
                    // Builds choices from sibling properties whose labels start with "TOK". With
                    // no sibling collection, only the editor kind is set.
                    if (_infos != null)
                        for (int i = 0; i < _infos.Count; i++) {
                            if (_infos[i].Desc.StartsWith("TOK"))
                                _optionDisplayList.Add(_infos[i].Desc);
                        }
                    _cellType = CellEditorType.ButtonEditAppend;
                    break;

                case OprType.OprAllTokenList:
                    // No options; only the editor kind is set.
                    _cellType = CellEditorType.DoubleButtonEdit;
                    break;

                case OprType.OprIterativeSecBool:
                    // Adds a third state to the plain boolean, which stores "2".
                    _optionDisplayList.AddRange(new string[] { RS.REP_UI_TRUE, RS.REP_UI_FALSE, RS.REP_UI_TRUE_FILL_PAGE });
                    _optionValueList.AddRange(new string[] { "1", "0", "2"});     
                    _cellType = CellEditorType.ComboBox;               
                    break;
                case OprType.OprPageFooter:
                case OprType.OprPageHeader:
                    // Header and footer rows get a combo box, but no options are added here.
                    _cellType = CellEditorType.ComboBox;
                    break;

                //Reason : To provide a multi-select drop-down for the property Do Not Wrap-On
                case OprType.OprDoNotWrapOn:
                    // Only the editor kind is set here; the existing reason comment explains why.
                    _cellType = CellEditorType.ButtonEdit;
                    break;

                // These operators add no options and keep whatever editor kind _cellType already
                // held.
                case OprType.OprColor:
                case OprType.OprDialogFont:
                case OprType.OprDialogPercentageOf:
                case OprType.OprDialogOpen:
                case OprType.OprExternalPdfDialogOpen:
                    break;

                default:
                    // In the cell editor class the processor should be defined with this task
                    break;
            }
        }
        void AlphabetizeLabelTokenList(List<Token> list){
            // A null list is ignored, and an empty or single-entry list passes through unchanged.
            if (list != null){
                int len = list.Count;
                // For every i and every j except the last index, entries i and j swap when the key
                // at i compares lower than the key at j; the work grows with the square of the
                // length. Example: keys ["b","a"] swap at i=1, j=0 to give ["a","b"].
                for (int i = 0; i < len; i++){
                    for (int j = 0; j < (len-1); j++){
                        string strI, strJ;
                        // Checks the exact runtime type name, so a subclass of LabelToken with
                        // another name is keyed by its Description instead.
                        if (list[i].GetType().Name.CompareTo("LabelToken") == 0) {
                            LabelToken tokenI = (LabelToken)list[i];
                            // Label tokens are keyed by their text in the state's culture.
                            strI = tokenI.GetText(_xm8State.CultureCode);
                        }
                        else {
                            Token tokenI = list[i];
                            strI = tokenI.Description;
                        }

                        if (list[j].GetType().Name.CompareTo("LabelToken") == 0) {
                            LabelToken tokenJ = (LabelToken)list[j];
                            strJ = tokenJ.GetText(_xm8State.CultureCode);
                        } else { 
                            Token tokenJ = list[j];
                            strJ = tokenJ.Description;
                        }

                        // string.Compare without options is culture-sensitive and case-sensitive
                        // under the current culture.
                        if (string.Compare(strI, strJ) < 0) {
                            Token temp = list[i];
                            list[i] = list[j];
                            list[j] = temp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a key to longer explanatory resource text for the tooltip. Keys with no case, plus
        /// CustomSection and PlaceHolder, give an empty string.
        /// </summary>
        public static string GetPropertyToolTip(PropertyToolTip tips) {
            switch (tips) {
                case (PropertyToolTip.BorderColor): return RS.REP_UI_PROP_DESC_BORDER_COLOR;
                case (PropertyToolTip.BorderStyle): return RS.REP_UI_PROP_DESC_BORDER_STYLE ;
                case (PropertyToolTip.DrawBorder): return RS.REP_UI_PROP_DESC_DRAW_BORDER;
                case (PropertyToolTip.BorderWidth): return RS.REP_UI_PROP_DESC_BORDER_WIDTH ;
                case (PropertyToolTip.TokenFont): return RS.REP_UI_PROP_DESC_TOKEN_FONT;
                case (PropertyToolTip.SectionFont): return RS.REP_UI_PROP_DESC_SECTION_FONT ;
                case (PropertyToolTip.FontColor): return RS.REP_UI_PROP_DESC_FONT_COLOR ;
                case (PropertyToolTip.Text): return RS.REP_UI_PROP_DESC_TEXT;
                case (PropertyToolTip.CurrencySym): return RS.REP_UI_PROP_DESC_CURRENCY_SYM ;
                case (PropertyToolTip.DecimalPlaces): return RS.REP_UI_PROP_DESC_DECIMAL_PLACES ;
                case (PropertyToolTip.StripTrailingZeros): return RS.REP_UI_PROP_DESC_STRIP_TRAILING_ZEROS ;
                case (PropertyToolTip.SymForNegative): return RS.REP_UI_PROP_DESC_NEG_SYM ;
                case (PropertyToolTip.UseCommas): return RS.REP_UI_PROP_DESC_USE_COMMAS;
                case (PropertyToolTip.PercentageSym): return RS.REP_UI_PROP_DESC_PERC_SYM;
                case (PropertyToolTip.PreAppendSym): return RS.REP_UI_PROP_DESC_PRE_APPEND_SYM ;
                case (PropertyToolTip.PostAppendSym): return RS.REP_UI_PROP_DESC_POST_APPEND_SYM ;
                case (PropertyToolTip.Description): return RS.REP_UI_PROP_DESC_DESC ;
                case (PropertyToolTip.Type): return RS.REP_UI_PROP_DESC_TYPE ;
                case (PropertyToolTip.Aligment): return RS.REP_UI_PROP_DESC_ALIGNMENT;
                case (PropertyToolTip.ForceUpperCase): return RS.REP_UI_PROP_DESC_FORCE_UPPER;
                // Uses the same resource as this key's short label in GetPropertyDescription.
                case (PropertyToolTip.PrintAsBarcode): return RS.REP_UI_PROP_PRINT_BARCODE ;
                case (PropertyToolTip.WrappingStyle): return RS.REP_UI_PROP_DESC_WRAP_STYLE;
                case (PropertyToolTip.TextFormatted): return RS.REP_UI_PROP_DESC_TEXT_FORMATTED ;
                case (PropertyToolTip.GroupID): return RS.REP_UI_PROP_DESC_GROUP_ID ;
                case (PropertyToolTip.TreatAsData): return RS.REP_UI_PROP_DESC_TREAT_AS_DATA;
                case (PropertyToolTip.BackgroundColor): return RS.REP_UI_PROP_DESC_TOK_BG_COLOR ;
                case (PropertyToolTip.Left): return RS.REP_UI_PROP_DESC_LEFT;
                case (PropertyToolTip.Right): return RS.REP_UI_PROP_DESC_RIGHT;
                case (PropertyToolTip.Top): return RS.REP_UI_PROP_DESC_TOP;
                case (PropertyToolTip.Height): return RS.REP_UI_PROP_DESC_HEIGHT;
                case (PropertyToolTip.Width): return RS.REP_UI_PROP_DESC_WIDTH;
                case (PropertyToolTip.PrintOnAssociatedTok): return RS.REP_UI_PROP_DESC_PRINT_ON_ASSOC_TOK;
                case (PropertyToolTip.PrintOnlyIf): return RS.REP_UI_PROP_DESC_PRINT_ONLY_IF;
                case (PropertyToolTip.KeepTogether): return RS.REP_UI_PROP_DESC_KEEP_TOGETHER;
                case (PropertyToolTip.SuppressIfEmpty): return RS.REP_UI_PROP_DESC_SUPPRESS_IF_EMPTY;
                case (PropertyToolTip.SizeToContent): return RS.REP_UI_PROP_DESC_SIZE_TO_CONTENTS;
                case (PropertyToolTip.PageBreakBefore): return RS.REP_UI_PROP_DESC_PAGE_BREAK_BEFORE;
                case (PropertyToolTip.PageBreakAfter): return RS.REP_UI_PROP_DESC_PAGE_BREAK_AFTER;
                case (PropertyToolTip.PrintIfEmpty): return RS.REP_UI_PROP_DESC_PRINT_IF_EMPTY;
                case (PropertyToolTip.PrintIfZero): return RS.REP_UI_PROP_DESC_PRINT_IF_ZERO;
                case (PropertyToolTip.Image): return RS.REP_UI_PROP_DESC_IMAGE;
                case (PropertyToolTip.LineColor): return RS.REP_UI_PROP_DESC_LINE_COLOR;
                case (PropertyToolTip.LineDirection): return RS.REP_UI_PROP_DESC_LINE_DIRECTION;
                case (PropertyToolTip.LineThickness): return RS.REP_UI_PROP_DESC_LINE_THICKNESS;
                case (PropertyToolTip.FillSection): return RS.REP_UI_PROP_DESC_FILL_SECTION;
                case (PropertyToolTip.CheckColor): return RS.REP_UI_PROP_DESC_CHECK_COLOR;
                case (PropertyToolTip.MarkType): return RS.REP_UI_PROP_DESC_MARK_TYPE;
                case (PropertyToolTip.ReverseValue): return RS.REP_UI_PROP_DESC_REVERSE_VALUE;
                case (PropertyToolTip.SizeMode): return RS.REP_UI_PROP_DESC_SIZE_MODE;
                case (PropertyToolTip.PrintTimeFormat): return RS.REP_UI_PROP_DESC_PRINT_TIME_FORMAT;
                case (PropertyToolTip.PrintDateFormat): return RS.REP_UI_PROP_DESC_PRINT_DATE_FORMAT;
                case (PropertyToolTip.PrintTimeFirst): return RS.REP_UI_PROP_DESC_PRINT_TIME_FIRST;
                case (PropertyToolTip.PercentageOf): return RS.REP_UI_PROP_DESC_PERC_OF;
                case (PropertyToolTip.CustomSection): return "";
                case (PropertyToolTip.Customizable): return RS.REP_UI_PROP_DESC_CUSTOMIZABLE;
                case (PropertyToolTip.Name): return RS.REP_UI_PROP_DESC_NAME;
                case (PropertyToolTip.DataPath): return RS.REP_UI_PROP_DESC_DATAPATH;
                case (PropertyToolTip.IsIterativeHorizontal): return RS.REP_UI_PROP_DESC_IS_HORIZ_ITER;
                case (PropertyToolTip.IsIterative): return RS.REP_UI_PROP_DESC_IS_ITER;
                case (PropertyToolTip.Help): return RS.REP_UI_PROP_DESC_HELP;
                case (PropertyToolTip.NotVisibleOnProd): return RS.REP_UI_PROP_NOT_VIS_PROD;
                case (PropertyToolTip.ShowOnUI): return RS.REP_UI_PROP_DESC_SHOW_ON_UI;
                case (PropertyToolTip.PlaceHolder): return "";
                case (PropertyToolTip.IncludeProfiles): return RS.REP_UI_PROP_DESC_INCLUDE_PROFILES;
                case (PropertyToolTip.PrintOnlyToken): return RS.REP_UI_PROP_DESC_PRINT_ONLY_TOKEN;
                case (PropertyToolTip.BoldOnlyIf): return RS.REP_UI_PROP_DESC_BOLD_ONLY_IF;
                case (PropertyToolTip.UnderlineOnlyIf): return RS.REP_UI_PROP_DESC_UNDERLINE_ONLY_IF;
                case (PropertyToolTip.IsVariation): return RS.REP_UI_PROP_DESC_IS_VARIATION;
                case (PropertyToolTip.IsEBRCB): return RS.REP_UI_PROP_DESC_IS_EBRCB;
                case (PropertyToolTip.IsValuationOnly): return RS.REP_UI_PROP_DESC_IS_VAL_ONLY;
                case (PropertyToolTip.IsEstimateOnly): return RS.REP_UI_PROP_DESC_IS_EST_ONLY;
                case (PropertyToolTip.TableContent): return RS.REP_UI_PROP_DESC_TABLE_CONTENT;
                case (PropertyToolTip.PrintSectionHeaderEachIteration): return RS.REP_UI_PROP_DESC_PRINT_SEC_HEADER_EACH_ITER;
                case (PropertyToolTip.PrintSectionHeaderFirstIteration): return RS.REP_UI_PROP_DESC_PRINT_SEC_HEADER_FIRST_ITER;
                case (PropertyToolTip.PageHeader): return RS.REP_UI_PROP_DESC_PAGE_HEADER;
                case (PropertyToolTip.PageFooter): return RS.REP_UI_PROP_DESC_PAGE_FOOTER;
                case (PropertyToolTip.SuppressWithLetterhead): return RS.REP_UI_PROP_DESC_SUPPRESS_W_LETTERHEAD;
                case (PropertyToolTip.IsProjComparison): return RS.REP_UI_PROP_DESC_IS_PROJ_COMP;
                case (PropertyToolTip.ExternalPDF): return RS.REP_UI_PROP_DESC_EMBEDDED_PDF;
                case (PropertyToolTip.DoNotWrapOn): return RS.REP_UI_PROP_DESC_DO_NOT_WRAP_ON;
                default: return "";


            }
        }

        /// <summary>
        /// Maps a key to the short label shown in the grid; the constructors that take no explicit
        /// description call this. PropertyToolTip.Empty and any other key without a case give an
        /// empty label.
        /// </summary>
        static string GetPropertyDescription(PropertyToolTip tipID) {
            switch (tipID){
                case (PropertyToolTip.BorderColor): return RS.REP_UI_PROP_BORDER_COLOR;
                case (PropertyToolTip.BorderStyle): return RS.REP_UI_PROP_BORDER_STYLE ;
                case (PropertyToolTip.DrawBorder): return RS.REP_UI_PROP_DRAW_BORDER;
                case (PropertyToolTip.BorderWidth): return RS.REP_UI_PROP_BORDER_WIDTH ;
                // The two font keys share one label; GetPropertyToolTip gives each its own
                // tooltip.
                case (PropertyToolTip.TokenFont): case (PropertyToolTip.SectionFont): return RS.REP_UI_PROP_FONT;
                case (PropertyToolTip.FontColor): return RS.REP_UI_PROP_FONT_COLOR ;
                case (PropertyToolTip.Text): return RS.REP_UI_PROP_TEXT;
                case (PropertyToolTip.CurrencySym): return RS.REP_UI_PROP_CURRENCY_SYMBOL ;
                case (PropertyToolTip.DecimalPlaces): return RS.REP_UI_PROP_DECIMAL_PLACES ;
                case (PropertyToolTip.StripTrailingZeros): return RS.REP_UI_PROP_STRIP_TRAILING_ZEROS ;
                case (PropertyToolTip.SymForNegative): return RS.REP_UI_PROP_NEGATIVE_SYMBOL ;
                case (PropertyToolTip.UseCommas): return RS.REP_UI_PROP_USE_COMMAS;
                case (PropertyToolTip.PercentageSym): return RS.REP_UI_PROP_PERCT_SYM;
                case (PropertyToolTip.PreAppendSym): return RS.REP_UI_PROP_PRE_APPEND ;
                case (PropertyToolTip.PostAppendSym): return RS.REP_UI_PROP_POST_APPEND ;
                case (PropertyToolTip.Description): return RS.REP_UI_PROP_DESCRIPTION ;
                case (PropertyToolTip.Type): return RS.REP_UI_PROP_TYPE ;
                case (PropertyToolTip.Aligment): return RS.REP_UI_PROP_ALIGNMENT;
                case (PropertyToolTip.ForceUpperCase): return RS.REP_UI_PROP_FORCE_UPPER;
                case (PropertyToolTip.PrintAsBarcode): return RS.REP_UI_PROP_PRINT_BARCODE ;
                case (PropertyToolTip.WrappingStyle): return RS.REP_UI_PROP_WRAP_STYLE;
                case (PropertyToolTip.TextFormatted): return RS.REP_UI_PROP_TEXT_FORMATTED ;
                case (PropertyToolTip.GroupID): return RS.REP_UI_PROP_GROUP_ID ;
                case (PropertyToolTip.TreatAsData): return RS.REP_UI_PROP_TREAT_AS_DATA;
                case (PropertyToolTip.BackgroundColor): return RS.REP_UI_PROP_BG_COLOR ;
                case (PropertyToolTip.Left): return RS.REP_UI_PROP_LEFT;
                case (PropertyToolTip.Right): return RS.REP_UI_PROP_RIGHT;
                case (PropertyToolTip.Top): return RS.REP_UI_PROP_TOP;
                case (PropertyToolTip.Height): return RS.REP_UI_PROP_HEIGHT;
                case (PropertyToolTip.Width): return RS.REP_UI_PROP_WIDTH;
                case (PropertyToolTip.PrintOnAssociatedTok): return RS.REP_UI_PROP_PRINT_ON_ASSOC;
                case (PropertyToolTip.PrintOnlyIf): return RS.REP_UI_PROP_PRINT_ONLY_IF;
                case (PropertyToolTip.KeepTogether): return RS.REP_UI_PROP_KEEP_TOGETHER;
                case (PropertyToolTip.SuppressIfEmpty): return RS.REP_UI_PROP_SUPPRESS_IF_EMPTY;
                case (PropertyToolTip.SizeToContent): return RS.REP_UI_PROP_SIZE_TO_CONTENTS;
                case (PropertyToolTip.PageBreakBefore): return RS.REP_UI_PROP_PB_BEFORE;
                case (PropertyToolTip.PageBreakAfter): return RS.REP_UI_PROP_PB_AFTER;
                case (PropertyToolTip.PrintIfEmpty): return RS.REP_UI_PROP_PRINT_IF_EMPTY;
                case (PropertyToolTip.PrintIfZero): return RS.REP_UI_PROP_PRINT_IF_ZERO;
                case (PropertyToolTip.Image): return RS.REP_UI_PROP_IMAGE;
                case (PropertyToolTip.LineColor): return RS.REP_UI_PROP_LINE_COLOR;
                case (PropertyToolTip.LineDirection): return RS.REP_UI_PROP_LINE_DIRECTION;
                case (PropertyToolTip.LineThickness): return RS.REP_UI_PROP_LINE_THICKNESS;
                case (PropertyToolTip.FillSection): return RS.REP_UI_PROP_FILL_SECTION;
                case (PropertyToolTip.CheckColor): return RS.REP_UI_PROP_CHECK_COLOR;
                case (PropertyToolTip.MarkType): return RS.REP_UI_PROP_MARK_TYPE;
                case (PropertyToolTip.ReverseValue): return RS.REP_UI_PROP_REVERSE_VALUE;
                case (PropertyToolTip.SizeMode): return RS.REP_UI_PROP_SIZE_MODE;
                case (PropertyToolTip.PrintTimeFormat): return RS.REP_UI_PROP_PRINT_TIME_FORMAT;
                case (PropertyToolTip.PrintDateFormat): return RS.REP_UI_PROP_PRINT_DATE_FORMAT;
                case (PropertyToolTip.PrintTimeFirst): return RS.REP_UI_PROP_PRINT_TIME_FIRST;
                case (PropertyToolTip.PercentageOf): return RS.REP_UI_PROP_PERCENTAGE_OF;
                case (PropertyToolTip.CustomSection): return RS.REP_UI_PROP_CUSTOM_SECTION;
                case (PropertyToolTip.Customizable): return RS.REP_UI_PROP_CUSTOMIZABLE;
                case (PropertyToolTip.Name): return RS.REP_UI_PROP_NAME;
                case (PropertyToolTip.DataPath): return RS.REP_UI_PROP_DATA_PATH;
                case (PropertyToolTip.IsIterativeHorizontal): return RS.REP_UI_PROP_HORIZ_ITER;
                case (PropertyToolTip.IsIterative): return RS.REP_UI_PROP_IS_ITER;
                case (PropertyToolTip.Help): return RS.REP_UI_PROP_YOUR_HELP;
                case (PropertyToolTip.NotVisibleOnProd): return RS.REP_UI_PROP_NOT_VISIBLE;
                case (PropertyToolTip.ShowOnUI): return RS.REP_UI_PROP_SHOW_ON_UI;
                case (PropertyToolTip.PlaceHolder): return RS.REP_UI_PROP_PLACE_HOLDER;
                case (PropertyToolTip.IncludeProfiles): return RS.REP_UI_PROP_INCLUDE_PROFILES;
                case (PropertyToolTip.PrintOnlyToken): return RS.REP_UI_PROP_PRINT_ONLY_TOKEN;
                case (PropertyToolTip.BoldOnlyIf): return RS.REP_UI_PROP_BOLD_ONLY_IF;
                case (PropertyToolTip.UnderlineOnlyIf): return RS.REP_UI_PROP_UNDERLINE_ONLY_IF;
                // SuppressFooter, SuppressHeader, MainProgress, ImageAlign and RightDock have
                // labels here but no case in GetPropertyToolTip, so their tooltips are empty.
                case (PropertyToolTip.SuppressFooter): return RS.REP_UI_PROP_SUPPRESS_FOOTER;
                case (PropertyToolTip.SuppressHeader): return RS.REP_UI_PROP_SUPPRESS_HEADER;
                case (PropertyToolTip.IsVariation): return RS.REP_UI_PROP_IS_VARIATION;
                case (PropertyToolTip.IsEBRCB): return RS.REP_UI_PROP_IS_EBRCB;
                case (PropertyToolTip.IsValuationOnly): return RS.REP_UI_PROP_IS_VALUATION_ONLY;
                case (PropertyToolTip.IsEstimateOnly): return RS.REP_UI_PROP_IS_EST_ONLY;
                case (PropertyToolTip.TableContent): return RS.REP_UI_PROP_TABLE_CONTENT;
                case (PropertyToolTip.PrintSectionHeaderEachIteration): return RS.REP_UI_PROP_SEC_HEADER_EACH_ITER;
                case (PropertyToolTip.PrintSectionHeaderFirstIteration): return RS.REP_UI_PROP_SEC_HEADER_FIRST_ITER;
                case (PropertyToolTip.MainProgress):  return RS.REP_UI_PROP_MAIN_PROGRESS;
                case (PropertyToolTip.ImageAlign): return RS.REP_UI_PROP_IMAGE_ALIGN;
                case (PropertyToolTip.RightDock):  return RS.REP_UI_PROP_RIGHT_DOCK;
                // For PageHeader and PageFooter, the label uses the same resources as the tooltip.
                case (PropertyToolTip.PageHeader): return RS.REP_UI_PROP_DESC_PAGE_HEADER;
                case (PropertyToolTip.PageFooter): return RS.REP_UI_PROP_DESC_PAGE_FOOTER;
                case (PropertyToolTip.SuppressWithLetterhead): return RS.REP_UI_PROP_SUPPRESS_W_LETTERHEAD;
                case (PropertyToolTip.IsProjComparison): return RS.REP_UI_PROP_IS_PROJ_COMP;
                case (PropertyToolTip.ExternalPDF): return RS.REP_UI_PROP_EMBEDDED_PDF;
                case (PropertyToolTip.DoNotWrapOn): return RS.REP_UI_PROP_DO_NOT_WRAP_ON;
                default: return "";
            }
        }

        // Properties that are stored in the AB table
        void FillPropertyInfo(int id) {
            // Every A/B object starts as a text operator; ids with no case below keep OprText and
            // an empty label.
            _oprID = OprType.OprText;
            _id = id;
            _oprID = OprType.OprText;
            // Any int converts to ABID, so an unknown id falls into the default case instead of
            // failing.
            switch ((ABID)id) {
                case (ABID.kAB_ALL_TOKEN):
                    _oprID = OprType.OprAllTokenList;
                    // SetRelatedInfo at the end assigns this same editor kind again for
                    // OprAllTokenList.
                    _cellType = CellEditorType.DoubleButtonEdit;
                    break;

                case (ABID.kAB_COND_ACCUM_PARAM):
                    // Only the label changes here; the operator stays OprText.
                    _desc = RS.REP_UI_PROP_ACCUM_PARAM;
                    break;

                case (ABID.kAB_COND_ACTUAL_ACCUM):
                    _oprID = OprType.OprActivity;
                    _desc = RS.REP_UI_PROP_ACT_ACCUM;
                    break;

                case (ABID.kAB_COND_ADJ_COSTS):
                    _desc = RS.REP_UI_PROP_DEPREC_TYPE;
                    break;

                case (ABID.kAB_COND_ADJUST):
                    // Many total-type ids share OprSubTotal and the RS.REP_UI_PROP_TOTAL label, so
                    // they all show the same twenty-entry subtotal list.
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_ADJUST_BASE):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_ADJUST_NET):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_ADJ_ALLOW_PERC): 
                    // Set explicitly to OprText, the same value it already held.
                    _oprID = OprType.OprText;                    
                    _desc = RS.REP_UI_PROP_NUM_SALES_TAX;
                    break;

                case (ABID.kAB_COND_ADJ_ALLOW_AMT): 
                    _oprID = OprType.OprCoverage;                    
                    // The label depends on the state's availability flag; the operator and its
                    // wildcard option are the same either way.
                    _desc = _xm8State.IsAvailable(AvailableEnum.CoverageReplacedWithLimits) ? RS.REP_UI_PROP_LIMIT : RS.REP_UI_PROP_COVERAGE ; 
                    break;

                case (ABID.kAB_COND_ADJ_TAX_PERC):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_ADJ_TAX_AMT):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_ADJ_TYPE):
                    // Uses the value-type operator under the RCV label; kAB_COND_VALUE_TYPE below
                    // uses the same operator with another label.
                    _oprID = OprType.OprValType;
                    _desc = RS.REP_UI_PROP_RCV;
                    break;

                case (ABID.kAB_COND_COVERAGE):
                    // A coverage id maps to the repair-by operator and its three options.
                    _oprID = OprType.OprRepairBy;
                    _desc = RS.REP_UI_PROP_REPAIR_BY;
                    break;

                case (ABID.kAB_COND_DPREC): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_OP): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL ;
                    break;

                case (ABID.kAB_COND_VALUE_TYPE):
                    _oprID = OprType.OprValType;
                    _desc = RS.REP_UI_PROP_VALUE_TYPE;
                    break;

                case (ABID.kAB_COND_TAX): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_TOTAL): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_O_P): 
                    _oprID = OprType.OprOP;
                    _desc = RS.REP_UI_PROP_O_P;
                    break;

                case (ABID.kAB_H_PAYEE_ADDRESS):
                    _oprID = OprType.OprText;
                    _desc = RS.REP_UI_PROP_ADDRESS;
                    break;

                case (ABID.kAB_COND_EST_DATA): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_EST_NOT_SPEC_UPG):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_EST_SPEC_UPG): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_EST_TOTAL_MO):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_EST_TOTAL_MT): 
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_PROJECT):
                    // Same operator as the total ids, but with its own base label.
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_SUBTOTAL_BASE;
                    break;

                case (ABID.kAB_COND_ROOM_DATA):
                    _oprID = OprType.OprSubTotal;
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_PROFIT_BASE): _oprID = OprType.OprSubTotal; _desc = RS.REP_UI_PROP_TOTAL; break;
                case (ABID.kAB_COND_MARGIN): _oprID = OprType.OprSubTotal; _desc = RS.REP_UI_PROP_TOTAL; break;
                case (ABID.kAB_COND_MARKUP): _oprID = OprType.OprSubTotal; _desc = RS.REP_UI_PROP_TOTAL; break;
                case (ABID.kAB_COND_MARGIN_BASE): _oprID = OprType.OprSubTotal; _desc = RS.REP_UI_PROP_TOTAL; break;
                case (ABID.kAB_COND_MARKUP_BASE): _oprID = OprType.OprSubTotal; _desc = RS.REP_UI_PROP_TOTAL; break;

                case (ABID.kAB_COND_GRAND_TOTAL):
                    // Label only; the operator stays OprText.
                    _desc = RS.REP_UI_PROP_TOTAL;
                    break;

                case (ABID.kAB_COND_COV_LIMITS):
                    _oprID = OprType.OprCoverage;
                    // Mirrors kAB_COND_ADJ_ALLOW_AMT: the label depends on the same availability
                    // flag.
                    _desc = _xm8State.IsAvailable(AvailableEnum.CoverageReplacedWithLimits) ? RS.REP_UI_PROP_LIMIT : RS.REP_UI_PROP_COVERAGE;
                    break;

                // Both item-count ids share the same operator and label.
                case (ABID.kAB_COND_ACT_ICST): _oprID = OprType.OprItemCnt; _desc = RS.REP_UI_PROP_ITEM_COUNT_TYPE; break;
                case (ABID.kAB_COND_EST_ICST): _oprID = OprType.OprItemCnt; _desc = RS.REP_UI_PROP_ITEM_COUNT_TYPE; break;
                // Three-state boolean, with "*" stored as itself.
                case (ABID.kAB_COND_PAY_IF_I): _oprID = OprType.OprBoolAll; _desc = RS.REP_UI_PROP_PAY_IF_INCURRED; break;                
                default:
                    break;
            }
            // Fills the option lists and editor kind for the operator the switch settled on; _desc
            // is already set, and the default value is left empty.
            SetRelatedInfo(_oprID);
        }

    }


}
