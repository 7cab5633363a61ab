/*
 * Shows a progress window driven by a text file that another process writes to. A timer re-reads
 * the whole file on each tick and passes on only the lines after the last one handled. Each line
 * is a pipe-separated command that sets the window title, size, location or info text, adds or
 * updates a step in the embedded StepsControl, or gives the final status. The first line is
 * remembered, and if it changes or the file vanishes, reading stops or the Close button is
 * enabled. Closing before any status arrives asks for confirmation first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Core.Data.Res;

namespace PatcherUI
{
    public class StepsForm : Form
    {
        #region Fields

        private string _file;
        private string _firstLine;
        private int _lastLine = -1;
        private PictureBox _pictureBox;
        private Panel _panel;
        private Label _labelInfo;
        private Button _buttonClose;
        private Timer _timer;
        private IContainer components;
        private readonly StepsControl StepsControl = new StepsControl(6);
        private Label _labelStatus;
        private Panel _panelSteps;

        #endregion

        #region Initialization

        public StepsForm()
        {
            InitializeComponent();
            Icon = new Icon(typeof(StepsForm), "app.ico");
            // _panelSteps only marks the layout: it is hidden, and StepsControl takes its
            // location, size and anchor inside the same parent panel.
            _panelSteps.Hide();
            StepsControl.Location = _panelSteps.Location;
            StepsControl.Size = _panelSteps.Size;
            StepsControl.Anchor = _panelSteps.Anchor;
            _panel.Controls.Add(StepsControl);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _pictureBox = new PictureBox();
            _buttonClose = new Button();
            _timer = new Timer(components);
            _panel = new Panel();
            _panelSteps = new Panel();
            _labelInfo = new Label();
            _labelStatus = new Label();
            ((ISupportInitialize)(_pictureBox)).BeginInit();
            _panel.SuspendLayout();
            SuspendLayout();
            // 
            // _pictureBox
            // 
            _pictureBox.Image = Properties.Resources.info;
            _pictureBox.InitialImage = null;
            _pictureBox.Location = new Point(12, 12);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new Size(32, 32);
            _pictureBox.TabIndex = 1;
            _pictureBox.TabStop = false;
            // 
            // _buttonClose
            // 
            _buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _buttonClose.Location = new Point(351, 219);
            _buttonClose.Name = "_buttonClose";
            _buttonClose.Size = new Size(75, 23);
            _buttonClose.TabIndex = 1;
            _buttonClose.Text = "Close";
            _buttonClose.UseVisualStyleBackColor = true;
            _buttonClose.Click += new EventHandler(_buttonFinish_Click);
            // 
            // _timer
            // 
            _timer.Enabled = true;
            _timer.Tick += new EventHandler(_timer_Tick);
            // 
            // _panel
            // 
            _panel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _panel.BorderStyle = BorderStyle.Fixed3D;
            _panel.Controls.Add(_panelSteps);
            _panel.Controls.Add(_labelInfo);
            _panel.Location = new Point(50, 12);
            _panel.Name = "_panel";
            _panel.Size = new Size(376, 201);
            _panel.TabIndex = 0;
            // 
            // _panelSteps
            // 
            _panelSteps.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _panelSteps.Location = new Point(15, 26);
            _panelSteps.Name = "_panelSteps";
            _panelSteps.Size = new Size(354, 168);
            _panelSteps.TabIndex = 1;
            // 
            // _labelInfo
            // 
            _labelInfo.AutoSize = true;
            _labelInfo.Location = new Point(12, 9);
            _labelInfo.Name = "_labelInfo";
            _labelInfo.Size = new Size(25, 13);
            _labelInfo.TabIndex = 0;
            _labelInfo.Text = "Info";
            // 
            // _labelStatus
            // 
            _labelStatus.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            _labelStatus.AutoSize = true;
            _labelStatus.Location = new Point(47, 224);
            _labelStatus.Name = "_labelStatus";
            _labelStatus.Size = new Size(37, 13);
            _labelStatus.TabIndex = 2;
            _labelStatus.Text = "Status";
            // 
            // StepsForm
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(438, 254);
            ControlBox = false;
            Controls.Add(_labelStatus);
            Controls.Add(_panel);
            Controls.Add(_buttonClose);
            Controls.Add(_pictureBox);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StepsForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Generic Progress";
            Activated += new EventHandler(StepsForm_Activated);
            ((ISupportInitialize)(_pictureBox)).EndInit();
            _panel.ResumeLayout(false);
            _panel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        public void Initialize(string file)
        {
            _file = file;
            _labelStatus.Text = string.Empty;
            UpdateFromFile();
            _buttonClose.Text = RS.CLOSE;
        }

        private void UpdateFromFile()
        {
            try
            {
                string[] lines = File.ReadAllLines(_file);
                if (lines.Length > 0)
                {
                    // A different first line means the file was replaced, so nothing more is read
                    // and the user may close.
                    if (_firstLine == null)
                        _firstLine = lines[0];
                    else if (lines[0] != _firstLine)
                    {
                        _buttonClose.Enabled = true;
                        return;
                    }
                }
                for (int iLine = _lastLine + 1; iLine < lines.Length; ++iLine)
                {
                    UpdateFromLine(lines[iLine]);
                    _lastLine = iLine;
                }
            }
            catch
            {
                // file temporarily locked by other process, try again later
                if (!File.Exists(_file))
                    _buttonClose.Enabled = true;
            }
        }

        #endregion

        #region Set helpers

        private void SetSize(string text)
        {
            // "400,300" gives width 400 and height 300; a missing or non-numeric part leaves the
            // size unchanged.
            string[] parts = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                return;
            Size newSize = new Size();
            int temp;
            if (!int.TryParse(parts[0], out temp))
                return;
            newSize.Width = temp;
            if (!int.TryParse(parts[1], out temp))
                return;
            newSize.Height = temp;
            Size = newSize;
        }

        private void SetLocation(string text)
        {
            string[] parts = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
                return;
            Point newLocation = new Point();
            int temp;
            if (!int.TryParse(parts[0], out temp))
                return;
            newLocation.X = temp;
            if (!int.TryParse(parts[1], out temp))
                return;
            newLocation.Y = temp;
            Location = newLocation;
            // Switches StartPosition to Manual so the window no longer asks to be centred.
            StartPosition = FormStartPosition.Manual;
        }

        #endregion

        #region Update from lines

        private void UpdateFromLine(string line)
        {
            // The first field names the command and later fields are its arguments; unknown
            // commands are ignored.
            string[] parts = line.Split('|');
            if (parts.Length < 1)
                return;
            switch (parts[0])
            {
                case "Set Title":
                    if (parts.Length < 2)
                        return;
                    Text = parts[1];
                    break;
                case "Set Size":
                    if (parts.Length < 2)
                        return;
                    SetSize(parts[1]);
                    break;
                case "Set Location":
                    if (parts.Length < 2)
                        return;
                    SetLocation(parts[1]);
                    break;
                case "Set Info":
                    if (parts.Length < 2)
                        return;
                    _labelInfo.Text = parts[1];
                    // Moves StepsControl to just below the label and shrinks it by the same amount
                    // so its bottom stays put, e.g. top 26 to 40 gives delta 14 and height minus
                    // 14.
                    int oldTop = StepsControl.Top;
                    StepsControl.Top = _labelInfo.Bottom;
                    int delta = StepsControl.Top - oldTop;
                    if (delta != 0)
                        StepsControl.Height -= delta;
                    break;
                case "Add Step":
                    // The whole array, command name included, is handed over for StepsControl to
                    // read from index 0.
                    StepsControl.UpdateFromParts(parts, 0);
                    break;
                case "Update Step":
                    StepsControl.UpdateFromParts(parts, 0);
                    break;
                case "Finished":
                    // The status text comes from the third field; the second field is not read
                    // here.
                    if (parts.Length < 3)
                        return;
                    _labelStatus.Text = parts[2];
                    break;
            }
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Walks the control tree and repaints only the PictureBoxes.
        /// </summary>
        private static void Refresh(Control control)
        {
            var pb = control as PictureBox;
            if (pb != null) pb.Refresh();
            foreach (Control child in control.Controls)
                Refresh(child);
        }

        #endregion

        #region Event handlers

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Polling pauses while the file is read and resumes in finally even if the read
            // throws.
            _timer.Stop();
            try
            {
                UpdateFromFile();
            }
            finally
            {
                _timer.Start();
            }
        }

        private void StepsForm_Activated(object sender, EventArgs e)
        {
            // Calls the form's own Refresh, not the static overload below.
            Refresh();
        }

        private void _buttonFinish_Click(object sender, EventArgs e)
        {
            // An empty status means no Finished line has come in yet; answering No keeps the form
            // open and repaints its pictures.
            if (_labelStatus.Text.Length == 0)
            {
                MessageDialog messageDialog = new MessageDialog();
                messageDialog.Initialize();
                if (messageDialog.Show(this, Text) == DialogResult.No)
                {
                    Refresh(this);
                    return;
                }
            }
            Close();
        }

        #endregion
    }
}
