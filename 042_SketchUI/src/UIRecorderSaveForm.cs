/*
 * Collects descriptive details for a recorded UI script and saves the recording XML with those
 * details prepended as a Details element. A caller supplies the recording through Init or
 * DisplayDlg, and can fill the fields through SetInfo; Save then inserts the details built by
 * GetInfo and writes the document. The tag box and JiraBox are stripped of file-name-unsafe
 * characters on every change, because the server save puts their text into the file name, while
 * the comment box is stripped only of angle brackets. The server save writes into a fixed shared
 * folder and appends a line for each save to a CSV log kept there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Sketch.UI
{
    /// <summary>
    /// This will pop up a Window Form that will take in user
    /// input to construct info about the given XML script.
    /// NOTE: Locked to the dimensions specified in the Visual
    /// studio UI designer.  If any modifications are needed
    /// to be done to this form, please do so in the UI Designer
    /// so that the dimension saftey is preserved.  Otherwise,
    /// when resizing UI windows other components may not scale down
    /// properly.
    /// </summary>
    public class UIRecorderSaveForm : Core.UI.FormBase
    {
        #region Private Variables
        /// <summary>
        /// The recording to be saved; only Init sets it, and only to a non-null value, so Save must
        /// follow a successful Init.
        /// </summary>
        private System.Xml.XmlDocument _recordXML;
        #endregion
        
        #region Control Callbacks
        /// <summary>
        /// Easy function-call to DisplayDlg from outside
        /// to not have PowerMark knowledge inside component.
        /// </summary>
        /// <param name="xid"></param>
        /// <param name="endRecordingDoc"></param>
        public void DisplayDlg(string xid, XmlDocument endRecordingDoc)
        {
            // Init must run first so the recording is in place before the boxes are sanitised and
            // the modal dialog is shown.
            Init(xid, endRecordingDoc);
            UpdateFinalFormBox();
            ShowDialog();
        }

        public void Init(string xid, XmlDocument endRecordingDoc)
        {
            // An empty or null id leaves the designer's default text in the read-only user box.
            if (!String.IsNullOrEmpty(xid))
            {
                UserBox.Text = xid;
            }
            if (endRecordingDoc != null)
            {
                _recordXML = endRecordingDoc;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIRecorderSaveForm"/> class.
        /// </summary>
        public UIRecorderSaveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called whenever anything is changed inside the Tag TextBox.  This will immediately re-sanatise
        /// the text box so that all illegal characters are taken out and will always show what the final
        /// text will actually look like when save is hit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TagBox_TextChanged(object sender, EventArgs e)
        {
            UpdateFinalFormBox();
        }

        /// <summary>
        /// Called whenever anything is changed inside the Jira TextBox.  This will immediately re-sanatise
        /// the text box so that all illegal characters are taken out and will always show what the final
        /// text will actually look like when save is hit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JiraBox_TextChanged(object sender, EventArgs e)
        {
            UpdateFinalFormBox();
        }

        /// <summary>
        /// Called whenever anything is manually changes within the Comments box.  This will
        /// asanitise the box IF it is manually placed by backspace or keyboard.
        /// Always check for comments however, since control-V will paste and not use keyboard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommentRTBox_TextChanged(object sender, EventArgs e)
        {
            // The early return matters: assigning Text raises TextChanged again, and that second
            // call finds no brackets and stops.
            if (!CommentRTBox.Text.Contains('<') && !CommentRTBox.Text.Contains('>')) return;
            CommentRTBox.Text = SanatizeTextWith(CommentRTBox.Text, "<>".ToCharArray());
        }

        private void UpdateFinalFormBox()
        {
            SanatizeAllBoxes();
        }

        /// <summary>
        /// Assigning Text raises each box's TextChanged, which calls back here; the second pass
        /// finds nothing to remove, so the recursion ends after one level.
        /// </summary>
        private void SanatizeAllBoxes()
        {
            List<TextBox> sanatizeOrder = new List<TextBox>() { TagBox, JiraBox };

            foreach (TextBox box in sanatizeOrder)
            {
                box.Text = SanatizeTextWith(box.Text, ("\\/:*?<>|\"").ToCharArray());
            }
        }

        /// <summary>
        /// Shows one message for each distinct forbidden character found and removes every
        /// occurrence of it; for example "a&lt;b&gt;c" with "&lt;&gt;" gives two messages and
        /// returns "abc".
        /// </summary>
        private String SanatizeTextWith(String text, Char[] chars)
        {
            foreach (Char bad in chars)
            {
                if (text.Contains(bad.ToString()))
                    MessageBox.Show("Cannot use the '" + bad.ToString() + "' character");
                text = text.Replace(bad.ToString(), "");
            }
            return text;
        }

        private void CancelSaveButton_Click(Object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds a Details element owned by doc but not yet attached, with children Username,
        /// Jira, Tag, Comments, FullFileName and the local Timestamp in that order; the caller
        /// inserts it.
        /// </summary>
        public XmlElement GetInfo(XmlDocument doc, string fileName)
        {
            var detailNode = doc.CreateElement("Details");

            var user = doc.CreateElement("Username");
            user.InnerText = UserBox.Text;
            detailNode.AppendChild(user);

            var jira = doc.CreateElement("Jira");
            jira.InnerText = JiraBox.Text;
            detailNode.AppendChild(jira);

            var tag = doc.CreateElement("Tag");
            tag.InnerText = TagBox.Text;
            detailNode.AppendChild(tag);

            var comment = doc.CreateElement("Comments");
            comment.InnerText = CommentRTBox.Text;
            detailNode.AppendChild(comment);

            var file = doc.CreateElement("FullFileName");
            file.InnerText = fileName;
            detailNode.AppendChild(file);

            var timeGenerated = doc.CreateElement("Timestamp");
            timeGenerated.InnerText = DateTime.Now.ToString();
            detailNode.AppendChild(timeGenerated);

            return detailNode;
        }

        /// <summary>
        /// The form closes whether the user saved or cancelled the file dialog.
        /// </summary>
        private void SaveLocalButton_Click(Object sender, EventArgs e)
        {
            var dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            dlg.CheckPathExists = true;
            dlg.DefaultExt = ".xml";
            dlg.OverwritePrompt = true;
            dlg.Filter = "XML Files|*.xml|All Files|*.*";
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                Save(dlg.FileName);
            }

            Close();
        }

        /// <summary>
        /// Setting the tag box and JiraBox here raises their TextChanged handlers, so this text is
        /// sanitised as well.
        /// </summary>
        public void SetInfo(string user, string jira, string tag, string comment)
        {
            UserBox.Text = user;
            JiraBox.Text = jira;
            TagBox.Text = tag;
            CommentRTBox.Text = comment;
        }

        public bool Save(string fileName)
        {
            return Save(fileName, true);
        }
        /// <summary>
        /// Saves the current Recorded Xml to a file location. 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool Save(string fileName, bool showSuccessPopup)
        {
            try
            {
                //Look if we are overwriting a file 
                if (File.Exists(fileName))
                    File.Delete(fileName);

                //Make sure directory is created already
                var dir = fileName.Remove(fileName.Count() - Path.GetFileName(fileName).Count());
                // The directory is the path minus its file-name part, for example "C:\t\run.xml"
                // gives "C:\t\", and it is created if missing.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // Each call inserts another Details element as the root's first child, so saving
                // the same form twice leaves two of them.
                _recordXML.DocumentElement.InsertBefore(GetInfo(_recordXML, fileName), _recordXML.DocumentElement.FirstChild);
                _recordXML.Save(fileName);

                //check to see if file was successfully saved or not.
                if (!File.Exists(fileName))
                {
                    MessageBox.Show("You do not have permissions to write to that location.  Pleasy contact the administrator of the location to get permissions.");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception is reported with its full text and the method returns false.
                MessageBox.Show("Error in saving file: \r\n" + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds the name as user, JiraBox text and tag joined by dots; for user "ab@corp", "123"
        /// and "menu" that is "ab.123.menu.xml". The log line is written whatever Save returns.
        /// </summary>
        private void ServerSaveButton_Click(Object sender, EventArgs e)
        {
            const string saveFolder = @"\\fileserver.example\shared\DEV\SKETCH\TESTS\Baseline\UIRecorderStaging";
            var username = StripUserName();

            var filename = Path.Combine(saveFolder, username + "." + JiraBox.Text + "." + TagBox.Text + ".xml");

            Save(filename);

            var logFile = Path.Combine(saveFolder, @"log.csv");

            try
            {
                // The log file is created on first use and appended to afterwards, one line per
                // save.
                if (!File.Exists(logFile))
                {
                    using (StreamWriter sw = File.CreateText(logFile))
                    {
                        WriteLogLine(sw, filename, username);
                    }
                }
                else
                {
                    using (StreamWriter sw = File.AppendText(logFile))
                    {
                        WriteLogLine(sw, filename, username);
                    }
                }
            }
            catch(Exception ex)
            {
                Core.UI.MessageBoxNew.Show(Core.Sys.Windows.MessageType.Info, "Error writing log file: " + ex);
                //File writes not guaranteed to work over the network
            }

            Close();
        }

        /// <summary>
        /// Split always returns at least one element, so this returns the text before the first
        /// '@', e.g. "ab@corp" becomes "ab", and plain ids come back unchanged.
        /// </summary>
        private string StripUserName()
        {
            //match plain user ids or expert user ids (name@domain)
            var split = UserBox.Text.Split('@');

            if(0 < split.Length)
            {
                return split[0];
            }

            return UserBox.Text;
        }

        private void WriteLogLine(StreamWriter sw, string fileName, string userName)
        {
            // Each line holds user, full file path and today's date in the current culture's short
            // format, separated by commas.
            sw.WriteLine(userName + "," + fileName + "," + DateTime.Today.ToShortDateString());
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: UserBox is read-only, so its text comes only from Init or SetInfo, and
        /// the buttons are wired to the cancel, local save and server save handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.DoneButton = new System.Windows.Forms.Button();
            this.UsernameLabel = new System.Windows.Forms.Label();
            this.JiraLabel = new System.Windows.Forms.Label();
            this.CommentsLabel = new System.Windows.Forms.Label();
            this.JiraBox = new System.Windows.Forms.TextBox();
            this.CommentRTBox = new System.Windows.Forms.RichTextBox();
            this.UserBox = new System.Windows.Forms.TextBox();
            this.TagBox = new System.Windows.Forms.TextBox();
            this.TagLabel = new System.Windows.Forms.Label();
            this.SaveLocalButton = new System.Windows.Forms.Button();
            this.SaveServerButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DoneButton
            // 
            this.DoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DoneButton.Location = new System.Drawing.Point(16, 270);
            this.DoneButton.Name = "DoneButton";
            this.DoneButton.Size = new System.Drawing.Size(91, 23);
            this.DoneButton.TabIndex = 10;
            this.DoneButton.Text = "Cancel";
            this.DoneButton.UseVisualStyleBackColor = true;
            this.DoneButton.Click += new System.EventHandler(this.CancelSaveButton_Click);
            // 
            // UsernameLabel
            // 
            this.UsernameLabel.AutoSize = true;
            this.UsernameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UsernameLabel.Location = new System.Drawing.Point(13, 13);
            this.UsernameLabel.Name = "UsernameLabel";
            this.UsernameLabel.Size = new System.Drawing.Size(77, 17);
            this.UsernameLabel.TabIndex = 10;
            this.UsernameLabel.Text = "Username:";
            // 
            // JiraLabel
            // 
            this.JiraLabel.AutoSize = true;
            this.JiraLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.JiraLabel.Location = new System.Drawing.Point(13, 63);
            this.JiraLabel.Name = "JiraLabel";
            this.JiraLabel.Size = new System.Drawing.Size(43, 17);
            this.JiraLabel.TabIndex = 11;
            this.JiraLabel.Text = "Jira#:";
            // 
            // CommentsLabel
            // 
            this.CommentsLabel.AutoSize = true;
            this.CommentsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CommentsLabel.Location = new System.Drawing.Point(12, 163);
            this.CommentsLabel.Name = "CommentsLabel";
            this.CommentsLabel.Size = new System.Drawing.Size(78, 17);
            this.CommentsLabel.TabIndex = 14;
            this.CommentsLabel.Text = "Comments:";
            // 
            // JiraBox
            // 
            this.JiraBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.JiraBox.Location = new System.Drawing.Point(141, 63);
            this.JiraBox.Name = "JiraBox";
            this.JiraBox.Size = new System.Drawing.Size(252, 20);
            this.JiraBox.TabIndex = 2;
            this.JiraBox.TextChanged += new System.EventHandler(this.JiraBox_TextChanged);
            // 
            // CommentRTBox
            // 
            this.CommentRTBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentRTBox.Location = new System.Drawing.Point(142, 163);
            this.CommentRTBox.Name = "CommentRTBox";
            this.CommentRTBox.Size = new System.Drawing.Size(252, 90);
            this.CommentRTBox.TabIndex = 5;
            this.CommentRTBox.Text = "";
            this.CommentRTBox.TextChanged += new System.EventHandler(this.CommentRTBox_TextChanged);
            // 
            // UserBox
            // 
            this.UserBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.UserBox.Location = new System.Drawing.Point(142, 12);
            this.UserBox.Name = "UserBox";
            this.UserBox.ReadOnly = true;
            this.UserBox.Size = new System.Drawing.Size(252, 20);
            this.UserBox.TabIndex = 1;
            this.UserBox.Text = "ERROR RETRIEVING USERNAME: CONTACT JORDAN";
            // 
            // TagBox
            // 
            this.TagBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TagBox.Location = new System.Drawing.Point(142, 113);
            this.TagBox.Name = "TagBox";
            this.TagBox.Size = new System.Drawing.Size(252, 20);
            this.TagBox.TabIndex = 3;
            this.TagBox.TextChanged += new System.EventHandler(this.TagBox_TextChanged);
            // 
            // TagLabel
            // 
            this.TagLabel.AutoSize = true;
            this.TagLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TagLabel.Location = new System.Drawing.Point(13, 113);
            this.TagLabel.Name = "TagLabel";
            this.TagLabel.Size = new System.Drawing.Size(76, 17);
            this.TagLabel.TabIndex = 12;
            this.TagLabel.Text = "Major Tag:";
            // 
            // SaveLocalButton
            // 
            this.SaveLocalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveLocalButton.Location = new System.Drawing.Point(219, 270);
            this.SaveLocalButton.Name = "SaveLocalButton";
            this.SaveLocalButton.Size = new System.Drawing.Size(91, 23);
            this.SaveLocalButton.TabIndex = 8;
            this.SaveLocalButton.Text = "Save";
            this.SaveLocalButton.UseVisualStyleBackColor = true;
            this.SaveLocalButton.Click += new System.EventHandler(this.SaveLocalButton_Click);
            // 
            // SaveServerButton
            // 
            this.SaveServerButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveServerButton.Location = new System.Drawing.Point(316, 270);
            this.SaveServerButton.Name = "SaveServerButton";
            this.SaveServerButton.Size = new System.Drawing.Size(91, 23);
            this.SaveServerButton.TabIndex = 15;
            this.SaveServerButton.Text = "Server Save";
            this.SaveServerButton.UseVisualStyleBackColor = true;
            this.SaveServerButton.Click += new System.EventHandler(this.ServerSaveButton_Click);
            // 
            // UIRecorderSaveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 305);
            this.Controls.Add(this.SaveServerButton);
            this.Controls.Add(this.SaveLocalButton);
            this.Controls.Add(this.TagBox);
            this.Controls.Add(this.TagLabel);
            this.Controls.Add(this.UserBox);
            this.Controls.Add(this.CommentRTBox);
            this.Controls.Add(this.JiraBox);
            this.Controls.Add(this.CommentsLabel);
            this.Controls.Add(this.JiraLabel);
            this.Controls.Add(this.UsernameLabel);
            this.Controls.Add(this.DoneButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIRecorderSaveForm";
            this.Text = "Save Script";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button DoneButton;
        private System.Windows.Forms.Label UsernameLabel;
        private System.Windows.Forms.Label JiraLabel;
        private System.Windows.Forms.Label CommentsLabel;
        private System.Windows.Forms.TextBox JiraBox;
        private System.Windows.Forms.RichTextBox CommentRTBox;
        private System.Windows.Forms.TextBox UserBox;
        private System.Windows.Forms.Label TagLabel;
        private System.Windows.Forms.TextBox TagBox;
        private System.Windows.Forms.Button SaveLocalButton;
        private Button SaveServerButton;
        #endregion
    }
}
