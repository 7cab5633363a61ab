/*
 * Context menu that cuts, copies, pastes, deletes, loads and saves the image of the control it is
 * opened on, as long as that control implements IPictureMenu. LocalizatorChanged builds the items
 * and the file dialog texts, once during initialization and again whenever the active localizer
 * changes. OnPopup then enables items by their fixed positions in that list. Clipboard exchange
 * uses the system clipboard in bitmap format, and every change to the control's image goes through
 * PasteImage.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace DevExpress.XtraEditors.Controls {
	[ToolboxItem(false)]
	public class PictureMenu : ContextMenu {
		private OpenFileDialog openfile;
		private SaveFileDialog savefile;
		
		public PictureMenu() {
			InitializeComponent();
		}

		/// <summary>
		/// Indices follow the order of items added in LocalizatorChanged: 4 is the separator and 5
		/// (load) stays enabled. Reordering the items there means changing these indices.
		/// </summary>
		protected override void OnPopup(EventArgs e) {
			this.MenuItems[0].Enabled = SourceControlImage != null; // cut
			this.MenuItems[1].Enabled = SourceControlImage != null; // copy
			this.MenuItems[2].Enabled = ClipboardImage != null;		// paste
			this.MenuItems[3].Enabled = SourceControlImage != null; // delete
			this.MenuItems[6].Enabled = SourceControlImage != null; // save

			base.OnPopup(e);
		}

		/// <summary>
		/// Clears and rebuilds every item so captions follow the new language. If creating the
		/// resource manager for the first base name throws, the second one supplies the icons,
		/// which are looked up by name and cast to Bitmap.
		/// </summary>
		protected virtual void LocalizatorChanged(object sender, EventArgs e) {
			MenuItems.Clear();
			System.Resources.ResourceManager rm;
			try {
				rm = new System.Resources.ResourceManager("PictureEdit", System.Reflection.Assembly.GetExecutingAssembly());
			} catch {
				rm = new System.Resources.ResourceManager(".DevExpress.XtraEditors.CheckEdit", System.Reflection.Assembly.GetExecutingAssembly());
			}
			MenuItems.Add(new PictureMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuCut), new EventHandler(OnClickedCut), (Bitmap)rm.GetObject("Cut")));
			MenuItems.Add(new PictureMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuCopy), new EventHandler(OnClickedCopy), (Bitmap)rm.GetObject("Copy")));
			MenuItems.Add(new PictureMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuPaste), new EventHandler(OnClickedPaste), (Bitmap)rm.GetObject("Paste")));
			MenuItems.Add(new PictureMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuDelete), new EventHandler(OnClickedDelete), (Bitmap)rm.GetObject("Delete")));
			MenuItems.Add(new PictureMenuItem("-"));
			MenuItems.Add(new PictureMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuLoad), new EventHandler(OnClickedLoad), (Bitmap)rm.GetObject("Load")));
			MenuItems.Add(new PictureMenuItem(Localizer.Active.GetLocalizedString(StringId.PictureEditMenuSave), new EventHandler(OnClickedSave), (Bitmap)rm.GetObject("Save")));
			openfile.Filter = Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileFilter);
			openfile.Title = Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileTitle);
			savefile.Filter = Localizer.Active.GetLocalizedString(StringId.PictureEditSaveFileFilter);
			savefile.Title = Localizer.Active.GetLocalizedString(StringId.PictureEditSaveFileTitle);
		}

		/// <summary>
		/// Detaches the handler attached in InitializeComponent, so later language changes no
		/// longer rebuild this menu.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				Localizer.ActiveChanged -= new EventHandler(LocalizatorChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The dialogs must exist before LocalizatorChanged runs, because it sets their filters and
		/// titles. The save dialog starts at filter 3, which OnClickedSave maps to JPEG.
		/// </summary>
		protected virtual void InitializeComponent() {
			Localizer.ActiveChanged += new EventHandler(LocalizatorChanged);
			openfile = new OpenFileDialog();
			savefile = new SaveFileDialog();
			
			openfile.FilterIndex = 5;
			savefile.FilterIndex = 3;
			LocalizatorChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// The file is read fully into memory and decoded from a memory stream; any read or decode
		/// failure shows a localized error box instead of throwing.
		/// </summary>
		protected virtual void OnClickedLoad(object sender, EventArgs e) {
			if(openfile.ShowDialog() == DialogResult.OK) {
				try {
					PasteImage(Image.FromStream(new MemoryStream(File.ReadAllBytes(openfile.FileName))));
				} catch {
					MessageBox.Show(Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileError), 
						Localizer.Active.GetLocalizedString(StringId.PictureEditOpenFileErrorCaption), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		protected virtual void OnClickedSave(object sender, EventArgs e) {
			if(SourceControlImage == null)
				return;
			if(savefile.ShowDialog() == DialogResult.OK) {
				FileInfo fi = new FileInfo(savefile.FileName);
				FileStream fs = null;
				ImageFormat imgFormat = null;
				try {
					if(fi.Exists)
						fi.Delete();
					fs = new System.IO.FileStream(savefile.FileName, FileMode.Create);
					// The chosen filter position picks the format: 1 is BMP, 2 is GIF and anything
					// else is JPEG, so the localized save filter must list its entries in that
					// order.
					switch(savefile.FilterIndex) {
						case 1:
							imgFormat = ImageFormat.Bmp;
							break;
						case 2:
							imgFormat = ImageFormat.Gif;
							break;
						default:
							imgFormat = ImageFormat.Jpeg;
							break;
					}
					this.SourceControlImage.Save(fs, imgFormat);
				}
				finally {
					if(fs != null)
						fs.Close();
				}
			}
		}
		
		/// <summary>
		/// Puts the current image on the clipboard before clearing it from the control.
		/// </summary>
		protected virtual void OnClickedCut(object sender, EventArgs e) {
			SourceControl.Refresh();
			ClipboardImage = SourceControlImage;
			PasteImage(null);
		}
		
		protected virtual void OnClickedCopy(object sender, EventArgs e) {
			ClipboardImage = SourceControlImage;
		}
		
		protected virtual void OnClickedPaste(object sender, EventArgs e) {
			PasteImage(ClipboardImage);
		}
		
		protected virtual void OnClickedDelete(object sender, EventArgs e) {
			PasteImage(null);
			if(SourceControl != null)
				SourceControl.Refresh();
		}

		protected virtual Image SourceControlImage {
			get {
				if( SourceControl is IPictureMenu )
					return ((IPictureMenu)SourceControl).Image;
				else
					return null;
			}
		}

		protected virtual void PasteImage( Image im ) {
			if( SourceControl is IPictureMenu )
				((IPictureMenu)SourceControl).Image = im;
		}
		
		/// <summary>
		/// Reads only bitmap-format clipboard data and returns null when the clipboard is empty or
		/// holds another format.
		/// </summary>
		private Image ClipboardImage {
			get {
				System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
				if(null == iData)
					return null;
				if(iData.GetDataPresent(DataFormats.Bitmap))
				{
					return (System.Drawing.Image)iData.GetData(DataFormats.Bitmap);
				}
				return null;
			}
			set {
				Clipboard.SetDataObject(value);
			}
		}
	}
}
