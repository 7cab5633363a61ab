/*
 * Edits the square footage of a residential structure, level by level, and writes it back into the
 * square-footage detail list of the XVDoc held by the data object. Initialize stores the data and
 * writer objects and loads the detail items into checkboxes and spinners with _loading set. It
 * then stacks the visible panels and computes the above-grade, below-grade and total finished
 * figures. Spinner and checkbox handlers work under _updating: they recompute linked values and
 * totals, mark the writer changed and arm _okToSave. Submit validates the levels and the minimum
 * total, then replaces every detail item with ones built from the current controls. A bi-level
 * layout uses separate upper-level and lower-level panels in place of the ground, level 2–4, attic
 * and basement panels.
 */
namespace XV.UI.Residential
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Core.Sys;
    using Core.UI;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.XV;
    using Ixrerio.Data.XVRes;
    using Ixrerio.UI.Writer;

    #region Class: ResSFDetail

    /// <summary>
    /// A UI that allows collection of the square footage detail in a residential estimate.
    /// The building level "square footage" is calculated or collected.
    /// </summary>
    public class ResSFDetail : FormBase
    {
        #region Constants

        /// <summary>
        /// Vertical pixel gap that AdjustLayout leaves between stacked level panels.
        /// </summary>
        private const int GAP_BETWEEN_PANELS = 6;
        /// <summary>
        /// Pixels added below the bottom of _pnlMain when AdjustLayout sets the form height.
        /// </summary>
        private const int GAP_BETWEEN_CARD_FORM_BOTTOM = 75;
        /// <summary>
        /// The reset value of the lower-level percent finished, and the whole from which the
        /// full-height basement percent is subtracted to get the shallow-height label.
        /// </summary>
        private const int DEFAULT_PERCENT = 100;

        #endregion Constants

        #region Private Instance Variables

        /// <summary>
        /// Data object; its NewXVDoc supplies the detail list that is read at load and rewritten at
        /// save, and its IsCondoBWI is copied in Initialize. It is null until Initialize runs.
        /// </summary>
        private XVDataRes _pXVData;
        /// <summary>
        /// Writer; SetChanged flags it as changed, and its IsReadOnly locks the form in Initialize.
        /// </summary>
        private XVWriterRes _pXVWrit;
        /// <summary>
        /// Records which level-2 value the user edited last. SF means the finished sq.ft. spinner
        /// drives the percent of ground; Percent means the percent drives the sq.ft. It is loaded
        /// from the item, switched by the two level-2 spinner handlers and saved back.
        /// </summary>
        private Ixrerio.Data.XV.XVSqFtUtil.CalcType _levelTwoCalcType = Ixrerio.Data.XV.XVSqFtUtil.CalcType.SF;
        /// <summary>
        /// Same role as the level-2 mode, for level 3.
        /// </summary>
        private Ixrerio.Data.XV.XVSqFtUtil.CalcType _levelThreeCalcType = Ixrerio.Data.XV.XVSqFtUtil.CalcType.SF;
        /// <summary>
        /// Same role as the level-2 mode, for level 4.
        /// </summary>
        private Ixrerio.Data.XV.XVSqFtUtil.CalcType _levelFourCalcType = Ixrerio.Data.XV.XVSqFtUtil.CalcType.SF;
        /// <summary>
        /// True while LoadData fills the controls, so the change handlers fired by those
        /// assignments skip recalculation and SetChanged does not mark the writer dirty.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Set by SetChanged after a user edit and cleared after a complete save; SaveSFDetail
        /// writes nothing while it is false.
        /// </summary>
        private bool _okToSave;
        /// <summary>
        /// True while a Handle*Changed method runs, so spinner values that it assigns do not
        /// re-enter the spinner handlers or flip a level's calc type.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Once Submit has been pressed, each later edit reruns LevelsAreValid so the error icons
        /// follow the user's corrections; LoadSFDetail resets it.
        /// </summary>
        private bool _submitButtonClicked;
        /// <summary>
        /// Allows LevelsAreValid to show its "levels not valid" warning box. Only Submit turns it
        /// on, and a failed submit turns it off again, so revalidation during later edits only
        /// updates icons.
        /// </summary>
        private bool _showLevelsWarning;
        /// <summary>
        /// Allows the 400 sq.ft. minimum check in LevelsAreValid; it is turned on and off together
        /// with _showLevelsWarning.
        /// </summary>
        private bool _showSFWarning;
        /// <summary>
        /// Cached from the data object; when true, the basement panel stays hidden and unplaced in
        /// layouts that are not bi-level.
        /// </summary>
        private bool _isCondoBWI;

        #endregion Private Instance Variables

        #region Properties

        #region Private Properties
        
        #region AboveGradeFinishedSF

        /// <summary>
        /// Above-grade finished sq.ft. as last stored by UpdateSFTotals: the upper level in a
        /// bi-level layout, otherwise ground plus the checked levels 2–4 plus the finished part of
        /// the attic.
        /// </summary>
        private int AboveGradeFinishedSF { get; set; }
        
        #endregion AboveGradeFinishedSF

        #region BelowGradeFinishedSF
        
        /// <summary>
        /// Below-grade finished sq.ft. as last stored by UpdateSFTotals: the finished part of the
        /// lower level or of the basement.
        /// </summary>
        private int BelowGradeFinishedSF { get; set; }
        
        #endregion BelowGradeFinishedSF

        #region TotalFinishedSF

        /// <summary>
        /// Compared against the 400 minimum in FinishedSquareFootageIsValid; it is only as current
        /// as the last call to UpdateSFTotals.
        /// </summary>
        private int TotalFinishedSF
        {
            get
            { 
                return AboveGradeFinishedSF + BelowGradeFinishedSF; 
            }
        }

        #endregion TotalFinishedSF

        #region AtticIsPossible

        /// <summary>
        /// An attic is allowed only in a plain layout without level 4. Load, save, totals and
        /// layout all consult this, so the attic and level 4 are not counted together.
        /// </summary>
        private bool AtticIsPossible
        {
            get
            {
                return !IsBiLevel && !IsSplitLevel && !HasLevelFour;
            }
        }

        #endregion AtticIsPossible

        #region HasAttic

        /// <summary>
        /// Reads only the checkbox; callers that need a usable attic combine it with
        /// AtticIsPossible.
        /// </summary>
        private bool HasAttic
        {
            get
            {
                return _cbAttic.Checked;
            }
        }

        #endregion HasAttic

        #region HasBasement

        /// <summary>
        /// Reads only the checkbox; in the bi-level branches the lower-level spinners are used
        /// instead.
        /// </summary>
        private bool HasBasement
        {
            get
            {
                return _cbBasement.Checked;
            }
        }

        #endregion HasBasement

        #region HasGroundLevel

        /// <summary>
        /// The ground level has no checkbox: it is present when its finished value is positive.
        /// This gates the level-2 panel, the basement panel and the count in GetHighestLevel.
        /// </summary>
        private bool HasGroundLevel
        {
            get
            {
                return _spnGroundFinSF.Value > 0;
            }
        }

        #endregion HasGroundLevel

        #region HasLevelTwo

        /// <summary>
        /// The HasLevelN flags read the checkboxes, while the LevelNIsValid properties below test
        /// the spinner values; LevelsAreValid combines the two.
        /// </summary>
        private bool HasLevelTwo
        {
            get
            {
                return _cbLevel2.Checked;
            }
        }

        #endregion HasLevelTwo

        #region HasLevelThree
        
        /// <summary>
        /// Checkbox state only; see HasLevelTwo.
        /// </summary>
        private bool HasLevelThree 
        {
            get 
            { 
                return _cbLevel3.Checked;
            }
        }
        
        #endregion HasLevelThree

        #region HasLevelFour
        
        /// <summary>
        /// Checkbox state only; when checked it also rules out the attic through AtticIsPossible.
        /// </summary>
        private bool HasLevelFour
        {
            get
            {
                return _cbLevel4.Checked;
            }
        }
        
        #endregion HasLevelFour

        #region HasUpperLevel

        /// <summary>
        /// In a bi-level layout the upper level is present when its finished value is positive.
        /// </summary>
        private bool HasUpperLevel
        {
            get
            {
                return _spnUpperLevelFinSF.Value > 0;
            }
        }
        
        #endregion HasUpperLevel

        #region HasLowerLevel

        /// <summary>
        /// The lower level counts as present from its total sq.ft., not its finished part, so a
        /// lower level that is 0% finished still counts.
        /// </summary>
        private bool HasLowerLevel
        {
            get
            {
                return _spnLowerLevelTotalSF.Value > 0;
            }
        }

        #endregion HasLowerLevel

        #region LevelTwoIsValid

        /// <summary>
        /// Tests only the spinner value, whatever the checkbox state.
        /// </summary>
        private bool LevelTwoIsValid
        {
            get
            {
                return _spnLevel2FinSF.Value > 0;
            }
        }

        #endregion LevelTwoIsValid

        #region LevelThreeIsValid

        /// <summary>
        /// Tests only the spinner value, whatever the checkbox state.
        /// </summary>
        private bool LevelThreeIsValid
        {
            get
            {
                return _spnLevel3FinSF.Value > 0;
            }
        }

        #endregion LevelThreeIsValid

        #region LevelFourIsValid

        /// <summary>
        /// Tests only the spinner value, whatever the checkbox state.
        /// </summary>
        private bool LevelFourIsValid
        {
            get
            {
                return _spnLevel4FinSF.Value > 0;
            }
        }

        #endregion LevelFourIsValid

        #region AtticIsValid

        /// <summary>
        /// The attic and basement are judged by their total sq.ft., not their finished part.
        /// </summary>
        private bool AtticIsValid
        {
            get
            {
                return _spnAtticTotalSF.Value > 0;
            }
        }

        #endregion AtticIsValid

        #region BasementIsValid

        /// <summary>
        /// A positive total is enough, even at 0% finished.
        /// </summary>
        private bool BasementIsValid
        {
            get
            {
                return _spnBsmtTotalSF.Value > 0;
            }
        }

        #endregion BasementIsValid

        #region IsBiLevel

        /// <summary>
        /// Bi-level and split-level are layout flags; each checkbox handler unchecks the other when
        /// it becomes checked.
        /// </summary>
        private bool IsBiLevel
        {
            get
            {
                return _cbBiLevel.Checked;
            }
        }

        #endregion IsBiLevel

        #region IsSplitLevel

        /// <summary>
        /// Split-level keeps the normal level panels but rules out the attic.
        /// </summary>
        private bool IsSplitLevel
        {
            get
            {
                return _cbSplitLevel.Checked;
            }
        }

        #endregion IsSplitLevel

        #endregion Private Properties

        #endregion Properties

        #region Construction and Finalization

        #region Constructor: ResSFDetail

        /// <summary>
        /// Constructor for ResSFDetail.
        /// </summary>
        public ResSFDetail()
        {
            // Must run first: LanguageReplacer.Replace and every later method read the controls
            // that the designer code creates.
            InitializeComponent();
            
            // Activate Xceed localization.
            LanguageReplacer.Replace(this);

        }

        #endregion Constructor: ResSFDetail

        #region Method: Initialize(XVDataRes xvData, XVWriterRes xvWriter)

        /// <summary>
        /// Call once after construction, before the form is shown. SetImage and LoadData set the
        /// layout and level checkboxes before AdjustLayout reads them to place panels.
        /// UpdateSFTotals runs last because recalculation is suppressed while loading.
        /// </summary>
        public void Initialize([NotNull] XVDataRes xvData, [NotNull] XVWriterRes xvWriter)
        {
            _pXVData = xvData;
            _pXVWrit = xvWriter;

            // Cached before AdjustLayout, which reads it to decide whether the basement panel
            // appears.
            _isCondoBWI = _pXVData.IsCondoBWI;

            // Set Image:
            SetImage();

            // Initialize Emphasis Labels:
            InitEmphasisLbls();
            
            // Load:
            LoadData();

            // Size Card:
            AdjustLayout();

            // Calculate initial square footage totals.
            UpdateSFTotals();

            // Observe Read-only:
            if (_pXVWrit.IsReadOnly)
            {
                // Read-only mode: disable every input, then re-enable the button panel so Cancel
                // still works while Submit stays off.
                MakeFormModifiable(false);
                _pnlButtons.Enabled = true;
                _btnSubmit.Enabled = false;
            }

            // Center Errors:
            if (_spnGroundFinSF != null)
            {
                // Each error provider places its icon to the left of its own spinner; SetErrors
                // and SetBiLevelErrors later set or clear the message on these same spinners.
                _epGround.SetIconAlignment(_spnGroundFinSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnLevel2FinSF != null)
            {
                _epLevel2.SetIconAlignment(_spnLevel2FinSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnLevel3FinSF != null)
            {
                _epLevel3.SetIconAlignment(_spnLevel3FinSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnLevel4FinSF != null)
            {
                _epLevel4.SetIconAlignment(_spnLevel4FinSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnAtticTotalSF != null)
            {
                _epAttic.SetIconAlignment(_spnAtticTotalSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnBsmtTotalSF != null)
            {
                _epBsmtSqFt.SetIconAlignment(_spnBsmtTotalSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnUpperLevelFinSF != null)
            {
                _epUpperLevel.SetIconAlignment(_spnUpperLevelFinSF, ErrorIconAlignment.MiddleLeft);
            }
            if (_spnLowerLevelTotalSF != null)
            {
                _epLowerLevel.SetIconAlignment(_spnLowerLevelTotalSF, ErrorIconAlignment.MiddleLeft);
            }
        }

        #endregion Method: Initialize(XVDataRes xvData, XVWriterRes xvWriter)

        #region Method: SetImage()

        /// <summary>
        /// Sets the image.
        /// This is expensive, so it should only be done once.
        /// </summary>
        private void SetImage()
        {
            // Chooses the picture from the layout checkboxes: bi-level first, then split-level,
            // otherwise the two-story image. It loads that picture as a resource embedded with the
            // ResSFDetail type. Any exception is swallowed, which leaves the box empty.
            try
            {
                // Clear out any image in the image box.
                if (_pbSquareFootageDetailImage.Image != null)
                {
                    // This runs again every time a layout checkbox changes, so the previous bitmap
                    // is disposed before it is replaced.
                    _pbSquareFootageDetailImage.Image.Dispose();
                }

                string imageName;
                if (_cbBiLevel.Checked)
                {
                    imageName = "BiLevel.jpg";
                }
                else if (_cbSplitLevel.Checked)
                {
                    imageName = "SplitLevel.jpg";
                }
                else if (!_cbBiLevel.Checked && !_cbSplitLevel.Checked)
                {
                    imageName = "TwoStoryWithAttic.jpg";
                }
                else
                {
                    imageName = "no_graphic.gif";
                }
                // Bitmap(Type, string) reads a manifest resource scoped by the namespace of the
                // given type.
                _pbSquareFootageDetailImage.Image = new Bitmap(typeof(ResSFDetail), imageName);
            }
            catch (Exception)
            {
                // ignored, ignored, ignored...
                // no big deal
            }
        }
        #endregion Method: SetImage()

        #region Method: InitEmphasisLbls()

        /// <summary>
        /// Prepares the three heading labels of the totals panel; called once from Initialize
        /// before any totals are written.
        /// </summary>
        private void InitEmphasisLbls()
        {
            _lblAboveGradeFinishedSF.InitializeRichTextBox();
            _lblBelowGradeFinishedSF.InitializeRichTextBox();
            _lblTotalFinishedSF.InitializeRichTextBox();
        }

        #endregion Method: InitEmphasisLbls()

        #region Method: LoadData()

        /// <summary>
        /// Loads the data.
        /// Responsible for Getting values from objects and turning objects into strings for display.
        /// </summary>
        private void LoadData()
        {
            // The wait indicator is disposed when the using block ends. _loading brackets the load
            // so the handlers fired by programmatic Checked and Value assignments skip
            // recalculation and do not mark the writer changed.
            using (new WaitIndicator())
            {
                _loading = true;

                // Load from booking
                LoadSFDetail();

                _loading = false;
            }
        }

        #endregion Method: LoadData()

        #region Method: LoadSFDetail()

        /// <summary>
        /// Loads the sf detail.
        /// </summary>
        private void LoadSFDetail()
        {
            // A fresh load starts with submit-time revalidation switched off.
            _submitButtonClicked = false;

            // Get values from model, turn into strings for display (let the controls do the formatting)
            ResetFields();

            // XVDoc is more lenient than XVDataDoc.
            // If you don't have a database with the XV Session value you can still work on building estimates.
            XVDoc xvDoc = _pXVData.NewXVDoc;

            // ResetFields has already zeroed the spinners, unchecked the boxes and hidden the
            // controls panels, so anything not found in the document stays blank.
            XVSqFtDetailsDoc sfDetailsDoc = xvDoc.XVSqFtDetails;

            // If there are no exisitng detail items in the document, we are done.
            if (sfDetailsDoc.Count == 0)
            {
                // An empty detail list leaves the cleared defaults on screen.
                return;
            }

            // Use XVData find method for now.
            if (!LoadGroundLevel(sfDetailsDoc))
            {
                // Without a ground-level item nothing else is loaded; this matches SaveSFDetail,
                // which writes no other items when the ground item cannot be written.
                return;
            }

            // The order matters: the ground item sets the bi-level and split-level flags, and the
            // above-grade items set level 4. AtticIsPossible reads all of these in LoadAtticItem.
            LoadAboveGradeItems(sfDetailsDoc);

            LoadAtticItem(sfDetailsDoc);

            LoadBasementItem(sfDetailsDoc);
        }

        #endregion Method: LoadSFDetail()

        #region Method: LoadGround

        /// <summary>
        /// Returns false when XVData.GetGroundLevelDetailItem finds no ground item; otherwise only
        /// the first item returned is used. Its bi-level flag decides whether the finished sq.ft.
        /// goes to the upper-level spinner or the ground spinner, mirroring SaveGroundLevelItem.
        /// </summary>
        private bool LoadGroundLevel([NotNull] XVSqFtDetailsDoc sfDetailsDoc)
        {
            List<XVSqFtDetailDoc> groundLevelItems;
            if (!XVData.GetGroundLevelDetailItem(sfDetailsDoc, out groundLevelItems))
            {
                return false;
            }

            XVSqFtDetailDoc groundLevelItem = groundLevelItems[0];
            var finishedSquareFootage = groundLevelItem.FinishedSF;
            bool isBiLevel = groundLevelItem.IsBiLevel;
            bool isSplitLevel = groundLevelItem.IsSplitLevel;

            // Splits should be checked before this is called.
            // But if not, checking bi-level here as a failsafe.
            _cbBiLevel.Checked = isBiLevel;
            // Assigning these fires the layout checkbox handlers. Those refresh the picture and
            // uncheck the opposite layout, but skip layout and change marking while _loading is
            // set.
            _cbSplitLevel.Checked = isSplitLevel;

            // Routing follows the item's own flag, read before the checkboxes were assigned.
            if (isBiLevel)
            {
                _spnUpperLevelFinSF.Value = finishedSquareFootage;
            }
            else
            {
                _spnGroundFinSF.Value = finishedSquareFootage;
            }
            return true;
        }
        #endregion Method: LoadGround

        #region Method: LoadAboveGradeItems

        /// <summary>
        /// Loads levels 2–4 from the above-grade items. More than three items is treated as bad
        /// data, and none of them is loaded. For each level only the first item counts; later
        /// duplicates are skipped by continue. Items with other level numbers fall through the
        /// switch and are ignored.
        /// </summary>
        private void LoadAboveGradeItems(XVSqFtDetailsDoc sfDetailsDoc)
        {
            List<XVSqFtDetailDoc> aboveGradeItems = XVData.GetSFDetailItems(sfDetailsDoc, XVSqFtUtil.GradeType.Above);

            // If there's more than 3 something is wrong!
            int count = aboveGradeItems.Count;
            if (count > 3)
            {
                return;
            }

            bool hasLevel2 = false;
            bool hasLevel3 = false;
            bool hasLevel4 = false;
            for (int i = 0; i < count; i++)
            {
                XVSqFtDetailDoc xDoc = aboveGradeItems[i];

                int level = xDoc.Level;
                int finishedSf = xDoc.FinishedSF;
                int pctOfGround = xDoc.PercentOfGround;

                // The stored integer calc type becomes the level's mode for recalculation after
                // later edits.
                var calcType = XVSqFtUtil.IntToCalcType(xDoc.CalcType);

                switch (level)
                {
                    case 2:
                        if (hasLevel2)
                        {
                            // ignoring the extra entries for now
                            continue;
                        }
                        _spnLevel2FinSF.Value = finishedSf;
                        _spnLevel2PctGround.Value = pctOfGround;
                        _levelTwoCalcType = calcType;
                        // The box is checked after the spinners are filled; its handler shows the
                        // level's controls panel and returns early because _loading is set.
                        _cbLevel2.Checked = true;
                        hasLevel2 = true;
                        break;
                    case 3:
                        if (hasLevel3)
                        {
                            // ignoring the extra entries for now
                            continue;
                        }
                        _spnLevel3FinSF.Value = finishedSf;
                        _spnLevel3PctGround.Value = pctOfGround;
                        _levelThreeCalcType = calcType;
                        _cbLevel3.Checked = true;
                        hasLevel3 = true;
                        break;
                    case 4:
                        if (hasLevel4)
                        {
                            // ignoring the extra entries for now
                            continue;
                        }
                        _spnLevel4FinSF.Value = finishedSf;
                        _spnLevel4PctGround.Value = pctOfGround;
                        _levelFourCalcType = calcType;
                        // Checking level 4 runs its handler, which also unchecks the attic,
                        // disables the attic panel and hides the attic controls.
                        _cbLevel4.Checked = true;
                        hasLevel4 = true;
                        break;
                }
            }
        }
        #endregion Method: LoadAboveGradeItems

        #region Method: LoadAtticItem

        /// <summary>
        /// The attic loads only when there is exactly one attic item and the layout allows an
        /// attic, so this must run after LoadAboveGradeItems has set level 4. Otherwise the attic
        /// controls panel is hidden.
        /// </summary>
        private void LoadAtticItem(XVSqFtDetailsDoc sfDetailsDoc)
        {
            List<XVSqFtDetailDoc> atticItems = XVData.GetSFDetailItems(sfDetailsDoc, XVSqFtUtil.GradeType.Attic);

            bool validAtticItemCount = atticItems.Count == 1;
            if (!validAtticItemCount || !AtticIsPossible)
            {
                _pnlAtticControls.Visible = false;
            }
            else
            {
                // Checking the box shows the attic controls and, through its handler, unchecks
                // level 4 and disables the level-4 panel.
                _cbAttic.Checked = true;

                XVSqFtDetailDoc atticItem = atticItems[0];
                var total = atticItem.TotalSF;
                var pctFinished = atticItem.PercentFinished;

                _spnAtticTotalSF.Value = total;
                _spnAtticPctFin.Value = pctFinished;
            }
        }

        #endregion Method: LoadAtticItem

        #region Method: LoadBasementItem

        /// <summary>
        /// Needs exactly one below-grade item; with none or several, the basement controls are
        /// hidden and nothing is loaded.
        /// </summary>
        private void LoadBasementItem(XVSqFtDetailsDoc sfDetailsDoc)
        {
            List<XVSqFtDetailDoc> basementItems = XVData.GetSFDetailItems(sfDetailsDoc, XVSqFtUtil.GradeType.Below);

            bool validBsmtItem = basementItems.Count == 1;

            if (!validBsmtItem)
            {
                _pnlBasementControls.Visible = false;
                return;
            }

            XVSqFtDetailDoc basementItem = basementItems[0];
            // The item's bi-level flag routes its values. For a bi-level item, total and percent
            // finished go to the lower-level spinners and the basement box stays unchecked.
            // Otherwise the basement box is checked and the basement spinners are filled.
            bool isBiLevel = basementItem.IsBiLevel;

            // Splits should be checked before this is called.
            // But if not, checking bi-level here as a failsafe.
            _cbBasement.Checked = !isBiLevel;

            int basementTotalSF = basementItem.TotalSF;
            int basementPercentFinished = basementItem.PercentFinished;

            if (isBiLevel)
            {
                _spnLowerLevelTotalSF.Value = basementTotalSF;
                _spnLowerLevelPctFin.Value = basementPercentFinished;
            }
            else
            {
                // Only a real basement carries a full-height percent; SaveBasementItem writes 0
                // for a bi-level lower level.
                int basementPercentFullHeight = basementItem.PercentFullBasement;
                _spnPctFullBsmt.Value = basementPercentFullHeight;
                _spnBsmtTotalSF.Value = basementTotalSF;
                _spnBsmtPctFin.Value = basementPercentFinished;
            }
        }

        #endregion Method: LoadBasementItem

        #region Method: SaveData()

        /// <summary>
        /// Saves the data.
        /// Responsible for moving displayed data back into model.
        /// </summary>
        private void SaveData()
        {
            // The save runs under a wait indicator; SaveSFDetail decides whether anything is
            // written.
            using (new WaitIndicator())
            {
                SaveSFDetail();
            }
        }

        #endregion Method: SaveData()

        #region Method: SaveSFDetail()

        private void SaveSFDetail()
        {
            // Nothing is written unless SetChanged armed _okToSave after a user edit, so Submit
            // with no edits leaves the document as it was.
            if (!_okToSave)
            {
                return;
            }

            // Refresh the stored totals and labels from the current controls before writing.
            UpdateSFTotals();

            // XVDoc is more lenient than XVDataDoc.
            // If you don't have a database with the XV Session value you can still work on building estimates.
            var xvDoc = _pXVData.NewXVDoc;

            // The same detail list that LoadSFDetail read. It is emptied before the ground check,
            // so when no ground (or upper-level) value exists the list is left empty and _okToSave
            // stays set.
            XVSqFtDetailsDoc sfDetailsDoc = xvDoc.XVSqFtDetails;

            // clear out the old stuff and start fresh.
            sfDetailsDoc.RemoveAll();

            // write out active values
            if (!SaveGroundLevelItem(sfDetailsDoc))
            {
                // Don't save anything if there no values.
                return;
            }

            // Items are appended in the order ground, above grade, attic, basement; after the
            // reset above, the list holds only what the controls now show.
            SaveAboveGradeItems(sfDetailsDoc);

            SaveAtticItem(sfDetailsDoc);

            SaveBasementItem(sfDetailsDoc);

            // Cleared only after a complete write, so a further save needs a new edit.
            _okToSave = false;
        }
        #endregion Method: SaveSFDetail()

        #region Method: SaveGroundLevelItem

        /// <summary>
        /// Builds the level-1 item. It returns false, which stops the whole save, when there is no
        /// positive ground value, or no positive upper-level value in a bi-level layout. The item
        /// is written with grade type Below, calc type SF and both layout flags, which
        /// LoadGroundLevel reads back. For example, bi-level with 1,200 upper gives Level 1,
        /// FinishedSF 1200, IsBiLevel true.
        /// </summary>
        private bool SaveGroundLevelItem([NotNull] XactDocContainer<XVSqFtDetailDoc> sfDetailsDoc)
        {
            bool isBiLevel = IsBiLevel;
            if ((!isBiLevel && !HasGroundLevel) || // no data
                (isBiLevel && !HasUpperLevel)) // no upper level info
            {
                return false;
            }

            int level = 1;
            int finishedSquareFootage = isBiLevel ? _spnUpperLevelFinSF.Value : _spnGroundFinSF.Value;
            var gradeType = XVSqFtUtil.GradeType.Below;
            var calcType = XVSqFtUtil.CalcType.SF;
            bool isSplitLevel = IsSplitLevel;

            XVSqFtDetailDoc xvGroundDetail = new XVSqFtDetailDoc
                                                 {
                                                     Level = level,
                                                     FinishedSF = finishedSquareFootage,
                                                     GradeType = XVSqFtUtil.GradeTypeToInt(gradeType),
                                                     CalcType = XVSqFtUtil.CalcTypeToInt(calcType),
                                                     IsBiLevel = isBiLevel,
                                                     IsSplitLevel = isSplitLevel
                                                 };

            sfDetailsDoc.Add(xvGroundDetail);

            return true;
        }

        #endregion Method: SaveGroundLevelItem

        #region Method: SaveAboveGradeItems

        /// <summary>
        /// Writes levels 2, 3 and 4 as a chain: each needs its checkbox and the level below it
        /// already written. A level whose sq.ft. and percent are both zero ends the chain, so
        /// unchecking or zeroing level 2 also drops levels 3 and 4. Nothing is written in a
        /// bi-level layout.
        /// </summary>
        private void SaveAboveGradeItems([NotNull] XactDocContainer<XVSqFtDetailDoc> sfDetailsDoc)
        {
            if (IsBiLevel)
            {
                return;
            }

            if (!HasLevelTwo)
            {
                return;
            }

            int level = 2;
            int finishedSquareFootage = _spnLevel2FinSF.Value;
            int percentOfGround = _spnLevel2PctGround.Value;
            var gradeType = XVSqFtUtil.GradeType.Above;

            // A level is kept when either value is nonzero; for example, 0 sq.ft. with 50% of
            // ground is still written.
            if (HasLevelTwo && finishedSquareFootage == 0 && percentOfGround == 0)
            {
                return;
            }

            XVSqFtDetailDoc xvLevelTwoDetail = new XVSqFtDetailDoc
            {
                Level = level,
                FinishedSF = finishedSquareFootage,
                PercentOfGround = percentOfGround,
                GradeType = XVSqFtUtil.GradeTypeToInt(gradeType),
                CalcType = XVSqFtUtil.CalcTypeToInt(_levelTwoCalcType),
            };

            sfDetailsDoc.Add(xvLevelTwoDetail);

            if (!HasLevelThree)
            {
                return;
            }

            level = 3;
            finishedSquareFootage = _spnLevel3FinSF.Value;
            percentOfGround = _spnLevel3PctGround.Value;

            if (finishedSquareFootage == 0 && percentOfGround == 0)
            {
                return;
            }

            XVSqFtDetailDoc xvLevelThreeDetail = new XVSqFtDetailDoc
            {
                Level = level,
                FinishedSF = finishedSquareFootage,
                PercentOfGround = percentOfGround,
                GradeType = XVSqFtUtil.GradeTypeToInt(gradeType),
                CalcType = XVSqFtUtil.CalcTypeToInt(_levelThreeCalcType),
            };

            sfDetailsDoc.Add(xvLevelThreeDetail);

            // Level 4 is written only when it is checked and the attic is not.
            if (!HasLevelFour || HasAttic)
            {
                // The attic level is exclusive of 4th level.
                return;
            }

            level = 4;
            finishedSquareFootage = _spnLevel4FinSF.Value;
            percentOfGround = _spnLevel4PctGround.Value;

            if (finishedSquareFootage == 0 && percentOfGround == 0)
            {
                return;
            }

            XVSqFtDetailDoc xvLevelFourDetail = new XVSqFtDetailDoc
            {
                Level = level,
                FinishedSF = finishedSquareFootage,
                PercentOfGround = percentOfGround,
                GradeType = XVSqFtUtil.GradeTypeToInt(gradeType),
                CalcType = XVSqFtUtil.CalcTypeToInt(_levelFourCalcType),
            };

            sfDetailsDoc.Add(xvLevelFourDetail);
        }

        #endregion Method: SaveAboveGradeItems

        #region Method: SaveAtticItem

        /// <summary>
        /// Writes the attic only when the layout allows one and its box is checked. Level comes
        /// from GetHighestLevel, so ground plus levels 2 and 3 gives 3. The finished part is stored
        /// with the total; for example, 600 total at 25% finished gives 150.
        /// </summary>
        private void SaveAtticItem([NotNull] XactDocContainer<XVSqFtDetailDoc> sfDetailsDoc)
        {
            if (!AtticIsPossible || !HasAttic)
            {
                return;
            }

            int level = GetHighestLevel();
            int atticTotalSF = _spnAtticTotalSF.Value;
            int pctFinished = _spnAtticPctFin.Value;
            int atticFinishedSF = GetLevelFinishedSF(atticTotalSF, pctFinished);

            XVSqFtDetailDoc xvAtticDetail = new XVSqFtDetailDoc
            {
                Level = level,
                TotalSF = atticTotalSF,
                PercentFinished = pctFinished,
                GradeType = XVSqFtUtil.GradeTypeToInt(XVSqFtUtil.GradeType.Attic),
                FinishedSF = atticFinishedSF
            };
            sfDetailsDoc.Add(xvAtticDetail);
        }

        #endregion Method: SaveAtticItem

        #region Method: SaveBasementItem

        /// <summary>
        /// Writes one below-grade item at level 1, for either the basement or the bi-level lower
        /// level. In bi-level mode the lower-level spinners are used and the full-height percent is
        /// 0. The IsBiLevel flag lets LoadBasementItem route the values back. For example, 1,000
        /// total at 60% finished stores 600 finished.
        /// </summary>
        private void SaveBasementItem([NotNull] XactDocContainer<XVSqFtDetailDoc> sfDetailsDoc)
        {
            bool isBiLevel = IsBiLevel;
            if ((!isBiLevel && !HasBasement) || // no basement
                (isBiLevel && !HasLowerLevel)) // no lower level
            {
                return;
            }

            int level = 1;
            int percentFullBasement = isBiLevel ? 0 : _spnPctFullBsmt.Value;
            int basementTotalSF = isBiLevel ? _spnLowerLevelTotalSF.Value : _spnBsmtTotalSF.Value;
            int basementPctFin = isBiLevel ? _spnLowerLevelPctFin.Value : _spnBsmtPctFin.Value;
            int basementFinishedSF = GetLevelFinishedSF(basementTotalSF, basementPctFin);

            XVSqFtDetailDoc xvBasementDetail = new XVSqFtDetailDoc
            {
                Level = level,
                PercentFullBasement = percentFullBasement,
                TotalSF = basementTotalSF,
                PercentFinished = basementPctFin,
                GradeType = XVSqFtUtil.GradeTypeToInt(XVSqFtUtil.GradeType.Below),
                FinishedSF = basementFinishedSF,
                IsBiLevel = isBiLevel
            };
            sfDetailsDoc.Add(xvBasementDetail);
        }
        #endregion Method: SaveBasementItem

        #region Method: GetMaxPercent(int referenceSF)
        /// <summary>
        /// Largest percent of ground that keeps a derived sq.ft. within the 999,999 maximum of the
        /// sq.ft. spinners. For example, ground 2,000 gives 999999 / 2000 * 100 = 49,999.95, which
        /// rounds to 50,000. Zero ground returns 0 rather than dividing.
        /// </summary>
        private static int GetMaxPercent(int referenceSF)
        {
            if (referenceSF == 0)
            {
                return 0;
            }

            double dMaxPercent = 999999.0 / referenceSF * 100;

            int iMaxPercent = SysMath.RoundDoubleToInt(dMaxPercent);
            return iMaxPercent;
        }

        #endregion Method: GetMaxPercent(int referenceSF)

        #region Method: CalculateUnfinishedLevelTotals
        /// <summary>
        /// Used for the attic, basement and lower level: computes finished = total × percent and
        /// unfinished = total − finished, and shows both with thousands separators. For example,
        /// 1,250 total at 40% gives 500 finished and 750 unfinished.
        /// </summary>
        private static void CalculateUnfinishedLevelTotals([NotNull]AsymSpinner2 sfSpinner, [NotNull]AsymSpinner2 pctSpinner,
                                                            [NotNull] Control lblFinishedSF, [NotNull]Control lblUnfinishedSF)
        {
            int totalSF = sfSpinner.Value;
            int pct = pctSpinner.Value;

            int finishedSF = GetLevelFinishedSF(totalSF, pct);
            int unfinishedSF = GetLevelUnfinishedSF(totalSF, finishedSF);

            lblFinishedSF.Text = finishedSF.ToString("N0");
            lblUnfinishedSF.Text = unfinishedSF.ToString("N0");
        }

        #endregion Method: CalculateUnfinishedLevelTotals

        #region Method: CalculateFinishedLevelTotals
        /// <summary>
        /// Keeps a level's sq.ft. and percent of ground consistent, in the direction chosen by
        /// calcType. SF: percent = sq.ft. / ground × 100, rounded and capped by GetMaxPercent, so
        /// ground 1,500 and level 1,200 give 80. Percent: sq.ft. = ground × percent / 100, so 75%
        /// of 1,500 gives 1,125. Any other calc type changes nothing.
        /// </summary>
        private static void CalculateFinishedLevelTotals(int groundLevelSF, [NotNull]AsymSpinner2 sfSpinner,
                                                         [NotNull] AsymSpinner2 pctSpinner, XVSqFtUtil.CalcType calcType)
        {
            // Zero ground leaves both spinners as they are instead of dividing by zero or zeroing
            // the level.
            if (groundLevelSF == 0)
            {
                // Return and don't change anything -- prevents blowing away the initial values
                return;
            }

            int finishedSF = sfSpinner.Value;
            int pctOfGround = pctSpinner.Value;

            switch (calcType)
            {
                case XVSqFtUtil.CalcType.SF:
                    int maxPercent = GetMaxPercent(groundLevelSF);
                    double dFSFPercent = finishedSF;
                    double dGroundLevelSF = groundLevelSF;
                    double dPercent = dFSFPercent / dGroundLevelSF * 100;
                    int iPercent = SysMath.RoundDoubleToInt(dPercent);
                    int limitedPercent = Math.Min(iPercent, maxPercent);
                    // The callers hold _updating, so this assignment does not reach the percent
                    // handler or switch the level to Percent mode.
                    pctSpinner.Value = limitedPercent;
                    break;

                case XVSqFtUtil.CalcType.Percent:
                    double dPctOfGround = pctOfGround;
                    double dGroundLghtSF = groundLevelSF;
                    double dSF = dGroundLghtSF * (dPctOfGround / 100);
                    sfSpinner.Value = SysMath.RoundDoubleToInt(dSF);
                    break;
            }
        }

        #endregion Method: CalculateFinishedLevelTotals

        #region Method: GetLevelFinishedSF
        /// <summary>
        /// Rounds total × percent / 100 with SysMath.RoundDoubleToInt; for example, 850 total at
        /// 30% gives 255.
        /// </summary>
        private static int GetLevelFinishedSF(int totalSF, int pct)
        {
            double dFinished = totalSF * (pct / 100.0);
            int finished = SysMath.RoundDoubleToInt(dFinished);
            return finished;
        }
        #endregion Method: GetLevelFinishedSF
        
        #region Method: GetLevelUnfinishedSF
        /// <summary>
        /// Plain subtraction; the result is negative if finished exceeds total.
        /// </summary>
        private static int GetLevelUnfinishedSF(int totalSF, int finishedSF)
        {
            return totalSF - finishedSF;
        }
        #endregion Method: GetLevelUnfinishedSF

        #region Method: AdjustLayout()
        /// <summary>
        /// Stacks the visible panels from just below the specialty-layout group box. Bi-level shows
        /// upper then lower. Otherwise the order is attic, level 4, level 3, level 2, ground,
        /// basement, highest level at the top. Each upper panel appears only when the level below
        /// it is present, using the same tests as AdjustVisibilityByLevel. Hidden panels keep their
        /// old Top but are not drawn.
        /// </summary>
        private void AdjustLayout()
        {
            int y;
            
            // Visibility is set first so it and the placement below agree on the same conditions.
            AdjustVisibilityByLevel();
            
            y = _gbSpecialtyLayouts.Bottom + GAP_BETWEEN_PANELS;

            if (IsBiLevel)
            {
                _pnlUpperLevel.Top = y;
                y = _pnlUpperLevel.Bottom + GAP_BETWEEN_PANELS;

                _pnlLowerLevel.Top = y;
                y = _pnlLowerLevel.Bottom + GAP_BETWEEN_PANELS;
            }
            else
            {

                // For example, ground only puts level 2 first, then ground and the basement below
                // it.
                if (!IsSplitLevel && AtticIsPossible && HasLevelThree)
                {
                    _pnlAttic.Top = y;
                    y = _pnlAttic.Bottom + GAP_BETWEEN_PANELS;
                }

                if (HasLevelThree)
                {
                    _pnlLevel4.Top = y;
                    y = _pnlLevel4.Bottom + GAP_BETWEEN_PANELS;
                }

                if (HasLevelTwo)
                {
                    _pnlLevel3.Top = y;
                    y = _pnlLevel3.Bottom + GAP_BETWEEN_PANELS;
                }

                if (HasGroundLevel)
                {
                    _pnlLevel2.Top = y;
                    y = _pnlLevel2.Bottom + GAP_BETWEEN_PANELS;
                }

                _pnlGroundLevelBorder.Top = y;
                y = _pnlGroundLevelBorder.Bottom + GAP_BETWEEN_PANELS;

                // The basement follows ground unless the structure is a condo, matching the
                // visibility rule.
                if (!_isCondoBWI && HasGroundLevel)
                {
                    _pnlBasement.Top = y;
                    y = _pnlBasement.Bottom + GAP_BETWEEN_PANELS;
                }
            }

            // Size exactly so the non-anonymous topSection background doesn't show through.
            _crdLevels.Height = y;

            // Resize the form.
            y = _pnlMain.Bottom + GAP_BETWEEN_CARD_FORM_BOTTOM;
            // The form is resized to fit the bottom of _pnlMain plus the button strip.
            Height = y;
        }

        #endregion Method: AdjustLayout()

        #region Method: AdjustVisibilityByLevel()

        /// <summary>
        /// Toggles the outer level panels; the inner controls panels follow their checkboxes in the
        /// CheckedChanged handlers. A bi-level layout hides every normal panel and shows only the
        /// upper and lower ones.
        /// </summary>
        private void AdjustVisibilityByLevel()
        {
            if (IsBiLevel)
            {
                _pnlUpperLevel.Visible = true;
                _pnlLowerLevel.Visible = true;
                _pnlAttic.Visible = false;
                _pnlLevel4.Visible = false;
                _pnlLevel3.Visible = false;
                _pnlLevel2.Visible = false;
                _pnlGroundLevelBorder.Visible = false;
                _pnlBasement.Visible = false;
            }
            else
            {
                _pnlAttic.Visible = AtticIsPossible && HasLevelThree;
                _pnlLevel4.Visible = HasLevelThree;
                _pnlLevel3.Visible = HasLevelTwo;
                _pnlLevel2.Visible = HasGroundLevel;
                _pnlGroundLevelBorder.Visible = true;
                _pnlBasement.Visible = !_isCondoBWI && HasGroundLevel;
                _pnlUpperLevel.Visible = false;
                _pnlLowerLevel.Visible = false;
            }
        }
        #endregion Method: AdjustVisibilityByLevel()

        #region Method: GetHighestLevel()

        /// <summary>
        /// Counts the levels present rather than finding the top level number: ground counts by its
        /// value, levels 2–4 by their checkboxes. Ground plus level 2 gives 2. The result is the
        /// attic item's Level.
        /// </summary>
        private int GetHighestLevel()
        {
            int levels = 0;
            if (HasGroundLevel)
            {
                levels += 1;
            }
            if (HasLevelTwo)
            {
                levels += 1;
            }
            if (HasLevelThree)
            {
                levels += 1;
            }
            if (HasLevelFour)
            {
                levels += 1;
            }

            return levels;
        }

        #endregion Method: GetHighestLevel()

        #region Method: SetChanged()

        /// <summary>
        /// Updates state.
        /// </summary>
        private void SetChanged()
        {
            // Programmatic changes during load neither recompute nor mark the form changed.
            if (_loading)
            {
                return;
            }

            UpdateSFTotals();

            // The writer flag and the local permission to save are set together, so Submit saves
            // only after this has run.
            _pXVWrit.SetChanged(true);
            _okToSave = true;
        }

        #endregion Method: SetChanged()

        #region Method: UpdateSFTotals()

        /// <summary>
        /// Recomputes the summary. Bi-level: above = upper finished, below = lower total × percent
        /// finished. Otherwise: above = ground + checked levels 2–4 + attic finished (when allowed
        /// and checked), and below = basement finished (when checked). For example, ground 1,200,
        /// level 2 900 and basement 1,000 at 50% give 2,100 / 500 / 2,600. The result is stored for
        /// TotalFinishedSF and written to the labels.
        /// </summary>
        private void UpdateSFTotals()
        {
            int aboveGradeSfTotal;
            int belowGradeSfTotal;
            int totalSfTotal;
            
            if (IsBiLevel)
            {
                int upperLevelTotal = _spnUpperLevelFinSF.Value;

                int lowerLevelTotalSF = _spnLowerLevelTotalSF.Value;
                int lowerLevelPctFin = _spnLowerLevelPctFin.Value;
                int lowerLevelFinishedSF = GetLevelFinishedSF(lowerLevelTotalSF, lowerLevelPctFin);

                aboveGradeSfTotal = upperLevelTotal;
                belowGradeSfTotal = lowerLevelFinishedSF;
                totalSfTotal = aboveGradeSfTotal + belowGradeSfTotal;
            }
            else
            {
                int groundLevelTotal = _spnGroundFinSF.Value;
                int levelTwoTotal = HasLevelTwo ? _spnLevel2FinSF.Value : 0;
                int levelThreeTotal = HasLevelThree ? _spnLevel3FinSF.Value : 0;
                // An unchecked level adds 0 even if its spinner still holds a value.
                int levelFourTotal = HasLevelFour ? _spnLevel4FinSF.Value : 0;
                
                int atticFinishedSF = 0;
                if (AtticIsPossible && HasAttic)
                {
                    int atticTotalSF = _spnAtticTotalSF.Value;
                    int atticPctFin = _spnAtticPctFin.Value;
                    atticFinishedSF = GetLevelFinishedSF(atticTotalSF, atticPctFin);
                }

                int basemenFinishedSF = 0;                
                if (HasBasement)
                {
                    int bsmtTotalSF = _spnBsmtTotalSF.Value;
                    int bsmtPctFin = _spnBsmtPctFin.Value;
                    basemenFinishedSF = GetLevelFinishedSF(bsmtTotalSF, bsmtPctFin);
                }

                aboveGradeSfTotal = groundLevelTotal + levelTwoTotal + levelThreeTotal + levelFourTotal + atticFinishedSF;
                belowGradeSfTotal = basemenFinishedSF;
                totalSfTotal = aboveGradeSfTotal + belowGradeSfTotal;
            }

            AboveGradeFinishedSF = aboveGradeSfTotal;
            BelowGradeFinishedSF = belowGradeSfTotal;

            _lblAboveGradeFinishedSFTotal.Text = aboveGradeSfTotal.ToString("N0");
            _lblBelowGradeFinishedSFTotal.Text = belowGradeSfTotal.ToString("N0");
            _lblTotalFinishedSFTotal.Text = totalSfTotal.ToString("N0");
        }

        #endregion Method: UpdateSFTotals()

        #region Method: UpdateFinishedLevelTotals
        /// <summary>
        /// After a ground change, re-derives levels 2–4 from the new ground value, each in its own
        /// calc mode; HandleGroundChanged calls SetMaxPercent first so the percent caps already
        /// match.
        /// </summary>
        private void UpdateFinishedLevelTotals()
        {
            int groundLevelSF = _spnGroundFinSF.Value;

            if (_spnLevel2FinSF != null && _spnLevel2PctGround != null)
            {
                CalculateFinishedLevelTotals(groundLevelSF, _spnLevel2FinSF, _spnLevel2PctGround, _levelTwoCalcType);
            }

            if (_spnLevel3FinSF != null && _spnLevel3PctGround != null)
            {
                CalculateFinishedLevelTotals(groundLevelSF, _spnLevel3FinSF, _spnLevel3PctGround, _levelThreeCalcType);
            }

            if (_spnLevel4FinSF != null && _spnLevel4PctGround != null)
            {
                CalculateFinishedLevelTotals(groundLevelSF, _spnLevel4FinSF, _spnLevel4PctGround, _levelFourCalcType);
            }
        }
        #endregion Method: UpdateFinishedLevelTotals

        #region Method: FinishedSquareFootageIsValid()

        /// <summary>
        /// Alert user with a warning if square footage is not right.
        /// </summary>
        /// <returns></returns>
        private bool FinishedSquareFootageIsValid()
        {
            // The total finished must be at least 400: 350 shows an info box quoting the minimum
            // and returns false. It reads TotalFinishedSF, so totals must be current.
            const int MINIMUM_VALUE = 400;
            if (TotalFinishedSF < MINIMUM_VALUE)
            {
                string msg = XVRS.FINISHED_SQUARE_FOOTAGE_ERROR_0(MINIMUM_VALUE);
                MessageBoxOld.InfoNoParent(msg);
                return false;
            }

            return true;
        }

        #endregion Method: FinishedSquareFootageIsValid()

        #region Method: LevelsAreValid()

        /// <summary>
        /// Validates the levels and sets the error icons. An empty form clears every icon and
        /// returns true. With _showSFWarning set, a total under 400 returns false before any icon
        /// is updated. Otherwise each level gets a validity flag, the icons follow those flags, and
        /// the warning box appears only from Submit.
        /// </summary>
        private bool LevelsAreValid()
        {
            bool valid;
            
            if (IsBiLevel)
            {
                if (!HasUpperLevel && !HasLowerLevel)
                {
                    SetBiLevelErrors(true, true);
                    return true;
                }
                else
                {
                    if (_showSFWarning && !FinishedSquareFootageIsValid())
                    {
                        return false;
                    }
                }

                // Bi-level needs both an upper value and a lower-level total.
                bool upperValid = HasUpperLevel;
                bool lowerValid = HasLowerLevel;
                SetBiLevelErrors(upperValid, lowerValid);

                valid = upperValid && lowerValid;
            }
            else
            {
                if (!HasGroundLevel && !HasLevelTwo && !HasLevelThree && !HasLevelFour && !HasBasement && !HasAttic)
                {
                    SetErrors(true, true, true, true, true, true);
                    return true;
                }
                else
                {
                    if (_showSFWarning && !FinishedSquareFootageIsValid())
                    {
                        return false;
                    }
                }

                bool groundLevelIsValid = HasGroundLevel;
                // A checked level above makes the level below mandatory: with level 3 checked,
                // level 2 must be checked and positive. Checking level 3 with level 2 unchecked
                // marks the level-2 spinner.
                bool levelTwoIsValid = !HasLevelThree ? (!HasLevelTwo || LevelTwoIsValid) : (HasLevelTwo && LevelTwoIsValid);
                bool levelThreeIsValid = !HasLevelFour ? (!HasLevelThree || LevelThreeIsValid) : (HasLevelThree && LevelThreeIsValid);
                bool levelFourIsValid = !HasLevelFour || LevelFourIsValid;
                bool basementIsValid = !HasBasement || BasementIsValid;
                // The attic is judged only when the layout allows it and its box is checked.
                bool atticIsValid = !AtticIsPossible || !HasAttic || AtticIsValid;

                SetErrors(groundLevelIsValid,
                          levelTwoIsValid,
                          levelThreeIsValid,
                          levelFourIsValid,
                          basementIsValid,
                          atticIsValid);

                valid = groundLevelIsValid && levelTwoIsValid && levelThreeIsValid && levelFourIsValid && basementIsValid && atticIsValid;
            }


            // Only the Submit path has this flag set; edits made after a failed submit update
            // icons silently.
            if (_showLevelsWarning && !valid)
            {
                string msg = XVRS.ONE_OR_MORE_LEVELS_IS_NOT_VALID;
                MessageBoxOld.Warning(this, msg);
            }
            return valid;
        }

        #endregion Method: LevelsAreValid()

        #region Method: SetBiLevelErrors(bool upperLevelValid, bool lowerLevelValid)
        /// <summary>
        /// Each invalid spinner gets the "finished sq.ft. required" message, and each valid one is
        /// given an empty string, which makes ErrorProvider remove the icon.
        /// </summary>
        private void SetBiLevelErrors(bool upperLevelValid, bool lowerLevelValid)
        {
            string msg;
            
            if (!upperLevelValid)
            {
                msg = XVRS.FINISHED_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnUpperLevelFinSF != null)
                {
                    _epUpperLevel.SetError(_spnUpperLevelFinSF, msg);
                }
            }
            else if (_spnUpperLevelFinSF != null)
            {
                _epUpperLevel.SetError(_spnUpperLevelFinSF, "");
            }

            if (!lowerLevelValid)
            {
                msg = XVRS.FINISHED_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnLowerLevelTotalSF != null)
                {
                    _epLowerLevel.SetError(_spnLowerLevelTotalSF, msg);
                }
            }
            else if (_spnLowerLevelTotalSF != null)
            {
                _epLowerLevel.SetError(_spnLowerLevelTotalSF, "");
            }
        }
        #endregion Method: SetBiLevelErrors()

        #region Method: SetErrors()
        /// <summary>
        /// Same pattern for six spinners; the ground and levels 2–4 use the finished-sq.ft.
        /// message, and the basement and attic use the total-sq.ft. message.
        /// </summary>
        private void SetErrors(bool groundLevelValid,
                               bool levelTwoValid,
                               bool levelThreeValid,
                               bool levelFourValid,
                               bool basementValid,
                               bool atticValid)
        {
            string msg;
            
            if (!groundLevelValid)
            {
                msg = XVRS.FINISHED_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnGroundFinSF != null)
                {
                    _epGround.SetError(_spnGroundFinSF, msg);
                }
            }
            else if (_spnGroundFinSF != null)
            {
                _epGround.SetError(_spnGroundFinSF, "");
            }

            if (!levelTwoValid)
            {
                msg = XVRS.FINISHED_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnLevel2FinSF != null)
                {
                    _epLevel2.SetError(_spnLevel2FinSF, msg);
                }
            }
            else if (_spnLevel2FinSF != null)
            {
                _epLevel2.SetError(_spnLevel2FinSF, "");
            }

            if (!levelThreeValid)
            {
                msg = XVRS.FINISHED_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnLevel3FinSF != null)
                {
                    _epLevel3.SetError(_spnLevel3FinSF, msg);
                }
            }
            else if (_spnLevel3FinSF != null)
            {
                _epLevel3.SetError(_spnLevel3FinSF, "");
            }

            if (!levelFourValid)
            {
                msg = XVRS.FINISHED_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnLevel4FinSF != null)
                {
                    _epLevel4.SetError(_spnLevel4FinSF, msg);
                }
            }
            else if (_spnLevel4FinSF != null)
            {
                _epLevel4.SetError(_spnLevel4FinSF, "");
            }

            if (!basementValid)
            {
                msg = XVRS.TOTAL_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnBsmtTotalSF != null)
                {
                    _epBsmtSqFt.SetError(_spnBsmtTotalSF, msg);
                }
            }
            else if (_spnBsmtTotalSF != null)
            {
                _epBsmtSqFt.SetError(_spnBsmtTotalSF, "");
            }

            if (!atticValid)
            {
                msg = XVRS.TOTAL_SQUARE_FOOTAGE_IS_REQUIRED;
                if (_spnAtticTotalSF != null)
                {
                    _epAttic.SetError(_spnAtticTotalSF, msg);
                }
            }
            else if (_spnAtticTotalSF != null)
            {
                _epAttic.SetError(_spnAtticTotalSF, "");
            }
        }

        #endregion Method: SetErrors()

        #region Method: ResetFields()

        /// <summary>
        /// Zeroes every sq.ft. and percent spinner, sets the lower-level percent finished to 100,
        /// unchecks all boxes and hides the controls panels. The full-height basement percent is
        /// left as it is. Outside a load, the handlers fired by these assignments run their
        /// recalculation and change marking.
        /// </summary>
        private void ResetFields()
        {
            _spnGroundFinSF.Value = 0;

            _spnLevel2FinSF.Value = 0;
            _spnLevel2PctGround.Value = 0;

            _spnLevel3FinSF.Value = 0;
            _spnLevel3PctGround.Value = 0;

            _spnLevel4FinSF.Value = 0;
            _spnLevel4PctGround.Value = 0;

            _spnBsmtTotalSF.Value = 0;
            _spnBsmtPctFin.Value = 0;

            _spnAtticTotalSF.Value = 0;
            _spnAtticPctFin.Value = 0;

            _spnUpperLevelFinSF.Value = 0;

            _spnLowerLevelTotalSF.Value = 0;
            _spnLowerLevelPctFin.Value = DEFAULT_PERCENT;

            ResetCheckboxes();
            ResetControlPanelsVisible();
        }
        
        #endregion Method: ResetFields()

        #region Method: ResetCheckboxes()
        /// <summary>
        /// Unchecking each box fires its handler; the attic and level-4 handlers also clear each
        /// other.
        /// </summary>
        private void ResetCheckboxes()
        {
            _cbLevel2.Checked = false;
            _cbLevel3.Checked = false;
            _cbLevel4.Checked = false;
            _cbBasement.Checked = false;
            _cbAttic.Checked = false;
            _cbBiLevel.Checked = false;
            _cbSplitLevel.Checked = false;
        }
        #endregion Method: ResetCheckboxes()
        
        #region Method: ResetControlPanelsVisible()
        /// <summary>
        /// Hides only the inner controls panels; the outer level panels are handled by
        /// AdjustVisibilityByLevel, and the upper and lower controls are not touched.
        /// </summary>
        private void ResetControlPanelsVisible()
        {
            _pnlAtticControls.Visible = false;
            _pnlLevel4Controls.Visible = false;
            _pnlLevel3Controls.Visible = false;
            _pnlLevel2Controls.Visible = false;
            _pnlBasementControls.Visible = false;
        }
        #endregion Method: ResetControlPanelsVisible()
        
        #region Method: SetMaxPercent()
        /// <summary>
        /// Caps the three percent-of-ground spinners so a derived sq.ft. cannot pass 999,999; zero
        /// ground caps them at 0.
        /// </summary>
        private void SetMaxPercent()
        {
            int groundLevelSF = _spnGroundFinSF.Value;
            int max = GetMaxPercent(groundLevelSF);
            _spnLevel2PctGround.MaxValue = max;
            _spnLevel3PctGround.MaxValue = max;
            _spnLevel4PctGround.MaxValue = max;
        }
        #endregion Method: SetMaxPercent()

        #endregion Methods: Private

        #region Event Handlers

        #region Method: HandleGroundChanged()
        /// <summary>
        /// Ground-change pipeline: cap the percents, re-derive levels 2–4, refresh totals,
        /// relayout, revalidate after a submit, then mark the form changed. _updating stays true
        /// throughout so the values set here do not re-enter the handlers.
        /// </summary>
        private void HandleGroundChanged()
        {
            _updating = true;

            SetMaxPercent();

            UpdateFinishedLevelTotals();

            UpdateSFTotals();

            // Layout is redone only for a positive ground value; a cleared ground is laid out when
            // the spinner loses focus.
            if (_spnGroundFinSF.Value > 0)
            {
                AdjustLayout();
            }
            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleGroundChanged()
        
        #region Method: HandleLevel2Changed()
        /// <summary>
        /// Level-2 pipeline: re-derive sq.ft. or percent in the level's current mode, refresh
        /// totals, revalidate after a submit and mark the form changed.
        /// </summary>
        private void HandleLevel2Changed()
        {
            _updating = true;

            int groundLevelSF = _spnGroundFinSF.Value;

            if (_spnLevel2FinSF != null && _spnLevel2PctGround != null)
            {
                CalculateFinishedLevelTotals(groundLevelSF, _spnLevel2FinSF, _spnLevel2PctGround, _levelTwoCalcType);
            }

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleLevel2Changed()
        
        #region Method: HandleLevel3Changed()
        /// <summary>
        /// Same pipeline as level 2, for level 3.
        /// </summary>
        private void HandleLevel3Changed()
        {
            _updating = true;

            int groundLevelSF = _spnGroundFinSF.Value;

            if (_spnLevel3FinSF != null && _spnLevel3PctGround != null)
            {
                CalculateFinishedLevelTotals(groundLevelSF, _spnLevel3FinSF, _spnLevel3PctGround, _levelThreeCalcType);
            }

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleLevel3Changed()

        #region Method: HandleLevel4Changed()
        /// <summary>
        /// Same pipeline as level 2, for level 4.
        /// </summary>
        private void HandleLevel4Changed()
        {
            _updating = true;

            int groundLevelSF = _spnGroundFinSF.Value;

            if (_spnLevel4FinSF != null && _spnLevel4PctGround != null)
            {
                CalculateFinishedLevelTotals(groundLevelSF, _spnLevel4FinSF, _spnLevel4PctGround, _levelFourCalcType);
            }

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleLevel4Changed()

        #region Method: HandleAtticChanged()
        /// <summary>
        /// Refreshes the attic's finished and unfinished labels, then the totals, revalidation and
        /// change marking.
        /// </summary>
        private void HandleAtticChanged()
        {
            _updating = true;

            if (_spnAtticTotalSF != null && _spnAtticPctFin != null && _lblAtticFinSFTotal != null &&
                _lblAtticUnFinSFTotal != null)
            {
                CalculateUnfinishedLevelTotals(_spnAtticTotalSF, _spnAtticPctFin, _lblAtticFinSFTotal, _lblAtticUnFinSFTotal);
            }

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleAtticChanged()

        #region Method: HandleBasementChanged()
        /// <summary>
        /// Refreshes the basement's finished and unfinished labels, then the totals, revalidation
        /// and change marking.
        /// </summary>
        private void HandleBasementChanged()
        {
            _updating = true;

            if (_spnBsmtTotalSF != null && _spnBsmtPctFin != null && _lblBsmtFinSFTotal != null &&
                _lblBsmtUnFinSFTotal != null)
            {
                CalculateUnfinishedLevelTotals(_spnBsmtTotalSF, _spnBsmtPctFin, _lblBsmtFinSFTotal, _lblBsmtUnFinSFTotal);
            }

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleBasementChanged()

        #region Method: HandlePercentFullBasementChanged()
        /// <summary>
        /// The shallow-height label shows 100 minus the full-height percent, so 70 shows 30. There
        /// is no guard here; SetChanged ignores calls during load.
        /// </summary>
        private void HandlePercentFullBasementChanged()
        {
            int shallow = _spnPctFullBsmt.Value;
            int deep = DEFAULT_PERCENT - shallow;
            _lblPctShallowBsmtTotal.Text = deep.ToString();
            SetChanged();
        }
        #endregion Method: HandlePercentFullBasementChanged()
        
        #region Method: HandleUpperLevelChanged()
        /// <summary>
        /// The upper level has no percent fields, so only the totals, revalidation and change
        /// marking run.
        /// </summary>
        private void HandleUpperLevelChanged()
        {
            _updating = true;

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleUpperLevelChanged()
        
        #region Method: HandleLowerLevelChanged()

        /// <summary>
        /// Refreshes the lower level's finished and unfinished labels, then the totals,
        /// revalidation and change marking.
        /// </summary>
        private void HandleLowerLevelChanged()
        {
            _updating = true;

            if (_spnLowerLevelTotalSF != null && _spnLowerLevelPctFin != null && _lblLowerLevelFinSFTotal != null &&
                _lblLowerLevelUnFinSFTotal != null)
            {
                CalculateUnfinishedLevelTotals(_spnLowerLevelTotalSF, _spnLowerLevelPctFin, _lblLowerLevelFinSFTotal, _lblLowerLevelUnFinSFTotal);
            }

            UpdateSFTotals();

            if (_submitButtonClicked)
            {
                LevelsAreValid();
            }

            SetChanged();

            _updating = false;
        }
        #endregion Method: HandleLowerLevelChanged()

        #region Control Handlers

        #region Method: _cbAttic_CheckedChanged()
        /// <summary>
        /// Keeps the attic and level 4 apart. Any change unchecks level 4, hides its controls and
        /// disables the level-4 panel while the attic is checked. These visual steps run even
        /// during load; recalculation does not.
        /// </summary>
        private void _cbAttic_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _cbAttic.Checked;
            _pnlAtticControls.Visible = isChecked;

            _cbLevel4.Checked = false;
            _pnlLevel4.Enabled = !isChecked;
            _pnlLevel4Controls.Visible = false;

            if (_loading || _updating)
            {
                return;
            }


            HandleAtticChanged();
        }

        #endregion Method: _cbAttic_CheckedChanged()

        #region Method: _cbBasement_CheckedChanged()
        /// <summary>
        /// The controls panel follows the box at all times; totals are recomputed only for user
        /// changes.
        /// </summary>
        private void _cbBasement_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _cbBasement.Checked;
            _pnlBasementControls.Visible = isChecked;

            if (_loading || _updating)
            {
                return;
            }

            HandleBasementChanged();

        }
        #endregion Method: _cbBasement_CheckedChanged()
        
        #region Method: _cbLevel4_CheckedChanged()
        /// <summary>
        /// The mirror of the attic handler: it unchecks the attic and disables its panel while
        /// level 4 is checked, then recalculates and relayouts on user changes.
        /// </summary>
        private void _cbLevel4_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _cbLevel4.Checked;
            _pnlLevel4Controls.Visible = isChecked;

            _cbAttic.Checked = false;
            _pnlAttic.Enabled = !isChecked;
            _pnlAtticControls.Visible = false;

            if (_loading || _updating)
            {
                return;
            }


            HandleLevel4Changed();
            AdjustLayout();
        }


        #endregion Method: _cbLevel4_CheckedChanged()
        
        #region Method: _cbLevel3_CheckedChanged()
        /// <summary>
        /// Checking level 3 also makes the level-4 panel visible after the relayout.
        /// </summary>
        private void _cbLevel3_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _cbLevel3.Checked;
            _pnlLevel3Controls.Visible = isChecked;

            if (_loading || _updating)
            {
                return;
            }


            HandleLevel3Changed();
            AdjustLayout();
        }

        #endregion Method: _cbLevel3_CheckedChanged()

        #region Method: _cbLevel2_CheckedChanged()
        /// <summary>
        /// Checking level 2 also makes the level-3 panel visible after the relayout.
        /// </summary>
        private void _cbLevel2_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _cbLevel2.Checked;
            _pnlLevel2Controls.Visible = isChecked;

            if (_loading || _updating)
            {
                return;
            }


            HandleLevel2Changed();
            AdjustLayout();
        }
        #endregion Method: _cbLevel2_CheckedChanged()

        #region Method: _cbBiLevel_CheckedChanged()
        /// <summary>
        /// The two layout boxes exclude each other, so checking this one unchecks split-level. The
        /// picture is refreshed even during load; relayout and change marking wait for a user
        /// change.
        /// </summary>
        private void _cbBiLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbBiLevel.Checked)
            {
                // UI cannot accept both types
                _cbSplitLevel.Checked = false;
            }

            SetImage();

            if (_loading || _updating)
            {
                return;
            }

            AdjustLayout();
            SetChanged();
        }
        #endregion Method: _cbBiLevel_CheckedChanged()
        
        #region Method: _cbSplitLevel_CheckedChanged()
        /// <summary>
        /// The mirror of the bi-level handler.
        /// </summary>
        private void _cbSplitLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbSplitLevel.Checked)
            {
                // UI cannot accept both types
                _cbBiLevel.Checked = false;
            }

            SetImage();

            if (_loading || _updating)
            {
                return;
            }

            AdjustLayout();
            SetChanged();
        }
        #endregion Method: _cbSplitLevel_CheckedChanged()
        
        #region Method: _spnGroundFinSF_Spinner2ValueChanged()
        /// <summary>
        /// Ground spinner edits drive the full ground pipeline, except during load or while another
        /// handler is setting values.
        /// </summary>
        private void _spnGroundFinSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            HandleGroundChanged();
        }
        #endregion Method: _spnGroundFinSF_Spinner2ValueChanged()

        #region Method: _spnGroundFinSF_Leave()

        /// <summary>
        /// Relayout on leaving the spinner covers the zero case skipped in HandleGroundChanged:
        /// clearing ground hides the level-2 and basement panels once focus moves on.
        /// </summary>
        private void _spnGroundFinSF_Leave(object sender, EventArgs e)
        {
            AdjustLayout();
        }

        #endregion Method: _spnGroundFinSF_Leave()

        #region Method: _spnLevel2FinSF_Spinner2ValueChanged()
        /// <summary>
        /// Editing sq.ft. makes the level follow SF mode, so its percent is derived from it.
        /// </summary>
        private void _spnLevel2FinSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            _levelTwoCalcType = XVSqFtUtil.CalcType.SF;
            HandleLevel2Changed();
        }
        #endregion Method: _spnLevel2FinSF_Spinner2ValueChanged()
        
        #region Method: _spnLevel2PctGround_Spinner2ValueChanged()
        /// <summary>
        /// Editing the percent switches the level to Percent mode; with ground 1,000, entering 40
        /// gives 400 sq.ft.
        /// </summary>
        private void _spnLevel2PctGround_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            _levelTwoCalcType = XVSqFtUtil.CalcType.Percent;
            HandleLevel2Changed();
        }
        #endregion Method: _spnLevel2PctGround_Spinner2ValueChanged()
        
        #region Method: _spnLevel3FinSF_Spinner2ValueChanged()
        private void _spnLevel3FinSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            _levelThreeCalcType = XVSqFtUtil.CalcType.SF;
            HandleLevel3Changed();
        }
        #endregion Method: _spnLevel3FinSF_Spinner2ValueChanged()
        
        #region Method: _spnLevel3PctGround_Spinner2ValueChanged()
        private void _spnLevel3PctGround_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            _levelThreeCalcType = XVSqFtUtil.CalcType.Percent;
            HandleLevel3Changed();
        }
        #endregion Method: _spnLevel3PctGround_Spinner2ValueChanged()
        
        #region Method: _spnLevel4FinSF_Spinner2ValueChanged()
        private void _spnLevel4FinSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            _levelFourCalcType = XVSqFtUtil.CalcType.SF;
            HandleLevel4Changed();
        }
        #endregion Method: _spnLevel4FinSF_Spinner2ValueChanged()
        
        #region Method: _spnLevel4PctGround_Spinner2ValueChanged()
        private void _spnLevel4PctGround_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            _levelFourCalcType = XVSqFtUtil.CalcType.Percent;
            HandleLevel4Changed();
        }
        #endregion Method: _spnLevel4PctGround_Spinner2ValueChanged()

        #region Method: _spnAtticTotalSF_Spinner2ValueChanged()
        /// <summary>
        /// These attic handlers check only _updating, not _loading, so during load they still fill
        /// the finished and unfinished labels; SetChanged inside still returns early.
        /// </summary>
        private void _spnAtticTotalSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            HandleAtticChanged();
        }
        #endregion Method: _spnAtticTotalSF_Spinner2ValueChanged()
        
        #region Method: _spnAtticPctFin_Spinner2ValueChanged()
        private void _spnAtticPctFin_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            HandleAtticChanged();
        }
        #endregion Method: _spnAtticPctFin_Spinner2ValueChanged()
        
        #region Method: _spnBsmtTotalSF_Spinner2ValueChanged()
        /// <summary>
        /// Like the attic handlers, this runs during load so the basement labels are filled.
        /// </summary>
        private void _spnBsmtTotalSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            HandleBasementChanged();
        }
        #endregion Method: _spnBsmtTotalSF_Spinner2ValueChanged()
        
        #region Method: _spnPctFullBsmt_Spinner2ValueChanged()
        /// <summary>
        /// No guard; the label is recomputed on every change, and SetChanged handles the load case.
        /// </summary>
        private void _spnPctFullBsmt_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandlePercentFullBasementChanged();
        }
        #endregion Method: _spnPctFullBsmt_Spinner2ValueChanged()
        
        #region Method: _spnBsmtPctFin_Spinner2ValueChanged()
        private void _spnBsmtPctFin_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            HandleBasementChanged();
        }
        #endregion Method: _spnBsmtPctFin_Spinner2ValueChanged()

        #region Method: _spnUpperLevelFinSF_Spinner2ValueChanged()
        private void _spnUpperLevelFinSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_loading || _updating)
            {
                return;
            }

            HandleUpperLevelChanged();
        }

        #endregion Method: _spnUpperLevelFinSF_Spinner2ValueChanged()
        
        #region Method: _spnLowerLevelTotalSF_Spinner2ValueChanged()
        /// <summary>
        /// Runs during load too, so the lower-level labels reflect the loaded values.
        /// </summary>
        private void _spnLowerLevelTotalSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            HandleLowerLevelChanged();
        }

        #endregion Method: _spnLowerLevelTotalSF_Spinner2ValueChanged()
        
        #region Method: _spnLowerLevelPctFin_Spinner2ValueChanged()
        private void _spnLowerLevelPctFin_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }

            HandleLowerLevelChanged();
        }
        #endregion Method: _spnLowerLevelPctFin_Spinner2ValueChanged()

        #region Method: _btnSubmit_Click()
        /// <summary>
        /// Submit turns on revalidation and both warnings, then validates. On failure both warnings
        /// are turned off again while revalidation stays on for later edits. On success it saves,
        /// sets the OK result and closes.
        /// </summary>
        private void _btnSubmit_Click(object sender, EventArgs e)
        {
            _submitButtonClicked = true;
            _showLevelsWarning = true;
            _showSFWarning = true;

            if (!LevelsAreValid())
            {
                _showLevelsWarning = false;
                _showSFWarning = false;
                return;
            }

            SaveData();
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion Method: _btnSubmit_Click()
        
        #region Method: _btnCancel_Click()
        /// <summary>
        /// Closes without saving; the writer may already have been marked changed by earlier edits.
        /// </summary>
        private void _btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion Method: _btnCancel_Click()
        
        #region Method: _btnClear_Click()
        /// <summary>
        /// Clears the fields without reloading from the document.
        /// </summary>
        private void _btnClear_Click(object sender, EventArgs e)
        {
            ResetFields();
        }

        #endregion Method: _btnClear_Click()
        
        #endregion Control Handlers

        #endregion Event Handlers

        #region Designer Stuff

        #region Method: Dispose(bool disposing)
        /// <summary>
        /// Disposing the designer container also disposes the error providers registered with it;
        /// the base class handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion Method: Dispose(bool disposing)

        #region Component Designer generated code

        #region Method: InitializeComponent()

        /// <summary>
        /// Initializes the windows form designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._pbSquareFootageDetailImage = new System.Windows.Forms.PictureBox();
            this._pnlFinishedSFTotals = new System.Windows.Forms.Panel();
            this._lblBelowGradeFinishedSF = new Core.UI.EmphasisLabel();
            this._lblSeparator = new System.Windows.Forms.Label();
            this._lblTotalFinishedSFTotal = new System.Windows.Forms.Label();
            this._lblBelowGradeFinishedSFTotal = new System.Windows.Forms.Label();
            this._lblAboveGradeFinishedSFTotal = new System.Windows.Forms.Label();
            this._lblTotalFinishedSF = new Core.UI.EmphasisLabel();
            this._lblAboveGradeFinishedSF = new Core.UI.EmphasisLabel();
            this._pnlButtons = new System.Windows.Forms.Panel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnSubmit = new System.Windows.Forms.Button();
            this._crdLevels = new Core.UI.Card();
            this._pnlLowerLevel = new System.Windows.Forms.Panel();
            this._lblLowerLevel = new System.Windows.Forms.Label();
            this._pnlLowerLevelControls = new System.Windows.Forms.Panel();
            this._lblLowerLevelUnFinSF = new System.Windows.Forms.Label();
            this._lblLowerLevelFinSF = new System.Windows.Forms.Label();
            this._lblLowerLevelUnFinSFTotal = new System.Windows.Forms.Label();
            this._lblLowerLevelFinSFTotal = new System.Windows.Forms.Label();
            this._lblLowerLevelPctFin = new System.Windows.Forms.Label();
            this._spnLowerLevelPctFin = new Core.UI.AsymSpinner2();
            this._lblLowerLevelTotalSF = new System.Windows.Forms.Label();
            this._spnLowerLevelTotalSF = new Core.UI.AsymSpinner2();
            this._pnlUpperLevel = new System.Windows.Forms.Panel();
            this._pnlUpperLevelControls = new System.Windows.Forms.Panel();
            this._lblUpperLevelFinSF = new System.Windows.Forms.Label();
            this._spnUpperLevelFinSF = new Core.UI.AsymSpinner2();
            this._lblUpperLevel = new System.Windows.Forms.Label();
            this._pnlLevel2 = new System.Windows.Forms.Panel();
            this._pnlLevel2Controls = new System.Windows.Forms.Panel();
            this._lblLevel2PctGround = new System.Windows.Forms.Label();
            this._spnLevel2PctGround = new Core.UI.AsymSpinner2();
            this._lblLevel2FinSF = new System.Windows.Forms.Label();
            this._spnLevel2FinSF = new Core.UI.AsymSpinner2();
            this._cbLevel2 = new System.Windows.Forms.CheckBox();
            this._pnlLevel4 = new System.Windows.Forms.Panel();
            this._cbLevel4 = new System.Windows.Forms.CheckBox();
            this._pnlLevel4Controls = new System.Windows.Forms.Panel();
            this._lblLevel4PctGround = new System.Windows.Forms.Label();
            this._spnLevel4PctGround = new Core.UI.AsymSpinner2();
            this._lblLevel4FinSF = new System.Windows.Forms.Label();
            this._spnLevel4FinSF = new Core.UI.AsymSpinner2();
            this._pnlLevel3 = new System.Windows.Forms.Panel();
            this._pnlLevel3Controls = new System.Windows.Forms.Panel();
            this._lblLevel3PctGround = new System.Windows.Forms.Label();
            this._spnLevel3PctGround = new Core.UI.AsymSpinner2();
            this._lblLevel3FinSF = new System.Windows.Forms.Label();
            this._spnLevel3FinSF = new Core.UI.AsymSpinner2();
            this._cbLevel3 = new System.Windows.Forms.CheckBox();
            this._gbSpecialtyLayouts = new Core.UI.NoFlickerGroupBox();
            this._cbSplitLevel = new System.Windows.Forms.CheckBox();
            this._cbBiLevel = new System.Windows.Forms.CheckBox();
            this._pnlGroundLevelBorder = new System.Windows.Forms.Panel();
            this._pnlGroundLevel = new System.Windows.Forms.Panel();
            this._lblGroundLevel = new System.Windows.Forms.Label();
            this._pnlGroundControls = new System.Windows.Forms.Panel();
            this._lblGroundFinSF = new System.Windows.Forms.Label();
            this._spnGroundFinSF = new Core.UI.AsymSpinner2();
            this._pnlBasement = new System.Windows.Forms.Panel();
            this._cbBasement = new System.Windows.Forms.CheckBox();
            this._pnlBasementControls = new System.Windows.Forms.Panel();
            this._lblPctShallowBsmt = new System.Windows.Forms.Label();
            this._lblPctShallowBsmtTotal = new System.Windows.Forms.Label();
            this._lblPctFullBsmt = new System.Windows.Forms.Label();
            this._spnPctFullBsmt = new Core.UI.AsymSpinner2();
            this._lblBsmtUnFinSF = new System.Windows.Forms.Label();
            this._lblBsmtFinSF = new System.Windows.Forms.Label();
            this._lblBsmtUnFinSFTotal = new System.Windows.Forms.Label();
            this._lblBsmtFinSFTotal = new System.Windows.Forms.Label();
            this._lblBsmtPctFin = new System.Windows.Forms.Label();
            this._spnBsmtPctFin = new Core.UI.AsymSpinner2();
            this._lblBsmtTotalSF = new System.Windows.Forms.Label();
            this._spnBsmtTotalSF = new Core.UI.AsymSpinner2();
            this._pnlAttic = new System.Windows.Forms.Panel();
            this._cbAttic = new System.Windows.Forms.CheckBox();
            this._pnlAtticControls = new System.Windows.Forms.Panel();
            this._lblAtticUnFinSFTotal = new System.Windows.Forms.Label();
            this._lblAtticFinSFTotal = new System.Windows.Forms.Label();
            this._lblAtticUnFinSF = new System.Windows.Forms.Label();
            this._lblAtticFinSF = new System.Windows.Forms.Label();
            this._lblAtticPctFin = new System.Windows.Forms.Label();
            this._spnAtticPctFin = new Core.UI.AsymSpinner2();
            this._lblAtticTotalSF = new System.Windows.Forms.Label();
            this._spnAtticTotalSF = new Core.UI.AsymSpinner2();
            this._epGround = new System.Windows.Forms.ErrorProvider(this.components);
            this._epLevel2 = new System.Windows.Forms.ErrorProvider(this.components);
            this._epLevel3 = new System.Windows.Forms.ErrorProvider(this.components);
            this._epBsmtSqFt = new System.Windows.Forms.ErrorProvider(this.components);
            this._epAttic = new System.Windows.Forms.ErrorProvider(this.components);
            this._btnClear = new System.Windows.Forms.Button();
            this._epLevel4 = new System.Windows.Forms.ErrorProvider(this.components);
            this._epUpperLevel = new System.Windows.Forms.ErrorProvider(this.components);
            this._epLowerLevel = new System.Windows.Forms.ErrorProvider(this.components);
            this._pnlMain = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._pbSquareFootageDetailImage)).BeginInit();
            this._pnlFinishedSFTotals.SuspendLayout();
            this._pnlButtons.SuspendLayout();
            this._crdLevels.SuspendLayout();
            this._pnlLowerLevel.SuspendLayout();
            this._pnlLowerLevelControls.SuspendLayout();
            this._pnlUpperLevel.SuspendLayout();
            this._pnlUpperLevelControls.SuspendLayout();
            this._pnlLevel2.SuspendLayout();
            this._pnlLevel2Controls.SuspendLayout();
            this._pnlLevel4.SuspendLayout();
            this._pnlLevel4Controls.SuspendLayout();
            this._pnlLevel3.SuspendLayout();
            this._pnlLevel3Controls.SuspendLayout();
            this._gbSpecialtyLayouts.SuspendLayout();
            this._pnlGroundLevelBorder.SuspendLayout();
            this._pnlGroundLevel.SuspendLayout();
            this._pnlGroundControls.SuspendLayout();
            this._pnlBasement.SuspendLayout();
            this._pnlBasementControls.SuspendLayout();
            this._pnlAttic.SuspendLayout();
            this._pnlAtticControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._epGround)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLevel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLevel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epBsmtSqFt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epAttic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLevel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epUpperLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLowerLevel)).BeginInit();
            this._pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pbSquareFootageDetailImage
            // 
            this._pbSquareFootageDetailImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pbSquareFootageDetailImage.Location = new System.Drawing.Point(2, 2);
            this._pbSquareFootageDetailImage.Name = "_pbSquareFootageDetailImage";
            this._pbSquareFootageDetailImage.Size = new System.Drawing.Size(250, 200);
            this._pbSquareFootageDetailImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._pbSquareFootageDetailImage.TabIndex = 2;
            this._pbSquareFootageDetailImage.TabStop = false;
            // 
            // _pnlFinishedSFTotals
            // 
            this._pnlFinishedSFTotals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlFinishedSFTotals.BackColor = System.Drawing.SystemColors.ControlLight;
            this._pnlFinishedSFTotals.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlFinishedSFTotals.Controls.Add(this._lblBelowGradeFinishedSF);
            this._pnlFinishedSFTotals.Controls.Add(this._lblSeparator);
            this._pnlFinishedSFTotals.Controls.Add(this._lblTotalFinishedSFTotal);
            this._pnlFinishedSFTotals.Controls.Add(this._lblBelowGradeFinishedSFTotal);
            this._pnlFinishedSFTotals.Controls.Add(this._lblAboveGradeFinishedSFTotal);
            this._pnlFinishedSFTotals.Controls.Add(this._lblTotalFinishedSF);
            this._pnlFinishedSFTotals.Controls.Add(this._lblAboveGradeFinishedSF);
            this._pnlFinishedSFTotals.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._pnlFinishedSFTotals.Location = new System.Drawing.Point(285, 40);
            this._pnlFinishedSFTotals.Name = "_pnlFinishedSFTotals";
            this._pnlFinishedSFTotals.Size = new System.Drawing.Size(285, 128);
            this._pnlFinishedSFTotals.TabIndex = 0;
            // 
            // _lblBelowGradeFinishedSF
            // 
            this._lblBelowGradeFinishedSF.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblBelowGradeFinishedSF.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblBelowGradeFinishedSF.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._lblBelowGradeFinishedSF.LabelText = "<b>Below Grade Finished sq.ft.:</b>";
            this._lblBelowGradeFinishedSF.Location = new System.Drawing.Point(14, 49);
            this._lblBelowGradeFinishedSF.Name = "_lblBelowGradeFinishedSF";
            this._lblBelowGradeFinishedSF.ReadOnly = true;
            this._lblBelowGradeFinishedSF.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._lblBelowGradeFinishedSF.Size = new System.Drawing.Size(184, 28);
            this._lblBelowGradeFinishedSF.TabIndex = 1;
            this._lblBelowGradeFinishedSF.TabStop = false;
            this._lblBelowGradeFinishedSF.Text = "Below Grade Finished sq.ft.:";
            // 
            // _lblSeparator
            // 
            this._lblSeparator.AutoSize = true;
            this._lblSeparator.Location = new System.Drawing.Point(9, 65);
            this._lblSeparator.Name = "_lblSeparator";
            this._lblSeparator.Size = new System.Drawing.Size(259, 13);
            this._lblSeparator.TabIndex = 6;
            this._lblSeparator.Text = "__________________________________________";
            // 
            // _lblTotalFinishedSFTotal
            // 
            this._lblTotalFinishedSFTotal.BackColor = System.Drawing.SystemColors.Control;
            this._lblTotalFinishedSFTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblTotalFinishedSFTotal.Location = new System.Drawing.Point(200, 91);
            this._lblTotalFinishedSFTotal.Name = "_lblTotalFinishedSFTotal";
            this._lblTotalFinishedSFTotal.Size = new System.Drawing.Size(62, 16);
            this._lblTotalFinishedSFTotal.TabIndex = 5;
            this._lblTotalFinishedSFTotal.Text = "0";
            this._lblTotalFinishedSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblBelowGradeFinishedSFTotal
            // 
            this._lblBelowGradeFinishedSFTotal.BackColor = System.Drawing.SystemColors.Control;
            this._lblBelowGradeFinishedSFTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblBelowGradeFinishedSFTotal.Location = new System.Drawing.Point(200, 49);
            this._lblBelowGradeFinishedSFTotal.Name = "_lblBelowGradeFinishedSFTotal";
            this._lblBelowGradeFinishedSFTotal.Size = new System.Drawing.Size(62, 16);
            this._lblBelowGradeFinishedSFTotal.TabIndex = 4;
            this._lblBelowGradeFinishedSFTotal.Text = "0";
            this._lblBelowGradeFinishedSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblAboveGradeFinishedSFTotal
            // 
            this._lblAboveGradeFinishedSFTotal.BackColor = System.Drawing.SystemColors.Control;
            this._lblAboveGradeFinishedSFTotal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._lblAboveGradeFinishedSFTotal.Location = new System.Drawing.Point(200, 15);
            this._lblAboveGradeFinishedSFTotal.Name = "_lblAboveGradeFinishedSFTotal";
            this._lblAboveGradeFinishedSFTotal.Size = new System.Drawing.Size(62, 16);
            this._lblAboveGradeFinishedSFTotal.TabIndex = 3;
            this._lblAboveGradeFinishedSFTotal.Text = "0";
            this._lblAboveGradeFinishedSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblTotalFinishedSF
            // 
            this._lblTotalFinishedSF.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblTotalFinishedSF.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblTotalFinishedSF.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._lblTotalFinishedSF.LabelText = "<b>Total Finished sq.ft:</b>";
            this._lblTotalFinishedSF.Location = new System.Drawing.Point(14, 93);
            this._lblTotalFinishedSF.Name = "_lblTotalFinishedSF";
            this._lblTotalFinishedSF.ReadOnly = true;
            this._lblTotalFinishedSF.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._lblTotalFinishedSF.Size = new System.Drawing.Size(184, 28);
            this._lblTotalFinishedSF.TabIndex = 2;
            this._lblTotalFinishedSF.TabStop = false;
            this._lblTotalFinishedSF.Text = "Total Finished sq.ft:";
            // 
            // _lblAboveGradeFinishedSF
            // 
            this._lblAboveGradeFinishedSF.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblAboveGradeFinishedSF.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblAboveGradeFinishedSF.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._lblAboveGradeFinishedSF.LabelText = "<b>Above Grade Finished sq.ft.:</b>";
            this._lblAboveGradeFinishedSF.Location = new System.Drawing.Point(14, 15);
            this._lblAboveGradeFinishedSF.Name = "_lblAboveGradeFinishedSF";
            this._lblAboveGradeFinishedSF.ReadOnly = true;
            this._lblAboveGradeFinishedSF.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._lblAboveGradeFinishedSF.Size = new System.Drawing.Size(184, 28);
            this._lblAboveGradeFinishedSF.TabIndex = 0;
            this._lblAboveGradeFinishedSF.TabStop = false;
            this._lblAboveGradeFinishedSF.Text = "Above Grade Finished sq.ft.:";
            // 
            // _pnlButtons
            // 
            this._pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlButtons.Controls.Add(this._btnCancel);
            this._pnlButtons.Controls.Add(this._btnSubmit);
            this._pnlButtons.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._pnlButtons.Location = new System.Drawing.Point(380, 463);
            this._pnlButtons.Name = "_pnlButtons";
            this._pnlButtons.Size = new System.Drawing.Size(214, 30);
            this._pnlButtons.TabIndex = 3;
            // 
            // _btnCancel
            // 
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnCancel.Location = new System.Drawing.Point(145, 3);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(64, 24);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnSubmit
            // 
            this._btnSubmit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnSubmit.Location = new System.Drawing.Point(73, 3);
            this._btnSubmit.Name = "_btnSubmit";
            this._btnSubmit.Size = new System.Drawing.Size(64, 24);
            this._btnSubmit.TabIndex = 0;
            this._btnSubmit.Text = "Submit";
            this._btnSubmit.UseVisualStyleBackColor = true;
            this._btnSubmit.Click += new System.EventHandler(this._btnSubmit_Click);
            // 
            // _crdLevels
            // 
            this._crdLevels.CardBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._crdLevels.CardForeColor = System.Drawing.Color.Empty;
            this._crdLevels.Collapsible = false;
            this._crdLevels.Controls.Add(this._pnlLowerLevel);
            this._crdLevels.Controls.Add(this._pnlUpperLevel);
            this._crdLevels.Controls.Add(this._pnlLevel2);
            this._crdLevels.Controls.Add(this._pnlLevel4);
            this._crdLevels.Controls.Add(this._pnlLevel3);
            this._crdLevels.Controls.Add(this._gbSpecialtyLayouts);
            this._crdLevels.Controls.Add(this._pnlGroundLevelBorder);
            this._crdLevels.Controls.Add(this._pnlBasement);
            this._crdLevels.Controls.Add(this._pnlAttic);
            this._crdLevels.Location = new System.Drawing.Point(3, 3);
            this._crdLevels.Name = "_crdLevels";
            this._crdLevels.Size = new System.Drawing.Size(567, 732);
            this._crdLevels.TabIndex = 1;
            this._crdLevels.TabStop = false;
            this._crdLevels.Text = "Detail by Level";
            // 
            // _pnlLowerLevel
            // 
            this._pnlLowerLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlLowerLevel.Controls.Add(this._lblLowerLevel);
            this._pnlLowerLevel.Controls.Add(this._pnlLowerLevelControls);
            this._pnlLowerLevel.Location = new System.Drawing.Point(10, 636);
            this._pnlLowerLevel.Name = "_pnlLowerLevel";
            this._pnlLowerLevel.Size = new System.Drawing.Size(547, 87);
            this._pnlLowerLevel.TabIndex = 8;
            // 
            // _lblLowerLevel
            // 
            this._lblLowerLevel.AutoSize = true;
            this._lblLowerLevel.Location = new System.Drawing.Point(5, 8);
            this._lblLowerLevel.Name = "_lblLowerLevel";
            this._lblLowerLevel.Size = new System.Drawing.Size(64, 13);
            this._lblLowerLevel.TabIndex = 1;
            this._lblLowerLevel.Text = "Lower Level";
            // 
            // _pnlLowerLevelControls
            // 
            this._pnlLowerLevelControls.Controls.Add(this._lblLowerLevelUnFinSF);
            this._pnlLowerLevelControls.Controls.Add(this._lblLowerLevelFinSF);
            this._pnlLowerLevelControls.Controls.Add(this._lblLowerLevelUnFinSFTotal);
            this._pnlLowerLevelControls.Controls.Add(this._lblLowerLevelFinSFTotal);
            this._pnlLowerLevelControls.Controls.Add(this._lblLowerLevelPctFin);
            this._pnlLowerLevelControls.Controls.Add(this._spnLowerLevelPctFin);
            this._pnlLowerLevelControls.Controls.Add(this._lblLowerLevelTotalSF);
            this._pnlLowerLevelControls.Controls.Add(this._spnLowerLevelTotalSF);
            this._pnlLowerLevelControls.Location = new System.Drawing.Point(8, 27);
            this._pnlLowerLevelControls.Name = "_pnlLowerLevelControls";
            this._pnlLowerLevelControls.Size = new System.Drawing.Size(534, 58);
            this._pnlLowerLevelControls.TabIndex = 0;
            // 
            // _lblLowerLevelUnFinSF
            // 
            this._lblLowerLevelUnFinSF.AutoSize = true;
            this._lblLowerLevelUnFinSF.Location = new System.Drawing.Point(296, 34);
            this._lblLowerLevelUnFinSF.Name = "_lblLowerLevelUnFinSF";
            this._lblLowerLevelUnFinSF.Size = new System.Drawing.Size(87, 13);
            this._lblLowerLevelUnFinSF.TabIndex = 7;
            this._lblLowerLevelUnFinSF.Text = "Unfinished sq.ft.";
            this._lblLowerLevelUnFinSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLowerLevelFinSF
            // 
            this._lblLowerLevelFinSF.AutoSize = true;
            this._lblLowerLevelFinSF.Location = new System.Drawing.Point(296, 8);
            this._lblLowerLevelFinSF.Name = "_lblLowerLevelFinSF";
            this._lblLowerLevelFinSF.Size = new System.Drawing.Size(76, 13);
            this._lblLowerLevelFinSF.TabIndex = 5;
            this._lblLowerLevelFinSF.Text = "Finished sq.ft.";
            this._lblLowerLevelFinSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLowerLevelUnFinSFTotal
            // 
            this._lblLowerLevelUnFinSFTotal.Location = new System.Drawing.Point(227, 32);
            this._lblLowerLevelUnFinSFTotal.Name = "_lblLowerLevelUnFinSFTotal";
            this._lblLowerLevelUnFinSFTotal.Size = new System.Drawing.Size(63, 16);
            this._lblLowerLevelUnFinSFTotal.TabIndex = 6;
            this._lblLowerLevelUnFinSFTotal.Text = "0";
            this._lblLowerLevelUnFinSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblLowerLevelFinSFTotal
            // 
            this._lblLowerLevelFinSFTotal.Location = new System.Drawing.Point(227, 6);
            this._lblLowerLevelFinSFTotal.Name = "_lblLowerLevelFinSFTotal";
            this._lblLowerLevelFinSFTotal.Size = new System.Drawing.Size(63, 16);
            this._lblLowerLevelFinSFTotal.TabIndex = 4;
            this._lblLowerLevelFinSFTotal.Text = "0";
            this._lblLowerLevelFinSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblLowerLevelPctFin
            // 
            this._lblLowerLevelPctFin.AutoSize = true;
            this._lblLowerLevelPctFin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLowerLevelPctFin.Location = new System.Drawing.Point(92, 34);
            this._lblLowerLevelPctFin.Name = "_lblLowerLevelPctFin";
            this._lblLowerLevelPctFin.Size = new System.Drawing.Size(84, 13);
            this._lblLowerLevelPctFin.TabIndex = 3;
            this._lblLowerLevelPctFin.Text = "Percent finished";
            // 
            // _spnLowerLevelPctFin
            // 
            this._spnLowerLevelPctFin.Increment = 1;
            this._spnLowerLevelPctFin.Location = new System.Drawing.Point(23, 30);
            this._spnLowerLevelPctFin.Name = "_spnLowerLevelPctFin";
            this._spnLowerLevelPctFin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLowerLevelPctFin.Size = new System.Drawing.Size(63, 23);
            this._spnLowerLevelPctFin.TabIndex = 2;
            this._spnLowerLevelPctFin.UseCommas = true;
            this._spnLowerLevelPctFin.Value = 100;
            this._spnLowerLevelPctFin.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLowerLevelPctFin_Spinner2ValueChanged);
            // 
            // _lblLowerLevelTotalSF
            // 
            this._lblLowerLevelTotalSF.AutoSize = true;
            this._lblLowerLevelTotalSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLowerLevelTotalSF.Location = new System.Drawing.Point(92, 8);
            this._lblLowerLevelTotalSF.Name = "_lblLowerLevelTotalSF";
            this._lblLowerLevelTotalSF.Size = new System.Drawing.Size(61, 13);
            this._lblLowerLevelTotalSF.TabIndex = 1;
            this._lblLowerLevelTotalSF.Text = "Total sq.ft.";
            // 
            // _spnLowerLevelTotalSF
            // 
            this._spnLowerLevelTotalSF.Increment = 1;
            this._spnLowerLevelTotalSF.Location = new System.Drawing.Point(23, 4);
            this._spnLowerLevelTotalSF.MaxLength = 6;
            this._spnLowerLevelTotalSF.MaxValue = 999999;
            this._spnLowerLevelTotalSF.Name = "_spnLowerLevelTotalSF";
            this._spnLowerLevelTotalSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLowerLevelTotalSF.Size = new System.Drawing.Size(63, 23);
            this._spnLowerLevelTotalSF.TabIndex = 0;
            this._spnLowerLevelTotalSF.UseCommas = true;
            this._spnLowerLevelTotalSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLowerLevelTotalSF_Spinner2ValueChanged);
            // 
            // _pnlUpperLevel
            // 
            this._pnlUpperLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlUpperLevel.Controls.Add(this._pnlUpperLevelControls);
            this._pnlUpperLevel.Controls.Add(this._lblUpperLevel);
            this._pnlUpperLevel.Location = new System.Drawing.Point(10, 572);
            this._pnlUpperLevel.Name = "_pnlUpperLevel";
            this._pnlUpperLevel.Size = new System.Drawing.Size(547, 58);
            this._pnlUpperLevel.TabIndex = 7;
            // 
            // _pnlUpperLevelControls
            // 
            this._pnlUpperLevelControls.Controls.Add(this._lblUpperLevelFinSF);
            this._pnlUpperLevelControls.Controls.Add(this._spnUpperLevelFinSF);
            this._pnlUpperLevelControls.Location = new System.Drawing.Point(8, 27);
            this._pnlUpperLevelControls.Name = "_pnlUpperLevelControls";
            this._pnlUpperLevelControls.Size = new System.Drawing.Size(534, 29);
            this._pnlUpperLevelControls.TabIndex = 7;
            // 
            // _lblUpperLevelFinSF
            // 
            this._lblUpperLevelFinSF.AutoSize = true;
            this._lblUpperLevelFinSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblUpperLevelFinSF.Location = new System.Drawing.Point(92, 8);
            this._lblUpperLevelFinSF.Name = "_lblUpperLevelFinSF";
            this._lblUpperLevelFinSF.Size = new System.Drawing.Size(76, 13);
            this._lblUpperLevelFinSF.TabIndex = 1;
            this._lblUpperLevelFinSF.Text = "Finished sq.ft.";
            // 
            // _spnUpperLevelFinSF
            // 
            this._spnUpperLevelFinSF.Increment = 1;
            this._spnUpperLevelFinSF.Location = new System.Drawing.Point(23, 4);
            this._spnUpperLevelFinSF.MaxLength = 6;
            this._spnUpperLevelFinSF.MaxValue = 999999;
            this._spnUpperLevelFinSF.Name = "_spnUpperLevelFinSF";
            this._spnUpperLevelFinSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnUpperLevelFinSF.Size = new System.Drawing.Size(63, 23);
            this._spnUpperLevelFinSF.TabIndex = 0;
            this._spnUpperLevelFinSF.UseCommas = true;
            this._spnUpperLevelFinSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnUpperLevelFinSF_Spinner2ValueChanged);
            // 
            // _lblUpperLevel
            // 
            this._lblUpperLevel.AutoSize = true;
            this._lblUpperLevel.Location = new System.Drawing.Point(5, 8);
            this._lblUpperLevel.Name = "_lblUpperLevel";
            this._lblUpperLevel.Size = new System.Drawing.Size(64, 13);
            this._lblUpperLevel.TabIndex = 1;
            this._lblUpperLevel.Text = "Upper Level";
            // 
            // _pnlLevel2
            // 
            this._pnlLevel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlLevel2.Controls.Add(this._pnlLevel2Controls);
            this._pnlLevel2.Controls.Add(this._cbLevel2);
            this._pnlLevel2.Location = new System.Drawing.Point(10, 321);
            this._pnlLevel2.Name = "_pnlLevel2";
            this._pnlLevel2.Size = new System.Drawing.Size(547, 58);
            this._pnlLevel2.TabIndex = 2;
            // 
            // _pnlLevel2Controls
            // 
            this._pnlLevel2Controls.Controls.Add(this._lblLevel2PctGround);
            this._pnlLevel2Controls.Controls.Add(this._spnLevel2PctGround);
            this._pnlLevel2Controls.Controls.Add(this._lblLevel2FinSF);
            this._pnlLevel2Controls.Controls.Add(this._spnLevel2FinSF);
            this._pnlLevel2Controls.Location = new System.Drawing.Point(8, 27);
            this._pnlLevel2Controls.Name = "_pnlLevel2Controls";
            this._pnlLevel2Controls.Size = new System.Drawing.Size(534, 29);
            this._pnlLevel2Controls.TabIndex = 6;
            // 
            // _lblLevel2PctGround
            // 
            this._lblLevel2PctGround.AutoSize = true;
            this._lblLevel2PctGround.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLevel2PctGround.Location = new System.Drawing.Point(296, 8);
            this._lblLevel2PctGround.Name = "_lblLevel2PctGround";
            this._lblLevel2PctGround.Size = new System.Drawing.Size(119, 13);
            this._lblLevel2PctGround.TabIndex = 3;
            this._lblLevel2PctGround.Text = "Percent of ground level";
            // 
            // _spnLevel2PctGround
            // 
            this._spnLevel2PctGround.Increment = 1;
            this._spnLevel2PctGround.Location = new System.Drawing.Point(227, 4);
            this._spnLevel2PctGround.MaxLength = 6;
            this._spnLevel2PctGround.MaxValue = 999999;
            this._spnLevel2PctGround.Name = "_spnLevel2PctGround";
            this._spnLevel2PctGround.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLevel2PctGround.Size = new System.Drawing.Size(63, 23);
            this._spnLevel2PctGround.TabIndex = 2;
            this._spnLevel2PctGround.UseCommas = true;
            this._spnLevel2PctGround.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLevel2PctGround_Spinner2ValueChanged);
            // 
            // _lblLevel2FinSF
            // 
            this._lblLevel2FinSF.AutoSize = true;
            this._lblLevel2FinSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLevel2FinSF.Location = new System.Drawing.Point(92, 8);
            this._lblLevel2FinSF.Name = "_lblLevel2FinSF";
            this._lblLevel2FinSF.Size = new System.Drawing.Size(76, 13);
            this._lblLevel2FinSF.TabIndex = 1;
            this._lblLevel2FinSF.Text = "Finished sq.ft.";
            // 
            // _spnLevel2FinSF
            // 
            this._spnLevel2FinSF.Increment = 1;
            this._spnLevel2FinSF.Location = new System.Drawing.Point(23, 4);
            this._spnLevel2FinSF.MaxLength = 6;
            this._spnLevel2FinSF.MaxValue = 999999;
            this._spnLevel2FinSF.Name = "_spnLevel2FinSF";
            this._spnLevel2FinSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLevel2FinSF.Size = new System.Drawing.Size(63, 23);
            this._spnLevel2FinSF.TabIndex = 0;
            this._spnLevel2FinSF.UseCommas = true;
            this._spnLevel2FinSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLevel2FinSF_Spinner2ValueChanged);
            // 
            // _cbLevel2
            // 
            this._cbLevel2.AutoSize = true;
            this._cbLevel2.Location = new System.Drawing.Point(3, 6);
            this._cbLevel2.Name = "_cbLevel2";
            this._cbLevel2.Size = new System.Drawing.Size(98, 17);
            this._cbLevel2.TabIndex = 5;
            this._cbLevel2.Text = "Include Level 2";
            this._cbLevel2.UseVisualStyleBackColor = true;
            this._cbLevel2.CheckedChanged += new System.EventHandler(this._cbLevel2_CheckedChanged);
            // 
            // _pnlLevel4
            // 
            this._pnlLevel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._pnlLevel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlLevel4.Controls.Add(this._cbLevel4);
            this._pnlLevel4.Controls.Add(this._pnlLevel4Controls);
            this._pnlLevel4.Location = new System.Drawing.Point(10, 193);
            this._pnlLevel4.Name = "_pnlLevel4";
            this._pnlLevel4.Size = new System.Drawing.Size(547, 58);
            this._pnlLevel4.TabIndex = 4;
            // 
            // _cbLevel4
            // 
            this._cbLevel4.AutoSize = true;
            this._cbLevel4.Location = new System.Drawing.Point(3, 6);
            this._cbLevel4.Name = "_cbLevel4";
            this._cbLevel4.Size = new System.Drawing.Size(98, 17);
            this._cbLevel4.TabIndex = 0;
            this._cbLevel4.Text = "Include Level 4";
            this._cbLevel4.UseVisualStyleBackColor = true;
            this._cbLevel4.CheckedChanged += new System.EventHandler(this._cbLevel4_CheckedChanged);
            // 
            // _pnlLevel4Controls
            // 
            this._pnlLevel4Controls.Controls.Add(this._lblLevel4PctGround);
            this._pnlLevel4Controls.Controls.Add(this._spnLevel4PctGround);
            this._pnlLevel4Controls.Controls.Add(this._lblLevel4FinSF);
            this._pnlLevel4Controls.Controls.Add(this._spnLevel4FinSF);
            this._pnlLevel4Controls.Location = new System.Drawing.Point(8, 27);
            this._pnlLevel4Controls.Name = "_pnlLevel4Controls";
            this._pnlLevel4Controls.Size = new System.Drawing.Size(534, 29);
            this._pnlLevel4Controls.TabIndex = 1;
            // 
            // _lblLevel4PctGround
            // 
            this._lblLevel4PctGround.AutoSize = true;
            this._lblLevel4PctGround.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLevel4PctGround.Location = new System.Drawing.Point(296, 8);
            this._lblLevel4PctGround.Name = "_lblLevel4PctGround";
            this._lblLevel4PctGround.Size = new System.Drawing.Size(119, 13);
            this._lblLevel4PctGround.TabIndex = 3;
            this._lblLevel4PctGround.Text = "Percent of ground level";
            // 
            // _spnLevel4PctGround
            // 
            this._spnLevel4PctGround.Increment = 1;
            this._spnLevel4PctGround.Location = new System.Drawing.Point(227, 4);
            this._spnLevel4PctGround.MaxLength = 6;
            this._spnLevel4PctGround.MaxValue = 999999;
            this._spnLevel4PctGround.Name = "_spnLevel4PctGround";
            this._spnLevel4PctGround.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLevel4PctGround.Size = new System.Drawing.Size(63, 23);
            this._spnLevel4PctGround.TabIndex = 2;
            this._spnLevel4PctGround.UseCommas = true;
            this._spnLevel4PctGround.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLevel4PctGround_Spinner2ValueChanged);
            // 
            // _lblLevel4FinSF
            // 
            this._lblLevel4FinSF.AutoSize = true;
            this._lblLevel4FinSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLevel4FinSF.Location = new System.Drawing.Point(92, 8);
            this._lblLevel4FinSF.Name = "_lblLevel4FinSF";
            this._lblLevel4FinSF.Size = new System.Drawing.Size(76, 13);
            this._lblLevel4FinSF.TabIndex = 1;
            this._lblLevel4FinSF.Text = "Finished sq.ft.";
            // 
            // _spnLevel4FinSF
            // 
            this._spnLevel4FinSF.Increment = 1;
            this._spnLevel4FinSF.Location = new System.Drawing.Point(23, 4);
            this._spnLevel4FinSF.MaxLength = 6;
            this._spnLevel4FinSF.MaxValue = 999999;
            this._spnLevel4FinSF.Name = "_spnLevel4FinSF";
            this._spnLevel4FinSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLevel4FinSF.Size = new System.Drawing.Size(63, 23);
            this._spnLevel4FinSF.TabIndex = 0;
            this._spnLevel4FinSF.UseCommas = true;
            this._spnLevel4FinSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLevel4FinSF_Spinner2ValueChanged);
            // 
            // _pnlLevel3
            // 
            this._pnlLevel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlLevel3.Controls.Add(this._pnlLevel3Controls);
            this._pnlLevel3.Controls.Add(this._cbLevel3);
            this._pnlLevel3.Location = new System.Drawing.Point(10, 257);
            this._pnlLevel3.Name = "_pnlLevel3";
            this._pnlLevel3.Size = new System.Drawing.Size(547, 58);
            this._pnlLevel3.TabIndex = 3;
            // 
            // _pnlLevel3Controls
            // 
            this._pnlLevel3Controls.Controls.Add(this._lblLevel3PctGround);
            this._pnlLevel3Controls.Controls.Add(this._spnLevel3PctGround);
            this._pnlLevel3Controls.Controls.Add(this._lblLevel3FinSF);
            this._pnlLevel3Controls.Controls.Add(this._spnLevel3FinSF);
            this._pnlLevel3Controls.Location = new System.Drawing.Point(8, 27);
            this._pnlLevel3Controls.Name = "_pnlLevel3Controls";
            this._pnlLevel3Controls.Size = new System.Drawing.Size(534, 29);
            this._pnlLevel3Controls.TabIndex = 2;
            // 
            // _lblLevel3PctGround
            // 
            this._lblLevel3PctGround.AutoSize = true;
            this._lblLevel3PctGround.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLevel3PctGround.Location = new System.Drawing.Point(296, 8);
            this._lblLevel3PctGround.Name = "_lblLevel3PctGround";
            this._lblLevel3PctGround.Size = new System.Drawing.Size(119, 13);
            this._lblLevel3PctGround.TabIndex = 3;
            this._lblLevel3PctGround.Text = "Percent of ground level";
            // 
            // _spnLevel3PctGround
            // 
            this._spnLevel3PctGround.Increment = 1;
            this._spnLevel3PctGround.Location = new System.Drawing.Point(227, 4);
            this._spnLevel3PctGround.MaxLength = 6;
            this._spnLevel3PctGround.MaxValue = 999999;
            this._spnLevel3PctGround.Name = "_spnLevel3PctGround";
            this._spnLevel3PctGround.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLevel3PctGround.Size = new System.Drawing.Size(63, 23);
            this._spnLevel3PctGround.TabIndex = 2;
            this._spnLevel3PctGround.UseCommas = true;
            this._spnLevel3PctGround.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLevel3PctGround_Spinner2ValueChanged);
            // 
            // _lblLevel3FinSF
            // 
            this._lblLevel3FinSF.AutoSize = true;
            this._lblLevel3FinSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLevel3FinSF.Location = new System.Drawing.Point(92, 8);
            this._lblLevel3FinSF.Name = "_lblLevel3FinSF";
            this._lblLevel3FinSF.Size = new System.Drawing.Size(76, 13);
            this._lblLevel3FinSF.TabIndex = 1;
            this._lblLevel3FinSF.Text = "Finished sq.ft.";
            // 
            // _spnLevel3FinSF
            // 
            this._spnLevel3FinSF.Increment = 1;
            this._spnLevel3FinSF.Location = new System.Drawing.Point(23, 4);
            this._spnLevel3FinSF.MaxLength = 6;
            this._spnLevel3FinSF.MaxValue = 999999;
            this._spnLevel3FinSF.Name = "_spnLevel3FinSF";
            this._spnLevel3FinSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnLevel3FinSF.Size = new System.Drawing.Size(63, 23);
            this._spnLevel3FinSF.TabIndex = 0;
            this._spnLevel3FinSF.UseCommas = true;
            this._spnLevel3FinSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnLevel3FinSF_Spinner2ValueChanged);
            // 
            // _cbLevel3
            // 
            this._cbLevel3.AutoSize = true;
            this._cbLevel3.Location = new System.Drawing.Point(3, 6);
            this._cbLevel3.Name = "_cbLevel3";
            this._cbLevel3.Size = new System.Drawing.Size(98, 17);
            this._cbLevel3.TabIndex = 1;
            this._cbLevel3.Text = "Include Level 3";
            this._cbLevel3.UseVisualStyleBackColor = true;
            this._cbLevel3.CheckedChanged += new System.EventHandler(this._cbLevel3_CheckedChanged);
            // 
            // _gbSpecialtyLayouts
            // 
            this._gbSpecialtyLayouts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._gbSpecialtyLayouts.Controls.Add(this._cbSplitLevel);
            this._gbSpecialtyLayouts.Controls.Add(this._cbBiLevel);
            this._gbSpecialtyLayouts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gbSpecialtyLayouts.Location = new System.Drawing.Point(10, 23);
            this._gbSpecialtyLayouts.Name = "_gbSpecialtyLayouts";
            this._gbSpecialtyLayouts.Size = new System.Drawing.Size(547, 71);
            this._gbSpecialtyLayouts.TabIndex = 0;
            this._gbSpecialtyLayouts.TabStop = false;
            this._gbSpecialtyLayouts.Text = "Specialty Layouts";
            // 
            // _cbSplitLevel
            // 
            this._cbSplitLevel.AutoSize = true;
            this._cbSplitLevel.Location = new System.Drawing.Point(5, 43);
            this._cbSplitLevel.Name = "_cbSplitLevel";
            this._cbSplitLevel.Size = new System.Drawing.Size(175, 17);
            this._cbSplitLevel.TabIndex = 1;
            this._cbSplitLevel.Text = "Structure has Split Level layout";
            this._cbSplitLevel.UseVisualStyleBackColor = true;
            this._cbSplitLevel.CheckedChanged += new System.EventHandler(this._cbSplitLevel_CheckedChanged);
            // 
            // _cbBiLevel
            // 
            this._cbBiLevel.AutoSize = true;
            this._cbBiLevel.Location = new System.Drawing.Point(5, 20);
            this._cbBiLevel.Name = "_cbBiLevel";
            this._cbBiLevel.Size = new System.Drawing.Size(240, 17);
            this._cbBiLevel.TabIndex = 0;
            this._cbBiLevel.Text = "Structure has Bi-Level (Raised Ranch) layout";
            this._cbBiLevel.UseVisualStyleBackColor = true;
            this._cbBiLevel.CheckedChanged += new System.EventHandler(this._cbBiLevel_CheckedChanged);
            // 
            // _pnlGroundLevelBorder
            // 
            this._pnlGroundLevelBorder.BackColor = System.Drawing.SystemColors.ControlText;
            this._pnlGroundLevelBorder.Controls.Add(this._pnlGroundLevel);
            this._pnlGroundLevelBorder.Location = new System.Drawing.Point(8, 385);
            this._pnlGroundLevelBorder.Name = "_pnlGroundLevelBorder";
            this._pnlGroundLevelBorder.Padding = new System.Windows.Forms.Padding(2);
            this._pnlGroundLevelBorder.Size = new System.Drawing.Size(551, 62);
            this._pnlGroundLevelBorder.TabIndex = 1;
            // 
            // _pnlGroundLevel
            // 
            this._pnlGroundLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._pnlGroundLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlGroundLevel.Controls.Add(this._lblGroundLevel);
            this._pnlGroundLevel.Controls.Add(this._pnlGroundControls);
            this._pnlGroundLevel.Location = new System.Drawing.Point(2, 2);
            this._pnlGroundLevel.Name = "_pnlGroundLevel";
            this._pnlGroundLevel.Size = new System.Drawing.Size(547, 58);
            this._pnlGroundLevel.TabIndex = 0;
            // 
            // _lblGroundLevel
            // 
            this._lblGroundLevel.AutoSize = true;
            this._lblGroundLevel.Location = new System.Drawing.Point(5, 8);
            this._lblGroundLevel.Name = "_lblGroundLevel";
            this._lblGroundLevel.Size = new System.Drawing.Size(86, 13);
            this._lblGroundLevel.TabIndex = 6;
            this._lblGroundLevel.Text = "Level 1 (ground)";
            // 
            // _pnlGroundControls
            // 
            this._pnlGroundControls.Controls.Add(this._lblGroundFinSF);
            this._pnlGroundControls.Controls.Add(this._spnGroundFinSF);
            this._pnlGroundControls.Location = new System.Drawing.Point(8, 27);
            this._pnlGroundControls.Name = "_pnlGroundControls";
            this._pnlGroundControls.Size = new System.Drawing.Size(534, 29);
            this._pnlGroundControls.TabIndex = 0;
            // 
            // _lblGroundFinSF
            // 
            this._lblGroundFinSF.AutoSize = true;
            this._lblGroundFinSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblGroundFinSF.Location = new System.Drawing.Point(92, 8);
            this._lblGroundFinSF.Name = "_lblGroundFinSF";
            this._lblGroundFinSF.Size = new System.Drawing.Size(76, 13);
            this._lblGroundFinSF.TabIndex = 1;
            this._lblGroundFinSF.Text = "Finished sq.ft.";
            // 
            // _spnGroundFinSF
            // 
            this._spnGroundFinSF.Increment = 1;
            this._spnGroundFinSF.Location = new System.Drawing.Point(23, 4);
            this._spnGroundFinSF.MaxLength = 6;
            this._spnGroundFinSF.MaxValue = 999999;
            this._spnGroundFinSF.Name = "_spnGroundFinSF";
            this._spnGroundFinSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnGroundFinSF.Size = new System.Drawing.Size(63, 23);
            this._spnGroundFinSF.TabIndex = 0;
            this._spnGroundFinSF.UseCommas = true;
            this._spnGroundFinSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnGroundFinSF_Spinner2ValueChanged);
            this._spnGroundFinSF.Leave += new System.EventHandler(this._spnGroundFinSF_Leave);
            // 
            // _pnlBasement
            // 
            this._pnlBasement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlBasement.Controls.Add(this._cbBasement);
            this._pnlBasement.Controls.Add(this._pnlBasementControls);
            this._pnlBasement.Location = new System.Drawing.Point(10, 453);
            this._pnlBasement.Name = "_pnlBasement";
            this._pnlBasement.Size = new System.Drawing.Size(547, 113);
            this._pnlBasement.TabIndex = 6;
            // 
            // _cbBasement
            // 
            this._cbBasement.AutoSize = true;
            this._cbBasement.Location = new System.Drawing.Point(3, 6);
            this._cbBasement.Name = "_cbBasement";
            this._cbBasement.Size = new System.Drawing.Size(111, 17);
            this._cbBasement.TabIndex = 0;
            this._cbBasement.Text = "Include basement";
            this._cbBasement.UseVisualStyleBackColor = true;
            this._cbBasement.CheckedChanged += new System.EventHandler(this._cbBasement_CheckedChanged);
            // 
            // _pnlBasementControls
            // 
            this._pnlBasementControls.Controls.Add(this._lblPctShallowBsmt);
            this._pnlBasementControls.Controls.Add(this._lblPctShallowBsmtTotal);
            this._pnlBasementControls.Controls.Add(this._lblPctFullBsmt);
            this._pnlBasementControls.Controls.Add(this._spnPctFullBsmt);
            this._pnlBasementControls.Controls.Add(this._lblBsmtUnFinSF);
            this._pnlBasementControls.Controls.Add(this._lblBsmtFinSF);
            this._pnlBasementControls.Controls.Add(this._lblBsmtUnFinSFTotal);
            this._pnlBasementControls.Controls.Add(this._lblBsmtFinSFTotal);
            this._pnlBasementControls.Controls.Add(this._lblBsmtPctFin);
            this._pnlBasementControls.Controls.Add(this._spnBsmtPctFin);
            this._pnlBasementControls.Controls.Add(this._lblBsmtTotalSF);
            this._pnlBasementControls.Controls.Add(this._spnBsmtTotalSF);
            this._pnlBasementControls.Location = new System.Drawing.Point(8, 27);
            this._pnlBasementControls.Name = "_pnlBasementControls";
            this._pnlBasementControls.Size = new System.Drawing.Size(534, 84);
            this._pnlBasementControls.TabIndex = 0;
            // 
            // _lblPctShallowBsmt
            // 
            this._lblPctShallowBsmt.Location = new System.Drawing.Point(296, 4);
            this._lblPctShallowBsmt.Name = "_lblPctShallowBsmt";
            this._lblPctShallowBsmt.Size = new System.Drawing.Size(234, 26);
            this._lblPctShallowBsmt.TabIndex = 7;
            this._lblPctShallowBsmt.Text = "Percent basement shallow height";
            this._lblPctShallowBsmt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblPctShallowBsmtTotal
            // 
            this._lblPctShallowBsmtTotal.Location = new System.Drawing.Point(260, 6);
            this._lblPctShallowBsmtTotal.Name = "_lblPctShallowBsmtTotal";
            this._lblPctShallowBsmtTotal.Size = new System.Drawing.Size(30, 16);
            this._lblPctShallowBsmtTotal.TabIndex = 6;
            this._lblPctShallowBsmtTotal.Text = "0";
            this._lblPctShallowBsmtTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblPctFullBsmt
            // 
            this._lblPctFullBsmt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPctFullBsmt.Location = new System.Drawing.Point(92, -1);
            this._lblPctFullBsmt.Name = "_lblPctFullBsmt";
            this._lblPctFullBsmt.Size = new System.Drawing.Size(162, 26);
            this._lblPctFullBsmt.TabIndex = 1;
            this._lblPctFullBsmt.Text = "Percent basement full height";
            this._lblPctFullBsmt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _spnPctFullBsmt
            // 
            this._spnPctFullBsmt.Increment = 1;
            this._spnPctFullBsmt.Location = new System.Drawing.Point(23, 4);
            this._spnPctFullBsmt.Name = "_spnPctFullBsmt";
            this._spnPctFullBsmt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnPctFullBsmt.Size = new System.Drawing.Size(63, 23);
            this._spnPctFullBsmt.TabIndex = 0;
            this._spnPctFullBsmt.UseCommas = true;
            this._spnPctFullBsmt.Value = 100;
            this._spnPctFullBsmt.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnPctFullBsmt_Spinner2ValueChanged);
            // 
            // _lblBsmtUnFinSF
            // 
            this._lblBsmtUnFinSF.AutoSize = true;
            this._lblBsmtUnFinSF.Location = new System.Drawing.Point(296, 60);
            this._lblBsmtUnFinSF.Name = "_lblBsmtUnFinSF";
            this._lblBsmtUnFinSF.Size = new System.Drawing.Size(87, 13);
            this._lblBsmtUnFinSF.TabIndex = 11;
            this._lblBsmtUnFinSF.Text = "Unfinished sq.ft.";
            this._lblBsmtUnFinSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblBsmtFinSF
            // 
            this._lblBsmtFinSF.AutoSize = true;
            this._lblBsmtFinSF.Location = new System.Drawing.Point(296, 34);
            this._lblBsmtFinSF.Name = "_lblBsmtFinSF";
            this._lblBsmtFinSF.Size = new System.Drawing.Size(76, 13);
            this._lblBsmtFinSF.TabIndex = 9;
            this._lblBsmtFinSF.Text = "Finished sq.ft.";
            this._lblBsmtFinSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblBsmtUnFinSFTotal
            // 
            this._lblBsmtUnFinSFTotal.Location = new System.Drawing.Point(227, 58);
            this._lblBsmtUnFinSFTotal.Name = "_lblBsmtUnFinSFTotal";
            this._lblBsmtUnFinSFTotal.Size = new System.Drawing.Size(63, 16);
            this._lblBsmtUnFinSFTotal.TabIndex = 10;
            this._lblBsmtUnFinSFTotal.Text = "0";
            this._lblBsmtUnFinSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblBsmtFinSFTotal
            // 
            this._lblBsmtFinSFTotal.Location = new System.Drawing.Point(227, 32);
            this._lblBsmtFinSFTotal.Name = "_lblBsmtFinSFTotal";
            this._lblBsmtFinSFTotal.Size = new System.Drawing.Size(63, 16);
            this._lblBsmtFinSFTotal.TabIndex = 8;
            this._lblBsmtFinSFTotal.Text = "0";
            this._lblBsmtFinSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblBsmtPctFin
            // 
            this._lblBsmtPctFin.AutoSize = true;
            this._lblBsmtPctFin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBsmtPctFin.Location = new System.Drawing.Point(92, 60);
            this._lblBsmtPctFin.Name = "_lblBsmtPctFin";
            this._lblBsmtPctFin.Size = new System.Drawing.Size(84, 13);
            this._lblBsmtPctFin.TabIndex = 5;
            this._lblBsmtPctFin.Text = "Percent finished";
            // 
            // _spnBsmtPctFin
            // 
            this._spnBsmtPctFin.Increment = 1;
            this._spnBsmtPctFin.Location = new System.Drawing.Point(23, 56);
            this._spnBsmtPctFin.Name = "_spnBsmtPctFin";
            this._spnBsmtPctFin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnBsmtPctFin.Size = new System.Drawing.Size(63, 23);
            this._spnBsmtPctFin.TabIndex = 4;
            this._spnBsmtPctFin.UseCommas = true;
            this._spnBsmtPctFin.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnBsmtPctFin_Spinner2ValueChanged);
            // 
            // _lblBsmtTotalSF
            // 
            this._lblBsmtTotalSF.AutoSize = true;
            this._lblBsmtTotalSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblBsmtTotalSF.Location = new System.Drawing.Point(92, 34);
            this._lblBsmtTotalSF.Name = "_lblBsmtTotalSF";
            this._lblBsmtTotalSF.Size = new System.Drawing.Size(61, 13);
            this._lblBsmtTotalSF.TabIndex = 3;
            this._lblBsmtTotalSF.Text = "Total sq.ft.";
            // 
            // _spnBsmtTotalSF
            // 
            this._spnBsmtTotalSF.Increment = 1;
            this._spnBsmtTotalSF.Location = new System.Drawing.Point(23, 30);
            this._spnBsmtTotalSF.MaxLength = 6;
            this._spnBsmtTotalSF.MaxValue = 999999;
            this._spnBsmtTotalSF.Name = "_spnBsmtTotalSF";
            this._spnBsmtTotalSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnBsmtTotalSF.Size = new System.Drawing.Size(63, 23);
            this._spnBsmtTotalSF.TabIndex = 2;
            this._spnBsmtTotalSF.UseCommas = true;
            this._spnBsmtTotalSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnBsmtTotalSF_Spinner2ValueChanged);
            // 
            // _pnlAttic
            // 
            this._pnlAttic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._pnlAttic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlAttic.Controls.Add(this._cbAttic);
            this._pnlAttic.Controls.Add(this._pnlAtticControls);
            this._pnlAttic.Location = new System.Drawing.Point(10, 100);
            this._pnlAttic.Name = "_pnlAttic";
            this._pnlAttic.Size = new System.Drawing.Size(547, 87);
            this._pnlAttic.TabIndex = 5;
            // 
            // _cbAttic
            // 
            this._cbAttic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._cbAttic.Location = new System.Drawing.Point(3, 6);
            this._cbAttic.Name = "_cbAttic";
            this._cbAttic.Size = new System.Drawing.Size(535, 17);
            this._cbAttic.TabIndex = 1;
            this._cbAttic.Text = "Include attic  (not applicable if structure has 4 levels)\r\n";
            this._cbAttic.UseVisualStyleBackColor = false;
            this._cbAttic.CheckedChanged += new System.EventHandler(this._cbAttic_CheckedChanged);
            // 
            // _pnlAtticControls
            // 
            this._pnlAtticControls.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this._pnlAtticControls.Controls.Add(this._lblAtticUnFinSFTotal);
            this._pnlAtticControls.Controls.Add(this._lblAtticFinSFTotal);
            this._pnlAtticControls.Controls.Add(this._lblAtticUnFinSF);
            this._pnlAtticControls.Controls.Add(this._lblAtticFinSF);
            this._pnlAtticControls.Controls.Add(this._lblAtticPctFin);
            this._pnlAtticControls.Controls.Add(this._spnAtticPctFin);
            this._pnlAtticControls.Controls.Add(this._lblAtticTotalSF);
            this._pnlAtticControls.Controls.Add(this._spnAtticTotalSF);
            this._pnlAtticControls.Location = new System.Drawing.Point(8, 27);
            this._pnlAtticControls.Name = "_pnlAtticControls";
            this._pnlAtticControls.Size = new System.Drawing.Size(534, 58);
            this._pnlAtticControls.TabIndex = 3;
            // 
            // _lblAtticUnFinSFTotal
            // 
            this._lblAtticUnFinSFTotal.Location = new System.Drawing.Point(227, 32);
            this._lblAtticUnFinSFTotal.Name = "_lblAtticUnFinSFTotal";
            this._lblAtticUnFinSFTotal.Size = new System.Drawing.Size(63, 16);
            this._lblAtticUnFinSFTotal.TabIndex = 10;
            this._lblAtticUnFinSFTotal.Text = "0";
            this._lblAtticUnFinSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblAtticFinSFTotal
            // 
            this._lblAtticFinSFTotal.Location = new System.Drawing.Point(227, 6);
            this._lblAtticFinSFTotal.Name = "_lblAtticFinSFTotal";
            this._lblAtticFinSFTotal.Size = new System.Drawing.Size(63, 16);
            this._lblAtticFinSFTotal.TabIndex = 9;
            this._lblAtticFinSFTotal.Text = "0";
            this._lblAtticFinSFTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblAtticUnFinSF
            // 
            this._lblAtticUnFinSF.AutoSize = true;
            this._lblAtticUnFinSF.Location = new System.Drawing.Point(296, 34);
            this._lblAtticUnFinSF.Name = "_lblAtticUnFinSF";
            this._lblAtticUnFinSF.Size = new System.Drawing.Size(87, 13);
            this._lblAtticUnFinSF.TabIndex = 8;
            this._lblAtticUnFinSF.Text = "Unfinished sq.ft.";
            this._lblAtticUnFinSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblAtticFinSF
            // 
            this._lblAtticFinSF.AutoSize = true;
            this._lblAtticFinSF.Location = new System.Drawing.Point(296, 8);
            this._lblAtticFinSF.Name = "_lblAtticFinSF";
            this._lblAtticFinSF.Size = new System.Drawing.Size(76, 13);
            this._lblAtticFinSF.TabIndex = 7;
            this._lblAtticFinSF.Text = "Finished sq.ft.";
            this._lblAtticFinSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblAtticPctFin
            // 
            this._lblAtticPctFin.AutoSize = true;
            this._lblAtticPctFin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAtticPctFin.Location = new System.Drawing.Point(92, 34);
            this._lblAtticPctFin.Name = "_lblAtticPctFin";
            this._lblAtticPctFin.Size = new System.Drawing.Size(84, 13);
            this._lblAtticPctFin.TabIndex = 6;
            this._lblAtticPctFin.Text = "Percent finished";
            // 
            // _spnAtticPctFin
            // 
            this._spnAtticPctFin.Increment = 1;
            this._spnAtticPctFin.Location = new System.Drawing.Point(23, 30);
            this._spnAtticPctFin.Name = "_spnAtticPctFin";
            this._spnAtticPctFin.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnAtticPctFin.Size = new System.Drawing.Size(63, 23);
            this._spnAtticPctFin.TabIndex = 5;
            this._spnAtticPctFin.UseCommas = true;
            this._spnAtticPctFin.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnAtticPctFin_Spinner2ValueChanged);
            // 
            // _lblAtticTotalSF
            // 
            this._lblAtticTotalSF.AutoSize = true;
            this._lblAtticTotalSF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAtticTotalSF.Location = new System.Drawing.Point(92, 8);
            this._lblAtticTotalSF.Name = "_lblAtticTotalSF";
            this._lblAtticTotalSF.Size = new System.Drawing.Size(61, 13);
            this._lblAtticTotalSF.TabIndex = 4;
            this._lblAtticTotalSF.Text = "Total sq.ft.";
            // 
            // _spnAtticTotalSF
            // 
            this._spnAtticTotalSF.Increment = 1;
            this._spnAtticTotalSF.Location = new System.Drawing.Point(23, 4);
            this._spnAtticTotalSF.MaxLength = 6;
            this._spnAtticTotalSF.MaxValue = 999999;
            this._spnAtticTotalSF.Name = "_spnAtticTotalSF";
            this._spnAtticTotalSF.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._spnAtticTotalSF.Size = new System.Drawing.Size(63, 23);
            this._spnAtticTotalSF.TabIndex = 2;
            this._spnAtticTotalSF.UseCommas = true;
            this._spnAtticTotalSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._spnAtticTotalSF_Spinner2ValueChanged);
            // 
            // _epGround
            // 
            this._epGround.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epGround.ContainerControl = this;
            // 
            // _epLevel2
            // 
            this._epLevel2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epLevel2.ContainerControl = this;
            // 
            // _epLevel3
            // 
            this._epLevel3.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epLevel3.ContainerControl = this;
            // 
            // _epBsmtSqFt
            // 
            this._epBsmtSqFt.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epBsmtSqFt.ContainerControl = this;
            // 
            // _epAttic
            // 
            this._epAttic.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epAttic.ContainerControl = this;
            // 
            // _btnClear
            // 
            this._btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnClear.AutoSize = true;
            this._btnClear.Location = new System.Drawing.Point(4, 466);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(83, 23);
            this._btnClear.TabIndex = 2;
            this._btnClear.Text = "Reset Fields";
            this._btnClear.UseVisualStyleBackColor = true;
            this._btnClear.Click += new System.EventHandler(this._btnClear_Click);
            // 
            // _epLevel4
            // 
            this._epLevel4.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epLevel4.ContainerControl = this;
            // 
            // _epUpperLevel
            // 
            this._epUpperLevel.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epUpperLevel.ContainerControl = this;
            // 
            // _epLowerLevel
            // 
            this._epLowerLevel.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epLowerLevel.ContainerControl = this;
            // 
            // _pnlMain
            // 
            this._pnlMain.AutoScroll = true;
            this._pnlMain.AutoSize = true;
            this._pnlMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlMain.Controls.Add(this._crdLevels);
            this._pnlMain.Location = new System.Drawing.Point(2, 208);
            this._pnlMain.MaximumSize = new System.Drawing.Size(592, 250);
            this._pnlMain.MinimumSize = new System.Drawing.Size(592, 250);
            this._pnlMain.Name = "_pnlMain";
            this._pnlMain.Size = new System.Drawing.Size(592, 250);
            this._pnlMain.TabIndex = 4;
            // 
            // ResSFDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 505);
            this.Controls.Add(this._pnlMain);
            this.Controls.Add(this._btnClear);
            this.Controls.Add(this._pnlButtons);
            this.Controls.Add(this._pnlFinishedSFTotals);
            this.Controls.Add(this._pbSquareFootageDetailImage);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResSFDetail";
            this.Text = "Square Footage Detail";
            ((System.ComponentModel.ISupportInitialize)(this._pbSquareFootageDetailImage)).EndInit();
            this._pnlFinishedSFTotals.ResumeLayout(false);
            this._pnlFinishedSFTotals.PerformLayout();
            this._pnlButtons.ResumeLayout(false);
            this._crdLevels.ResumeLayout(false);
            this._pnlLowerLevel.ResumeLayout(false);
            this._pnlLowerLevel.PerformLayout();
            this._pnlLowerLevelControls.ResumeLayout(false);
            this._pnlLowerLevelControls.PerformLayout();
            this._pnlUpperLevel.ResumeLayout(false);
            this._pnlUpperLevel.PerformLayout();
            this._pnlUpperLevelControls.ResumeLayout(false);
            this._pnlUpperLevelControls.PerformLayout();
            this._pnlLevel2.ResumeLayout(false);
            this._pnlLevel2.PerformLayout();
            this._pnlLevel2Controls.ResumeLayout(false);
            this._pnlLevel2Controls.PerformLayout();
            this._pnlLevel4.ResumeLayout(false);
            this._pnlLevel4.PerformLayout();
            this._pnlLevel4Controls.ResumeLayout(false);
            this._pnlLevel4Controls.PerformLayout();
            this._pnlLevel3.ResumeLayout(false);
            this._pnlLevel3.PerformLayout();
            this._pnlLevel3Controls.ResumeLayout(false);
            this._pnlLevel3Controls.PerformLayout();
            this._gbSpecialtyLayouts.ResumeLayout(false);
            this._gbSpecialtyLayouts.PerformLayout();
            this._pnlGroundLevelBorder.ResumeLayout(false);
            this._pnlGroundLevel.ResumeLayout(false);
            this._pnlGroundLevel.PerformLayout();
            this._pnlGroundControls.ResumeLayout(false);
            this._pnlGroundControls.PerformLayout();
            this._pnlBasement.ResumeLayout(false);
            this._pnlBasement.PerformLayout();
            this._pnlBasementControls.ResumeLayout(false);
            this._pnlBasementControls.PerformLayout();
            this._pnlAttic.ResumeLayout(false);
            this._pnlAtticControls.ResumeLayout(false);
            this._pnlAtticControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._epGround)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLevel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLevel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epBsmtSqFt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epAttic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLevel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epUpperLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epLowerLevel)).EndInit();
            this._pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Method: InitializeComponent()

        #endregion Component Designer generated code

        /// <summary>
        /// Designer container that owns the error providers.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PictureBox _pbSquareFootageDetailImage;
        private Panel _pnlFinishedSFTotals;
        private Label _lblSeparator;
        private Label _lblTotalFinishedSFTotal;
        private Label _lblBelowGradeFinishedSFTotal;
        private Label _lblAboveGradeFinishedSFTotal;
        private EmphasisLabel _lblTotalFinishedSF;
        private EmphasisLabel _lblBelowGradeFinishedSF;
        private EmphasisLabel _lblAboveGradeFinishedSF;
        private Panel _pnlButtons;
        private Button _btnCancel;
        private Button _btnSubmit;
        /// <summary>
        /// Card whose height AdjustLayout sets to the stacked panel height.
        /// </summary>
        private Card _crdLevels;
        private CheckBox _cbAttic;
        private Panel _pnlAtticControls;
        private Label _lblAtticTotalSF;
        private AsymSpinner2 _spnAtticTotalSF;
        private CheckBox _cbBasement;
        private Panel _pnlBasementControls;
        private Label _lblBsmtPctFin;
        private AsymSpinner2 _spnBsmtPctFin;
        private Label _lblBsmtTotalSF;
        private AsymSpinner2 _spnBsmtTotalSF;
        private Panel _pnlAttic;
        private Panel _pnlBasement;
        /// <summary>
        /// One error provider per validated spinner, aligned in Initialize and driven by SetErrors.
        /// </summary>
        private ErrorProvider _epGround;
        private ErrorProvider _epLevel2;
        private ErrorProvider _epLevel3;
        private ErrorProvider _epBsmtSqFt;
        private ErrorProvider _epAttic;
        private Button _btnClear;
        /// <summary>
        /// Dark-backed panel with 2-pixel padding that frames the ground-level panel.
        /// </summary>
        private Panel _pnlGroundLevelBorder;
        private NoFlickerGroupBox _gbSpecialtyLayouts;
        private Label _lblAtticPctFin;
        private AsymSpinner2 _spnAtticPctFin;
        private Label _lblAtticFinSFTotal;
        private Label _lblAtticUnFinSF;
        private Label _lblAtticFinSF;
        private Label _lblAtticUnFinSFTotal;
        private Label _lblBsmtUnFinSF;
        private Label _lblBsmtFinSF;
        private Label _lblBsmtUnFinSFTotal;
        private Label _lblBsmtFinSFTotal;
        private Panel _pnlLevel3;
        private Panel _pnlLevel4;
        private Panel _pnlLevel4Controls;
        private Panel _pnlLevel2;
        private Panel _pnlGroundLevel;
        private Label _lblGroundLevel;
        private Panel _pnlGroundControls;
        private Label _lblGroundFinSF;
        private AsymSpinner2 _spnGroundFinSF;
        private CheckBox _cbLevel2;
        private CheckBox _cbLevel4;
        private CheckBox _cbLevel3;
        private Panel _pnlUpperLevel;
        private Label _lblUpperLevel;
        private Panel _pnlLowerLevel;
        private Label _lblLowerLevel;
        private Panel _pnlLowerLevelControls;
        private Label _lblLowerLevelUnFinSF;
        private Label _lblLowerLevelFinSF;
        private Label _lblLowerLevelUnFinSFTotal;
        private Label _lblLowerLevelFinSFTotal;
        private Label _lblLowerLevelPctFin;
        /// <summary>
        /// Designer default 100, the same value ResetFields restores.
        /// </summary>
        private AsymSpinner2 _spnLowerLevelPctFin;
        private Label _lblLowerLevelTotalSF;
        private AsymSpinner2 _spnLowerLevelTotalSF;
        private ErrorProvider _epLevel4;
        private ErrorProvider _epUpperLevel;
        private ErrorProvider _epLowerLevel;
        private Label _lblLevel4PctGround;
        private AsymSpinner2 _spnLevel4PctGround;
        private Label _lblLevel4FinSF;
        private AsymSpinner2 _spnLevel4FinSF;
        private Panel _pnlLevel3Controls;
        private Label _lblLevel3PctGround;
        private AsymSpinner2 _spnLevel3PctGround;
        private Label _lblLevel3FinSF;
        private AsymSpinner2 _spnLevel3FinSF;
        private Panel _pnlLevel2Controls;
        private Label _lblLevel2PctGround;
        private AsymSpinner2 _spnLevel2PctGround;
        private Label _lblLevel2FinSF;
        private AsymSpinner2 _spnLevel2FinSF;
        private Panel _pnlUpperLevelControls;
        private Label _lblUpperLevelFinSF;
        private AsymSpinner2 _spnUpperLevelFinSF;
        private CheckBox _cbSplitLevel;
        /// <summary>
        /// Layout checkboxes read by IsBiLevel and IsSplitLevel and by SetImage.
        /// </summary>
        private CheckBox _cbBiLevel;
        private Label _lblPctFullBsmt;
        /// <summary>
        /// Designer default 100, which makes the shallow-height label 0 until the spinner changes.
        /// </summary>
        private AsymSpinner2 _spnPctFullBsmt;
        private Label _lblPctShallowBsmt;
        private Label _lblPctShallowBsmtTotal;
        /// <summary>
        /// Fixed 592×250 scroll host for the level card; its bottom sets the form height in
        /// AdjustLayout.
        /// </summary>
        private Panel _pnlMain;

        #endregion Designer Stuff
    }

    #endregion Class: ResSFDetail
}
