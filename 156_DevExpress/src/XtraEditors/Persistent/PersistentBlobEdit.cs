/*
 * Holds a Sizeable flag for blob-edit properties, copies it when assigning from another such
 * object, and announces changes through MessageCenter.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Container;

namespace DevExpress.XtraEditors.Persistent {
	/// <summary>
	/// Represents the base functionality for BlobEdit controls.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class PersistentBlobEdit : PersistentPopup {

		bool sizeable;

		/// <summary>
		/// Sets sizeable to true to match the DefaultValue attribute on Sizeable.
		/// </summary>
		protected override void InitializeComponent() {
			base.InitializeComponent();
			sizeable = true;
			ClassNameCore = "BlobEdit";
		}
		protected override RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItemBlobEdit(this);
		}

		/// <summary>
		/// Returns false if the base copy fails; Sizeable is copied only when the sample is also a
		/// PersistentBlobEdit.
		/// </summary>
		protected override bool AssignCore(PersistentBaseEdit sample) {
			// Base assign...
			if (!base.AssignCore(sample))
				return false;

			//Specific part...
			PersistentBlobEdit p = sample as PersistentBlobEdit;
			if (p != null) {
				//Sizeable..

				sizeable = p.Sizeable;
			}
			return true;
		}

		[DefaultValue(true), Localizable(true)]
		public bool Sizeable {
			get { return sizeable; }
			set {
				// Raises the change notification only when the value actually differs.
				if (sizeable != value) {
					sizeable = value;
					MessageCenter.RaiseChanged(this, "Sizeable");
				}
			}
		}
	}
}
