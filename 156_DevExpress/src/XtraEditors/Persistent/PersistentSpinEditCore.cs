/*
 * Turns one of a button edit's buttons into the spin button, chosen by SpinButtonIndex and styled
 * by SpinStyle. A button's settings are saved in savedButton before it is restyled, and written
 * back when the spin role moves to another index. This way only one button carries spin settings
 * at a time. Index -1 means no spin button.
 */
namespace DevExpress.XtraEditors.Persistent {
	using System;
	using System.ComponentModel;
	using DevExpress.Accessibility;
	using DevExpress.XtraEditors.Painters;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;

	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentSpinEditCore : PersistentButtonEdit {
		/// <summary>
		/// Snapshot of the current spin button's settings, taken before SetupSpinButton changed
		/// them.
		/// </summary>
		private EditorButton savedButton = new EditorButton();
		private int spinButtonIndex;
		private SpinStyles spinStyle;
		private bool useCtrlIncrement;

		protected override void InitializeComponent() {
			base.InitializeComponent();
			useMaskBox = false;
			ClassNameCore = "SpinEditCore";
			spinStyle = SpinStyles.Horizontal;
			useCtrlIncrement = true;
			highLightSingleButton = false;
			spinButtonIndex = -1;
			ChangeSpinIndex(0);
		}

		/// <summary>
		/// Resetting the index to -1 stops ChangeSpinIndex(0) from writing the snapshot back onto a
		/// button; it then saves and restyles the button now at index 0.
		/// </summary>
		public override EditorButton AddDefaultButton() {
			EditorButton button = base.AddDefaultButton();
			spinButtonIndex = -1;
			ChangeSpinIndex(0);
			return button;
		}

		/// <summary>
		/// Vertical style doubles the button's size and horizontal keeps it single; the changes are
		/// batched between BeginUpdates and EndUpdates.
		/// </summary>
		void SetupSpinButton(EditorButton b) {
			b.BeginUpdates();
			b.GlyphAlignment = System.Windows.Forms.HorizontalAlignment.Center;
			b.Caption = string.Empty;
			b.Kind = ButtonPredefines.Ellipsis;
			switch(SpinStyle) {
				case SpinStyles.Horizontal:
					b.DoubleSize = false;
					break;
				case SpinStyles.Vertical:
					b.DoubleSize = true;
					break;
			} b.EndUpdates();
		}

		/// <summary>
		/// Restores the old button from the snapshot, snapshots the new one, then restyles it. When
		/// the index is unchanged only the restyle runs, which SpinStyle relies on.
		/// highLightSingleButton is set whenever the spin button is not at index 0, including -1.
		/// Always returns true.
		/// </summary>
		private bool ChangeSpinIndex(int newIndex) {
			if(spinButtonIndex != newIndex) {
				if(spinButtonIndex >= 0) 
					Buttons[spinButtonIndex].Assign(savedButton);
				spinButtonIndex = newIndex;
				if(spinButtonIndex >= 0) savedButton.Assign(Buttons[spinButtonIndex]);
			}
			if(spinButtonIndex >= 0) SetupSpinButton(Buttons[spinButtonIndex]);
			highLightSingleButton = spinButtonIndex != 0;
			return true;
		}

		protected override void ButtonsChanged(object sender, PropertiesChangedEventArgs e) {
			for(int i = 0; i < e.Messages.Count; i ++) {
				EditorButton button = e.Messages[i].Sender as EditorButton;
				int ind = Buttons.IndexOf(button);
				// When a button is inserted at the spin index, the spin setup is reapplied to the
				// button that now occupies that index.
				if(button != null &&  e.Messages[i].Name == "Insert" && ind == SpinButtonIndex && ind > -1) {
					if(ChangeSpinIndex(ind))
						MessageCenter.RaiseChanged(this, "SpinButtonIndex");
				}
			}
			base.ButtonsChanged(sender, e);
		}
		
		protected override PainterBaseEdit CreatePainterCore() { return null; }
		protected override BaseEditViewInfo CreateViewInfoCore() { return new SpinEditCoreViewInfo(this); }
		protected override BaseEdit CreateEditorCore() { return new SpinEditCore(this); }
		protected override RepositoryItem CreateRepositoryItemCore() { return null; }

		[DefaultValue(0), Localizable(true)]
		public int SpinButtonIndex { 
			get { return spinButtonIndex;}
			set { 
				if(spinButtonIndex != value && value >= -1 && value < Buttons.Count && ChangeSpinIndex(value))
					MessageCenter.RaiseChanged(this, "SpinButtonIndex");
			}
		}

		[DefaultValue(SpinStyles.Horizontal), Localizable(true)]
		public SpinStyles SpinStyle {
			get { return spinStyle; }
			set { 
				if(spinStyle != value) {
					spinStyle = value;
					ChangeSpinIndex(spinButtonIndex);
					MessageCenter.RaiseChanged(this, "SpinStyle");
				}
			}
		}

		/// <summary>
		/// No declared default: InitializeComponent sets true, but SpinEditCore.SetupDefaultProperties
		/// sets false, so the value is always serialized.
		/// </summary>
		[Localizable(true)]		
		public bool UseCtrlIncrement {
			get { return useCtrlIncrement; }
			set {
				if(useCtrlIncrement != value) {
					useCtrlIncrement = value;
					MessageCenter.RaiseChanged(this, "UseCtrlIncrement");
				}
			}
		}

		protected override bool AssignCore(PersistentBaseEdit sample) {
			if(!base.AssignCore(sample)) return false;
			PersistentSpinEditCore cp = sample as PersistentSpinEditCore;
			if(cp != null) {
				spinButtonIndex = cp.spinButtonIndex;
				spinStyle = cp.spinStyle;
				useCtrlIncrement = cp.useCtrlIncrement;
			}
			return true;
		}
	}
}
