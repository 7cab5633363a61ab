/*
 * Hosts a WindowsControl inside a card. It loads the document's window entries into rows and, on
 * save, rebuilds that list from the rows, adding descriptions looked up in the window question
 * sections. Initialize must come before LoadData or SaveData; it sets up the optional include
 * checkbox and gives the control the four window sections. The _loading and _fSaving flags keep
 * programmatic fills and saves from counting as user edits. _canClearWindows is set only by a real
 * edit, and SaveWindows rewrites the document only when it is set. The section's height follows
 * both the control and the checkbox.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.UI.Writer;
using Core.Sys;
using XVDataRes = XV.XVDataRes;
using System.Drawing;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;

namespace XV.UI.Residential
{
    public class WindowsSection : UserControl
    {
        /// <summary>
        /// GetQuestionSections lists these four in the same order as the tags array that
        /// LoadWindowFromDoc builds.
        /// </summary>
        private const XVDataRes.ResQuestSection materialsSection = XVDataRes.ResQuestSection.WindowMaterial;
        private const XVDataRes.ResQuestSection typeSection = XVDataRes.ResQuestSection.WindowType;
        private const XVDataRes.ResQuestSection sizeSection = XVDataRes.ResQuestSection.WindowSize;
        private const XVDataRes.ResQuestSection featuresSection = XVDataRes.ResQuestSection.WindowFeatures;

        private XVDataRes _xvData;
        private XVWriterRes _xvWrit;
        /// <summary>
        /// True while this section fills the control itself, so the control's change events are
        /// ignored.
        /// </summary>
        private bool _loading;
        private bool _fSaving;
        /// <summary>
        /// True until the first SaveData. Until then, LoadData shows row errors only if the results
        /// page has been seen.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// Set by the first user edit; SaveWindows rewrites the document's window list only when it
        /// is true.
        /// </summary>
        private bool _canClearWindows;
        /// <summary>
        /// Taken from IsCondoBWI in Initialize. It decides whether the checkbox is shown, whether
        /// it is loaded and saved, and whether the section collapses.
        /// </summary>
        private bool _needIncludeExcludeCheckbox;
        private IContainer components;
        protected Core.UI.Card _crdWindows;
        private CheckBox _chkIncludeWindows;
        private WindowsControl _windowsControl;

        public WindowsSection()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Changes made during load or save are ignored. Otherwise all four sections are marked
        /// edited, the writer is flagged as changed, and the next save may rewrite the list.
        /// </summary>
        private void _windowsControl_WindowsControlChanged(object sender, EventArgs e)
        {
            if (_loading || _fSaving)
                return;
            MarkQuestionSectionsEdited();
            _xvWrit.SetChanged(true);
            _canClearWindows = true;
        }

        private void _windowsControl_WindowsControlAddRemoveItem(object sender, EventArgs e)
        {
            AdjustHeight();
        }

        /// <summary>
        /// Skipped during load, because LoadWindows sets Checked in code.
        /// </summary>
        private void _chkIncludeWindows_CheckedChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;
            _xvWrit.SetChanged(true);
            SetWindowsVisible();
        }

        /// <summary>
        /// Requires Initialize. The using block disposes the WaitIndicator even if loading throws.
        /// A read-only writer gets disabled rows.
        /// </summary>
        public void LoadData()
        {
            _windowsControl.ShowErrors = _xvWrit.GetResultsPageSeen() || !_firstTime;
            using (new WaitIndicator())
            {
                _loading = true;
                LoadWindows();
                if (_xvWrit.IsReadOnly)
                    SetEnabled(false);
                else
                    SetEnabled(true);
                _loading = false;
            }
        }

        /// <summary>
        /// Walks the document's windows with GetFirst/GetNext and skips null entries. An empty list
        /// still gets one blank row.
        /// </summary>
        private void LoadWindows()
        {
            XVDoc xv = _xvData.NewXVDoc;
            XVWindowsDoc xvWindows = xv.XVWindows;
            XVWindowDoc window;
            if (xvWindows.GetFirst(out window))
            {
                do
                {
                    if (window != null)
                        LoadWindowFromDoc(window);
                } while (xvWindows.GetNext(ref window));
            }
            else
                LoadBlankWindow();
            if (_needIncludeExcludeCheckbox)
                _chkIncludeWindows.Checked = _xvData.CondoIncludesWindows;
            SetWindowsVisible();
        }

        /// <summary>
        /// Features are joined with commas into the fourth tag, so {"A","B"} becomes "A,B". A
        /// window whose Features is null is not added.
        /// </summary>
        public void LoadWindowFromDoc([NotNull] XVWindowDoc window)
        {
            string material = window.Material;
            string type = window.Type;
            string size = window.Size;
            if (window.Features != null)
            {
                string features = string.Join(",", window.Features);
                string[] tags = {material, type, size, features};
                int count = window.Count;
                _windowsControl.AddWindow(tags, count);
            }
        }

        public void LoadBlankWindow()
        {
            _windowsControl.AddBlankWindow();
        }

        /// <summary>
        /// Clearing _firstTime after the first save makes the next LoadData show row errors.
        /// </summary>
        public void SaveData(bool clearWindows)
        {
            using (new WaitIndicator())
            {
                _fSaving = true;
                SaveWindows(clearWindows);
                if (_firstTime)
                    _firstTime = false;
                _fSaving = false;
            }
        }

        /// <summary>
        /// If the writer is read-only or nothing was edited, the document is left alone, but
        /// clearing and the checkbox are still handled. Otherwise the whole list is removed and
        /// rebuilt from the saveable rows in screen order.
        /// </summary>
        private void SaveWindows(bool clearWindows)
        {
            if (!_xvWrit.IsReadOnly && _canClearWindows)
            {
                int itemCount = _windowsControl.WindowItemsCount;
                XVDoc xv = _xvData.NewXVDoc;
                XVWindowsDoc xvWindows = xv.XVWindows;
                xvWindows.RemoveAll();
                for (int i = 0; i < itemCount; i++)
                {
                    if (_windowsControl.GetCanSave(i))
                    {
                        XVWindowDoc xvWindow = new XVWindowDoc();
                        string materialTag = _windowsControl.GetWindowItemTag(i, WindowQuestionType.Materials);
                        string typeTag = _windowsControl.GetWindowItemTag(i, WindowQuestionType.Type);
                        string typeText = _xvData.GetDescriptionFromQuestionSection(typeSection, typeTag);
                        string sizeTag = _windowsControl.GetWindowItemTag(i, WindowQuestionType.Size);
                        string sizeText = _xvData.GetDescriptionFromQuestionSection(sizeSection, sizeTag);
                        string featureTags = _windowsControl.GetWindowItemTag(i, WindowQuestionType.Features);
                        string featureText = GetFeatureDescriptions(featureTags);
                        int itemCount2 = _windowsControl.GetWindowItemCount(i);

                        // If no material was chosen and the type's question is flagged NoMat, the
                        // default material is stored instead. This must happen before the material
                        // description is looked up.
                        if (string.IsNullOrEmpty(materialTag) && IsNoMaterialWindowType(typeTag))
                            materialTag = _xvData.DefaultWindowsMaterial;
                        string materialText = _xvData.GetDescriptionFromQuestionSection(materialsSection, materialTag);

                        xvWindow.Material = materialTag;
                        xvWindow.MaterialDesc = materialText;
                        xvWindow.Type = typeTag;
                        xvWindow.TypeDesc = typeText;
                        xvWindow.Size = sizeTag;
                        // A size tag of exactly "BM" leaves SizeDesc unset; any other tag stores
                        // its description.
                        if (string.Compare(sizeTag, "BM") != 0)
                            xvWindow.SizeDesc = sizeText;
                        // Splits the features back into an array, reversing the join in
                        // LoadWindowFromDoc.
                        xvWindow.Features = featureTags.Split(',');
                        xvWindow.FeatureDescs = featureText;
                        xvWindow.Count = itemCount2;
                        xvWindows.Add(xvWindow);
                    }
                }
            }
            // Clearing runs after the save step even when nothing was written.
            if (clearWindows)
                ClearData();
            if (_needIncludeExcludeCheckbox)
                _xvData.CondoIncludesWindows = _chkIncludeWindows.Checked;
        }

        /// <summary>
        /// Must come before LoadData and SaveData. The checkbox is set up before the control, and
        /// both depend on the condo flag read here.
        /// </summary>
        public void Initialize([NotNull] XVDataRes xvData, [NotNull] XVWriterRes xvWrit)
        {
            _xvData = xvData;
            _xvWrit = xvWrit;
            _firstTime = true;
            _needIncludeExcludeCheckbox = _xvData.IsCondoBWI;
            InitIncludeWindowCheckbox();
            InitWindowsControl();
        }

        private void InitWindowsControl()
        {
            XVDataRes.ResQuestSection[] questionSections = GetQuestionSections();
            _windowsControl.Initialize(_xvData, _xvWrit, questionSections);
        }

        private void InitIncludeWindowCheckbox()
        {
            _chkIncludeWindows.Visible = _needIncludeExcludeCheckbox;
        }

        public void ClearData()
        {
            _windowsControl.Clear();
        }

        private static XVDataRes.ResQuestSection[] GetQuestionSections()
        {
            XVDataRes.ResQuestSection[] questionSections = {materialsSection, typeSection, sizeSection, featuresSection};
            return questionSections;
        }

        /// <summary>
        /// Looks up each comma-separated tag in the features section and joins the results with ",
        /// ", so "A,B" gives "descA, descB". The separator is added only once the text is
        /// non-empty, so an empty first description adds no leading separator. Null input gives "".
        /// </summary>
        private string GetFeatureDescriptions(string featureTags)
        {
            string text = "";
            if (featureTags != null)
            {
                string[] tags = featureTags.Split(',');
                int itemCount = tags.Length;
                for (int i = 0; i < itemCount; i++)
                {
                    string tag = tags[i];
                    string desc = _xvData.GetDescriptionFromQuestionSection(featuresSection, tag);
                    if (!string.IsNullOrEmpty(text))
                        text += ", ";
                    text += desc;
                }
            }
            return text;
        }

        /// <summary>
        /// Flags each of the four window sections as edited, writing only where a section is not
        /// already flagged.
        /// </summary>
        private void MarkQuestionSectionsEdited()
        {
            if (!_xvData.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowMaterial))
                _xvData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowMaterial, true);
            if (!_xvData.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowType))
                _xvData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowType, true);
            if (!_xvData.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowSize))
                _xvData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowSize, true);
            if (!_xvData.GetQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowFeatures))
                _xvData.PutQuestionSectionEdited((int)XVDataRes.ResQuestSection.WindowFeatures, true);
        }

        /// <summary>
        /// Searches the window type questions in order for an exact, case-sensitive tag match and
        /// returns that question's NoMat; a tag with no match gives false.
        /// </summary>
        private bool IsNoMaterialWindowType(string typeTag)
        {
            bool noMaterial = false;
            Questions questions = _xvData.GetQuestions((int) XVDataRes.ResQuestSection.WindowType);
            foreach (XV.Question question in questions)
            {
                if (string.Compare(typeTag, question.Tag) == 0)
                {
                    noMaterial = question.NoMat;
                    break;
                }
            }
            return noMaterial;
        }

        public void SetEnabled(bool enabled)
        {
            _windowsControl.SetEnabled(enabled);
        }

        /// <summary>
        /// A residential document returns early, leaving visibility and height alone; otherwise the
        /// control is shown only while the checkbox is ticked.
        /// </summary>
        private void SetWindowsVisible()
        {
            if (_xvData.IsResidential)
                return;
            _windowsControl.Visible = _chkIncludeWindows.Checked;
            AdjustHeight();
        }

        /// <summary>
        /// Shrinks to 32 px, showing just the checkbox row, when the checkbox is needed but
        /// unticked; otherwise the section ends 8 px below the control.
        /// </summary>
        private void AdjustHeight()
        {
            if (_needIncludeExcludeCheckbox && !_chkIncludeWindows.Checked)
                Height = 32;
            else
                Height = _windowsControl.Bottom + 8;
        }

        /// <summary>
        /// Checks the document, not the on-screen rows, so it sees rows only as last saved. It
        /// stops at the first incomplete window: an empty type, or a type that needs a material but
        /// has none. It returns null when there are no windows or all are complete.
        /// </summary>
        public PageErrorInfo ValidatePage(int pageID)
        {
            PageErrorInfo info = null;
            XVDoc xv = _xvData.NewXVDoc;
            XVWindowsDoc xvWindows = xv.XVWindows;
            XVWindowDoc window;
            if (xvWindows.GetFirst(out window))
            {
                do
                {
                    if (string.IsNullOrEmpty(window.Type) || !IsNoMaterialWindowType(window.Type) && string.IsNullOrEmpty(window.Material))
                    {
                        info = AddPageErrorInfo(info, pageID, _windowsControl, XVRS.AT_LEAST_ONE_WINDOW_ITEM_IS_NOT_COMPLETE);
                        break;
                    }
                } while (xvWindows.GetNext(ref window));
            }
            return info;
        }

        /// <summary>
        /// Creates the info object on the first error and appends to it afterwards, so several
        /// checks can add to one object.
        /// </summary>
        private static PageErrorInfo AddPageErrorInfo(PageErrorInfo info, int pageID, Control focusControl, string errorMessage)
        {
            if (info == null)
            {
                PageErrorInfo info0 = new PageErrorInfo(pageID, focusControl, errorMessage);
                info = info0;
            }
            else
            {
                info.AddToList(pageID, focusControl, errorMessage);
            }
            return info;
        }

        /// <summary>
        /// Unhooks the control's events before base disposal tears down the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_windowsControl != null)
            {
                _windowsControl.WindowsControlChanged -= _windowsControl_WindowsControlChanged;
                _windowsControl.WindowsControlAddRemoveItem -= _windowsControl_WindowsControlAddRemoveItem;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _crdWindows = new Core.UI.Card();
            _chkIncludeWindows = new System.Windows.Forms.CheckBox();
            _windowsControl = new XV.UI.Residential.WindowsControl();
            _crdWindows.SuspendLayout();
            SuspendLayout();
            // 
            // _crdWindows
            // 
            _crdWindows.CardBackColor = System.Drawing.Color.White;
            _crdWindows.CardForeColor = System.Drawing.Color.Empty;
            _crdWindows.Collapsible = false;
            _crdWindows.Controls.Add(_chkIncludeWindows);
            _crdWindows.Controls.Add(_windowsControl);
            _crdWindows.Dock = System.Windows.Forms.DockStyle.Fill;
            _crdWindows.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _crdWindows.Location = new System.Drawing.Point(0, 0);
            _crdWindows.Name = "_crdWindows";
            _crdWindows.Size = new System.Drawing.Size(931, 384);
            _crdWindows.TabIndex = 0;
            _crdWindows.TabStop = false;
            _crdWindows.Text = "Windows";
            // 
            // _chkIncludeWindows
            // 
            _chkIncludeWindows.AutoSize = true;
            _chkIncludeWindows.Location = new System.Drawing.Point(160, 3);
            _chkIncludeWindows.Name = "_chkIncludeWindows";
            _chkIncludeWindows.Size = new System.Drawing.Size(173, 17);
            _chkIncludeWindows.TabIndex = 2;
            _chkIncludeWindows.Text = "Check here to include windows";
            _chkIncludeWindows.UseVisualStyleBackColor = true;
            _chkIncludeWindows.CheckedChanged += new System.EventHandler(_chkIncludeWindows_CheckedChanged);
            // 
            // _windowsControl
            // 
            _windowsControl.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (250)))), ((int) (((byte) (250)))), ((int) (((byte) (250)))));
            _windowsControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            _windowsControl.Location = new System.Drawing.Point(11, 26);
            _windowsControl.Name = "_windowsControl";
            _windowsControl.QuestionSections = null;
            _windowsControl.ShowErrors = false;
            _windowsControl.Size = new System.Drawing.Size(918, 352);
            _windowsControl.TabIndex = 1;
            _windowsControl.WindowsControlAddRemoveItem += _windowsControl_WindowsControlAddRemoveItem;
            _windowsControl.WindowsControlChanged += _windowsControl_WindowsControlChanged;
            // 
            // WindowsSection
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_crdWindows);
            Name = "WindowsSection";
            Size = new System.Drawing.Size(931, 384);
            _crdWindows.ResumeLayout(false);
            _crdWindows.PerformLayout();
            ResumeLayout(false);

        }
    }
}
