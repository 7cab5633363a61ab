/*
 * A dynamic field for a single on/off value, stored as "1" or "0". It is a plain string when the
 * field comes from the estimate, and is otherwise wrapped in a vendor field document of type
 * Boolean.
 */
using System.Linq.Expressions;
using Ixrerio.Busi;
using System;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
	public class CheckboxFieldDesc : DynamicFieldDesc
	{
		private bool _isChecked;
		public bool IsChecked
		{
			get { return this._isChecked; }
			set
			{
				this._isChecked = value;
				// Every assignment reports the field change, even if the value is the same.
				this.OnFieldChanged(this.GetValue());
				this.OnChange(() => this.IsChecked);

			}
		}
		#region Overrides of DynamicFieldDesc

		public override string this[string propertyName]
		{
			get
			{
				return string.Empty;
			}
		}

		public override object GetValue()
		{
			Type dummy;
			return this.GetValue(out dummy);
		}

		public override object GetValue(out Type returnType)
		{
			if (this.IsFromEst)
			{
				returnType = typeof(string);
				if (!this.IsChecked)
					return "0";
				return "1";
			}
			else
			{
				returnType = typeof(VendorFieldDoc);
				return new VendorFieldDoc { FieldName = this.Path, Type = "Boolean", Value = this.IsChecked ? "1" : "0" };				
			}
		}

		public override void SetValue(string value, bool notifyFieldChanged = true, bool overrideIfNull = true)
		{
			if (value == null && !overrideIfNull)
				return;
				
			this.NotifyFieldChanged = notifyFieldChanged;
			bool valueAsBool;
			// Checked for "1" or any text that bool.TryParse reads as true, in any letter case;
			// null, "0" and any other text uncheck it.
			this.IsChecked = (value == "1" || (bool.TryParse(value, out valueAsBool) && valueAsBool));
			this.NotifyFieldChanged = true;
		}

		#endregion
	}
}
