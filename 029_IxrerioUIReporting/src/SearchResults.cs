#region Includes

using System;
using System.Windows.Forms;

#endregion
namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Search results window
    /// </summary>
    public class SearchResults : Core.UI.Xm8DockContent
    {
        #region Events

        /// <summary>
        /// Delegate event handler for search results
        /// </summary>
        public SearchItemClickedEventHandler SearchItemClicked;

        #endregion

        #region Member Variables

        /// <summary>
        /// Designer components container
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Results list box
        /// </summary>
        private System.Windows.Forms.ListBox _lstResults;

        /// <summary>
        /// Next result button
        /// </summary>
        private System.Windows.Forms.Button _btnNext;

        /// <summary>
        /// Previous result button
        /// </summary>
        private System.Windows.Forms.Button _btnPrev;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResults"/> class.
        /// </summary>
        public SearchResults() : base ()
        {
            // InitializeComponent creates _lstResults, so it must run before the DoubleClick
            // handler is attached, or that line would hit a null list.
            InitializeComponent();
            this.Dock = DockStyle.Fill;
            _lstResults.DoubleClick += new EventHandler(SearchResults_DoubleClick);
            this.Text = "Search Results";
            this.TabText = "Search Results";

            Core.UI.LanguageReplacer.Replace(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fires when a search result is double clicked
        /// Sends search path to selection manager
        /// </summary>
        /// <param name="sender">Source Object</param>
        /// <param name="e">Event Args</param>
        void SearchResults_DoubleClick(object sender, EventArgs e)
        {
            // Both checks are needed. With no selection there is nothing to send.
            // SearchItemClicked is a plain delegate field, so with no subscriber it is null and
            // invoking it would throw.
            if (_lstResults.SelectedItem != null && SearchItemClicked != null)
            {
                // The cast holds only while the list contains SearchResult items, which is all
                // AddResult ever adds. The struct is unboxed as a copy.
                SearchResult s = (SearchResult)_lstResults.SelectedItem;
                SearchItemClicked(this, new SearchItemClickedEventArgs(s._nodePath));
            }
        }

        /// <summary>
        /// Adds a result to the listbox
        /// </summary>
        /// <param name="r">Search result to add</param>
        public void AddResult(SearchResult r)
        {
            _lstResults.Items.Add(r);
        }

        /// <summary>
        /// Clears the results listbox
        /// </summary>
        public void Clear()
        {
            _lstResults.Items.Clear();
        }

        /// <summary>
        /// Selects next result item
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event args</param>
        private void _btnNext_Click(object sender, EventArgs e)
        {
            // This wraps from the last item to the first: with 3 items, index 2 goes to 0. With no
            // selection, SelectedIndex is -1, so Next picks index 0.
            if (_lstResults.SelectedIndex + 1 < _lstResults.Items.Count)
            {
                _lstResults.SelectedIndex = _lstResults.SelectedIndex + 1;
                // Reuses the double-click path, so stepping jumps to the item just as a double
                // click would.
                this.SearchResults_DoubleClick(this, EventArgs.Empty);
            }
            else
            {
                //At Bottom, start back at top
                _lstResults.SelectedIndex = 0;
                this.SearchResults_DoubleClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires when the control visibility is changed
        /// When the control is shown it selects the first item (so the user can also use the up and down arrow to advance the select item)
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event arguments</param>
        private void SearchResults_VisibleChanged(object sender, EventArgs e)
        {
            // The guard is needed because selecting index 0 in an empty list would throw.
            // VisibleChanged also fires on hide, so the selection resets to the first item each
            // time.
            if (_lstResults.Items.Count > 0)
            {
                _lstResults.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selects previous result item
        /// </summary>
        /// <param name="sender">Source object</param>
        /// <param name="e">Event args</param>
        private void _btnPrev_Click(object sender, EventArgs e)
        {
            // This wraps from the first item to the last: with 3 items, index 0 goes to 2. With no
            // selection, -1 - 1 is below 0, so Previous picks the last item.
            if (_lstResults.SelectedIndex - 1 >= 0)
            {
                _lstResults.SelectedIndex = _lstResults.SelectedIndex - 1;
                this.SearchResults_DoubleClick(this, EventArgs.Empty);
            }
            else
            {
                //At top, start back at bottom
                _lstResults.SelectedIndex = _lstResults.Items.Count - 1;
                this.SearchResults_DoubleClick(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods - Designer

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

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this._lstResults = new System.Windows.Forms.ListBox();
            this._btnNext = new System.Windows.Forms.Button();
            this._btnPrev = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lstResults
            // 
            this._lstResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lstResults.FormattingEnabled = true;
            this._lstResults.Location = new System.Drawing.Point(12, 20);
            this._lstResults.Name = "_lstResults";
            this._lstResults.Size = new System.Drawing.Size(666, 212);
            this._lstResults.TabIndex = 0;
            // 
            // _btnNext
            // 
            this._btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnNext.Location = new System.Drawing.Point(603, 238);
            this._btnNext.Name = "_btnNext";
            this._btnNext.Size = new System.Drawing.Size(75, 23);
            this._btnNext.TabIndex = 1;
            this._btnNext.Text = "Next";
            this._btnNext.UseVisualStyleBackColor = true;
            this._btnNext.Click += new System.EventHandler(this._btnNext_Click);
            // 
            // _btnPrev
            // 
            this._btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPrev.Location = new System.Drawing.Point(522, 238);
            this._btnPrev.Name = "_btnPrev";
            this._btnPrev.Size = new System.Drawing.Size(75, 23);
            this._btnPrev.TabIndex = 2;
            this._btnPrev.Text = "Previous";
            this._btnPrev.UseVisualStyleBackColor = true;
            this._btnPrev.Click += new System.EventHandler(this._btnPrev_Click);
            // 
            // SearchResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 263);
            this.Controls.Add(this._lstResults);
            this.Controls.Add(this._btnPrev);
            this.Controls.Add(this._btnNext);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SearchResults";
            this.VisibleChanged += new System.EventHandler(this.SearchResults_VisibleChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
    /// <summary>
    /// Structure holds search results with a description and the node path
    /// </summary>
    public struct SearchResult
    {
        /// <summary>
        /// Search result description
        /// </summary>
        public string _desc;
        /// <summary>
        /// Search result node path
        /// </summary>
        public string _nodePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResult"/> struct.
        /// </summary>
        /// <param name="desc">The desc.</param>
        /// <param name="node">The node.</param>
        public SearchResult(string desc, string node)
        {
            _desc = desc;
            _nodePath = node;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The ListBox shows each item's ToString, so _desc is the text the user sees.
            return _desc;
        }
    }
}
