/*
 * Holds the settings of a multi-line memo editor: word wrap, scroll bars, whether Tab and Return
 * are accepted, and a line count. It also supplies the memo-specific view info, editor, painter
 * and repository item objects. InitializeComponent sets the defaults, and AssignCore copies the
 * fields from another memo instance after the base copy succeeds. Each property setter raises a
 * change named after the property, and only when the value really changes.
 */
#pragma warning disable 1591

namespace DevExpress.XtraEditors.Persistent {
	using System.Drawing.Text;
	using System.Windows.Forms;	
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using System.ComponentModel;
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.XtraEditors.NativeMask;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Formatting;
	using DevExpress.XtraEditors.Convertor;
	using DevExpress.XtraEditors.Painters;
	
	[System.ComponentModel.DesignTimeVisible(false), System.ComponentModel.ToolboxItem(false)]
	public class PersistentMemoEdit : PersistentTextEdit {
		#region Default Properties
		ScrollBars scrollBars;
		bool wordwrap, acceptstab, acceptsReturn;
		int linesCount;
		#endregion
		#region Masking Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override MaskData MaskData { get { return base.MaskData; } }
		#endregion				
		/// <summary>
		/// These defaults must match the DefaultValue attributes on the properties below. Otherwise
		/// the designer treats untouched values as changed and serializes them.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			this.useMaskBox = false;
			ClassNameCore = "MemoEdit";
			wordwrap = true;
			scrollBars = ScrollBars.Vertical;
			acceptstab = false;
			acceptsReturn = true;
			linesCount = 0;
		}
		/// <summary>
		/// Each factory pairs this settings object with the memo-specific counterpart of the base
		/// edit type.
		/// </summary>
		protected override BaseEditViewInfo CreateViewInfoCore() { return new MemoEditViewInfo(this); }
		protected override BaseEdit CreateEditorCore() { return new MemoEdit(this); }
		protected override PainterBaseEdit CreatePainterCore() { return new PainterMemoEdit(); }
		protected override RepositoryItem CreateRepositoryItemCore() { return new RepositoryItemMemoEdit(this); }
		/// <summary>
		/// If the base copy refuses the sample, nothing here is copied. A sample that is not a memo
		/// still returns true with the memo fields untouched. Fields are written directly, so no
		/// change notifications are raised.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentMemoEdit s = sample as PersistentMemoEdit;
			if(s != null) {
				this.wordwrap = s.wordwrap;
				this.scrollBars = s.scrollBars; 
				this.acceptsReturn = s.acceptsReturn;
				this.acceptstab = s.acceptstab;
				this.linesCount = s.linesCount;
			}
			return true;
		}
		#region Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoHeight { get { return false;} }
		[DefaultValue(true), Localizable(true)]
		public bool WordWrap {
			get{ return wordwrap; }
			set {
				if(wordwrap != value){
					wordwrap = value;
					this.MessageCenter.RaiseChanged(this, "WordWrap");
				}
			}
		}
		[DefaultValue(0), Localizable(true)]
		public int LinesCount {
			get{ return linesCount; }
			set {
				// Negative values are ignored silently: setting -1 keeps the old count and raises
				// nothing, while 0 is the default.
				if(linesCount != value && value >= 0){
					linesCount = value;
					this.MessageCenter.RaiseChanged(this, "LinesCount");
				}
			}
		}
		[DefaultValue(false), Localizable(true)]
		public bool AcceptsTab {
			get{ return acceptstab; }
			set {
				if(acceptstab != value){
					acceptstab = value;
					this.MessageCenter.RaiseChanged(this, "AcceptsTab");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public bool AcceptsReturn {
			get{ return acceptsReturn; }
			set {
				if(acceptsReturn != value){
					acceptsReturn = value;
					this.MessageCenter.RaiseChanged(this, "AcceptsReturn");
				}
			}
		}
		[DefaultValue(ScrollBars.Vertical), Localizable(true)]
		public ScrollBars ScrollBars {
			get{ return scrollBars; }
			set {
				if(scrollBars != value){
					scrollBars = value;
					this.MessageCenter.RaiseChanged(this, "ScrollBars");
				}
			}
		}
		#endregion
	}
}
