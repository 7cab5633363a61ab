/*
 * Holds the saved settings of a lookup editor, and creates the live editor, repository item, view
 * info and painter from them. Display settings sit in plain fields; the data source, key field,
 * display field and list columns sit in a LookUpDataInfo whose change event is passed on through
 * MessageCenter. Value lookups find a row index with LookUpDataAdapter.LocateValue on one field,
 * then read another field at that index with GetValueByIndex. PopulateColumns rebuilds the columns
 * from the data source's properties, and BestFit then sizes them by measuring cell and caption
 * text.
 */
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Painters;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using System.Data;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using DevExpress.XtraEditors.Convertor;

namespace DevExpress.XtraEditors.Persistent {
	[System.ComponentModel.DesignTimeVisible(false), System.ComponentModel.ToolboxItem(false)]
	public class PersistentLookUpEdit : PersistentPopup {
		/// <summary>
		/// Starts false and is read only in AssignCore, where it works with _lastInitializer to
		/// decide whether PopupWidth and DropDownRows are copied from the sample.
		/// </summary>
		internal bool _wasUserModified;
		internal PersistentBaseEdit _lastInitializer;
		#region Events
		/// <summary>
		/// Raised by InternalGetNotInListValue with a field name and row index; the handler's Value
		/// is what that method returns.
		/// </summary>
		[Browsable(false)]
		public event GetNotInListValueEventHandler GetNotInListValue;
		#endregion
		[Browsable(false)]
		public event ProcessNewValueEventHandler ProcessNewValue;
		#region Default Properties
		/// <summary>
		/// Their starting values are set in InitializeComponent, which must match the DefaultValue
		/// attributes on the matching properties.
		/// </summary>
		bool sizeable, showLines, showHeader, showFooter, autoComplete, immediatePopup, throwExceptionOnInvalidLookUpEditValueType;
		bool caseSensitiveSearch, hotTrackRows;
		int popupWidth, dropDownRows, autoSearchColumnIndex;
		string nullString;
		#endregion
		#region Backing stores
		LookUpDataInfo lookUpData;
		#endregion
		#region LocalizationObject
		/// <summary>
		/// Reloads nullString from the active localizer whenever the localizer changes, replacing
		/// any value set through NullString. InitializeComponent never sets nullString, so it gets
		/// a value only here, through the setter, or in AssignCore.
		/// </summary>
		protected override void LocalizatorChanged(object sender, EventArgs e) {
			base.LocalizatorChanged(sender, e);
			nullString = Localizer.Active.GetLocalizedString(StringId.LookUpKeyValueIsNull);
		}
		#endregion
		/// <summary>
		/// Subscribes to lookUpData.iChanged so that changes inside the lookup data reach this
		/// editor's MessageCenter. It also points ListFields.persistent back at this instance.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.LockTextEditStyle = false;
			_wasUserModified = false;
			_lastInitializer = null;
			this.sizeable = this.showLines = this.showHeader = this.showFooter = this.autoComplete  = true;
			this.throwExceptionOnInvalidLookUpEditValueType = false;
			this.immediatePopup = false;
			this.caseSensitiveSearch = false;
			this.hotTrackRows = false;
			this.popupWidth = 150;
			this.dropDownRows = 18;
			this.autoSearchColumnIndex = 0;
			ClassNameCore = "LookUpEdit";
			this.lookUpData = new LookUpDataInfo();
			this.lookUpData.iChanged += new LookUpDataInfo.PropertyChangedHandler(this.lookUpDataChanged);
			this.lookUpData.ListFields.persistent = this;
			this.GetNotInListValue = null;
			this.ProcessNewValue = null;
		}
		/// <summary>
		/// Passes the original sender on, so subscribers see the LookUpDataInfo, not this editor,
		/// as the source.
		/// </summary>
		void lookUpDataChanged(object sender, string name) {
			this.MessageCenter.RaiseChanged(sender, name);
		}
		protected override BaseEdit CreateEditorCore() { return new LookUpEdit(this); }
		protected override RepositoryItem CreateRepositoryItemCore() { return new RepositoryItemLookUpEdit(this); }		
		/// <summary>
		/// Starts the view info on the current KeyValue so it has a value to show before any
		/// editing.
		/// </summary>
		protected override BaseEditViewInfo CreateViewInfoCore() { return new LookUpEditViewInfo(this) { EditValue = LookUpData.KeyValue }; }
		protected override PainterBaseEdit CreatePainterCore() { return new PainterLookUpEdit(); }
		/// <summary>
		/// Writes the fields directly, so the setter clamps and per-property notifications are
		/// skipped, and a single "PersistentLookUpEditAssign" change is raised instead. The event
		/// delegates are copied as well, so both instances end up calling the same handlers.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentLookUpEdit s = sample as PersistentLookUpEdit;
			if(s != null) {
				this.sizeable = s.Sizeable;
				this.showLines = s.ShowLines;
				this.showHeader = s.ShowHeader;
				this.showFooter = s.ShowFooter;
				this.autoComplete = s.AutoComplete;
				this.caseSensitiveSearch = s.CaseSensitiveSearch;
				this.hotTrackRows = s.HotTrackRows;
				this.throwExceptionOnInvalidLookUpEditValueType = s.ThrowExceptionOnInvalidLookUpEditValueType;
				this.immediatePopup = s.ImmediatePopup;
				this.nullString = s.NullString;
				this.autoSearchColumnIndex = s.AutoSearchColumnIndex;
				this.GetNotInListValue = s.GetNotInListValue;
				this.ProcessNewValue = s.ProcessNewValue;
				// If the first assign comes from sample A, this is true. If A is assigned again
				// after _wasUserModified has become true, it is false, and the current popup width
				// and row count are kept. If sample B is assigned, it is true again. LookUpData
				// gets the same flag.
				bool fromSample = !this._wasUserModified || (object)this._lastInitializer != (object)s;
				if(fromSample) {
					this.popupWidth = s.PopupWidth;
					this.dropDownRows = s.DropDownRows;
				}
				lookUpData.Assign(s.LookUpData, fromSample);
				this.MessageCenter.RaiseChanged(this, "PersistentLookUpEditAssign");
			}
			// This runs even when the sample is not a PersistentLookUpEdit, and then it stores
			// null.
			this._lastInitializer = s;
			return true;
		}
		#region Properties
		[DefaultValue(true), Localizable(true)]
		public virtual bool Sizeable {
			get{ return sizeable; }
			set {
				if(sizeable != value){
					sizeable = value;
					this.MessageCenter.RaiseChanged(this, "Sizeable");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public virtual bool ShowLines {
			get{ return showLines; }
			set {
				if(showLines != value){
					showLines = value;
					this.MessageCenter.RaiseChanged(this, "ShowLines");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public virtual bool ShowHeader {
			get{ return showHeader; }
			set {
				if(ShowHeader != value){
					showHeader = value;
					this.MessageCenter.RaiseChanged(this, "ShowHeader");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public virtual bool ShowFooter {
			get{ return showFooter; }
			set {
				if(ShowFooter != value){
					showFooter = value;
					this.MessageCenter.RaiseChanged(this, "ShowFooter");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public virtual bool AutoComplete {
			get{ return autoComplete; }
			set {
				if(AutoComplete != value){
					autoComplete = value;
					this.MessageCenter.RaiseChanged(this, "AutoComplete");
				}
			}
		}
        /// <summary>
        /// Unlike the properties above, this setter and those of ImmediatePopup,
        /// CaseSensitiveSearch and HotTrackRows store the value without raising a change
        /// notification.
        /// </summary>
        [DefaultValue(false), Localizable(true)]
        public virtual bool ThrowExceptionOnInvalidLookUpEditValueType {
            get { return throwExceptionOnInvalidLookUpEditValueType; }
            set {
                throwExceptionOnInvalidLookUpEditValueType = value;
            }
        }
		[DefaultValue(false), Localizable(true)]
		public virtual bool ImmediatePopup {
			get{ return immediatePopup; }
			set {
				if(ImmediatePopup != value){ 
					immediatePopup = value;
				}
			}
		}
		[DefaultValue(false), Localizable(true)]
		public virtual bool CaseSensitiveSearch {
			get{ return caseSensitiveSearch; }
			set {
				if(CaseSensitiveSearch != value){ 
					caseSensitiveSearch = value;
				}
			}
		}
		[DefaultValue(false), Localizable(true)]
		public virtual bool HotTrackRows {
			get { return hotTrackRows; }
			set { 
				if(HotTrackRows != value) {
					hotTrackRows = value;
				}
			}
		}
		[DefaultValue(150), Localizable(true)]
		public virtual int PopupWidth {
			get{ return popupWidth; }
			set {
				// Values below 100 are raised to 100 (80 becomes 100). A notification fires only
				// if the clamped result differs from the stored width.
				if (value < 100) value = 100;
				if(popupWidth != value){
					popupWidth = value;
					this.MessageCenter.RaiseChanged(this, "PopupWidth");
				}
			}
		}
		[DefaultValue(18), Localizable(true)]
		public virtual int DropDownRows {
			get{ return dropDownRows; }
			set {
				// Values below 3 are raised to 3, so the list always shows at least three rows.
				if (value < 3) value = 3;
				if(DropDownRows != value){
					dropDownRows = value;
					this.MessageCenter.RaiseChanged(this, "DropDownRows");
				}
			}
		}
		[DefaultValue(0), Localizable(true)]
		public virtual int AutoSearchColumnIndex {
			get{ return autoSearchColumnIndex; }
			set {
				if(AutoSearchColumnIndex != value){
					autoSearchColumnIndex = value;
					this.MessageCenter.RaiseChanged(this, "AutoSearchColumnIndex");
				}
			}
		}
		/// <summary>
		/// GetDisplayTextCore returns this text when the edit value is null or DBNull.
		/// </summary>
		[DefaultValue("<KeyValue is null>"), Localizable(true)]
		public virtual string NullString {
			get{ return nullString; }
			set {
				if(NullString != value){
					nullString = value;
					this.MessageCenter.RaiseChanged(this, "NullString");
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter))]
		public virtual LookUpDataInfo LookUpData {
			get{ return lookUpData; }
			set{
				// Copies the incoming contents into the existing LookUpDataInfo instead of
				// replacing the reference, so the iChanged subscription made in
				// InitializeComponent stays on the instance in use.
				if (!object.ReferenceEquals(lookUpData, value)) {
					this.lookUpData.Assign(value, true);
					this.MessageCenter.RaiseChanged(this, "LookUpData");
				}
			}
		}
		[Browsable(true), DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor)]
        public override DevExpress.XtraEditors.Controls.TextEditStyles TextEditStyle {
			get { return base.TextEditStyle; }
			set { base.TextEditStyle = value; }
		}
		/// <summary>
		/// A DataTable is replaced by its DefaultView, and a DataView is used as it is. Any other
		/// source is returned only if it implements IList; otherwise the result is null.
		/// </summary>
		internal IList DataSource { 
			get { 
				DataView dataView = null;
				object _dataSource = LookUpData.DataSource;
				if(_dataSource == null) return null;
				if(_dataSource is DataView) dataView = _dataSource as DataView;
				else if(_dataSource is DataTable) dataView = ((DataTable)_dataSource).DefaultView;
				if(dataView != null) _dataSource = dataView;
				return _dataSource as IList;
			} 
		}
		internal bool GetNotInListValueExists{ get{ return GetNotInListValue != null; } }
		internal bool ProcessNewValueExists{ get{ return ProcessNewValue != null; } }
		/// <summary>
		/// Gives 0 when there is no usable list.
		/// </summary>
		internal int RecordCount { get {IList list = DataSource; if(list != null) return list.Count; else return 0; }}
		#endregion
		/// <summary>
		/// Finds the row whose KeyField equals val, then reads DisplayField from that row. For key
		/// 5 on row 2, the display value of row 2 is formatted by the base class. A null display
		/// value gives an empty string.
		/// </summary>
		protected override string GetDisplayTextCore(object val, IFormatProvider format, IFormatProvider customFormat, string formatString) {
			if(val == null || val == System.DBNull.Value) return NullString; 
			int nRow = LookUpDataAdapter.LocateValue(this, LookUpData.KeyField, val);
			val = LookUpDataAdapter.GetValueByIndex(this, LookUpData.DisplayField, nRow);
			if(val == null) return string.Empty;
			return base.GetDisplayTextCore(val, format, customFormat, formatString);
		}
		/// <summary>
		/// Measures all columns first and then raises one notification for the whole operation.
		/// </summary>
		public virtual void BestFit() {
			DoBestFit();
			this.MessageCenter.RaiseChanged(this, "BestFit");
		}
		void DoBestFit() {
			// A Graphics for the screen is used only for measuring text, and it is disposed when
			// the loop ends.
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero)) {
				for(int i = 0; i < this.LookUpData.ListFields.Count; i++) {
					LookUpColumnInfo ci = this.LookUpData.ListFields[i];
					ci.Width = MeasureColumn(g, ci, i);
				}
			}
		}	
		/// <summary>
		/// The width is the widest row text plus 6 pixels, compared with the caption width plus 6
		/// (plus 17 more for the auto-search column). Cells that hold the adapter's null value
		/// count as 0. If the widest cell measures 94, that gives 100. A 40-pixel caption in the
		/// search column gives 40+6+17 = 63. The result is 100.
		/// </summary>
		internal int MeasureColumn(Graphics g, LookUpColumnInfo ci, int j) { 
			int w = 0, w1 = 0;
			IList _dataSource = this.DataSource;
			if(_dataSource != null) {
				for(int i = 0; i < _dataSource.Count; i++) {
					object obj = LookUpDataAdapter.GetValueByIndex(this, ci.FieldName, i);
					if(obj == LookUpDataAdapter.Null(_dataSource)) w = 0;
					else {
						string s = LookUpDataAdapter.GetStringByObject(obj, ci); 
						w = (int)g.MeasureString(s, this.Style.Font, 0).Width + 6;
					}
					if(w1 < w) w1 = w;
				}
			}
			w = (int)g.MeasureString(ci.Caption, this.Style.Font, 0).Width + 6;
			if(j == AutoSearchColumnIndex) {
				w += 17; 
			}
			if(w1 < w) w1 = w;
			return w1;
		}
		/// <summary>
		/// Returns null when nobody handles the event.
		/// </summary>
		internal object InternalGetNotInListValue(string fieldName, int rowIndex){
			if(this.GetNotInListValue != null){ 
				GetNotInListValueEventArgs e = new GetNotInListValueEventArgs(fieldName, rowIndex);
				GetNotInListValue(this, e);
				return e.Value;
			}
			return null;
		}
		/// <summary>
		/// Returns false when no handler is attached, so the value counts as not processed.
		/// </summary>
		internal bool InternalProcessNewValue(object val) {
			if(!this.ProcessNewValueExists) return false;
			ProcessNewValueEventArgs e = new ProcessNewValueEventArgs(val);
			ProcessNewValue(this, e);
			return e.Handled;
		}
		/// <summary>
		/// FillColumns must run before BestFit, because new columns start with a placeholder width
		/// of 20.
		/// </summary>
		public virtual void PopulateColumns() {
			FillColumns(LookUpDataAdapter.GetPropertyCollection(DataSource), this.DataSource as DataView);
			BestFit();
		}
		public virtual object GetDisplayValueByKeyValue(object keyValue) {
			int i = LookUpDataAdapter.LocateValue(this, LookUpData.KeyField, keyValue);
			return LookUpDataAdapter.GetValueByIndex(this, LookUpData.DisplayField, i);
		}
		public virtual object GetKeyValueByDisplayValue(object displayValue) {
			int i = LookUpDataAdapter.LocateValue(this, LookUpData.DisplayField, displayValue); 
			return LookUpDataAdapter.GetValueByIndex(this, LookUpData.KeyField, i);
		}
		/// <summary>
		/// Returns null when there is no data source or when the located index is -1 or past the
		/// end of the list.
		/// </summary>
		public virtual object GetDataSourceRowByKeyValue(object keyValue) { 
			int i = LookUpDataAdapter.LocateValue(this, LookUpData.KeyField, keyValue); 
			if(DataSource == null) return null;
			if(i > -1 && i < DataSource.Count) return DataSource[i]; 
			return null;
		}
		public virtual object GetDataSourceRowByDisplayValue(object displayValue) { 
			int i = LookUpDataAdapter.LocateValue(this, LookUpData.DisplayField, displayValue); 
			if(DataSource == null) return null;
			if(i > -1 && i < DataSource.Count) return DataSource[i]; 
			return null;
		}
		/// <summary>
		/// Falls back to the single-key lookup when no extra fields are given, and throws
		/// IndexOutOfRangeException when the two arrays differ in length. Otherwise it walks every
		/// row whose key matches and returns the display value of the first row where every extra
		/// field also matches.
		/// </summary>
		public virtual object GetDisplayValueByMultiplyKeyValues(object keyValue, object[] otherValues, string[] otherFields){
			if(otherValues == null || otherValues.Length == 0) return GetDisplayValueByKeyValue(keyValue);
			if(otherFields == null || otherFields.Length == 0) return GetDisplayValueByKeyValue(keyValue);
			if(otherValues.Length != otherFields.Length) throw new IndexOutOfRangeException(Localizer.Active.GetLocalizedString(StringId.NotValidArrayLength));
			if(DataSource == null) return null;
			int i = 0;
			object nullValue = LookUpDataAdapter.Null(DataSource);
			for(; i < DataSource.Count ; i++){
				// Searches onward from i for the next row with a matching key. The loop's i++ then
				// moves past that row, so the next search starts after it.
				i = LookUpDataAdapter.LocateValue(this, LookUpData.KeyField, keyValue, i); 
				if(i == -1) return null;
				bool identical = true;
				for(int j = 0; j < otherValues.Length; j++){
					object val = LookUpDataAdapter.GetValueByIndex(this, otherFields[j], i);
					// A null stored value matches an expected null or the adapter's null value.
					// Any other stored value must be Equals to the expected one.
					if(val == nullValue){ 
						if(otherValues[j] != null && otherValues[j] != nullValue){ 
							identical = false; 
							break; 
						} 
					} else { 
						if(!val.Equals(otherValues[j])){ 
							identical = false; 
							break; 
						}
					}
				}
				if(identical) return LookUpDataAdapter.GetValueByIndex(this, LookUpData.DisplayField, i);
			}
			return null;
		}
		/// <summary>
		/// Formats an already resolved display value with this editor's format settings, skipping
		/// the key-to-display lookup of the override.
		/// </summary>
		internal string GetDisplayValueText(object dispValue) {
			return base.GetDisplayTextCore(dispValue, Format, CustomFormat, FormatString);
		}
		/// <summary>
		/// Clears and rebuilds the columns between BeginUpdate and CancelUpdate. The finally makes
		/// sure CancelUpdate runs even if building the columns throws. Columns mapped as Hidden in
		/// a DataView are skipped. With no property list, a single string column for KeyField is
		/// made instead.
		/// </summary>
		void FillColumns(PropertyDescriptorCollection props, DataView dataView) {
			try {
				this.LookUpData.ListFields.MessageCenter.BeginUpdate();
				this.LookUpData.ListFields.Clear();
				if(props != null) {
					for(int i = 0; i < props.Count; i++){
						PropertyDescriptor prop = props[i];
						if(dataView != null) { 
							DataColumn dc = dataView.Table.Columns[prop.Name]; 
							if(dc != null && dc.ColumnMapping == MappingType.Hidden) continue;
						}
						LookUpColumnInfo ci = new LookUpColumnInfo(prop.Name, 20, prop.DisplayName);
						this.LookUpData.ListFields.Add(ci);
						SetFormatInfo(ci, prop.PropertyType);
					}
				} else { 
					LookUpColumnInfo ci = new LookUpColumnInfo(LookUpData.KeyField, 20, LookUpData.KeyField);
					SetFormatInfo(ci, typeof(string));
					this.LookUpData.ListFields.Add(ci);
				}
			} finally {
				this.LookUpData.ListFields.MessageCenter.CancelUpdate();
			}
		}
		/// <summary>
		/// Resets the format first, so a reused column keeps nothing from its earlier type.
		/// DateTime columns use the current culture's short date pattern. The listed numeric types
		/// are right-aligned. All other type codes, such as String or Byte, stay unformatted and
		/// left-aligned.
		/// </summary>
		void SetFormatInfo(LookUpColumnInfo ci, Type aType){
			ci.FormatType = LookUpFormatType.None;
			ci.FormatString = string.Empty;
			ci.Alignment = StringAlignment.Near;
			TypeCode typeCode = Type.GetTypeCode(aType);
			if(typeCode == System.TypeCode.DateTime) {
				ci.FormatType = LookUpFormatType.DateTime;
				ci.FormatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
				return;
			}
			switch(typeCode){
				case System.TypeCode.SByte: 
				case System.TypeCode.Decimal: 
				case System.TypeCode.Double: 
				case System.TypeCode.Int16: 
				case System.TypeCode.Int32:
				case System.TypeCode.Int64: 
				case System.TypeCode.Single:
				case System.TypeCode.UInt16:
				case System.TypeCode.UInt32:
				case System.TypeCode.UInt64:
					ci.FormatType = LookUpFormatType.Numeric;
					ci.Alignment = StringAlignment.Far;
					ci.FormatString = string.Empty;
					break;
				default: break;
			}
		}
	}
}
