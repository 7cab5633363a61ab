using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Globalization;
using System.Security.Permissions;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Design;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Persistent;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Mask.Design;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent.Design;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Popup.Design;
using DevExpress.XtraEditors.Mask.Serialize;
using System.Resources;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Designer;
using DevExpress.XtraEditors.Persistent.Adapters;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraEditors.Widget;
using DevExpress.Utils.Design.Serializable;
using System.Runtime.Serialization;
using DevExpress.Data.ExpressionEditor;
using DevExpress.XtraEditors.Preview;

namespace DevExpress.XtraEditors.Persistent {
	/// <summary>
	/// Represents a date editing editor.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class PersistentDateEdit : PersistentPopup {
		/// <summary>
		/// Specifies whether the 'Today' tab has to be shown.
		/// </summary>
		protected bool showToday;
		/// <summary>
		/// Specifies whether the 'Clear' tab has to be shown.
		/// </summary>
		protected bool showClear;
		/// <summary>
		/// Specifies when the DateEdit control validates the user input. 
		/// </summary>
		protected DateOnError dateOnError;
		
		/// <summary>
		/// DateEdit initialization. 
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			LockTextEditStyle = false;
			ClassNameCore = "DateEdit";
			textEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			showToday = true;
			showClear = true;
			dateOnError = DevExpress.XtraEditors.Controls.DateOnError.Undo;
		}
		/// <summary>
		/// Gets or sets if the date value may be cancelled or converted to the closest valid one when a user tries to enter an incorrect date.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.DateOnError.Undo), Localizable(true)]
		public DateOnError DateOnError {
			get { return dateOnError; }
			set {
				if(dateOnError != value) {
					dateOnError = value;
					MessageCenter.RaiseChanged(this, "DateOnError");
				}
			}
		}
		/// <summary>
		/// Creates an editor instance.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.DateEdit object.</returns>
		protected override BaseEdit CreateEditorCore() {
			return new DateEdit(this);
		}
		/// <summary>
		/// Creates a Repository Item for this editor.
		/// </summary>
		/// <returns>A DevExpress.XtraEditors.Repository.RepositoryItemDateEdit object.</returns>
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemDateEdit(this);
		}
		/// <summary>
		/// Assign new property's values into this Persistent Date Edit
		/// </summary>
		/// <param name="sample">A sample to asign values from</param>
		/// <returns>True - if all values was assigned, False otherwise.</returns>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample))
				return false;
			PersistentDateEdit other = sample as PersistentDateEdit;
			if(other != null) {
				// These go through the setters, so copying a different value raises ShowToday and
				// ShowClear change notices, while dateOnError is written directly and raises none.
				ShowToday = other.ShowToday;
				ShowClear = other.ShowClear;
				dateOnError = other.dateOnError;
			}
			return true;
		}
		/// <summary>
		/// Gets or sets whether to use the 'Today' button which allows users to enter the current date.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public bool ShowToday {
			get { return showToday; }
			set {
				if(showToday != value) {
					showToday = value;
					MessageCenter.RaiseChanged(this, "ShowToday");
				}
			}
		}
		/// <summary>
		/// Gets or sets the button's behavior: shows the button with an associated drop-down window on clicking or using Alt+Down arrow keys. On mouse-hover, the drop-down window can be opened automatically. This property is not supported by the PersistentDateEdit class.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.Never)]
		public override ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// Gets or sets the text box style of this edit instance. This property is not supported by the PersistentDateEdit class.
		/// </summary>
		[Browsable(true), DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.Standard)]
		public override DevExpress.XtraEditors.Controls.TextEditStyles TextEditStyle {
			get { return base.TextEditStyle; }
			set { base.TextEditStyle = value; }
		}
		/// <summary>
		/// Identifies whether a format string was set
		/// </summary>
		/// <returns>true, if the format string is not empty; otherwise, false.</returns>
		protected override bool shouldSerializeFormat() {
			// Any non-empty format string is saved, since there is no fixed default to compare
			// with: the fallback pattern follows the current culture.
			return !string.IsNullOrEmpty(formatString);
		}
		/// <summary>
		/// Gets or sets whether to use the 'Clear' button which allows users to clear the current value.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public bool ShowClear {
			get { return showClear; }
			set {
				if(showClear != value) {
					showClear = value;
					MessageCenter.RaiseChanged(this, "ShowClear");
				}
			}
		}
		/// <summary>
		/// Read anew on every call, so a change of the thread culture alters display text without
		/// changing any saved setting.
		/// </summary>
		internal string DefaultFormatString { get { return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; } }
		internal IFormatProvider DefaultFormat { get { return CultureInfo.CurrentCulture.DateTimeFormat; } }
		/// <summary>
		/// Returns the textual representation of an objevt using a specified format.
		/// </summary>
		/// <param name="val">An object to convert.</param>
		/// <param name="format">The provider of the format.</param>
		/// <param name="customFormat">A custom format provider.</param>
		/// <param name="formatString">The format specification.</param>
		/// <returns>A formatted string representing the value; an empty string if the value is empty.</returns>
		protected override string GetDisplayTextCore(object val, IFormatProvider format, IFormatProvider customFormat, string formatString) {
			// DBNull is checked by reference, which matches because DBNull.Value is the single
			// instance of its type.
			if(val == null || val == DBNull.Value) return String.Empty;
			// A custom provider takes over entirely, so the culture short-date fallback below is
			// skipped.
			if (customFormat != null) return base.GetDisplayTextCore(val, format, customFormat, formatString);
			if(val is IFormattable) {
				IFormattable form = val as IFormattable;
				if(format == null) format = DefaultFormat;
				// An empty format falls back to the current culture's short date pattern; under
				// en-US a date then reads as M/d/yyyy, for example 3/5/2024.
				if(formatString == null || formatString.Length == 0) formatString = DefaultFormatString;
				return form.ToString(formatString, format);
			}
			// Values that cannot take a format string, such as strings, are shown as their plain
			// ToString text.
			return val.ToString();
		}
	}
}
