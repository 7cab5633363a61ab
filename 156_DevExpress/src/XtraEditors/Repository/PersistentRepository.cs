/*
 * RepositoryItem wraps a persistent properties object, forwards its events and init calls to it,
 * and counts the connectors using it. RepositoryItems is the list of such items: it creates them
 * by editor name through PersistentManager, finds them by Id, and refuses to remove one that is
 * still connected. PersistentRepository owns one list and listens to its message center. There,
 * Insert adds the item to the component container and raises EditorAdded, Remove takes it out, and
 * Name keeps Ids non-empty and unique. A rename travels from IdCore to NameChanged, to
 * itemNameChanged, to a "Name" message, and finally to ItemsChanged, which may set IdCore again.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Controls;

using DevExpress.Utils;
using DevExpress.XtraEditors.Manager;
namespace DevExpress.XtraEditors.Repository {
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class RepositoryItem : Component, ISupportInitialize {
		/// <summary>
		/// Set by the constructor or SetProperty; Properties and every event accessor read it.
		/// </summary>
		protected DevExpress.XtraEditors.Persistent.PersistentBaseEdit PropertiesCore = null;
		string name = string.Empty;
		ArrayList links;

		public RepositoryItem() : this(null) {}
		/// <summary>
		/// With null, the virtual CreatePropertiesCore makes the properties object; it must leave
		/// PropertiesCore non-null, since the next line subscribes to it.
		/// </summary>
		public RepositoryItem(DevExpress.XtraEditors.Persistent.PersistentBaseEdit prop) {
			if(prop == null) CreatePropertiesCore(); 
			else PropertiesCore = prop;
			Properties.iChanged +=new PropertiesChangedEventHandler(PropertiesChanged);
			links = new ArrayList();
		}
		[Browsable(false), DefaultValue("")]
		public virtual string Name { 
			// When sited, the site's name wins over the stored one; assigning null stores an empty
			// string, so an unsited Name is never null.
			get { return Site != null ? Site.Name : name; }
			set { 
				if(value == null) name = string.Empty;
				else name = value;
			}
		}
		internal void SetProperty(DevExpress.XtraEditors.Persistent.PersistentBaseEdit p) { 
			PropertiesCore = p;
		}
		protected virtual void BeginInitCore() {
		}
		protected virtual void EndInitCore() {
		}
		/// <summary>
		/// BeginInit calls BeginUpdate, sends an "Init" message, then runs the core hook; EndInit
		/// runs in reverse order, core hook first and EndUpdate last, so the two nest.
		/// </summary>
		public void BeginInit() {
			if(Properties != null) {
				Properties.BeginUpdate();
				Properties.MessageCenter.RaiseChanged(this, "Init");
			}
			BeginInitCore();
		}
		public void EndInit() {
			EndInitCore();
			if(Properties != null) Properties.EndUpdate();
		}
		/// <summary>
		/// Like every event below, handlers are stored on Properties, and adding or removing one is
		/// ignored while Properties is null.
		/// </summary>
		public event ChangingEventHandler ValueChanging {
			add{ 
				if(Properties != null)
					Properties.ValueChanging += value;
			}
			remove {
				if(Properties != null)
					Properties.ValueChanging -= value;
			}
		}
		public event EventHandler ValueChanged {
			add{ 
				if(Properties != null)Properties.ValueChanged += value;
			}
			remove {
				if(Properties != null)Properties.ValueChanged -= value;
			}
		}
		public event EventHandler Click {
			add{
				if(Properties != null)Properties.Click += value;
			}
			remove {
				if(Properties != null)Properties.Click -= value;
			}
		}
		public event CancelEventHandler Validating {
			add{
				if(Properties != null)Properties.Validating += value;
			}
			remove {
				if(Properties != null)Properties.Validating -= value;
			}
		}
		public event EventHandler DoubleClick {
			add{
				if(Properties != null) Properties.DoubleClick += value;
			}
			remove {
				if(Properties != null) Properties.DoubleClick -= value;
			}
		}
		public event DragEventHandler DragDrop {
			add{
				if(Properties != null)Properties.DragDrop += value;
			}
			remove {
				if(Properties != null)Properties.DragDrop -= value;
			}
		}
		public event DragEventHandler DragEnter {
			add{
				if(Properties != null)Properties.DragEnter += value;
			}
			remove {
				if(Properties != null)Properties.DragEnter -= value;
			}
		}

		public event EventHandler DragLeave {
			add{
				if(Properties != null)Properties.DragLeave += value;
			}
			remove {
				if(Properties != null)Properties.DragLeave -= value;
			}
		}
		public event DragEventHandler DragOver {
			add{
				if(Properties != null)Properties.DragOver += value;
			}
			remove {
				if(Properties != null)Properties.DragOver -= value;
			}
		}
		public event EventHandler Enter {
			add{
				if(Properties != null)Properties.Enter += value;
			}
			remove {
				if(Properties != null)Properties.Enter -= value;
			}
		}
		public event GiveFeedbackEventHandler GiveFeedback {
			add{
				if(Properties != null)Properties.GiveFeedback += value;
			}
			remove {
				if(Properties != null)Properties.GiveFeedback -= value;
			}
		}
		public event HelpEventHandler HelpRequested {
			add{
				if(Properties != null)Properties.HelpRequested += value;
			}
			remove {
				if(Properties != null)Properties.HelpRequested -= value;
			}
		}
		public event KeyEventHandler KeyDown {
			add{
				if(Properties != null)Properties.KeyDown += value;
			}
			remove {
				if(Properties != null)Properties.KeyDown -= value;
			}
		}
		public event KeyPressEventHandler KeyPress {
			add{
				if(Properties != null)Properties.KeyPress += value;
			}
			remove {
				if(Properties != null)Properties.KeyPress -= value;
			}
		}
		public event KeyEventHandler KeyUp {
			add{
				if(Properties != null)Properties.KeyUp += value;
			}
			remove {
				if(Properties != null)Properties.KeyUp -= value;
			}
		}
		public event EventHandler Leave {
			add{
				if(Properties != null)Properties.Leave += value;
			}
			remove {
				if(Properties != null)Properties.Leave -= value;
			}
		}
		public event MouseEventHandler MouseDown {
			add{
				if(Properties != null)Properties.MouseDown += value;
			}
			remove {
				if(Properties != null)Properties.MouseDown -= value;
			}
		}
		public event EventHandler MouseEnter {
			add{
				if(Properties != null)Properties.MouseEnter += value;
			}
			remove {
				if(Properties != null)Properties.MouseEnter -= value;
			}
		}
		public event EventHandler MouseHover {
			add{
				if(Properties != null)Properties.MouseHover += value;
			}
			remove {
				if(Properties != null)Properties.MouseHover -= value;
			}
		}
		public event EventHandler MouseLeave {
			add{
				if(Properties != null)Properties.MouseLeave += value;
			}
			remove {
				if(Properties != null)Properties.MouseLeave -= value;
			}
		}
		public event MouseEventHandler MouseMove {
			add{
				if(Properties != null)Properties.MouseMove += value;
			}
			remove {
				if(Properties != null)Properties.MouseMove -= value;
			}
		}
		public event MouseEventHandler MouseUp {
			add{
				if(Properties != null)Properties.MouseUp += value;
			}
			remove {
				if(Properties != null)Properties.MouseUp -= value;
			}
		}
		public event MouseEventHandler MouseWheel {
			add{
				if(Properties != null)Properties.MouseWheel += value;
			}
			remove {
				if(Properties != null)Properties.MouseWheel -= value;
			}
		}
		public event QueryContinueDragEventHandler QueryContinueDrag {
			add{
				if(Properties != null)Properties.QueryContinueDrag += value;
			}
			remove {
				if(Properties != null)Properties.QueryContinueDrag -= value;
			}
		}
		[Browsable(true), TypeConverter(typeof(ExpandableObjectConverter)), 
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
		 Category("Appearance")]
		public DevExpress.XtraEditors.Persistent.PersistentBaseEdit Properties {
			get { return PropertiesCore; }
		}
		internal string lastName = string.Empty;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Id { get { return IdCore; } }
		string idCoreCore = null;
		internal string IdCore { 
			// Id is Name when Name is non-empty, otherwise the stored idCoreCore, so a sited
			// item's site name takes precedence.
			get { return Name != null && Name.Length > 0 ? Name : idCoreCore;}
			set { 
				// Only a real change fires NameChanged. The previous value goes to lastName so
				// ItemsChanged can roll back a duplicate: changing "A" to "B" leaves lastName "A".
				if(idCoreCore != value) {
					lastName = idCoreCore;
					idCoreCore = value;
					if(NameChanged != null)
						NameChanged(this, new EventArgs());
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Type{ get { return PropertiesCore == null ? string.Empty : PropertiesCore.ClassName; }}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Links { get { return links.Count; } }
		/// <summary>
		/// Each connector is counted once, so connecting it again returns false; a non-zero Links
		/// count makes RepositoryItems.Remove refuse the item.
		/// </summary>
		public bool Connect(object connector) {
			if(links.IndexOf(connector) >= 0) return false;
			links.Add(connector);
			return true;
		}
		public bool Disconnect(object disconnector) {
			if(links.IndexOf(disconnector) < 0) return false;
			links.Remove(disconnector);
			return true;
		}
		internal event EventHandler NameChanged;
		/// <summary>
		/// Only in design mode, tells IComponentChangeService that the component changed, without
		/// naming a member or values.
		/// </summary>
		protected virtual void FireChanged() {
			if(!DesignMode)
				return;
			IComponentChangeService pchs = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(pchs != null)
				pchs.OnComponentChanged(this, null, null, null);
		}
		protected virtual void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			FireChanged();
		}
		protected virtual void CreatePropertiesCore() {
			PropertiesCore = new XtraEditors.Persistent.PersistentBaseEdit();
		}
		/// <summary>
		/// Unsubscribes from the properties' change event before disposing them.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(Properties != null)
					Properties.iChanged -= new PropertiesChangedEventHandler(PropertiesChanged);
				((IDisposable)Properties).Dispose();
			}
			base.Dispose (disposing);
		}
	}


	public class RepositoryItems : XtraArrayList {
		/// <summary>
		/// Passes a rename on to the message center as a "Name" message with the item as sender.
		/// </summary>
		internal void itemNameChanged(object sender, EventArgs e) {
			MessageCenter.RaiseChanged(sender, "Name");
		}
		/// <summary>
		/// An unknown editor name makes CreatePersistent return null, so nothing is added and null
		/// is returned.
		/// </summary>
		public RepositoryItem Add(string name) {
			DevExpress.XtraEditors.Persistent.PersistentBaseEdit editor = PersistentManager.CreatePersistent(name);
			return Add(editor);
		}
		/// <summary>
		/// The item is added and subscribed before IdCore is set to empty. On a fresh item IdCore
		/// goes from null to "", which fires NameChanged; that reaches itemNameChanged and then
		/// ItemsChanged, which assigns a generated name.
		/// </summary>
		public RepositoryItem Add(DevExpress.XtraEditors.Persistent.PersistentBaseEdit pers) {
			if(pers == null) return null;
			RepositoryItem ri = pers.CreateRepositoryItem();
			if(ri != null) {
				base.Add(ri);
				ri.NameChanged += new EventHandler(itemNameChanged);
				ri.IdCore =  string.Empty;
			}
			return ri;
		}
		public bool Remove(int idx) {
			// An out-of-range index returns false instead of throwing.
			return (idx >= 0 && idx < Count) ? Remove(this[idx]) : false;
		}

		public bool Remove(RepositoryItem pci) {
			// Refuses null, absent or still-connected items; removal also unsubscribes, so later
			// renames of that item send no message.
			if(pci == null || IndexOf(pci) < 0 || pci.Links > 0) return false;
			pci.NameChanged -= new EventHandler(itemNameChanged);
			base.Remove(pci);
			return true;
		}

		public RepositoryItem this[int index] {
			get { return base[index] as RepositoryItem;	} 
			set { base[index] = value; } 
		}
		/// <summary>
		/// Linear scan by Id that returns the first match, or null.
		/// </summary>
		public virtual RepositoryItem this[string name] {
			get { 
				for(int n = 0; n < Count; n ++) { 
					if(this[n].Id == name) return this[n];
				}
				return null;
			}
		}
		/// <summary>
		/// Adds the items directly, without the NameChanged subscription or the IdCore reset that
		/// Add performs.
		/// </summary>
		public void AddRange(RepositoryItem[] pers) {
			base.AddRange(pers);
		}
	}


	public class PersistentRepository : System.ComponentModel.Component {
		RepositoryItems items;
		public event EditorAddedEventHandler EditorAdded;
		public PersistentRepository() {
			InitializeComponent();
		}
		[Editor("DevExpress.XtraEditors.Design.RepositoryItemsEditor, DevExpress.XtraEditors.Design", typeof(UITypeEditor)), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] 
		public RepositoryItems Items { get { return items; }}
		/// <summary>
		/// Goes from last to first, so removing an item does not shift the ones not yet visited.
		/// The using block disposes each item after the Remove call, whatever Remove returns.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				for(int n = Items.Count - 1; n >= 0; n --) {
					using(Items[n]) {
						Items.Remove(n);
					}
				}
			}
			base.Dispose (disposing);
		}
		/// <summary>
		/// True when a different item, compared by reference, has the same Id; a null item gives
		/// false.
		/// </summary>
		bool CheckDuplicateItemName(RepositoryItem item) { 
			return item != null && CheckDuplicateItemName(item, item.Id);
		}
		bool CheckDuplicateItemName(RepositoryItem item, string name) {
			for(int i = 0; i < Items.Count; i ++) {
				if(Items[i] != item && Items[i].Id == name) return true;
			}
			return false;
		}
		/// <summary>
		/// Tries Type+1, Type+2 and so on, returning the first unused name: with "TextEdit1" taken,
		/// an item of type TextEdit gets "TextEdit2".
		/// </summary>
		string ResetItemName(RepositoryItem item) { 
			string name = string.Empty;
			int idx = 1;
			while(true) { 
				name = item.Type + idx.ToString();
				if(!CheckDuplicateItemName(item, name)) break;
				idx ++;
			}
			return name;
		}
		void RaiseEditorAdded(RepositoryItem ri) {
			if(EditorAdded != null) EditorAdded(ri, new EditorAddedEventArgs());
		}
		/// <summary>
		/// For each message whose sender is a RepositoryItem, every action name present in the
		/// event ("Insert", "Remove", "Name") is applied to that item.
		/// </summary>
		void ItemsChanged(object sender, PropertiesChangedEventArgs e) {
			for(int i = 0; i < e.Messages.Count; i ++) {
				RepositoryItem item = e.Messages[i].Sender as RepositoryItem;
				if(item == null) continue;
				if(e.IsExists("Insert")) {
					if(Container != null)
						Container.Add(item);
					RaiseEditorAdded(item);
				}
				if(e.IsExists("Remove")) {
					if(Container != null)
						Container.Remove(item);
				}
				// An empty Id gets a generated name, and a duplicate Id is reverted to lastName.
				// For example, renaming an item from "TextEdit1" to "TextEdit2" while another item
				// has "TextEdit2" sets it back to "TextEdit1".
				if(e.IsExists("Name")) {
					if(item.Id == null || item.Id.Length == 0)
						item.IdCore = ResetItemName(item);
					else {
						if(CheckDuplicateItemName(item))
							item.IdCore = item.lastName;
					}
				}
			}
		}
		/// <summary>
		/// Subscribes before any item is added, so ItemsChanged receives every message from the
		/// list.
		/// </summary>
		private void InitializeComponent() {
			items = new RepositoryItems();
			Items.MessageCenter.Changed += new PropertiesChangedEventHandler(ItemsChanged);
		}
	}
}
