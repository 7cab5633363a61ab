// Stand-in, written for this project: support classes of the editors (borders, shortcuts, paint
// arguments, change notification, item lists, popup hooks) that the project's editor code uses,
// written from how that code calls them. Not the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls {
	public delegate void ButtonClickEventHandler(object sender, ButtonClickEventArgs e);
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
	public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
	public delegate void CheckInputCharEventHandler(CheckInputCharEventArgs e);
	public delegate void DBNavigatorButtonClickEventHandler(object sender, DBNavigatorButtonClickEventArgs e);
	public delegate void EditorAddedEventHandler(object sender, EditorAddedEventArgs e);
	public delegate void GetNotInListValueEventHandler(object sender, GetNotInListValueEventArgs e);
	public delegate void ProcessNewValueEventHandler(object sender, ProcessNewValueEventArgs e);
	public delegate void PropertiesChangedEventHandler(object sender, PropertiesChangedEventArgs e);
	public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);
	public delegate void QueryValueByCheckStateEventHandler(object sender, QueryValueByCheckStateEventArgs e);
	public delegate void QueryXPThemeSupportEventHandler(object sender, QueryXPThemeSupportEventArgs e);
	public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
	public delegate void TabChangedEventHandler(TabPageInfo oldTab, TabPageInfo newTab);

	// The index of the editor button clicked and where.
	public class ButtonClickEventArgs : EventArgs {
		int button, x, y;
		public ButtonClickEventArgs(int button, int x, int y) {
			this.button = button;
			this.x = x;
			this.y = y;
		}
		public int Button { get { return button; } }
		public int X { get { return x; } }
		public int Y { get { return y; } }
	}

	public class ButtonPressedEventArgs : ButtonClickEventArgs {
		public ButtonPressedEventArgs(int buttonIndex, int x, int y) : base(buttonIndex, x, y) { }
	}

	public class CloseUpEventArgs : EventArgs {
		object value;
		bool acceptValue;
		public CloseUpEventArgs(object value) : this(value, true) { }
		public CloseUpEventArgs(object value, bool acceptValue) {
			this.value = value;
			this.acceptValue = acceptValue;
		}
		public object Value { get { return value; } set { this.value = value; } }
		public bool AcceptValue { get { return acceptValue; } set { acceptValue = value; } }
	}

	// One change notification: who changed and the name of what changed.
	public class ChangeMessage {
		object sender;
		string name;
		public ChangeMessage(object sender, string name) {
			this.sender = sender;
			this.name = name;
		}
		public object Sender { get { return sender; } }
		public string Name { get { return name; } }
	}

	public class ChangeMessages : CollectionBase {
		public ChangeMessage this[int index] { get { return (ChangeMessage)List[index]; } }
		public int Add(ChangeMessage message) { return List.Add(message); }
		// The index of the first message with that name, or -1.
		public int IndexOf(string name) {
			for(int i = 0; i < Count; i++)
				if(this[i].Name == name) return i;
			return -1;
		}
	}

	// The change notifications delivered together by an XtraMessageCenter.
	public class PropertiesChangedEventArgs : EventArgs {
		ChangeMessages messages = new ChangeMessages();
		public PropertiesChangedEventArgs() { }
		public ChangeMessages Messages { get { return messages; } }
		public bool IsExists(string name) { return messages.IndexOf(name) != -1; }
	}

	// The change notification of a MaskData setting.
	public class ChangeEventArgs : EventArgs {
		string name;
		public ChangeEventArgs(string name) { this.name = name; }
		public string Name { get { return name; } }
		public bool NameEquals(params string[] names) {
			foreach(string n in names)
				if(n == name) return true;
			return false;
		}
	}

	// Passes change notifications on to the Changed subscribers. Outside an update each one goes
	// out at once; between BeginUpdate and the outermost EndUpdate they are queued and delivered
	// together, followed by an "EndUpdate" message. CancelUpdate closes an update without
	// delivering what it queued.
	public class XtraMessageCenter {
		int lockUpdate;
		PropertiesChangedEventArgs pending;
		public event PropertiesChangedEventHandler Changed;
		public void BeginUpdate() {
			if(lockUpdate++ == 0) pending = new PropertiesChangedEventArgs();
		}
		public void EndUpdate() {
			if(lockUpdate == 0) return;
			if(--lockUpdate != 0) return;
			PropertiesChangedEventArgs e = pending;
			pending = null;
			e.Messages.Add(new ChangeMessage(this, "EndUpdate"));
			if(Changed != null) Changed(this, e);
		}
		public void CancelUpdate() {
			if(lockUpdate == 0) return;
			if(--lockUpdate == 0) pending = null;
		}
		public bool IsLockUpdate { get { return lockUpdate != 0; } }
		// The notifications queued by the current update.
		public int MessagesCount { get { return pending == null ? 0 : pending.Messages.Count; } }
		public void RaiseChanged(object sender, string name) {
			if(lockUpdate != 0) {
				pending.Messages.Add(new ChangeMessage(sender, name));
				return;
			}
			PropertiesChangedEventArgs e = new PropertiesChangedEventArgs();
			e.Messages.Add(new ChangeMessage(sender, name));
			if(Changed != null) Changed(sender, e);
		}
	}

	// An ArrayList that reports its changes through its MessageCenter: an "Insert" message for each
	// item added and a "Remove" message for each item taken out, with the item as the sender.
	public class XtraArrayList : ArrayList {
		XtraMessageCenter messageCenter = new XtraMessageCenter();
		public XtraMessageCenter MessageCenter { get { return messageCenter; } }
		public override int Add(object value) {
			int res = base.Add(value);
			messageCenter.RaiseChanged(value, "Insert");
			return res;
		}
		public override void AddRange(ICollection c) {
			messageCenter.BeginUpdate();
			try {
				foreach(object item in c) Add(item);
			} finally {
				messageCenter.EndUpdate();
			}
		}
		public override void Insert(int index, object value) {
			base.Insert(index, value);
			messageCenter.RaiseChanged(value, "Insert");
		}
		public override void Remove(object obj) {
			int index = IndexOf(obj);
			if(index >= 0) RemoveAt(index);
		}
		public override void RemoveAt(int index) {
			object item = base[index];
			base.RemoveAt(index);
			messageCenter.RaiseChanged(item, "Remove");
		}
		public override void Clear() {
			if(Count == 0) return;
			messageCenter.BeginUpdate();
			try {
				for(int i = Count - 1; i >= 0; i--) RemoveAt(i);
			} finally {
				messageCenter.EndUpdate();
			}
		}
		// Replaces the items with those of source; items that can be cloned are copied.
		public virtual void AssignFrom(XtraArrayList source) {
			messageCenter.BeginUpdate();
			try {
				Clear();
				if(source != null)
					foreach(object item in source) Add(item is ICloneable ? ((ICloneable)item).Clone() : item);
			} finally {
				messageCenter.EndUpdate();
			}
		}
	}

	// The buttons of a ButtonEdit.
	public class Buttons : XtraArrayList {
		public new EditorButton this[int index] { get { return (EditorButton)base[index]; } set { base[index] = value; } }
	}

	// One entry of a ComboBox list; it shows as its value.
	public class ComboBoxItem : ICloneable {
		object value;
		public ComboBoxItem() { }
		public ComboBoxItem(object value) { this.value = value; }
		public object Value { get { return value; } set { this.value = value; } }
		public virtual object Clone() { return new ComboBoxItem(value); }
		public override string ToString() { return value == null ? string.Empty : value.ToString(); }
	}

	// The entries of a ComboBox; plain values added are wrapped in ComboBoxItems.
	public class ComboBoxItems : XtraArrayList {
		protected virtual ComboBoxItem CreateItem(object value) { return new ComboBoxItem(value); }
		object Wrap(object value) { return value is ComboBoxItem ? value : CreateItem(value); }
		public override int Add(object value) { return base.Add(Wrap(value)); }
		public override void Insert(int index, object value) { base.Insert(index, Wrap(value)); }
		public new ComboBoxItem this[int index] { get { return (ComboBoxItem)base[index]; } set { base[index] = Wrap(value); } }
		// The index of the first entry whose value equals value, or -1.
		public int IndexByValue(object value) {
			for(int i = 0; i < Count; i++)
				if(object.Equals(this[i].Value, value)) return i;
			return -1;
		}
	}

	// A PickImage entry: a value shown by its description and an image of the list.
	public class PickImageItem : ComboBoxItem {
		object description;
		int imageIndex = -1;
		public PickImageItem() { }
		public PickImageItem(object description, object value, int imageIndex) : base(value) {
			this.description = description;
			this.imageIndex = imageIndex;
		}
		public object Description { get { return description; } set { description = value; } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }
		public override object Clone() { return new PickImageItem(description, Value, imageIndex); }
		public override string ToString() { return description == null ? base.ToString() : description.ToString(); }
	}

	public class PickImageItems : ComboBoxItems {
		ImageList imageList;
		public ImageList ImageList { get { return imageList; } set { imageList = value; } }
		protected override ComboBoxItem CreateItem(object value) { return new PickImageItem(value, value, -1); }
		public new PickImageItem this[int index] { get { return (PickImageItem)base[index]; } }
	}

	// Names the property that holds the list whose fields a designer offers.
	[AttributeUsage(AttributeTargets.Property)]
	public class ListFieldsAttribute : Attribute {
		string dataSourceProperty;
		public ListFieldsAttribute(string dataSourceProperty) { this.dataSourceProperty = dataSourceProperty; }
		public string DataSourceProperty { get { return dataSourceProperty; } }
	}

	// A keyboard shortcut of an editor button.
	public class KeyShortcut {
		Keys key;
		public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
		public KeyShortcut(Keys key) { this.key = key; }
		public Keys Key { get { return key; } }
		public bool IsExist { get { return key != Keys.None; } }
		public override string ToString() { return key == Keys.None ? string.Empty : key.ToString(); }
	}

	public class NativeControlPaintArgs {
		Graphics graphics;
		Rectangle bounds;
		ButtonPredefines kind;
		ButtonStates state;
		Brush backBrush;
		bool enabled;
		public NativeControlPaintArgs(Graphics graphics, Rectangle bounds, ButtonPredefines kind, ButtonStates state, Brush backBrush, bool enabled) {
			this.graphics = graphics;
			this.bounds = bounds;
			this.kind = kind;
			this.state = state;
			this.backBrush = backBrush;
			this.enabled = enabled;
		}
		public Graphics Graphics { get { return graphics; } set { graphics = value; } }
		public Rectangle Bounds { get { return bounds; } set { bounds = value; } }
		public ButtonPredefines Kind { get { return kind; } set { kind = value; } }
		public ButtonStates State { get { return state; } set { state = value; } }
		public Brush BackBrush { get { return backBrush; } set { backBrush = value; } }
		public bool Enabled { get { return enabled; } set { enabled = value; } }
		public bool KindDrawn { get; set; }
		public BorderSide BorderSides { get; set; } = BorderSide.All;
	}

	public interface IPopupControl {
		void ClosePopup();
		bool AllowMouseClick(Control control, Point mousePosition);
		Control PopupWindow { get; }
	}

	public interface IPopupServiceControl {
		bool SetVisibleCore(IntPtr handle, bool newVisible);
		bool WndProc(ref Message m);
		bool IsDummy { get; }
		void UpdateTopMost(IntPtr handle);
		void PopupShowing(IPopupControl popup);
		void PopupClosed(IPopupControl popup);
	}

	// The popup service used by the editors: it keeps no hooks, so a popup closes through its own
	// editor (focus loss, Escape, a second click on the drop-down button).
	public class WinPopupController : IPopupServiceControl {
		public virtual bool SetVisibleCore(IntPtr handle, bool newVisible) { return false; }
		public virtual bool WndProc(ref Message m) { return false; }
		public virtual bool IsDummy { get { return false; } }
		public virtual void UpdateTopMost(IntPtr handle) { }
		public virtual void PopupShowing(IPopupControl popup) { }
		public virtual void PopupClosed(IPopupControl popup) { }
	}

	// Tracks one shown popup for HookPopupController.
	public class HookPopup : IDisposable {
		IPopupControl popup;
		public HookPopup(IPopupControl popup) { this.popup = popup; }
		public IPopupControl Popup { get { return popup; } }
		public void Dispose() { popup = null; }
	}

	// The pictures of one check style in the glyph strip.
	public enum CheckImageOption { UnChecked = 0, Checked = 1, Grayed = 2 }

	public interface IPictureMenu {
		Image Image { get; set; }
	}

	public interface IPersisters {
		DevExpress.XtraEditors.Persistent.PersistentBaseEdit Properties { get; }
	}
}

namespace DevExpress.XtraEditors.ViewInfo {
	public interface IHeightAdaptable {
		int CalcHeight(Graphics g, int width);
	}
}
