/*
 * Shows a FileDialog from a tiny borderless form placed off-screen, so that form owns the dialog
 * and receives owner messages while it runs. ShowModal creates the form, hands it the dialog
 * through Initialize and shows it modally. OnShown then runs the file dialog, stores its result
 * and closes the form, after which ShowModal reads the result and disposes the form. When
 * thumbnails are requested, WndProc uses the dialog's idle notifications to reach its shell view.
 */
using System;
using System.Windows.Forms;
using Core.Win32;

namespace Core.UI
{
    public class WrappedFileDialog : FormBase
    {
        private DialogResult _result;
        private FileDialog _fileDialog;
        private bool _useThumbnails;
        private uint _lastDialogHandle = 0;

        public WrappedFileDialog()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        public void Initialize(FileDialog fileDialog, bool defaultToThumbnails)
        {
            _fileDialog = fileDialog;
            _useThumbnails = defaultToThumbnails;
        }

        protected override void OnShown(EventArgs e)
        {
            try
            {
                try
                {
                    // If this throws InvalidOperationException, a warning is shown and _result
                    // stays DialogResult.None.
                    _result = _fileDialog.ShowDialog(this);
                }
                catch (InvalidOperationException ioe)
                {
                    MessageBoxOld.Warning(this, ioe.Message);
                }
            }
            finally
            {
                Close();
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (!Enabled || !_useThumbnails)
                return;

            try
            {
                if (m.Msg == 0x0121) // WM_ENTERIDLE
                {
                    // LParam carries the dialog's handle; the checked cast throws on overflow, and
                    // the outer catch swallows that.
                    uint dialogHandle = checked((uint)(int)m.LParam);
                    // Sends a fixed message to the SHELLDLL_DefView child once per dialog handle.
                    // _lastDialogHandle is updated only after the view is found, so later idle
                    // messages retry until that child exists.
                    if (dialogHandle != _lastDialogHandle)
                    {
                        uint dvwHandle = User32.FindWindowEx(dialogHandle, 0, "SHELLDLL_DefView", "");
                        if (dvwHandle > 0)
                        {
                            User32.SendMessage(new IntPtr(dvwHandle), 0x0111, new IntPtr(0x0000701d), IntPtr.Zero);
                            _lastDialogHandle = dialogHandle;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static DialogResult ShowModal(IWin32Window owner, FileDialog fileDialog)
        {
            return ShowModal(owner, fileDialog, false);
        }

        public static DialogResult ShowModal(IWin32Window owner, FileDialog fileDialog, bool defaultToThumbnails)
        {
            var wfd=new WrappedFileDialog();
            wfd.Initialize(fileDialog, defaultToThumbnails);

            if (owner != null)
                wfd.ShowDialog(owner);
            else
                wfd.ShowDialog();

            var result = wfd._result;
            wfd.Dispose();

            return result;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WrappedFileDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1, 1);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(-300, -300);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1, 1);
            this.MinimizeBox = false;
            this.Name = "WrappedFileDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }
    }
}
