/*
 * Property-grid editor that opens an AttributesEditorForm as a drop-down under the property. It
 * seeds the form with the current value and returns the form's value once the drop-down closes.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.Utils.Editors
{
	public class AttributesEditor: UITypeEditor
	{
		/// <summary>
		/// Holds the editor service while the drop-down is open. The form is given this editor, and
		/// the field is reset to null after the value is read back.
		/// </summary>
		internal IWindowsFormsEditorService edSvc = null;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if(context == null || context.Instance == null || provider == null) return value;
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null) 
			{
				return value;
			}

			using (AttributesEditorForm form = new AttributesEditorForm(this))
			{
				form.EditValue = value;
				// DropDownControl blocks until the drop-down closes, so the next line reads the
				// form's final value.
				edSvc.DropDownControl(form);
				value = form.EditValue;
			}
			edSvc = null;
			return value;
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if(context != null && context.Instance !=null)
				return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle (context);
		} 
	}
}
