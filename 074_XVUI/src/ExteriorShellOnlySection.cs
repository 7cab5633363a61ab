/*
 * Lists Exterior Shell Only items as check boxes stacked in a scrolling panel, and writes the
 * choices back when Submit is pressed. Initialize must run first and picks the data source: either
 * the per-item Percent values of a secondary occupancy document, or answers kept in the estimate's
 * variable tree under the ESO question section. LoadData rebuilds the boxes from that source.
 * SaveData maps each box back to 1 or 0, matching items by translated description text, and
 * ClearAllData zeroes every value and clears the edited flag. Until the section has been edited,
 * the item tagged XDW is shown checked. Checking a box marks the writer as changed, and in
 * secondary occupancy mode it also flags the structural options data for reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;

namespace XV.UI
{
    /// <summary>
    /// A class for displaying and editing the Exterior Shell Only section of XV.
    /// </summary>
    public class ExteriorShellOnlySection : FormBase
    {
        #region Constants

        /// <summary>
        /// Tag of the item that LoadData shows checked while the section has never been saved.
        /// </summary>
        private const string EXTERIOR_DOORS_WINDOWS_TAG = "XDW";
        private const int DEFAULT_CB_WIDTH = 350;
        /// <summary>
        /// Extra form height added below the button panel.
        /// </summary>
        private const int OFFSET = 35;

        #endregion Constants

        #region Controls

        private Button _btnSubmit;
        private Button _btnCancel;
        private Panel _pnlItemContainer;

        #endregion Controls

        #region Member Variables

        private IContainer components;
        private Panel _pnlButtons;
        private Label _lblESODescription;
        /// <summary>
        /// Y position where the next check box goes inside the item panel.
        /// </summary>
        private int _bottom;
        private XVData _pXVData;
        private XVWriter _pXVWrit;
        private XVSecondaryOccupancyDoc _secondaryOccupancyDoc;
        /// <summary>
        /// Selects between the secondary occupancy document and the variable-tree answers in every
        /// load, save and clear.
        /// </summary>
        private bool _isSecondaryOccupancy;
        /// <summary>
        /// Used to ignore subsequent events raised while loading a set of items
        /// </summary>
        private bool _loading;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ExteriorShellOnlySection()
        {
            InitializeComponent();
            // Places the item panel directly under the description label.
            _pnlItemContainer.Top = _lblESODescription.Bottom;
            LanguageReplacer.Replace(this);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Initialize with XpertData and XpertWriter
        /// </summary>
        /// <param name="xvData">Data</param>
        /// <param name="xvWrit">Translation Writer</param>
        public void Initialize(XVData xvData, XVWriter xvWrit)
        {
            // Clears any earlier secondary occupancy document so later calls use the variable-tree
            // answers.
            _secondaryOccupancyDoc = null;
            _isSecondaryOccupancy = false;

            _pXVData = xvData;
            _pXVWrit = xvWrit;
        }

        /// <summary>
        /// Initialize with XVSecondaryOccupancyDoc, XpertData and XpertWriter
        /// </summary>
        /// <param name="secondaryOccupancyDoc">Secondary Occupancy Questions</param>
        /// <param name="xvData">Data</param>
        /// <param name="xvWrit">Translation Writer</param>
        public void Initialize(XVSecondaryOccupancyDoc secondaryOccupancyDoc, XVData xvData, XVWriter xvWrit)
        {
            _secondaryOccupancyDoc = new XVSecondaryOccupancyDoc();
            _secondaryOccupancyDoc.CloneReferenceFrom(secondaryOccupancyDoc);
            _isSecondaryOccupancy = true;

            _pXVData = xvData;
            _pXVWrit = xvWrit;
        }

        /// <summary>
        /// Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            // Each check box in the panel is unhooked and disposed before base disposal, whatever
            // the value of disposing.
            foreach (Control c in _pnlItemContainer.Controls)
            {
                CheckBox cb = c as CheckBox;
                if(cb != null)
                {
                    cb.CheckedChanged -= new EventHandler(_cb_CheckedChanged);
                    cb.Dispose();
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears the data (unchecks all the checkboxes).
        /// </summary>
        public void ClearAllData()
        {
            // Removes all boxes first; none are re-added here, so LoadData must run to show the
            // items again.
            ClearAll();

            if (_isSecondaryOccupancy)
            {
                XVQuestionSectionItemsInfoDoc itemsInfoDoc = _secondaryOccupancyDoc.ESOItemsInfo;
                XVQuestionSectionItemInfoDoc itemInfoDoc = itemsInfoDoc.CreateItemInfoDoc();
                // GetFirst and GetNext refill the same item object in turn, and the loop ends when
                // GetNext returns false; an empty list skips the loop.
                if (itemsInfoDoc.GetFirst(itemInfoDoc))
                {
                    do
                    {
                        itemInfoDoc.Percent = 0;
                    }
                    while (itemsInfoDoc.GetNext(itemInfoDoc, itemInfoDoc));
                }
                // Marking the section unedited makes the next LoadData tick the XDW item again.
                _secondaryOccupancyDoc.ESOEdited = false;
            }
            else
            {
                int section = _pXVData.ESOSection;
                Questions questions = _pXVData.GetQuestions(section);
                ABSymbolTree3Doc vars = _pXVData.EstData.Info.XpertVars;
                ABPairSet filter = new ABPairSet();

                int nItems = questions.Count;

                // The filter limits each SaveAnswer to the ESO question section's answers.
                XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(section));
                for (int i = 0; i < nItems; ++i)
                {
                    string msTag = questions[i].Tag;
                    ABPair pair = new ABPair(msTag, 0);
                    vars.SaveAnswer(filter, pair);

                    ABSymbolTree3Doc vars2 = _pXVData.EstData.Info.XpertVars;
                    vars2.Assign(vars);
                }
            
                _pXVData.PutQuestionSectionEdited(section, false);
            }
        }

        /// <summary>
        /// Loads data...meaning, sets the correct checkbox for each item.
        /// This method is clunky.
        /// </summary>
        public void LoadData()
        {
            // Set for the whole load so that _cb_CheckedChanged returns early for any box change
            // raised meanwhile.
            _loading = true; // Start loading; disable events

            ClearAll();

            if (_isSecondaryOccupancy)
            {
                XVQuestionSectionItemsInfoDoc itemsInfoDoc = _secondaryOccupancyDoc.ESOItemsInfo;
                XVQuestionSectionItemInfoDoc itemInfoDoc = itemsInfoDoc.CreateItemInfoDoc();
                if (itemsInfoDoc.GetFirst(itemInfoDoc))
                {
                    do
                    {
                        // The translated description becomes the box text, which SaveData later
                        // matches against.
                        string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(itemInfoDoc.Desc, _pXVData.ProfileCode);

                        // Check the Exterior Doors Windows one if it is initing for the first time
                        if (itemInfoDoc.Tag == EXTERIOR_DOORS_WINDOWS_TAG && _secondaryOccupancyDoc.ESOEdited == false)
                        {
                            AddItem(desc, true);
                        }
                        else
                        {
                            // Only a Percent equal to 1.0 under SysMath.CompareDoubles shows as
                            // checked, so a Percent of 0.5 shows unchecked.
                            AddItem(desc, SysMath.CompareDoubles(itemInfoDoc.Percent, 1.0) == 0);
                        }
                    }
                    while (itemsInfoDoc.GetNext(itemInfoDoc, itemInfoDoc));
                }
            }
            else
            {
                int section = _pXVData.ESOSection;
                Questions questions = _pXVData.GetQuestions(section, false);
                ABSymbolTree3Doc vars = _pXVData.EstData.Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int nItems = questions.Count;

                XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(section));
                for (int i = 0; i < nItems; ++i)
                {
                    Question question = questions[i];
                    string msTag = question.Tag;
                    string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(question.Desc, _pXVData.ProfileCode);

                    ABPair pair = new ABPair(msTag, 0);
                    // The pair starts at 0 and GetAnswer fills in the stored answer; only an
                    // integer answer of 1 checks the box.
                    vars.GetAnswer(filter, pair);

                    // Check the Exterior Doors Windows one if it is initing for the first time
                    if (msTag == EXTERIOR_DOORS_WINDOWS_TAG && _pXVData.GetQuestionSectionEdited(section) == false)
                    {
                        AddItem(desc, true);
                    }
                    else
                    {
                        AddItem(desc, pair.Answer.GetInt() == 1);
                    }
                }
            }

            _loading = false; // Done loading; reenable events

        }

        /// <summary>
        /// Saves data, meaning, sets each value based on the check state of each item.
        /// </summary>
        public void SaveData()
        {

            if (_isSecondaryOccupancy)
            {
                XVQuestionSectionItemsInfoDoc itemsInfoDoc = _secondaryOccupancyDoc.ESOItemsInfo;
                XVQuestionSectionItemInfoDoc itemInfoDoc = itemsInfoDoc.CreateItemInfoDoc();
                if (itemsInfoDoc.GetFirst(itemInfoDoc))
                {
                    do
                    {
                        int state = 0;
                        // A checked box with the same translated text sets Percent to 1; items
                        // sharing one translated description all get the same state.
                        if (SelectedItems.IndexOf(_pXVWrit.Translator.IHEldaVioRealToDisp(itemInfoDoc.Desc, _pXVData.ProfileCode)) >= 0)
                        {
                            state = 1;
                        }
                        itemInfoDoc.Percent = state;
                    }
                    while (itemsInfoDoc.GetNext(itemInfoDoc, itemInfoDoc));
                }
                // Marks the section edited, which stops the XDW default in later loads.
                _secondaryOccupancyDoc.ESOEdited = true;
            }
            else
            {
                int section = _pXVData.ESOSection;
                Questions questions = _pXVData.GetQuestions(section, false);
                ABSymbolTree3Doc vars = _pXVData.EstData.Info.XpertVars;
                ABPairSet filter = new ABPairSet();
                int nItems = questions.Count;

                XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(section));
                for (int i = 0; i < nItems; ++i)
                {
                    // Questions are matched by translated description, as the box text holds the
                    // translated description.
                    string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVData.ProfileCode);
                    int state = 0;
                    if (SelectedItems.IndexOf(desc) >= 0)
                    {
                        state = 1;
                    }
                    string msTag = questions[i].Tag;
                    // Writes 1 for checked and 0 for unchecked, keyed by question tag within the
                    // section filter.
                    ABPair pair = new ABPair(msTag, state);
                    vars.SaveAnswer(filter, pair);
                }

                // Flags the ESO section as edited so the XDW default no longer applies.
                _pXVData.PutQuestionSectionEdited(section, true);
            }
        }

        #endregion Public Methods

        #region Event Handling

        /// <summary>
        /// Submit saves and then closes; Cancel carries DialogResult.Cancel and saves nothing.
        /// </summary>
        private void _btnSubmit_Clicked(object sender, EventArgs e)
        {
            SaveData();
            Close();
        }

        #endregion Event Handling

        #region Private Methods

        private void AddItem(string item, bool isChecked)
        {
            SuspendLayout();

            CheckBox c = new CheckBox();
            c.Width = DEFAULT_CB_WIDTH;
            c.Text = item;
            c.FlatStyle = FlatStyle.System;
            c.Checked = isChecked;

            // Each new box sits under the previous one; _bottom is reset when the boxes are
            // cleared.
            c.Top = _bottom;
            // Five boxes 24 high land at y 0, 24, 48, 72 and 96.
            _bottom = c.Bottom;

            c.CheckedChanged += new EventHandler(_cb_CheckedChanged);
            _pnlItemContainer.Controls.Add(c);
            // Panel height is the box count times the box height, e.g. 5 × 24 = 120, held to at
            // most 320 by MaximumSize, with AutoScroll for the overflow.
            _pnlItemContainer.Height = _pnlItemContainer.Controls.Count * c.Height;

            // The buttons follow the panel down, and the form height becomes their bottom plus
            // OFFSET.
            _pnlButtons.Top = _pnlItemContainer.Bottom;
            Height = _pnlButtons.Bottom + OFFSET;

            ResumeLayout();
        }

        private void _cb_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading) // Ignore events during loading process
            {
                return;
            }

            // A change in secondary occupancy mode makes the structural options data be rebuilt.
            if (_isSecondaryOccupancy && _secondaryOccupancyDoc != null)
            {
                _secondaryOccupancyDoc.StructuralOptionsDataNeedsReset = true;
            }

            _pXVWrit.SetChanged(true);
        }

        private void ClearAll()
        {
            _pnlItemContainer.Controls.Clear();
            // Resetting _bottom makes the next added box start at the top of the panel.
            _bottom = 0;
        }

        #endregion Private Methods

        #region Private Properties

        /// <summary>
        /// Texts of the checked boxes, in panel order, built afresh on each read.
        /// </summary>
        private List<string> SelectedItems
        {
            get
            {
                List<string> items = new List<string>();

                foreach (Control c in _pnlItemContainer.Controls)
                {
                    if ((c as CheckBox).Checked)
                    {
                        items.Add(c.Text);
                    }
                }

                return items;
            }
        }

        #endregion Private Properties

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExteriorShellOnlySection));
            this._btnSubmit = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._pnlItemContainer = new System.Windows.Forms.Panel();
            this._pnlButtons = new System.Windows.Forms.Panel();
            this._lblESODescription = new System.Windows.Forms.Label();
            this._pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnSubmit
            // 
            this._btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSubmit.Location = new System.Drawing.Point(197, 10);
            this._btnSubmit.Name = "_btnSubmit";
            this._btnSubmit.Size = new System.Drawing.Size(75, 23);
            this._btnSubmit.TabIndex = 0;
            this._btnSubmit.Text = "Submit";
            this._btnSubmit.Click += new System.EventHandler(this._btnSubmit_Clicked);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(281, 10);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            // 
            // _pnlItemContainer
            // 
            this._pnlItemContainer.AutoScroll = true;
            this._pnlItemContainer.Location = new System.Drawing.Point(9, 104);
            this._pnlItemContainer.MaximumSize = new System.Drawing.Size(372, 320);
            this._pnlItemContainer.Name = "_pnlItemContainer";
            this._pnlItemContainer.Size = new System.Drawing.Size(372, 100);
            this._pnlItemContainer.TabIndex = 3;
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Controls.Add(this._btnCancel);
            this._pnlButtons.Controls.Add(this._btnSubmit);
            this._pnlButtons.Location = new System.Drawing.Point(14, 256);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(364, 42);
            this._pnlButtons.TabIndex = 4;
            // 
            // _lblESODescription
            // 
            this._lblESODescription.Location = new System.Drawing.Point(7, 10);
            this._lblESODescription.Name = "_lblESODescription";
            this._lblESODescription.Size = new System.Drawing.Size(376, 80);
            this._lblESODescription.TabIndex = 5;
            this._lblESODescription.Text = resources.GetString("_lblESODescription.Text");
            // 
            // ExteriorShellOnlySection
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(380, 312);
            this.Controls.Add(this._lblESODescription);
            this.Controls.Add(this._pnlButtons);
            this.Controls.Add(this._pnlItemContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(396, 500);
            this.MinimizeBox = false;
            this.Name = "ExteriorShellOnlySection";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Exterior Shell Only";
            this._pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
