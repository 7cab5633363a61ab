/*
 * Property-grid editor that shows an ObjectEditor as a modal dialog. It takes the dialog's
 * EditValue only when the user confirms with OK. If the context, instance or editor service is
 * missing, or anything throws, the original value is returned unchanged.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace DevExpress.Utils.Editors {
	public class UIObjectEditor : UITypeEditor {
		IWindowsFormsEditorService edSvc = null;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object objValue) {
			if(context == null || context.Instance == null || provider == null) return objValue;
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null) {
				return objValue;
			}
			try{
				ObjectEditor ed = new ObjectEditor(objValue);
				if(edSvc.ShowDialog(ed) == DialogResult.OK) 
					objValue = ed.EditValue;
			}catch{}
			return objValue;
		}
		
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			if(context != null && context.Instance !=null)
				return UITypeEditorEditStyle.Modal;
			return base.GetEditStyle (context);
		} 
	}

}
