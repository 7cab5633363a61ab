/*
 * Grid property editor for a texture ID, built on a TextureEditor template that gets the host and
 * popup parent before any cell uses it. A value counts as chosen when the popup closes. That
 * handler is added when a control is hooked and removed when it is unhooked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Sketch.Interface;
using System.Diagnostics.CodeAnalysis;


namespace Sketch.UI.Controls
{
	public class CustomTextureEditor : ComplexPropEditor
	{
		public CustomTextureEditor(Color c, IHost iHost, Control popupParent)
			: base(c, new TextureEditor(), "TextureID")
		{
			TextureEditor templateCtrl = TemplateControl as TextureEditor;
			templateCtrl.IHost = iHost;
			templateCtrl.PopupParent = popupParent;
		}
		protected override void HookItemChosenEvent(Control control)
		{
			PopupEditor popupEdtr = control as PopupEditor;
			// ItemChosen runs on every popup close, so closing the popup is what commits the
			// edited value.
			popupEdtr.PopupClosed += new EventHandler(ItemChosen);
		}
		protected override void UnHookItemChosenEvent(Control control)
		{
			PopupEditor popupEdtr = control as PopupEditor;
			popupEdtr.PopupClosed -= new EventHandler(ItemChosen);
		}

	}
}
