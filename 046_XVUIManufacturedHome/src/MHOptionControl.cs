/*
 * Shows one section's questions as check boxes two to a row, and moves their answers between the
 * boxes and the estimate's stored answers. Initialize stores the data object, writer and section
 * id that LoadData and SaveData both read, so it must run first. LoadData translates each
 * question's description for display, reads its stored answer through the section filter and fills
 * the boxes. SaveData translates the checked texts back and writes a value for every question in
 * the section. Box check and focus events are relayed through the public events, to which LoadData
 * attaches handlers that mark the writer changed and set its focus section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.UI.Writer;

namespace XV.UI.ManufacturedHome
{
    public class MHOptionControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Width of every box and left edge of the right column, so the two columns sit side by
        /// side.
        /// </summary>
        private const int MIDDLE_X_COORDINATE = 400;
        private const int VERTICAL_CONTOL_SPACING = 4;

        public event System.EventHandler SelectionsChanged;
        public event System.EventHandler MHOptionControlGotFocus;

        /// <summary>
        /// Boxes in creation order; even indexes sit in the left column, odd ones in the right. The
        /// list only grows, and spare boxes are hidden.
        /// </summary>
        private System.Collections.Generic.List<CheckBox> _optionControls = new System.Collections.Generic.List<CheckBox>();
        /// <summary>
        /// Top for the next row; it moves down only after a right-column box is placed.
        /// </summary>
        private int _nextControlTop;
        private int _questionSectionID;
        bool _firstTime;
        /// <summary>
        /// Makes LoadData attach the internal handlers only once; attaching them again would run
        /// each handler once per attachment.
        /// </summary>
        bool _initialized;
        /// <summary>
        /// True while LoadData runs, so check changes made while filling the boxes do not mark the
        /// writer changed.
        /// </summary>
        bool _onLoad;

        private XV.XVDataMH _pXVData;
        private XVWriterMH _pXVWrit;

        /// <summary>
        /// Resetting _initialized makes the next LoadData attach the event handlers.
        /// </summary>
        public void Initialize(XV.XVDataMH xvData, XVWriterMH xvWrit, int questionSectionID)
        {
            _pXVWrit = xvWrit;
            _questionSectionID = questionSectionID;
            _firstTime = true;
            _initialized = false;

            _pXVData = xvData;
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        public MHOptionControl()
        {
            InitializeComponent();

            LanguageReplacer.Replace(this);
        }

        
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "MHOptionControl";
            this.Size = new System.Drawing.Size(800, 44);
        }
        #endregion
        #endregion

        private void SetEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        private void FillOptions(List<string> optionList, List<string> checkedOptionsList)
        {
            SetVisibleControlCount(optionList.Count);

            int i = 0;
            foreach (string option in optionList)
            {
                CheckBox cb = _optionControls[i];
                cb.Text = option;
                // A box is checked when its display text is in the checked list, so two options
                // with the same text are checked or cleared together.
                cb.Checked = checkedOptionsList.Contains(option);
                ++i;
            }
        }

        private List<string> GetSelectedOptions()
        {
            List<string> options = new List<string>();
            // Hidden boxes have empty text and fail the length test; each checked text is turned
            // back into its stored form so SaveData can match raw descriptions.
            foreach (CheckBox cb in _optionControls)
                if (cb.Checked && cb.Text.Length > 0)
                {
                    string realResult = _pXVWrit.Translator.IHEldaVioDispToReal(cb.Text, _pXVWrit.ProfileCode);
                    options.Add(realResult);
                }
            return options;
        }

        // Make sure there are enough controls to display "count" options.
        // Set the size and visibility of each usercontrol so that we don't have 
        // any extra ones. 
        private void SetVisibleControlCount(int count)
        {
            while (_optionControls.Count < count)
                AddNewOptionControl();
            int lastBottom = 0;
            for (int i = 0; i < count; ++i)
            {
                CheckBox cb = _optionControls[i];
                cb.Visible = true;
                lastBottom = cb.Bottom;
            }
            for (int i = count; i < _optionControls.Count; ++i)
            {
                CheckBox cb = _optionControls[i];
                cb.Visible = false;
                // Clearing the text keeps a hidden box that is still checked out of
                // GetSelectedOptions.
                cb.Text = "";
            }
            // With count 0 the height becomes 4; otherwise it follows the last visible box, which
            // is the right box of the last row for an even count.
            Height = lastBottom + VERTICAL_CONTOL_SPACING;
        }

        private void AddNewOptionControl()
        {
            CheckBox cb = new CheckBox();
            // Example: box 0 goes to Left 0, Top 0 and box 1 to Left 400 at the same Top; only
            // then does the next Top move to box 1's Bottom, so box 2 starts a new row.
            bool upperRight = _optionControls.Count % 2 != 0;

            cb.Top = _nextControlTop;
            cb.Width = MIDDLE_X_COORDINATE;
            if (upperRight)
            {
                cb.Left = MIDDLE_X_COORDINATE;
                _nextControlTop = cb.Bottom;
            }
            cb.Font = new Font(Font, FontStyle.Regular);
            cb.CheckedChanged += new EventHandler(cb_CheckedChanged);
            cb.GotFocus += new EventHandler(cb_GotFocus);
            _optionControls.Add(cb);
            Controls.Add(cb);
        }

        void cb_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectionsChanged != null)
                SelectionsChanged(sender, e);
        }

        void cb_GotFocus(object sender, EventArgs e)
        {
            if (MHOptionControlGotFocus != null)
                MHOptionControlGotFocus(sender, e);
        }

        public void LoadData()
        {
            // Setting this before FillOptions stops CheckedChanged on a reload from reaching
            // SetChanged.
            _onLoad = true;
            using (new WaitIndicator())
            {
                Questions questions = _pXVData.GetQuestions(_questionSectionID);
                ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                ABPairSet sectionFilter = new ABPairSet();

                int qnsLength = questions.Count;
                _pXVData.CreateSectionFilter(sectionFilter, _questionSectionID);
                List<string> allOptions = new List<string>();
                List<string> checkedOptions = new List<string>();
     
                for (int i = 0; i < qnsLength; ++i)
                {
                    string val = questions[i].Tag;
                    string desc = _pXVWrit.Translator.IHEldaVioRealToDisp(questions[i].Desc, _pXVWrit.ProfileCode);

                    allOptions.Add(desc);
                    ABPair ab = new ABPair(val, 0);
                    // GetAnswer fills the pair's answer for this tag within the section filter;
                    // any positive value counts as checked, which includes the 100 SaveData
                    // writes.
                    xpertVars.GetAnswer(sectionFilter, ab);
                    if (ab.Answer.GetInt() > 0) checkedOptions.Add(desc);
                }
                FillOptions(allOptions, checkedOptions);
                // On the first load the handlers are attached only after FillOptions, so the
                // initial checks never reach SetChanged.
                if (!_initialized)
                    WireUpEvents();
                _pXVData.PutUISectionSeen(_questionSectionID, true);
                if (_pXVWrit.IsReadOnly)
                    SetEnabled(false);
                else
                    SetEnabled(true);
            }
            _initialized = true;
            _onLoad = false;
        }

        void WireUpEvents()
        {
            SelectionsChanged += new EventHandler(MHOptionControl_SelectedIndexChanged);
            MHOptionControlGotFocus += new EventHandler(MHOptionSectionGotFocus);
        }

        void MHOptionControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetChanged();
        }

        void MHOptionSectionGotFocus(object sender, EventArgs  e)
        {
           // A suspend flag set on the writer skips taking focus once; the flag is cleared
           // afterwards in every case, so only this focus event is affected.
           if (!_pXVWrit.GetSuspendSettingFocusSection())
                _pXVWrit.FocusSection = this;

            _pXVWrit.PutSuspendSettingFocusSection(false);
        }

        private void SetChanged()
        {
            if (!_onLoad)
                _pXVWrit.SetChanged();
        }

        public void SaveData(bool clearPicklists)
        {
            using (new WaitIndicator())
            {
                List<string> selectedOptions = GetSelectedOptions();
                Questions questions = _pXVData.GetQuestions(_questionSectionID);
                ABSymbolTree3Doc xpertVars = _pXVData.EstData.Info.XpertVars;
                ABPairSet sectionFilter = new ABPairSet();

                int qnsLength = questions.Count;
                _pXVData.CreateSectionFilter(sectionFilter, _questionSectionID);
                for (int i = 0; i < qnsLength; ++i)
                {
                    string val = questions[i].Tag;
                    string desc = questions[i].Desc;
                    // Compares against the untranslated description, since GetSelectedOptions
                    // converted each checked text back.
                    if (selectedOptions.Contains(desc))
                    {
                        // Every question in the section is written, 100 when checked and 0
                        // otherwise, so cleared boxes overwrite earlier answers.
                        ABPair ab = new ABPair(val, 1 * 100);
                        xpertVars.SaveAnswer(sectionFilter, ab);
                    }
                    else
                    {
                        ABPair ab = new ABPair(val, 0);
                        xpertVars.SaveAnswer(sectionFilter, ab);
                    }
                }

                if (_firstTime)
                   _firstTime = false;
            }
        }
    }
}
