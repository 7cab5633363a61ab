/*
 * Property holders for popup-style editors (a popup base, a combo box and an image picker), a
 * picture editor and a progress bar. Each class sets its defaults in InitializeComponent, and in
 * AssignCore copies its own fields from a sample of the same type once the base copy has
 * succeeded. Most setters compare against the stored value and report a real change through
 * MessageCenter.RaiseChanged with the property name. Factory overrides build the matching editor,
 * painter, repository item and view info. The combo box subscribes to its item collection's
 * message center and re-raises those messages under an "Items." prefix, so item edits reach the
 * same listeners as property edits.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Persistent {
	using DevExpress.XtraEditors.Registrator;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.Painters;
	#region Popup

	/// <summary>
	/// Represents the base popup control, e.g. the <see cref="PersistentPopup"/>
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentPopup : PersistentButtonEdit {
		/// <summary>
		/// Public events for handlers; the CloseUp event is paired with an internal closeUp event
		/// that RaiseCloseUp fires first.
		/// </summary>
		[Browsable(false)] public event CloseUpEventHandler CloseUp;
		[Browsable(false)] public event CancelEventHandler QueryCloseUp;
		[Browsable(false)] public event CancelEventHandler QueryPopUp;

		internal event CloseUpEventHandler closeUp;

		/// <summary>
		/// Returns true only when a QueryCloseUp handler set Cancel; with no handlers attached the
		/// args keep Cancel false and the result is false.
		/// </summary>
		public bool RaiseQueryCloseUp() {
			CancelEventArgs e = new CancelEventArgs(false);
			if(QueryCloseUp!=null) QueryCloseUp(this,e);
			return e.Cancel;
		}

		/// <summary>
		/// Same pattern as RaiseQueryCloseUp: false unless a QueryPopUp handler cancels.
		/// </summary>
		public bool RaiseQueryPopUp() {
			CancelEventArgs e = new CancelEventArgs(false);
			if(QueryPopUp!=null) QueryPopUp(this,e);
			return e.Cancel;
		}

		/// <summary>
		/// One CloseUpEventArgs instance is built and passed to the internal closeUp handlers and
		/// then to the public CloseUp handlers, so both see the same args object in that order.
		/// </summary>
		public void RaiseCloseUp(object sender, object val) {
			CloseUpEventArgs crgs = new CloseUpEventArgs(val);
			if(closeUp!=null) closeUp(sender,crgs);
			if(CloseUp!=null) CloseUp(sender,crgs);
		}
		/// <summary>
		/// Backing fields for the popup settings. They are reset in InitializeComponent, except
		/// showPopupShadow, which is initialized only here.
		/// </summary>
		DevExpress.XtraEditors.Controls.ShowDropDown showDropDown;
		DevExpress.XtraEditors.Controls.PopupBorderStyles popupBorderStyle;
		bool showPopupShadow = true;
		DevExpress.XtraEditors.Controls.BorderStyles popupControlsBorderStyle;
		bool syncButtonsBorderStyleWithPopupControls;
		[DefaultValue(false), Localizable(true)]
		public bool SyncButtonsBorderStyleWithPopupControls {
			get { return syncButtonsBorderStyleWithPopupControls; }
			set { 
				if(syncButtonsBorderStyleWithPopupControls != value) {        
					syncButtonsBorderStyleWithPopupControls = value;
					MessageCenter.RaiseChanged(this, "SyncButtonsBorderStyleWithPopupControls");
				}
			}
		}

		[DefaultValue(DevExpress.XtraEditors.Controls.BorderStyles.Default), Localizable(true)]
		public DevExpress.XtraEditors.Controls.BorderStyles PopupControlsBorderStyle {
			get { return popupControlsBorderStyle; }
			set {
				if(popupControlsBorderStyle != value) {					
					popupControlsBorderStyle = value;
					MessageCenter.RaiseChanged(this, "PopupControlsBorderStyle");
				}
			}
		}

		[DefaultValue(true), Localizable(true)]
		public bool ShowPopupShadow {
			get { return showPopupShadow; }
			set {
				if(showPopupShadow != value) {					
					showPopupShadow = value;
					MessageCenter.RaiseChanged(this, "ShowPopupShadow");
				}
			}
		}
		/// <summary>
		/// Kept out of the property grid; InitializeComponent forces DisableTextEditor and then
		/// sets LockTextEditStyle.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor)]
		public override TextEditStyles TextEditStyle {
			get { return base.TextEditStyle; }
			set { base.TextEditStyle = value; }
		}
		System.Windows.Forms.Keys closeUpKey;
		[DefaultValue(System.Windows.Forms.Keys.F4), Localizable(true)]
		public virtual System.Windows.Forms.Keys CloseUpKey {
			get { return closeUpKey; }
			set {
				if(closeUpKey != value) {					
					closeUpKey = value;
					MessageCenter.RaiseChanged(this, "CloseUpKey");
				}
			}
		}			

		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick), Localizable(true)]
		public virtual DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown {
			get { return showDropDown; }
			set {
				if(showDropDown != value) {					
					showDropDown = value;
					MessageCenter.RaiseChanged(this, "ShowDropDown");
				}
			}
		}
		/// <summary>
		/// No range check is made against the button count; any int is stored and announced.
		/// </summary>
		int actionButtonIndex;
		[DefaultValue(0), Localizable(true)]
		public virtual int ActionButtonIndex {
			get { return actionButtonIndex; }
			set {
				if(value == actionButtonIndex) return;
				actionButtonIndex = value;
				MessageCenter.RaiseChanged(this, "ActionButtonIndex");
			}
		}
	
		[DefaultValue(DevExpress.XtraEditors.Controls.PopupBorderStyles.Single), Localizable(true)]
		public virtual DevExpress.XtraEditors.Controls.PopupBorderStyles PopupBorderStyle {
			get { return popupBorderStyle; }
			set {
				if(value == popupBorderStyle) return;
				popupBorderStyle = value;
				MessageCenter.RaiseChanged(this, "PopupBorderStyle");
			}
		}		
		
		protected override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfoCore() {
			return new PopupViewInfo(this);
		}
		/// <summary>
		/// Does nothing unless both Style and StyleController exist. Otherwise it runs the base
		/// sync and then copies the controller's PopupBorderStyle through the property setter,
		/// which raises a change only when the value differs.
		/// </summary>
		protected override void SyncStyleController() {
			if(Style == null || StyleController == null) return;
			base.SyncStyleController();
			PopupBorderStyle = StyleController.PopupBorderStyle;
		}

		/// <summary>
		/// The default button uses the Combo predefined glyph.
		/// </summary>
		public override DevExpress.XtraEditors.Controls.EditorButton AddDefaultButton() {
			return AddDefaultButtonCore(ButtonPredefines.Combo);
		}
		/// <summary>
		/// Claims the configured CloseUpKey (F4 by default) and also Alt+Down, so Alt+Down is still
		/// handled after CloseUpKey is changed. Any other key falls back to the base rule.
		/// </summary>
		public override bool IsNeededKey(KeyEventArgs e) {
			if(e.KeyCode == CloseUpKey || (e.KeyCode == Keys.Down && e.Alt))
				return true;
			return base.IsNeededKey(e);
		}
		/// <summary>
		/// TextEditStyle is assigned through the property before LockTextEditStyle is set to true,
		/// so the assignment happens while the style is still unlocked. The remaining defaults are
		/// written straight to fields, so no change messages are raised for them.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			LockTextEditStyle = true;
			this.ClassNameCore = "Popup";
			// default property values
			showDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			actionButtonIndex = 0;
			popupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Single;
			popupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			syncButtonsBorderStyleWithPopupControls = false;
			closeUpKey = System.Windows.Forms.Keys.F4;
		}
		/// <summary>
		/// Fields are copied directly, so no change messages are raised. Assigning the events
		/// inside the class replaces this instance's handler lists with the sample's handler lists.
		/// The internal closeUp event is not copied.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentPopup popupSample = sample as PersistentPopup;
			if(popupSample != null) {
				closeUpKey = popupSample.closeUpKey;
				showPopupShadow = popupSample.showPopupShadow;
				showDropDown = popupSample.showDropDown;
				actionButtonIndex = popupSample.actionButtonIndex;
				popupBorderStyle = popupSample.popupBorderStyle;
				syncButtonsBorderStyleWithPopupControls = popupSample.syncButtonsBorderStyleWithPopupControls;
				popupControlsBorderStyle = popupSample.popupControlsBorderStyle;
				CloseUp = popupSample.CloseUp;
				QueryPopUp = popupSample.QueryPopUp;
				QueryCloseUp = popupSample.QueryCloseUp;
			}
			return true;
		}
	}

	#endregion

	#region ComboBox

	/// <summary>
	/// Represents the ComboBox control.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentComboBox : PersistentPopup {
		
		/// <summary>
		/// Detaches ItemsChanged from the item collection's message center, which
		/// InitializeComponent subscribed.
		/// </summary>
		protected override void DisposeCore() {
			base.DisposeCore();
			Items.MessageCenter.Changed -= new PropertiesChangedEventHandler(ItemsChanged);
		}

		/// <summary>
		/// Only the designer default changes here, to Never, which matches what InitializeComponent
		/// sets.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.Never)]
		public override DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// Makes the text style visible in the property grid again, defaulting to Standard.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.Standard), Browsable(true)]
		public override TextEditStyles TextEditStyle {
			get { return base.TextEditStyle; }
			set { base.TextEditStyle = value; }
		}
		bool autoComplete;
		[DefaultValue(true), Localizable(true)]
		public virtual bool AutoComplete {
			get { return autoComplete; }
			set { 
				if(autoComplete != value) {					
					autoComplete = value;
					MessageCenter.RaiseChanged(this, "AutoComplete");
				}
			}
		}
		bool caseSensitive = false;
		[DefaultValue(false), Localizable(true)]
		public virtual bool CaseSensitive {
			get { return caseSensitive; }
			set { 
				if(caseSensitive != value) {					
					caseSensitive = value;
					MessageCenter.RaiseChanged(this, "CaseSensitive");
				}
			}
		}
		bool immediatePopup = false;
		[DefaultValue(false), Localizable(true)]
		public virtual bool ImmediatePopup {
			get { return immediatePopup; }
			set { 
				if(immediatePopup != value) {					
					immediatePopup = value;
					MessageCenter.RaiseChanged(this, "ImmediatePopup");
				}
			}
		}
		bool useCtrlScroll = false;
		[DefaultValue(false), Localizable(true)]
		public virtual bool UseCtrlScroll {
			get { return useCtrlScroll; }
			set { 
				if(useCtrlScroll != value) {					
					useCtrlScroll = value;
					MessageCenter.RaiseChanged(this, "UseCtrlScroll");
				}
			}
		}
		[Browsable(false)]
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Forwards the caller's sender and args unchanged; nothing is raised internally.
		/// </summary>
		public void RaiseSelectedIndexChanged(object sender, EventArgs e) {
			if(SelectedIndexChanged != null) SelectedIndexChanged(sender, e);
		} 

		[Browsable(false)]
		public event EventHandler SelectedItemChanged;

		public void RaiseSelectedItemChanged(object sender, EventArgs e) {
			if(SelectedItemChanged != null) SelectedItemChanged(sender, e);
		}

		/// <summary>
		/// Virtual so that a subclass can supply a different collection type. InitializeComponent
		/// calls it before subscribing ItemsChanged, so the subscription goes to the collection
		/// created here.
		/// </summary>
		protected virtual void CreateItems() {
			items = new ComboBoxItems();
		}
		/// <summary>
		/// Items are copied into the existing collection with AssignFrom rather than by replacing
		/// the reference, so the ItemsChanged subscription on this.items stays attached. The
		/// selection events take the sample's handler lists.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentComboBox source = sample as PersistentComboBox;
			if(source != null) {
				items.AssignFrom(source.items);
				dropDownRows = source.dropDownRows;
				cycleOnDblClick = source.cycleOnDblClick;
				useCtrlScroll = source.useCtrlScroll;
				autoComplete = source.autoComplete;
				immediatePopup = source.immediatePopup;
				caseSensitive = source.caseSensitive;
				SelectedIndexChanged = source.SelectedIndexChanged;
				SelectedItemChanged = source.SelectedItemChanged;
			}
			return true;
		}
		ComboBoxItems items;
		bool cycleOnDblClick;
		[DefaultValue(true), Localizable(true)]
		public bool CycleOnDblClick {
			get { return cycleOnDblClick; }
			set {
				if(cycleOnDblClick != value) {					
					cycleOnDblClick = value;
					MessageCenter.RaiseChanged(this, "CycleOnDblClick");
				}
			}
		}
		/// <summary>
		/// Initialized only here, to 7; InitializeComponent does not reset it.
		/// </summary>
		int dropDownRows = 7;		
		[DefaultValue(7), Localizable(true)]
		public int DropDownRows {
			get { return dropDownRows; }
			set {
				if(dropDownRows != value) {					
					dropDownRows = value;
					MessageCenter.RaiseChanged(this, "DropDownRows");
				}
			}
		}
		/// <summary>
		/// Serialized as content, so the designer writes the items themselves rather than a new
		/// collection instance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual ComboBoxItems Items { 
			get { return items; }
			set {
				if(items != value) {					
					items = value;
					MessageCenter.RaiseChanged(this, "Items");
				}
			}
		}

		/// <summary>
		/// Re-raises every message from the item collection, keeping its original sender and
		/// prefixing its name. For example, a message named "X" becomes RaiseChanged(sender,
		/// "Items.X").
		/// </summary>
		protected virtual void ItemsChanged(object sender, PropertiesChangedEventArgs e) {
			for(int i = 0; i < e.Messages.Count; i++) {
				MessageCenter.RaiseChanged(e.Messages[i].Sender, "Items." + e.Messages[i].Name);
			}
		}

		/// <summary>
		/// The base popup initialization runs first and locks the text style, so the lock is lifted
		/// before TextEditStyle is set to Standard. CreateItems must run before the Changed
		/// subscription, because the subscription targets the collection it creates. ShowDropDown
		/// and TextEditStyle are set through their properties, so they raise change messages.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			// reset all data related members:
			immediatePopup = false;
			autoComplete = true;
			caseSensitive = false;
			useCtrlScroll = true;
			LockTextEditStyle = false;
			ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			cycleOnDblClick = true;
			CreateItems();
			Items.MessageCenter.Changed += new PropertiesChangedEventHandler(ItemsChanged);
			this.ClassNameCore = "ComboBox";
		}		
		protected override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfoCore() {
			return new ComboBoxViewInfo(this);
		}
		protected override BaseEdit CreateEditorCore() {
			return new ComboBox(this);
		}
		protected override PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterComboBox();
		}
		protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemComboBox(this);
		}
	}

	#endregion

	#region PickImage
	/// <summary>
	/// Represents the PickImage control.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentPickImage : PersistentComboBox {
		/// <summary>
		/// Restores SingleClick as the designer default; InitializeComponent sets the same value.
		/// </summary>
		[DefaultValue(DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick)]
		public override DevExpress.XtraEditors.Controls.ShowDropDown ShowDropDown {
			get { return base.ShowDropDown; }
			set { base.ShowDropDown = value; }
		}
		/// <summary>
		/// Hidden and not serialized; only a getter is overridden.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override MaskData MaskData {
			get { return base.MaskData; }
		}
		[Browsable(false)]
		[DefaultValue(DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor)]
		public override TextEditStyles TextEditStyle {
			get { return base.TextEditStyle; }
			set { base.TextEditStyle = value; }
		}
		[DefaultValue(true)]
		public override bool ImmediatePopup {
			get { return base.ImmediatePopup; }
			set { base.ImmediatePopup = value; }
		}
		/// <summary>
		/// Hides the base Items with a typed view. It returns null if the base collection is not a
		/// PickImageItems.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PickImageItems Items { 
			get { return base.Items as PickImageItems; } 
			set { base.Items = value; }
		}
		/// <summary>
		/// Both image lists are copied by reference, with no change messages.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentPickImage img = sample as PersistentPickImage;
			if(img != null) {
				smallImages = img.smallImages;
				largeImages = img.largeImages;
			}
			return true;
		}
		ImageList smallImages, largeImages;
		/// <summary>
		/// Feeds the item collection only while LargeImages is null. For example, setting
		/// SmallImages = a with no large list makes Items.ImageList = a; setting LargeImages = b
		/// later makes it b.
		/// </summary>
		public ImageList SmallImages {
			get { return smallImages; }
			set { 
				if(smallImages != value) {					
					smallImages = value;
					if(LargeImages == null) Items.ImageList = value;
					MessageCenter.RaiseChanged(this, "SmallImages");
				}
			}
		}
		/// <summary>
		/// Always overwrites Items.ImageList, even when set to null. Clearing LargeImages therefore
		/// leaves the items with no list rather than falling back to SmallImages.
		/// </summary>
		public ImageList LargeImages {
			get { return largeImages; }
			set { 
				if(largeImages != value) {					
					largeImages = value;
					Items.ImageList = value;
					MessageCenter.RaiseChanged(this, "LargeImages");
				}
			}
		}
		/// <summary>
		/// Serialization hooks: each list is written only when it is non-null.
		/// </summary>
		internal bool ShouldSerializeLargeImages() { return LargeImages != null; }
		internal bool ShouldSerializeSmallImages() { return SmallImages != null; }

		/// <summary>
		/// Runs from the base InitializeComponent and assigns through the Items setter, which
		/// raises an "Items" change. LargeImages is read while the object is still being
		/// initialized.
		/// </summary>
		protected override void CreateItems() {
			this.Items = new DevExpress.XtraEditors.Controls.PickImageItems();
			this.Items.ImageList = LargeImages;
		}
		/// <summary>
		/// The combo initialization runs first, including CreateItems and the Changed subscription.
		/// This method then re-disables the text editor, switches to SingleClick and immediate
		/// popup, and locks the text style again. The image lists are cleared after the items
		/// already exist.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.useMaskBox = false;
			this.defaultAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this.ImmediatePopup = true;
			LockTextEditStyle = true;
			// default property values
			this.smallImages = null;
			this.largeImages = null;
			this.ClassNameCore = "PickImage";
		}
		protected override BaseEdit CreateEditorCore() {
			return new PickImage(this);
		}
		protected override PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterPickImage();
		}
		protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemPickImage(this);
		}
		protected override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfoCore() {
			return new PickImageViewInfo(this);
		}
		/// <summary>
		/// Linear search in which a null value matches an item whose Value is null, and anything
		/// else matches by Equals. The first match's ToString() is returned. For example, with item
		/// values 1, 2, 3 and val = 2, the second item's text comes back. No match, or a null
		/// Items, gives an empty string.
		/// </summary>
		protected override string GetDisplayTextCore(object val, System.IFormatProvider format, System.IFormatProvider customFormat, string formatString) {
			if(this.Items == null) return string.Empty;
			for(int i = 0; i < this.Items.Count; i++) {
				if( (this.Items[i].Value == null) && (val == null) 
					|| (this.Items[i].Value != null) && (this.Items[i].Value.Equals(val))) return this.Items[i].ToString();
			}
			return string.Empty;
		}
	}
	#endregion 

	/// <summary>
	/// Represents the PictureEdit control.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentPictureEdit : PersistentBaseEdit {
		/// <summary>
		/// Backing fields; their defaults are set in InitializeComponent, and customHeight starts
		/// at 0.
		/// </summary>
		PictureSizeMode sizemode;
		ContentAlignment picturealignment;
		System.Drawing.Imaging.ImageFormat imageformat;
		bool showmenu, erasebackground;
		int customHeight = 0;
		
		protected override BaseEdit CreateEditorCore() {
			return new PictureEdit(this);
		}
		protected override PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterPictureEdit();
		}
		protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemPictureEdit(this);
		}
		protected override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfoCore() {
			return new PictureEditViewInfo(this);
		}
		[DefaultValue(0), Localizable(true)]
		public int CustomHeight {
			get { return customHeight; }
			set {
				if(customHeight != value) {                    
					customHeight = value;
					MessageCenter.RaiseChanged(this, "CustomHeight");
				}
			}
		}
		/// <summary>
		/// Only the designer default changes to false; storage is left to the base.
		/// </summary>
		[DefaultValue(false)]
		public override bool AllowFocused {
			get { return base.AllowFocused; }
			set { base.AllowFocused = value; }
		}
		/// <summary>
		/// Defaults are written straight to fields, so no change messages are raised. The style's
		/// horizontal alignment is set to Center.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.ClassNameCore = "PictureEdit";
			// default property values
			sizemode = PictureSizeMode.Stretch;
			picturealignment = ContentAlignment.MiddleCenter;
			imageformat = System.Drawing.Imaging.ImageFormat.Jpeg;
			showmenu = true;
			erasebackground = false;
			erasebackgroundEx = false;
			style.HAlignment = DevExpress.Utils.HorzAlignment.Center;
		}
		/// <summary>
		/// Changed only through SetEraseBackgroundEx or AssignCore; neither raises a change
		/// message.
		/// </summary>
		internal bool erasebackgroundEx = false;
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentPictureEdit source = sample as PersistentPictureEdit;
			if(source != null) {
				sizemode = source.sizemode;
				picturealignment = source.picturealignment;
				imageformat = source.imageformat;
				erasebackground = source.erasebackground;
				erasebackgroundEx = source.erasebackgroundEx;
				showmenu = source.showmenu;
				customHeight = source.customHeight;
			}
			return true;
		}
		/// <summary>
		/// Unlike the other setters here, this one stores the value without calling
		/// MessageCenter.RaiseChanged.
		/// </summary>
		[DefaultValue(true), Localizable(true)]
		public bool ShowMenu {
			get { return showmenu; }
			set {
				if(showmenu != value) {					
					showmenu = value;
				}
			}
		}
		[DefaultValue(false), Localizable(true)]
		public bool EraseBackground {
			get { return erasebackground; }
			set {
				if(erasebackground != value) {					
					erasebackground = value;
					MessageCenter.RaiseChanged(this, "EraseBackground");
				}
			}
		}

		/// <summary>
		/// Sets the field unconditionally and raises no change message.
		/// </summary>
		public void SetEraseBackgroundEx(bool value) {
			erasebackgroundEx = value;
		}
		/// <summary>
		/// Always reports false; there is no setter.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoHeight { get { return false; } }

		[DefaultValue(DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch), Localizable(true)]
		public DevExpress.XtraEditors.Controls.PictureSizeMode SizeMode {
			get { return sizemode; }
			set {
				if(sizemode != value) {					
					sizemode = value;
					MessageCenter.RaiseChanged(this, "SizeMode");
				}
			}
		}
		[DefaultValue(ContentAlignment.MiddleCenter), Localizable(true)]
		public ContentAlignment PictureAlignment {
			get { return picturealignment; }
			set {
				if(picturealignment != value) {					
					picturealignment = value;
					MessageCenter.RaiseChanged(this, "PictureAlignment");
				}
			}
		}
		/// <summary>
		/// The image format is serialized only when it differs from Jpeg, the value
		/// InitializeComponent sets.
		/// </summary>
		internal bool ShouldSerializeImageFormat() { return ImageFormat != System.Drawing.Imaging.ImageFormat.Jpeg; }
		public System.Drawing.Imaging.ImageFormat ImageFormat {
			get { return imageformat; }
			set {
				if(imageformat != value) {					
					imageformat = value;
					MessageCenter.RaiseChanged(this, "ImageFormat");
				}
			}
		}
	}

	#region PersistentProgressBar

	/// <summary>
	/// Represents the ProgressBar control.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentProgressBar : PersistentBaseEdit {

		/// <summary>
		/// Clamps into [Minimum, Maximum]. With 0..100, 150 gives 100, -5 gives 0 and 40 gives 40.
		/// </summary>
		public virtual int CheckValueBounds(int val) {
			return Math.Min(Math.Max(val, Minimum), Maximum);
		}
		/// <summary>
		/// Centers the title text, and writes defaults straight to fields, so no change messages
		/// are raised.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.Style.StrFormat.Alignment = System.Drawing.StringAlignment.Center;
			this.ClassNameCore = "ProgressBar";
			// default property values
			minimum = 0;
			maximum = 100;
			step = 10;
			startColor = System.Drawing.SystemColors.Highlight;
			endColor = System.Drawing.SystemColors.Highlight;
			showTitle = false;
			percentView = true;
			progressViewStyle = ProgressViewStyle.Broken;
			progressKind = ProgressKind.Horizontal;
		}
		protected override BaseEdit CreateEditorCore() {
			return new ProgressBar(this);
		}
		protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemProgressBar(this);
		}
		protected override PainterBaseEdit CreatePainterCore() {
			return new DevExpress.XtraEditors.Painters.PainterProgressBar();
		}
		protected override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfoCore() {
			return new ProgressBarViewInfo(this);
		}
		/// <summary>
		/// Reads through the sample's properties but writes fields directly, so the Minimum/Maximum
		/// clamping in the setters is bypassed here.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentProgressBar progress = sample as PersistentProgressBar;
			if(progress != null) {
				minimum = progress.Minimum;
				maximum = progress.Maximum;
				step = progress.Step;
				startColor = progress.StartColor;
				endColor = progress.EndColor;
				showTitle = progress.ShowTitle;
				percentView = progress.PercentView;
				progressViewStyle = progress.ProgressViewStyle;
				progressKind = progress.ProgressKind;
			}
			return true;
		}
		/// <summary>
		/// Always false and has no setter.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AllowFocused {
			get { return false; }
		}
		/// <summary>
		/// Always reads false; assignments are ignored.
		/// </summary>
		[Browsable(false), DefaultValue(false)]
		public override bool ReadOnly {
			get { return false; }
			set { }
		}
		int minimum;
		/// <summary>
		/// The value is capped at Maximum after the inequality check. For example, with Maximum =
		/// 100, setting 150 stores 100. Setting Minimum = 200 before raising Maximum also leaves
		/// 100, so raise Maximum first.
		/// </summary>
		[DefaultValue(0), Localizable(true)]
		public int Minimum {
			get { return minimum; }
			set {
				if(minimum != value) {
					if(value > Maximum) value = Maximum;
					minimum = value;
					MessageCenter.RaiseChanged(this, "Minimum");
				}
			}
		}
		int maximum;
		/// <summary>
		/// The value is floored at Minimum. For example, with Minimum = 20, setting 10 stores 20.
		/// The check against the old value happens before the floor, so a change is raised even
		/// when the stored value ends up the same.
		/// </summary>
		[DefaultValue(100), Localizable(true)]
		public int Maximum {
			get { return maximum; }
			set {
				if(maximum != value) {
					if(value < Minimum) value = Minimum;
					maximum = value;
					MessageCenter.RaiseChanged(this, "Maximum");
				}
			}
		}
		/// <summary>
		/// No validation is done; zero or negative steps are stored as given.
		/// </summary>
		int step;
		[DefaultValue(10), Localizable(true)]
		public int Step {
			get { return step; }
			set {
				if(step != value) {					
					step = value;
					MessageCenter.RaiseChanged(this, "Step");
				}
			}
		}
		System.Drawing.Color startColor;
		/// <summary>
		/// The color is serialized only when it differs from SystemColors.Highlight, the
		/// InitializeComponent default.
		/// </summary>
		internal bool ShouldSerializeStartColor() { return StartColor != System.Drawing.SystemColors.Highlight; }
		public System.Drawing.Color StartColor {
			get { return startColor; }
			set {
				if(startColor != value) {					
					startColor = value;
					MessageCenter.RaiseChanged(this, "StartColor");
				}
			}
		}
		System.Drawing.Color endColor;
		/// <summary>
		/// Same rule as StartColor: written only when not Highlight.
		/// </summary>
		internal bool ShouldSerializeEndColor() { return EndColor != System.Drawing.SystemColors.Highlight; }
		public System.Drawing.Color EndColor {
			get { return endColor; }
			set {
				if(endColor != value) {					
					endColor = value;
					MessageCenter.RaiseChanged(this, "EndColor");
				}
			}
		}
		bool showTitle;
		[DefaultValue(false), Localizable(true)]
		public bool ShowTitle {
			get { return showTitle; }
			set {
				if(showTitle != value) {					
					showTitle = value;
					MessageCenter.RaiseChanged(this, "ShowTitle");
				}
			}
		}
		bool percentView;
		[DefaultValue(true), Localizable(true)]
		public bool PercentView {
			get { return percentView; }
			set {
				if(percentView != value) {					
					percentView = value;
					MessageCenter.RaiseChanged(this, "PercentView");
				}
			}
		}
		/// <summary>
		/// The default Broken style and Horizontal kind are also set in InitializeComponent,
		/// matching these attributes.
		/// </summary>
		ProgressViewStyle progressViewStyle;
		[DefaultValue(ProgressViewStyle.Broken), Localizable(true)]
		public ProgressViewStyle ProgressViewStyle {
			get { return progressViewStyle; }
			set {
				if(progressViewStyle != value) {					
					progressViewStyle = value;
					MessageCenter.RaiseChanged(this, "ProgressViewStyle");
				}
			}
		}

		ProgressKind progressKind;
		[DefaultValue(ProgressKind.Horizontal), Localizable(true)]
		public ProgressKind ProgressKind {
			get { return progressKind; }
			set {
				if(progressKind != value) {					
					progressKind = value;
					MessageCenter.RaiseChanged(this, "ProgressKind");
				}
			}
		}
	}
	#endregion
}
