/*
 * Shows a vertical stack of WindowItem rows, one per window entry, and exposes each row's tags,
 * count and validity by index. Initialize must run first: it turns the configured question
 * sections into choice lists and records which tags allow no material or no features, and
 * AddWindow or AddBlankWindow build a row only once those lists exist. Every add or remove moves
 * the rows so they sit 4 pixels apart, resizes the control to fit, and raises
 * WindowsControlAddRemoveItem and then WindowsControlChanged. Edits inside a row are passed on as
 * WindowsControlChanged. Row backgrounds are re-striped on each paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Sys;
using XVDataRes = XV.XVDataRes;
using Core.UI;
using Ixrerio.Data.XVRes;
using Ixrerio.Data.XV;
using Ixrerio.UI.Writer;

namespace XV.UI.Residential
{
    public class WindowsControl : UserControl
    {
        /// <summary>
        /// Rows in screen order; the index taken by every public getter refers to this list.
        /// </summary>
        [NotNull]
        private readonly List<WindowItem> _windowItems = new List<WindowItem>();
        /// <summary>
        /// Tags of questions flagged NoMat, gathered by GetQuestionData and handed to each new row;
        /// this class appends to the list but never clears it.
        /// </summary>
        [NotNull]
        private readonly List<string> _noMaterialsTags = new List<string>();
        /// <summary>
        /// Tags of questions flagged NoFeat, gathered and passed on the same way as the no-material
        /// tags.
        /// </summary>
        [NotNull]
        private readonly List<string> _noFeaturesTags = new List<string>();
        private XV.XVData _xvData;
        private XVWriterRes _xvWrit;
        /// <summary>
        /// One entry per QuestionSections element, in the same order; an entry stays null when its
        /// section returned no questions.
        /// </summary>
        private QuestionSectionItemsInfo[] _questionsData;
        private IContainer components;

        public event WindowControlChangedEventHandler WindowsControlChanged;
        public event WindowControlAddRemoveItemEventHandler WindowsControlAddRemoveItem;

        public int WindowItemsCount
        {
            get { return _windowItems.Count; }
        }

        public bool ShowErrors { get; set; }
        public XVDataRes.ResQuestSection[] QuestionSections { get; set; }

        public WindowsControl()
        {
            //To work around horrible flicker problem.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        private void OnWindowControlChanged()
        {
            WindowControlChangedEventHandler handler = WindowsControlChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }

        private void OnWindowControlAddRemoveItem()
        {
            WindowControlAddRemoveItemEventHandler handler = WindowsControlAddRemoveItem;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Takes the parent's background so the control matches its container, then re-stripes the
        /// rows against that colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Parent != null)
                BackColor = Parent.BackColor;
            ResetColors();
        }

        private XV.Questions GetQuestions(XVDataRes.ResQuestSection questionSection)
        {
            return _xvData.GetQuestions((int) questionSection);
        }

        /// <summary>
        /// Pairs each question's tag with its description, translated through the writer's
        /// Translator for its profile code. As a side effect, tags flagged NoMat or NoFeat are
        /// appended to the matching lists.
        /// </summary>
        private QuestionSectionItemsInfo GetQuestionData([NotNull] IEnumerable<XV.Question> questions)
        {
            QuestionSectionItemsInfo data = new QuestionSectionItemsInfo();
            foreach (XV.Question question in questions)
            {
                string tag = question.Tag;
                string desc = _xvWrit.Translator.IHEldaVioRealToDisp(question.Desc, _xvWrit.ProfileCode);
                QuestionSectionItemInfo item = new QuestionSectionItemInfo {Tag = tag, Desc = desc};
                data.Add(item);
                if (question.NoMat)
                    _noMaterialsTags.Add(tag);
                if (question.NoFeat)
                    _noFeaturesTags.Add(tag);
            }
            return data;
        }

        [NotNull]
        private string GetAddRemoveText()
        {
            // The first row gets the add caption and every later row the remove caption, so only
            // the top row can add rows.
            string text = WindowItemsCount == 0 ? XVRS.ADD : XVRS.REMOVE;
            return text;
        }

        /// <summary>
        /// An out-of-range index returns 0 instead of throwing; the other index-based getters
        /// follow the same pattern with their own defaults.
        /// </summary>
        public int GetWindowItemCount(int itemIndex)
        {
            int width = 0;
            if (IsValidIndex(itemIndex))
                width = _windowItems[itemIndex].ItemCount;
            return width;
        }

        /// <summary>
        /// Features come back as one comma-separated string, which WindowsSection splits. A bad
        /// index or an unlisted enum value returns an empty string.
        /// </summary>
        public string GetWindowItemTag(int itemIndex, WindowQuestionType windowQuestionType)
        {
            string text = "";
            if (IsValidIndex(itemIndex))
            {
                switch (windowQuestionType)
                {
                    case WindowQuestionType.Materials:
                        text = _windowItems[itemIndex].MaterialTag;
                        break;
                    case WindowQuestionType.Type:
                        text = _windowItems[itemIndex].TypeTag;
                        break;
                    case WindowQuestionType.Size:
                        text = _windowItems[itemIndex].SizeTag;
                        break;
                    case WindowQuestionType.Features:
                        text = _windowItems[itemIndex].FeatureTags;
                        break;
                }
            }
            return text;
        }

        public bool GetCanSave(int itemIndex)
        {
            bool canSave = false;
            if (IsValidIndex(itemIndex))
                canSave = _windowItems[itemIndex].CanSave;
            return canSave;
        }

        /// <summary>
        /// A row that cannot be saved counts as valid, so only saveable rows need to pass their own
        /// IsValid check. A bad index gives false.
        /// </summary>
        public bool GetIsValid(int itemIndex)
        {
            bool isValid = false;
            if (IsValidIndex(itemIndex))
                isValid = !GetCanSave(itemIndex) || _windowItems[itemIndex].IsValid;
            return isValid;
        }

        /// <summary>
        /// Stops at the first invalid row. With no rows the loop never runs and the result is
        /// false.
        /// </summary>
        public bool GetWindowItemsAreValid()
        {
            bool isValid = false;
            int itemCount = WindowItemsCount;
            for (int i = 0; i < itemCount; i++)
            {
                isValid = GetIsValid(i);
                if (!isValid)
                    break;
            }
            return isValid;
        }

        /// <summary>
        /// Only the last row's Bottom survives the loop, so the result is the last row's bottom
        /// plus 4 px; with no rows it is 4.
        /// </summary>
        private int GetOverallBottom()
        {
            int bottom = 0;
            foreach (WindowItem item in _windowItems)
            {
                bottom = item.Bottom;
            }
            bottom = bottom + 4;
            return bottom;
        }

        /// <summary>
        /// Uses the same 4 px gap as GetOverallBottom between neighbouring rows.
        /// </summary>
        private static int GetLocY([NotNull] Control windowItem)
        {
            return windowItem.Bottom + 4;
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
            foreach (WindowItem item in _windowItems)
                item.Enabled = enabled;
        }

        private void SetFocus(int index)
        {
            if (!IsValidIndex(index))
                return;
            _windowItems[index].Focus();
        }

        /// <summary>
        /// Must run before any row is added. ProcessQuestionSections reads QuestionSections.Length,
        /// so a null array here throws.
        /// </summary>
        public void Initialize(XV.XVData xvData, XVWriterRes xvWrit, XVDataRes.ResQuestSection[] questionSections)
        {
            _xvData = xvData;
            _xvWrit = xvWrit;
            QuestionSections = questionSections;
            _questionsData = ProcessQuestionSections();
        }

        /// <summary>
        /// selectedTags go to the row unchanged; WindowsSection passes material, type, size and
        /// features in that order. If Initialize has not run, no row is added.
        /// </summary>
        public void AddWindow([NotNull] string[] selectedTags, int itemCount)
        {
            string txtAddRemove = GetAddRemoveText();
            bool isFirst = _windowItems.Count == 0;
            WindowItem item = new WindowItem();
            if (_questionsData != null)
            {
                item.Initialize
                    (
                    _questionsData, 
                    selectedTags, 
                    itemCount, 
                    txtAddRemove,
                    isFirst, 
                    XVRS.FEATURES, 
                    Width,
                    _noMaterialsTags.ToArray(),
                    _noFeaturesTags.ToArray()
                    );
                AddWindowItem(item);
            }
            if (ShowErrors)
                item.SetError();
        }

        /// <summary>
        /// Like AddWindow but without preset tags or a count. Used when the top row's add button is
        /// pressed and when a document has no windows.
        /// </summary>
        public void AddBlankWindow()
        {
            string txtAddRemove = GetAddRemoveText();
            bool isFirst = _windowItems.Count == 0;
            WindowItem item = new WindowItem();
            if (_questionsData != null)
            {
                item.Initialize
                    (
                    _questionsData, 
                    txtAddRemove, 
                    isFirst, 
                    XVRS.FEATURES, 
                    Width,
                    _noMaterialsTags.ToArray(),
                    _noFeaturesTags.ToArray()
                    );
                AddWindowItem(item);
            }
        }

        /// <summary>
        /// The first row goes at (4,0) and each later row just under the current last row. Events
        /// are hooked before the row joins Controls and the list; AdjustHeight then runs, and focus
        /// moves to the new row.
        /// </summary>
        private void AddWindowItem([NotNull] WindowItem windowItem)
        {
            if (WindowItemsCount == 0)
                windowItem.Location = new System.Drawing.Point(4, 0);
            else
            {
                int overallBottom = GetOverallBottom();
                windowItem.Location = new System.Drawing.Point(4, overallBottom);
            }
            RegisterEvents(windowItem);
            Controls.Add(windowItem);
            _windowItems.Add(windowItem);
            AdjustHeight();
            SetFocus(_windowItems.IndexOf(windowItem));
        }

        private void RegisterEvents([NotNull] WindowItem windowItem)
        {
            windowItem.WindowItemChanged += windowItem_WindowItemChanged;
            windowItem.AddRemoveWindowItemClicked += windowItem_AddRemoveWindowItemClicked;
        }

        private void UnregisterEvents([NotNull] WindowItem windowItem)
        {
            windowItem.WindowItemChanged -= windowItem_WindowItemChanged;
            windowItem.AddRemoveWindowItemClicked -= windowItem_AddRemoveWindowItemClicked;
        }

        private void windowItem_WindowItemChanged(object sender, EventArgs e)
        {
            OnWindowControlChanged();
        }

        /// <summary>
        /// The top row's add button appends a blank row; the remove button on any other row deletes
        /// that row.
        /// </summary>
        private void windowItem_AddRemoveWindowItemClicked(object sender, EventArgs e)
        {
            WindowItem windowItem = sender as WindowItem;
            if (windowItem == null)
                return;
            if (windowItem.IsAddItem)
                AddBlankWindow();
            else
                RemoveWindow(windowItem, true);
        }

        private QuestionSectionItemsInfo[] ProcessQuestionSections()
        {
            int questionCount = QuestionSections.Length;
            QuestionSectionItemsInfo[] questions = new QuestionSectionItemsInfo[questionCount];
            for (int i = 0; i < questionCount; i++)
            {
                XV.Questions questionSection = GetQuestions(QuestionSections[i]);
                if (questionSection != null)
                    questions[i] = GetQuestionData(questionSection);
            }
            return questions;
        }

        private bool IsValidIndex(int itemIndex)
        {
            return (itemIndex >= 0) && (itemIndex < WindowItemsCount);
        }

        /// <summary>
        /// With removeFromList false, Clear can loop over the list without changing it while each
        /// row is disposed; Clear empties the list afterwards. Focus moves to the previous row;
        /// removing row 0 gives index -1, which SetFocus ignores.
        /// </summary>
        private void RemoveWindow([NotNull] WindowItem windowItem, bool removeFromList)
        {
            UnregisterEvents(windowItem);
            int index = _windowItems.IndexOf(windowItem);
            if (removeFromList)
                _windowItems.Remove(windowItem);
            Controls.Remove(windowItem);
            windowItem.Dispose();
            AdjustHeight();
            SetFocus(index - 1);
        }

        /// <summary>
        /// Starts at 1 so the first row keeps its position, and places each later row 4 px under
        /// the one before. Example: if row 0's bottom is 50, row 1 moves to y 54; if row 1's bottom
        /// is then 90, row 2 moves to y 94. This closes the gap left by a removed row.
        /// </summary>
        private void RepositionControls()
        {
            int itemCount = WindowItemsCount;
            for (int i = 1; i < itemCount; i++)
            {
                WindowItem windowItem1 = _windowItems[i];
                WindowItem windowItem0 = _windowItems[i - 1];
                if (windowItem0 != null)
                {
                    int y = GetLocY(windowItem0);
                    windowItem1.Location = new System.Drawing.Point(4, y);
                }
            }
        }

        /// <summary>
        /// Rows are moved before the height is measured, so listeners see the new layout.
        /// WindowsSection resizes itself when it gets the add/remove event.
        /// </summary>
        private void AdjustHeight()
        {
            RepositionControls();
            int bottom = GetOverallBottom();
            Height = bottom;
            OnWindowControlAddRemoveItem();
            OnWindowControlChanged();
        }

        public void Clear()
        {
            foreach (WindowItem windowItem in _windowItems)
            {
                if (windowItem != null)
                    RemoveWindow(windowItem, false);
            }
            _windowItems.Clear();
        }

        /// <summary>
        /// Rows at even indexes take this control's BackColor and rows at odd indexes take the
        /// system Control colour. For example, rows 0, 1 and 2 get own, Control, own.
        /// </summary>
        private void ResetColors()
        {
            int itemCount = WindowItemsCount;
            for (int i = 0; i < itemCount; i++)
            {
                WindowItem windowItem = _windowItems[i];
                windowItem.BackColor = (i % 2 == 0) ? 
                    BackColor : System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            }
        }

        /// <summary>
        /// Rows are unhooked, removed and disposed here whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_windowItems.Count > 0)
            {
                foreach (WindowItem windowItem in _windowItems)
                {
                    UnregisterEvents(windowItem);
                    Controls.Remove(windowItem);
                    windowItem.Dispose();
                }
                _windowItems.Clear();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // WindowsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            Name = "WindowsControl";
            Size = new System.Drawing.Size(920, 352);
            ResumeLayout(false);

        }
    }
}
