/*
 * A fixed-size dialog that hosts a QualityWizardSection docked at the top, with an instruction
 * label and Submit and Cancel buttons stacked beneath it. Initialize must run after construction
 * and before LoadData, SetFocus or any button click, because it stores the data and writer
 * objects, creates the section and wires every event handler. Submit marks a fixed set of question
 * sections, tags and the sketch room type as edited, saves through the section, flags the writer
 * as changed and closes. Cancel writes each of those same flags back with the value just read from
 * it and closes without saving.
 */
#region

using System;
using System.Windows.Forms;
using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.PL;
using Ixrerio.UI.Global;

#endregion

namespace XV.UI.Residential
{
    public class QualityWizard : FormBase, IPage
    {
        #region Variables

        private Button _btnCancel;
        private Button _btnSubmit;
        public EmphasisLabel _lblSubmitCancel;

        private XVDataRes _pXVData;
        private XVWriterRes _pXVWrit;

        /// <summary>
        /// Created in Initialize, so it is null until then and LoadData, SaveData, SetFocus and
        /// AdjustHeight would throw if called earlier.
        /// </summary>
        private QualityWizardSection _pQualityWizardSection;

        private HomeStyle _homeStyle;

        private readonly System.ComponentModel.Container components;

        #endregion
        #region Constructor

        public QualityWizard()
        {
            // Double Buffer
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // OptimizedDoubleBuffer only takes effect together with UserPaint and
            // AllPaintingInWmPaint, so all three styles are set.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            ReplaceLanguage();

            // The label object is only created inside InitializeComponent, so this call has to
            // come after it.
            InitializeEmphasisLabels();
        }

        #endregion Constructor
        #region Methods

        /// <summary>
        /// The section is added to Controls after the designer's label and buttons and docks to the
        /// top, and AdjustHeight later moves the label and buttons below its bottom edge.
        /// </summary>
        public void Initialize(XVDataRes xvData, XVWriterRes xvWrit, HomeStyle homeStyle)
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
            _homeStyle = homeStyle;

            _pQualityWizardSection = new QualityWizardSection();
            _pQualityWizardSection.Initialize(_pXVData, _pXVWrit, _homeStyle);
            _pQualityWizardSection.Dock = DockStyle.Top;
            Controls.Add(_pQualityWizardSection);

            // These values override the designer's tab order of 4 and 5, so focus moves from the
            // section to Submit and then to Cancel.
            _pQualityWizardSection.TabIndex = 0;
            _btnSubmit.TabIndex = 1;
            _btnCancel.TabIndex = 2;

            _btnSubmit.Click += _btnSubmit_Clicked;
            _btnCancel.Click += _btnCancel_Clicked;
            // Any resize of the section re-runs AdjustHeight, so the label and buttons follow its
            // bottom edge as it grows or shrinks.
            _pQualityWizardSection.QualityWizardSizeChangedEvent += _pQualityWizardSection_SizeChanged;
        }

        private void InitializeEmphasisLabels()
        {
            _lblSubmitCancel.InitializeRichTextBox();
        }

        /// <summary>
        /// Stacks the controls with 4-pixel gaps, then adds 30 more below the buttons. For example,
        /// with the section bottom at 300, the 16-high label spans 304–320, the 24-high buttons
        /// span 324–348, and Height becomes 348 + 4 + 30 = 382.
        /// </summary>
        public void AdjustHeight()
        {
            _lblSubmitCancel.Top = _pQualityWizardSection.Bottom + 4;
            _btnSubmit.Top = _lblSubmitCancel.Bottom + 4;
            _btnCancel.Top = _lblSubmitCancel.Bottom + 4;
            Height = _btnSubmit.Bottom + 4 + 30;
        }

        /// <summary>
        /// components is never assigned in this class, so only the base disposal does work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ( components != null )
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods
        #region GenuineCode

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QualityWizard));
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnSubmit = new System.Windows.Forms.Button();
            this._lblSubmitCancel = new Core.UI.EmphasisLabel();
            this.SuspendLayout();
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(551, 344);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(64, 24);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = "Cancel";
            // 
            // _btnSubmit
            // 
            this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSubmit.Location = new System.Drawing.Point(479, 344);
            this._btnSubmit.Name = "_btnSubmit";
            this._btnSubmit.Size = new System.Drawing.Size(64, 24);
            this._btnSubmit.TabIndex = 4;
            this._btnSubmit.Text = "Submit";
            // 
            // _lblSubmitCancel
            // 
            this._lblSubmitCancel.BackColor = System.Drawing.SystemColors.Control;
            this._lblSubmitCancel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblSubmitCancel.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._lblSubmitCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblSubmitCancel.LabelText = "Click <b>Submit</b> to use the calculated quality in the current valuation.  Otherwise, click <b>Cancel</b>.";
            this._lblSubmitCancel.Location = new System.Drawing.Point(12, 320);
            this._lblSubmitCancel.Name = "_lblSubmitCancel";
            this._lblSubmitCancel.ReadOnly = true;
            this._lblSubmitCancel.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._lblSubmitCancel.Size = new System.Drawing.Size(588, 16);
            this._lblSubmitCancel.TabIndex = 10;
            this._lblSubmitCancel.TabStop = false;
            this._lblSubmitCancel.Text = "Click Submit to use the calculated quality in the current valuation.  Otherwise, " +
    "click Cancel.";
            // 
            // QualityWizard
            // 
            this.AcceptButton = this._btnSubmit;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 374);
            this.Controls.Add(this._lblSubmitCancel);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnSubmit);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QualityWizard";
            this.Text = "Overall Quality Wizard";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each Put call receives the value its matching Get returns for the same section, tag or
        /// room type, so the edited flags keep their prior values. SaveData and SetChanged are not
        /// called on this path.
        /// </summary>
        private void _btnCancel_Clicked(object sender, EventArgs e)
        {
            _pXVData.PutQuestionSectionEdited(10, _pXVData.GetQuestionSectionEdited(10));
            _pXVData.PutQuestionSectionEdited(9, _pXVData.GetQuestionSectionEdited(9));

            _pXVData.PutQuestionSectionEdited(3, _pXVData.GetQuestionSectionEdited(3));
            _pXVData.PutQuestionSectionEdited(7, _pXVData.GetQuestionSectionEdited(7));
            _pXVData.PutQuestionSectionEdited(66, _pXVData.GetQuestionSectionEdited(66));
            _pXVData.PutQuestionSectionEdited(4, _pXVData.GetQuestionSectionEdited(4));
            _pXVData.PutTagEditedForQuestionSection(4, "CWN", _pXVData.GetTagEditedForQuestionSection(4, "CWN"));
            _pXVData.PutTagEditedForQuestionSection(4, "DB", _pXVData.GetTagEditedForQuestionSection(4, "DB"));

            _pXVData.PutQuestionSectionEdited(49, _pXVData.GetQuestionSectionEdited(49));
            _pXVData.PutTagEditedForQuestionSection(49, "FIR", _pXVData.GetTagEditedForQuestionSection(49, "FIR"));
            _pXVData.PutTagEditedForQuestionSection(49, "ZFIR", _pXVData.GetTagEditedForQuestionSection(49, "ZFIR"));
            _pXVData.PutTagEditedForQuestionSection(49, "FIRC", _pXVData.GetTagEditedForQuestionSection(49, "FIRC"));
            _pXVData.PutQuestionSectionEdited(47, _pXVData.GetQuestionSectionEdited(47));
            _pXVData.PutTagEditedForQuestionSection(47, "BB", _pXVData.GetTagEditedForQuestionSection(47, "BB"));
            _pXVData.PutTagEditedForQuestionSection(47, "8", _pXVData.GetTagEditedForQuestionSection(47, "8"));
            _pXVData.PutTagEditedForQuestionSection(47, "ARC", _pXVData.GetTagEditedForQuestionSection(47, "ARC"));
            _pXVData.PutQuestionSectionEdited(11, _pXVData.GetQuestionSectionEdited(11));
            _pXVData.PutTagEditedForQuestionSection(11, "TRN", _pXVData.GetTagEditedForQuestionSection(11, "TRN"));

            // Sketch variables
            _pXVData.PutRoomTypeEdited(Core.Data.Estimation.GroupingType.SketchQuestion, _pXVData.GetRoomTypeEdited(Core.Data.Estimation.GroupingType.SketchQuestion));
            _pXVData.PutQuestionSectionEdited(13, _pXVData.GetQuestionSectionEdited(13));
            _pXVData.PutTagEditedForQuestionSection(13, "OS", _pXVData.GetTagEditedForQuestionSection(13, "OS"));
            _pXVData.PutTagEditedForQuestionSection(13, "CV", _pXVData.GetTagEditedForQuestionSection(13, "CV"));

            _pXVData.PutQuestionSectionEdited(6, _pXVData.GetQuestionSectionEdited(6));
            _pXVData.PutTagEditedForQuestionSection(6, "JTUB", _pXVData.GetTagEditedForQuestionSection(6, "JTUB"));

            Close();
        }


        /// <summary>
        /// The section and tag list here matches the Cancel handler entry for entry. The flags are
        /// set before SaveData runs, and SetChanged is only called once the save has returned.
        /// </summary>
        private void _btnSubmit_Clicked(object sender, EventArgs e)
        {
            _pXVData.PutQuestionSectionEdited(10, true);
            _pXVData.PutQuestionSectionEdited(9, true);

            _pXVData.PutQuestionSectionEdited(3, true);
            _pXVData.PutQuestionSectionEdited(7, true);
            _pXVData.PutQuestionSectionEdited(66, true);
            _pXVData.PutQuestionSectionEdited(4, true);
            _pXVData.PutTagEditedForQuestionSection(4, "CWN", true);
            _pXVData.PutTagEditedForQuestionSection(4, "DB", true);

            _pXVData.PutQuestionSectionEdited(49, true);
            _pXVData.PutTagEditedForQuestionSection(49, "FIR", true);
            _pXVData.PutTagEditedForQuestionSection(49, "ZFIR", true);
            _pXVData.PutTagEditedForQuestionSection(49, "FIRC", true);
            _pXVData.PutQuestionSectionEdited(47, true);
            _pXVData.PutTagEditedForQuestionSection(47, "BB", true);
            _pXVData.PutTagEditedForQuestionSection(47, "8", true);
            _pXVData.PutTagEditedForQuestionSection(47, "ARC", true);
            _pXVData.PutQuestionSectionEdited(11, true);
            _pXVData.PutTagEditedForQuestionSection(11, "TRN", true);

            // Sketch variables
            _pXVData.PutRoomTypeEdited(Core.Data.Estimation.GroupingType.SketchQuestion, true);
            _pXVData.PutQuestionSectionEdited(13, true);
            _pXVData.PutTagEditedForQuestionSection(13, "OS", true);
            _pXVData.PutTagEditedForQuestionSection(13, "CV", true);

            _pXVData.PutQuestionSectionEdited(6, true);
            _pXVData.PutTagEditedForQuestionSection(6, "JTUB", true);

            // Apart from the edited flags, this is the only extra state the Submit path records:
            // UI section 10 is marked as seen.
            _pXVData.PutUISectionSeen(10, true);

            // Passes true for clearPicklists through to the section's own SaveData.
            SaveData(true);

            _pXVWrit.SetChanged();
            Close();
        }


        private void _pQualityWizardSection_SizeChanged(object sender, EventArgs e)
        {
            AdjustHeight();
        }

        #endregion Genuine

        #region IPage Members

        /// <summary>
        /// Height is recomputed after loading, in case the loaded content resized the section.
        /// </summary>
        public void LoadData()
        {
            _pQualityWizardSection.LoadData();
            AdjustHeight();
        }

        /// <summary>
        /// Does nothing on purpose; this page keeps no data of its own to clear.
        /// </summary>
        public void ClearData()
        {
        }

        /// <summary>
        /// The WaitIndicator is disposed as soon as the section's save returns, whether it succeeds
        /// or throws.
        /// </summary>
        public void SaveData(bool clearPicklists)
        {
            using (new WaitIndicator())
                _pQualityWizardSection.SaveData(clearPicklists);
        }

        /// <summary>
        /// With no focus target set, or with a target of a different type than the section, the
        /// default section focus is used. Only a target of exactly the section's runtime type calls
        /// SetFocusControl instead.
        /// </summary>
        public void SetFocus()
        {
            if ( _pXVWrit.FocusSection == null )
            {
                _pQualityWizardSection.SetFocus();
                return;
            }
            Control c = _pXVWrit.FocusSection;
            if ( c.GetType() == _pQualityWizardSection.GetType() )
            {
                _pQualityWizardSection.SetFocusControl();
                return;
            }
            _pQualityWizardSection.SetFocus();
        }

        /// <summary>
        /// Always returns null, so this page never reports a validation error.
        /// </summary>
        public PageErrorInfo ValidatePage()
        {
            return null;
        }

        #endregion IPage members
    }
}
