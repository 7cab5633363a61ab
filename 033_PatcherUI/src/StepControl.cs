/*
 * Displays one row of a step-progress list: a state glyph or animated image, a name, and one of a
 * progress bar, an item label or a log link, with a nested StepsControl for child steps beneath.
 * The owning StepsControl passes update messages in as string arrays. UpdateFromParts reads the
 * keyword at parts[start], then either changes this row's widgets or passes Add Step and Update
 * Step down to the nested list. Each touched control is appended to pathToUpdatedControl so the
 * outermost list can scroll it into view, and after any child change Adjust resizes the row to end
 * at the nested list's bottom.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PatcherUI
{
    public class StepControl : UserControl
    {
        /// <summary>
        /// Child-step list that leaves a 2-pixel gap above each step; it takes the place and size
        /// of the hidden designer panel and starts right under the name label.
        /// </summary>
        internal readonly StepsControl StepsControl = new StepsControl(2);
        /// <summary>
        /// These glyphs are drawn in the Wingdings font set on _labelState; SetStateText compares
        /// against the arrow and shows an image instead of it.
        /// </summary>
        const string WINGDING_ARROW = "ð"; // 240 - indicating currently executing step
        const string WINGDING_CHECK = "ü"; // 252 - indicating completed step
        const string WINGDING_X = "û"; // x wingding - indicating failure
        /// <summary>
        /// These flags choose which of the item label, progress bar and log link ShowHideControls
        /// displays, and the item label takes priority over the progress bar.
        /// </summary>
        bool _progressShowing;
        bool _itemShowing;
        string _logFilename;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.Windows.Forms.Label _labelName;
        private System.Windows.Forms.Label _labelState;
        private System.Windows.Forms.Panel _panel;
        private System.Windows.Forms.LinkLabel _linkLabel;
        private System.Windows.Forms.Label _labelItem;
        private System.Windows.Forms.PictureBox _pictureBoxState;

        public StepControl(string name)
        {
            InitializeComponent();
            _labelName.Text = name;
            _linkLabel.Hide();
            _progressBar.Hide();
            _panel.Hide();

            StepsControl.Location = _panel.Location;
            StepsControl.Top = _labelName.Bottom;
            StepsControl.Size = _panel.Size;
            StepsControl.Anchor = _panel.Anchor;
            StepsControl.AutoScroll = false;
            this.Controls.Add(StepsControl);

            // Until child steps are added the row is only as tall as the name label; Adjust grows
            // it later.
            this.Height = _labelName.Bottom;
        }

        /// <summary>
        /// Messages with too few parts are ignored. For example, parts {"Update Step","s1","Set
        /// Progress","40"} reach step s1 here with start 2 and set its bar to 40.
        /// </summary>
        internal void UpdateFromParts(string[] parts, int start, List <Control> pathToUpdatedControl)
        {
            if (parts.Length < start + 1)
                return; // Not complete information

            switch (parts[start])
            {
                case "Set State":
                    {
                        if (parts.Length < start + 2)
                            return; // Not complete information

                        SetState(parts[start + 1]);
                        pathToUpdatedControl.Add(_labelState);
                    }
                    break;
                case "Set Progress":
                    {
                        if (parts.Length < start + 2)
                            return; // Not complete information

                        SetProgress(parts[start + 1]);
                        _progressShowing = true;
                        ShowHideControls();
                        pathToUpdatedControl.Add(_progressBar);
                    }
                    break;
                case "Set Item":
                    {
                        if (parts.Length < start + 2)
                            return; // Not complete information

                        SetItem(parts[start + 1]);
                        _itemShowing = true;
                        ShowHideControls();
                        pathToUpdatedControl.Add(_labelItem);
                    }
                    break;
                case "Set Log File":
                    {
                        if (parts.Length < start + 2)
                            return; // Not complete information

                        SetLogFilename(parts[start + 1]);
                        // An optional third part replaces the link caption; the link appears only
                        // if SetLogFilename accepted an existing file and neither progress nor
                        // item is showing.
                        if (parts.Length > start + 2)
                        {
                            _linkLabel.Text = parts[start + 2];
                        }
                        ShowHideControls();
                        pathToUpdatedControl.Add(_linkLabel);
                    }
                    break;
                // The nested list reads the same keyword at parts[start], so start is passed
                // unchanged; {"Update Step","s1","Add Step","c1","Copy"} adds child c1 under s1.
                case "Add Step":
                    {
                        StepsControl.UpdateFromParts(parts, start, pathToUpdatedControl);
                        Adjust();
                    }
                    break;
                case "Update Step":
                    {
                        StepsControl.UpdateFromParts(parts, start, pathToUpdatedControl);
                        Adjust();
                    }
                    break;
            }
        }

        void SetStateText(string text)
        {
            _labelState.Text = text;

            // The in-progress arrow is replaced by the animated progress image; every other state
            // clears the image and shows the label.
            if (text == WINGDING_ARROW)
            {
                _pictureBoxState.Image = global::PatcherUI.Properties.Resources.progress;
                _pictureBoxState.Show();
                _labelState.Hide();
            }
            else
            {
                _pictureBoxState.Image = null;
                _pictureBoxState.Hide();
                _labelState.Show();

            }
        }
        /// <summary>
        /// Unknown states are ignored. In Progress keeps any progress or item display, while the
        /// other three states drop both so the log link can return.
        /// </summary>
        void SetState(string state)
        {
            switch (state)
            {
                case "Not Started":
                    {
                        SetStateText(string.Empty);
                        _progressShowing = false;
                        _itemShowing = false;
                        ShowHideControls();
                    }
                    break;
                case "In Progress":
                    {
                        SetStateText(WINGDING_ARROW);
                    }
                    break;
                case "Succeeded":
                    {
                        SetStateText(WINGDING_CHECK);
                        _progressShowing = false;
                        _itemShowing = false;
                        ShowHideControls();
                    }
                    break;
                case "Failed":
                    {
                        SetStateText(WINGDING_X);
                        _progressShowing = false;
                        _itemShowing = false;
                        ShowHideControls();
                    }
                    break;
                default:
                    return;
            }
        }
        void SetItem(string item)
        {
            _labelItem.Text = item;
        }
        void SetProgress(string percentage)
        {
            int iVal;
            // Non-numeric values are ignored, and so are values outside the bar's range, which
            // stays at the 0 to 100 default because the designer sets neither limit; "150" leaves
            // the bar unchanged.
            if (!int.TryParse(percentage, out iVal))
                return;
            if ((iVal > _progressBar.Maximum) || (iVal < _progressBar.Minimum))
                return;

            _progressBar.Value = iVal;
        }
        void SetLogFilename(string logFilename)
        {
            // A path to a file that does not exist is dropped, and any earlier log filename is
            // kept.
            if (!File.Exists(logFilename))
                return;

            _logFilename = logFilename;
        }

        void ShowHideControls()
        {
            if (_itemShowing)
            {
                _linkLabel.Hide();
                _progressBar.Hide();
                _labelItem.Show();
            }
            else if (_progressShowing)
            {
                _linkLabel.Hide();
                _labelItem.Hide();
                _progressBar.Show();
            }
            else
            {
                _labelItem.Hide();
                _progressBar.Hide();
                if (!string.IsNullOrEmpty(_logFilename))
                {
                    _linkLabel.Show();
                }
                else
                {
                    _linkLabel.Hide();
                }
            }
        }

        /// <summary>
        /// The nested list has no bottom anchor, so its own Adjust has already resized it to fit
        /// its steps and its Bottom marks the row's end.
        /// </summary>
        void Adjust()
        {
            // Collapse the control around its contained controls
            this.Height = StepsControl.Bottom;
        }

        private void _linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reachable only while the link is visible, which ShowHideControls allows only when
            // _logFilename is non-empty.
            Process.Start(_logFilename);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._labelName = new System.Windows.Forms.Label();
            this._labelState = new System.Windows.Forms.Label();
            this._panel = new System.Windows.Forms.Panel();
            this._linkLabel = new System.Windows.Forms.LinkLabel();
            this._labelItem = new System.Windows.Forms.Label();
            this._pictureBoxState = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxState)).BeginInit();
            this.SuspendLayout();
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.Location = new System.Drawing.Point(165, 0);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(165, 13);
            this._progressBar.Step = 1;
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._progressBar.TabIndex = 2;
            // 
            // _labelName
            // 
            this._labelName.AutoSize = true;
            this._labelName.Location = new System.Drawing.Point(25, 0);
            this._labelName.Name = "_labelName";
            this._labelName.Size = new System.Drawing.Size(35, 13);
            this._labelName.TabIndex = 1;
            this._labelName.Text = "Name";
            // 
            // _labelState
            // 
            this._labelState.AutoSize = true;
            this._labelState.Font = new System.Drawing.Font("Wingdings", 13F);
            this._labelState.Location = new System.Drawing.Point(0, -3);
            this._labelState.Name = "_labelState";
            this._labelState.Size = new System.Drawing.Size(0, 20);
            this._labelState.TabIndex = 0;
            // 
            // _panel
            // 
            this._panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panel.Location = new System.Drawing.Point(25, 15);
            this._panel.Name = "_panel";
            this._panel.Size = new System.Drawing.Size(305, 30);
            this._panel.TabIndex = 3;
            // 
            // _linkLabel
            // 
            this._linkLabel.AutoSize = true;
            this._linkLabel.Location = new System.Drawing.Point(165, 0);
            this._linkLabel.Name = "_linkLabel";
            this._linkLabel.Size = new System.Drawing.Size(51, 13);
            this._linkLabel.TabIndex = 4;
            this._linkLabel.TabStop = true;
            this._linkLabel.Text = "View Log";
            this._linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkLabel_LinkClicked);
            // 
            // _labelItem
            // 
            this._labelItem.AutoSize = true;
            this._labelItem.Location = new System.Drawing.Point(165, 0);
            this._labelItem.Name = "_labelItem";
            this._labelItem.Size = new System.Drawing.Size(27, 13);
            this._labelItem.TabIndex = 5;
            this._labelItem.Text = "Item";
            this._labelItem.Visible = false;
            // 
            // _pictureBoxState
            // 
            this._pictureBoxState.InitialImage = null;
            this._pictureBoxState.Location = new System.Drawing.Point(3, 0);
            this._pictureBoxState.Name = "_pictureBoxState";
            this._pictureBoxState.Size = new System.Drawing.Size(16, 13);
            this._pictureBoxState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._pictureBoxState.TabIndex = 6;
            this._pictureBoxState.TabStop = false;
            // 
            // StepControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pictureBoxState);
            this.Controls.Add(this._labelItem);
            this.Controls.Add(this._linkLabel);
            this.Controls.Add(this._panel);
            this.Controls.Add(this._labelState);
            this.Controls.Add(this._labelName);
            this.Controls.Add(this._progressBar);
            this.Name = "StepControl";
            this.Size = new System.Drawing.Size(330, 45);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBoxState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
