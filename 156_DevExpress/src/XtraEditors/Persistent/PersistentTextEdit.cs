/*
 * Holds the settings of a text editor: display style, selection hiding, letter casing, length
 * limit, password character and mask data. Setters raise MessageCenter notifications only when the
 * value actually changes. Mask edits are forwarded only while useMaskBox is true. AssignCore
 * copies another text edit's settings, and the factory overrides create the matching editor, view
 * info, painter and repository item.
 */
namespace DevExpress.XtraEditors.Persistent {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using DevExpress.Data;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Painters;
	using DevExpress.XtraEditors.Controls;
	using System.ComponentModel.Design.Serialization;

	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentTextEdit : PersistentBaseEdit {
		protected bool useMaskBox;
		private bool hideSelection;
		protected TextEditStyles textEditStyle;
		public bool LockTextEditStyle;
		protected CharacterCasing characterCasing;
		protected int maxLength;
		protected char passwordChar;
		protected MaskData maskData;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseMaskBox { get { return useMaskBox; } }

		internal new event PropertiesChangedEventHandler iChanged { add { ChangedCore += value; } remove { ChangedCore -= value; } }
		internal new event EventHandler iClick { add { click += value; } remove { click -= value; } }


		[DefaultValue(TextEditStyles.Standard), Localizable(true)]
		public virtual TextEditStyles TextEditStyle { 
			get { return textEditStyle; } 
			set { 
				// While LockTextEditStyle is set, assignments are silently ignored.
				if(!LockTextEditStyle && textEditStyle != value) {
					textEditStyle = value; 
					MessageCenter.RaiseChanged(this, "TextEditStyle");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual MaskData MaskData { get { return maskData; } }

		[DefaultValue(true), Localizable(true)]
		public virtual bool HideSelection {
			get { return hideSelection; }
			set {
				if(value != hideSelection) {
					hideSelection = value;
					MessageCenter.RaiseChanged(this, "HideSelection");
				}
			}
		}
		
		[DefaultValue(CharacterCasing.Normal), Localizable(true)]
		public CharacterCasing CharacterCasing { 
			get {return characterCasing;}	
			set {
				if(characterCasing != value) {
					characterCasing = value;
					MessageCenter.RaiseChanged(this, "CharacterCasing");
				}
			}
		}
		
		[DefaultValue(0), Localizable(true)]
		public int MaxLength { 
			get {return maxLength;}	
			set {
				if(maxLength != value) {
					maxLength = value;
					MessageCenter.RaiseChanged(this, "MaxLength");
				}
			}
		}

		/// <summary>
		/// Serialized only when a password character is set, meaning it is not '\0'.
		/// </summary>
		internal bool ShouldSerializePasswordChar() {return PasswordChar != 0;}	
		public char PasswordChar { 
			get { return passwordChar; }
			set {
				if(passwordChar != value) {
					passwordChar = value;
					MessageCenter.RaiseChanged(this, "PasswordChar");
				}
			}
		}

		protected void maskDataChanged(object sender, ChangeEventArgs e) {
			if(useMaskBox) MessageCenter.RaiseChanged(this, "MaskData");
		}

		/// <summary>
		/// useMaskBox is set before the base initialization runs, so it already holds during that
		/// call. The mask data is created and subscribed here, so its AfterChange event reaches
		/// maskDataChanged.
		/// </summary>
		protected override void InitializeComponent() {
			useMaskBox = true;
			base.InitializeComponent();
			textEditStyle = TextEditStyles.Standard;
			hideSelection = true;
			passwordChar = '\0';
			maxLength = 0;
			characterCasing = CharacterCasing.Normal;
			readOnly = false;
			maskData = new MaskData();
			maskData.AfterChange += new ChangeEventHandler(maskDataChanged);
			ClassNameCore = "TextEdit";
		}

		/// <summary>
		/// TextEditStyle goes through its setter, so it respects LockTextEditStyle and raises a
		/// notification; the other fields are copied silently. The mask is copied into the existing
		/// MaskData, which keeps its AfterChange subscription.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentTextEdit tSample = sample as PersistentTextEdit;
			if(tSample != null) {
				TextEditStyle = tSample.TextEditStyle;
				hideSelection = tSample.hideSelection;
				characterCasing = tSample.characterCasing;
				maxLength = tSample.maxLength;
				passwordChar = tSample.passwordChar;
				maskData.Assign(tSample.maskData);
			}
			return true;
		}
		protected override BaseEditViewInfo CreateViewInfoCore() { return new TextEditViewInfo(this); }
		protected override BaseEdit CreateEditorCore() { return new TextEdit(this); }
		protected override PainterBaseEdit CreatePainterCore() { return new PainterTextEdit(); }
		protected override RepositoryItem CreateRepositoryItemCore() { return new RepositoryItemTextEdit(this); }
	}
}
