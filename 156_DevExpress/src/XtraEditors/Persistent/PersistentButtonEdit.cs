/*
 * Holds the settings of a button editor: a collection of editor buttons, their border style, and
 * click, press and release events. When the collection changes, ButtonsChanged hooks newly
 * inserted buttons and applies the editor's border style to them. Every button and collection
 * change is passed on through MessageCenter. InitializeComponent must run first, since it creates
 * the collection and its single ellipsis button that the other members rely on. The factory
 * overrides then build the editor, painter, repository item and view info from these settings.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Persistent;
namespace DevExpress.XtraEditors.Persistent {
[DesignTimeVisible(false), ToolboxItem(false)]
public class PersistentButtonEdit : PersistentTextEdit {
	internal bool highLightSingleButton;
	Borders buttonsBorderStyle;
	public PersistentButtonEdit() { }
	/// <summary>
	/// These internal handlers are invoked before the public events of the same kind, and both
	/// receive the same argument object.
	/// </summary>
	internal event ButtonClickEventHandler buttonReleased, buttonClick;
	[Browsable(false)]
	public event ButtonClickEventHandler ButtonReleased;
	[Browsable(false)]
	public event ButtonClickEventHandler ButtonClick;
	internal event ButtonPressedEventHandler buttonPressed;
	[Browsable(false)]
	public event ButtonPressedEventHandler ButtonPressed;
	/// <summary>
	/// Skipped unless both Style and StyleController exist; after the base sync, the controller's
	/// button border style replaces this editor's own.
	/// </summary>
	protected override void SyncStyleController() {
		if(Style == null || StyleController == null) return;
		base.SyncStyleController();
		ButtonsBorderStyle = StyleController.ButtonBorderStyle;
	}
	/// <summary>
	/// Builds one ButtonClickEventArgs and passes that same instance to the internal handlers and
	/// then to the public subscribers.
	/// </summary>
	internal void RaiseButtonReleased(object sender, int buttonIndex, int x, int y) {
		ButtonClickEventArgs e = new ButtonClickEventArgs(buttonIndex, x, y);
		if(buttonReleased != null) buttonReleased(sender, e);
		if(ButtonReleased != null) ButtonReleased(sender, e);
	}
	internal void RaiseButtonClick(object sender, int buttonIndex, int x, int y) {
		ButtonClickEventArgs e = new ButtonClickEventArgs(buttonIndex, x, y);
		if(buttonClick != null) buttonClick(sender, e);
		if(ButtonClick != null) ButtonClick(sender, e);
	}
	internal void RaiseButtonPressed(object sender, int buttonIndex, int x, int y) {
		ButtonPressedEventArgs e = new ButtonPressedEventArgs(buttonIndex, x, y);
		if(buttonPressed != null) buttonPressed(sender, e);
		if(ButtonPressed != null) ButtonPressed(sender, e);
	}
	/// <summary>
	/// Serialization is skipped for a null or empty collection.
	/// </summary>
	internal bool ShouldSerializeButtons() {
		if(Buttons == null || Buttons.Count == 0) return false;
		return true;
	}
	Buttons buttons;
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public Buttons Buttons {
		get { return buttons;}
		// The change subscription moves from the old collection to the new one, so ButtonsChanged
		// only ever hears from the collection currently assigned.
		set {
			if(buttons == value) return;
			if(buttons != null) buttons.MessageCenter.Changed -= ButtonsChanged;
			buttons = value;
			if(buttons != null) buttons.MessageCenter.Changed += ButtonsChanged;
			MessageCenter.RaiseChanged(this, "Buttons");
		}
	}
	[DefaultValue(BorderStyles.Default), Localizable(true)]
	public override BorderStyles BorderStyle {
		get { return base.BorderStyle; }
		// Buttons are restyled only while ButtonsBorderStyle is Default, because only then do they
		// take their style from the editor border.
		set {
			if(base.BorderStyle == value) return;
			base.BorderStyle = value;
			if(ButtonsBorderStyle == BorderStyles.Default) {
				RefreshBordersStyles();
			}
		}
	}
	/// <summary>
	/// When ButtonsBorderStyle is Default, the button takes the editor's translated border;
	/// otherwise it takes the explicit buttons style. The Begin/EndUpdates pair groups the change
	/// into one update.
	/// </summary>
	protected virtual void SetButtonBorderStyle(EditorButton b) {
		if(b == null) return;
		b.BeginUpdates();
		if(buttonsBorderStyle.Value == BorderStyles.Default)
			b.SetRealBorderStyle(BorderStyleTranslated);
		else
			b.SetRealBorderStyle(buttonsBorderStyle);
		b.EndUpdates();
	}
	protected virtual void SetButtonBorderStyle(int index) {
		// Out-of-range indexes are ignored rather than thrown.
		if(index < 0 || index >= Buttons.Count) return;
		SetButtonBorderStyle(Buttons[index]);
	}
	void RefreshBordersStyles() {
		for(int i = 0; i < Buttons.Count; i++) {
			SetButtonBorderStyle(i);
		}
	}
	[DefaultValue(BorderStyles.Default), Localizable(true)]
	public BorderStyles ButtonsBorderStyle {
		get { return buttonsBorderStyle.Value; }
		set {
			if(buttonsBorderStyle.Value == value) return;
			buttonsBorderStyle.Value = value;
			RefreshBordersStyles();
			MessageCenter.RaiseChanged(this, "ButtonsBorderStyle");
		}
	}
	/// <summary>
	/// Each message is checked on its own. An inserted button gets the editor style only if its own
	/// style is Default, and it is hooked so its later changes are reported. A removed button is
	/// unhooked. Every message is forwarded with a prefixed name, for example "Insert" becomes
	/// "Buttons.Insert".
	/// </summary>
	protected virtual void ButtonsChanged(object sender, PropertiesChangedEventArgs e) {
		for(int i = 0; i < e.Messages.Count; i++) {
			EditorButton button = e.Messages[i].Sender as EditorButton;
			if(button != null) {
				if(e.Messages[i].Name == "Insert") {
					if(button.BorderStyle == BorderStyles.Default) SetButtonBorderStyle(button);
					button.Changed += ButtonChanged;
				}
				if(e.Messages[i].Name == "Remove") button.Changed -= ButtonChanged;
			}
			MessageCenter.RaiseChanged(e.Messages[i].Sender, "Buttons." + e.Messages[i].Name);
		}
	}
	protected EditorButton AddDefaultButtonCore(ButtonPredefines style) {
		EditorButton button = new EditorButton();
		button.Kind = style;
		// Clearing first leaves exactly one button, of the requested kind.
		Buttons.Clear();
		Buttons.Add(button);
		return button;
	}
	public virtual EditorButton AddDefaultButton() { return AddDefaultButtonCore(ButtonPredefines.Ellipsis); }
	/// <summary>
	/// The border style is set before AddDefaultButton, so the Insert message for the default
	/// button already finds the HotFlat style. The collection is created only if none was assigned
	/// earlier.
	/// </summary>
	protected override void InitializeComponent() {
		base.InitializeComponent();
		isRequiredUpdateOnMouseMove = true;
		highLightSingleButton = true;
		ClassNameCore = "ButtonEdit";
		buttonsBorderStyle = new Borders(BorderStyles.HotFlat);
		if(buttons == null) {
			buttons = new Buttons();
			buttons.MessageCenter.Changed += ButtonsChanged;
		}
		AddDefaultButton();
	}
	protected override void DisposeCore() {
		// Unhooking stops the collection from keeping this object reachable through its event.
		if(buttons != null) buttons.MessageCenter.Changed -= ButtonsChanged;
		base.DisposeCore ();
	}
	/// <summary>
	/// Buttons are copied into the existing collection, which keeps this editor's subscription in
	/// place. The public event handlers are replaced by the sample's; the internal ones are left as
	/// they are.
	/// </summary>
	protected override bool AssignCore(PersistentBaseEdit sample) {
		if(!base.AssignCore(sample)) return false;
		PersistentButtonEdit pEdit = sample as PersistentButtonEdit;
		if(pEdit != null) {
			buttons.AssignFrom(pEdit.buttons);
			ButtonsBorderStyle = pEdit.ButtonsBorderStyle;
			this.ButtonReleased = pEdit.ButtonReleased;
			this.ButtonPressed = pEdit.ButtonPressed;
			this.ButtonClick = pEdit.ButtonClick;
		}
		return true;
	}	
	/// <summary>
	/// Forwards a change of a single button under the name "Button".
	/// </summary>
	protected virtual void ButtonChanged(object sender, EventArgs e) {
		MessageCenter.RaiseChanged(sender, "Button");
	}
	protected override BaseEdit CreateEditorCore() {
		return new ButtonEdit(this);
	}
	protected override DevExpress.XtraEditors.Painters.PainterBaseEdit CreatePainterCore() {
		return new DevExpress.XtraEditors.Painters.PainterButtonEdit();
	}
	protected override RepositoryItem CreateRepositoryItemCore() {
		return new RepositoryItemButtonEdit(this);
	}
	protected override BaseEditViewInfo CreateViewInfoCore() {
		return new ButtonEditViewInfo(this);
	}
}
}
