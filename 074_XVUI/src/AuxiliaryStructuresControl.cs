/*
 * Hosts a vertical stack of AuxiliaryStructure child controls, one per auxiliary structure, and
 * keeps their positions, row colours, focus and this control's height in step as items are added,
 * removed or resized. Initialize must supply the XVData and XVWriter first, because building an
 * item reads structure inputs and questions from the data and translates every description through
 * the writer. Items come either blank or from a saved document, whose Count and List answers are
 * loaded only after the matching question controls exist. The first item carries the add button
 * and each later one a remove button. Adds, removes and changes inside any item are all reported
 * out through AuxiliaryStructuresControlChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Global;
using Ixrerio.UI.Writer;

namespace XV.UI
{
    public class AuxiliaryStructuresControl : UserControl
    {
        public AuxiliaryStructuresControl()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Occurs when the aux structure control changes.
        /// </summary>
        public event AuxiliaryStructuresControlChangedEventHandler AuxiliaryStructuresControlChanged;

        /// <summary>
        /// Items in display order. Index 0 is the add item, and positioning, striping, focus and
        /// the overall height all follow this order.
        /// </summary>
        private readonly List<AuxiliaryStructure> _auxiliaryStructures = new List<AuxiliaryStructure>();
        /// <summary>
        /// Set by Initialize; every method that builds or rebuilds an item dereferences this and
        /// _xvWrit, so Initialize must run before any add.
        /// </summary>
        private XVData _xvData;
        private XVWriter _xvWrit;
        private IContainer components;

        /// <summary>
        /// Gets or sets a value indicating whether we are showing comparison errors.
        /// </summary>
        public bool ShowError { get; set; }

        public void Initialize(XVData xvData, XVWriter xvWrit)
        {
            _xvData = xvData;
            
            _xvWrit = xvWrit;
        }

        private void AuxiliaryStructureControlChangedResponse(object sender, EventArgs e)
        {
            OnAuxiliaryStructuresControlChanged();
        }

        /// <summary>
        /// Runs when an item's selected structure tag changes: rebuilds that item's question
        /// controls for the new tag, then reports the change outward like any other item change.
        /// Senders that are not an AuxiliaryStructure are ignored.
        /// </summary>
        private void AuxiliaryStructureTagChangedResponse(object sender, EventArgs e)
        {
            var aux = sender as AuxiliaryStructure;

            if (aux == null)
            {
                return;
            }

            // this reloads the controls into the screen for the new aux structure
            ResetLayoutForNewAuxiliaryStructure(aux);

            AuxiliaryStructureControlChangedResponse(sender, e);
        }

        private void OnAuxiliaryStructuresControlChanged()
        {
            if (AuxiliaryStructuresControlChanged != null)
            {
                AuxiliaryStructuresControlChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Resizing one item shifts every item below it. Layout of this control and its parent is
        /// suspended so that the restack and the new height are applied in one pass.
        /// </summary>
        private void AuxiliaryStructureSizeChanged(object sender, EventArgs e)
        {
            Parent.SuspendLayout();
            SuspendLayout();

            AdjustOverallHeight();

            ResumeLayout();
            Parent.ResumeLayout();
        }

        /// <summary>
        /// Copies the parent's background on each paint, then restripes the items so that even rows
        /// match it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Parent != null)
            {
                BackColor = Parent.BackColor;
            }

            ResetColors();   
        }

        public int GetAuxiliaryStructureCount()
        {
            return _auxiliaryStructures.Count;
        }

        /// <summary>
        /// Returns false with a null item when index is at or past the item count, instead of
        /// reading the list.
        /// </summary>
        public bool GetAuxiliaryStructureByIndex(int index, out AuxiliaryStructure auxStruct)
        {
            if (index < _auxiliaryStructures.Count)
            {
                auxStruct = _auxiliaryStructures[index];
                return true;
            }
            auxStruct = null;
            return false;
        }

        /// <summary>
        /// The loop leaves bottom at the last item's Bottom, which after AdjustControls is the
        /// lowest edge, and then adds a 4 pixel gap. For an empty list the result is 4.
        /// </summary>
        private int GetOverallBottom()
        {
            int bottom = 0;

            foreach (AuxiliaryStructure aux in _auxiliaryStructures)
            {
                bottom = aux.Bottom;
            }

            bottom += 4;

            return bottom;
        }

        /// <summary>
        /// Applies the state both through the item's own SetEnabled and through its Enabled
        /// property.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            foreach (AuxiliaryStructure aux in _auxiliaryStructures)
            {
                aux.SetEnabled(enabled);
                aux.Enabled = enabled;
            }
        }

        /// <summary>
        /// Refills the item's structure choices from the data's inputs in their stored order,
        /// passing each index and the translated description. When the data has no inputs, the item
        /// is left untouched, including any entries it already had.
        /// </summary>
        private void AddAuxiliaryStructureTags(AuxiliaryStructure auxStruct)
        {
            AuxiliaryStructureInputs input = _xvData.AuxStructInputs;
            if (input == null)
            {
                return;
            }

            auxStruct.ClearAuxiliaryStructureInputs();
            
            int count = input.Count;

            for (int i = 0; i < count; i++)
            {
                AuxiliaryStructureInput auxStructTag = input[i];
                
                string desc = _xvWrit.Translator.IHEldaVioRealToDisp(auxStructTag.Desc, _xvWrit.ProfileCode);

                auxStruct.AddAuxiliaryStructureTag(auxStructTag.Tag, desc, i);
            }

            auxStruct.AdjustHeight();
        }

        /// <summary>
        /// Builds an item for a saved structure. The tag choices must exist before SetStructureTag
        /// selects the saved tag. ResetLayoutForNewAuxiliaryStructure must then create the question
        /// controls for that tag before LoadExistingAnswers can fill them. The item joins the list
        /// only at the end, so the SetFocus inside the layout reset finds index -1 and does
        /// nothing; AddAuxiliaryStructure sets the focus instead.
        /// </summary>
        public void AddExistingAuxiliaryStructure(XVAuxiliaryStructureDoc auxStructureDoc)
        {
            AuxiliaryStructure newAuxStruct = new AuxiliaryStructure();
            AddAuxiliaryStructureTags(newAuxStruct);
            
            newAuxStruct.SetStructureTag(auxStructureDoc.Tag);

            List<string> questionList = _xvData.GetAuxiliaryStructureQuestionList(auxStructureDoc.Tag);
            Dictionary<string, object> answers = new Dictionary<string, object>();
            // Count questions store an int count and List questions store the chosen tag
            // string. Any other type gets no answer.
            foreach (string questionTag in questionList)
            {
                AuxiliaryStructureQuestion question = _xvData.AuxStructQuestions[questionTag];
                AuxiliaryStructureQuestionType type = question.Type;
                var questionAttr = question.Attr;

                switch (type)
                {
                    case AuxiliaryStructureQuestionType.Count:
                        int count = _xvData.GetCountAnswerValue(questionAttr, auxStructureDoc);
                        answers.Add(questionTag, count);
                        break;
                    case AuxiliaryStructureQuestionType.List:
                        string tag = _xvData.GetListAnswerTag(questionAttr, auxStructureDoc);
                        answers.Add(questionTag, tag);
                        break;
                }
            }

            ResetLayoutForNewAuxiliaryStructure(newAuxStruct);
            newAuxStruct.LoadExistingAnswers(answers);

            AddAuxiliaryStructure(newAuxStruct);
        }

        /// <summary>
        /// Adds an item with its structure choices filled and SetStructureTag called with no
        /// argument. No question controls or answers are loaded here.
        /// </summary>
        public void AddBlankAuxiliaryStructure()
        {
            AuxiliaryStructure newAuxStruct = new AuxiliaryStructure();

            AddAuxiliaryStructureTags(newAuxStruct);

            newAuxStruct.SetStructureTag();
            
            AddAuxiliaryStructure(newAuxStruct);
        }

        /// <summary>
        /// Positions and wires one new item, then stores it and reflows. For example, if the
        /// current last item ends at Bottom 184, the new item is placed at y 188.
        /// </summary>
        private void AddAuxiliaryStructure(AuxiliaryStructure auxStruct)
        {
            // adjust the controls' locations based on whether this is the first
            // control we're adding if not it will go on the end
            if (_auxiliaryStructures.Count == 0)
            {
                auxStruct.Location = new Point(0, 0);
                
                // first one will have the add button                
                auxStruct.SetAddRemoveText(XVRS.ADD);
            }
            else
            {
                // Stacks the new item 4 pixels below the current last item.
                int bottom = GetOverallBottom();

                auxStruct.Location = new Point(0, bottom);

                auxStruct.SetAddRemoveText(XVRS.REMOVE);
            }

            // wire up any events to the control
            auxStruct.SizeChanged += AuxiliaryStructureSizeChanged;
            auxStruct.AddRemoveClicked += AddRemoveAuxiliaryStructure;
            auxStruct.AuxiliaryStructureChanged += AuxiliaryStructureControlChangedResponse;
            auxStruct.AuxiliaryStructureTagChanged += AuxiliaryStructureTagChangedResponse;

            // indicate if it is the "first" and has the add button
            auxStruct.IsAddItem = _auxiliaryStructures.Count == 0;
            
            // add the control to the screen
            Controls.Add(auxStruct);
            // List order is display order, so appending here makes the new item last for
            // AdjustControls, ResetColors and GetOverallBottom.
            _auxiliaryStructures.Add(auxStruct);
            
            // call this as soon as you can to get the right size
            auxStruct.AdjustHeight();

            // adjust all the other controls around the screen to look like we want
            AdjustOverallHeight();

            // set focus to this "new" item
            SetFocus(_auxiliaryStructures.IndexOf(auxStruct));
        }

        /// <summary>
        /// removeFromList is false only when the caller is already enumerating the list and empties
        /// it afterwards, as Clear does; removing during that foreach would invalidate the
        /// enumeration. The index is read before removal so that focus can move to the previous
        /// item. Removing index 0 gives -1, which SetFocus ignores.
        /// </summary>
        private void RemoveAuxiliaryStructure(AuxiliaryStructure auxStruct, bool removeFromList)
        {
            // remove the wired up events
            auxStruct.AddRemoveClicked -= AddRemoveAuxiliaryStructure;
            auxStruct.SizeChanged -= AuxiliaryStructureSizeChanged;
            auxStruct.AuxiliaryStructureChanged -= AuxiliaryStructureControlChangedResponse;
            auxStruct.AuxiliaryStructureTagChanged -= AuxiliaryStructureTagChangedResponse;

            // get the index for the control we're removing
            int index = _auxiliaryStructures.IndexOf(auxStruct);

            // remove from the global list if we've been asked to
            if (removeFromList)
            {
                _auxiliaryStructures.Remove(auxStruct);
            }

            // remove the control from the form
            Controls.Remove(auxStruct);
            // The item is disposed here, so it must not be reused after removal.
            auxStruct.Dispose();
            
            // adjust the height of the control base on the one we just removed
            AdjustOverallHeight();
            
            // set focus on the one before the one we removed
            SetFocus(index - 1);
        }

        /// <summary>
        /// Out-of-range indexes are ignored, including -1 from IndexOf for an item not yet in the
        /// list.
        /// </summary>
        private void SetFocus(int index)
        {
            if (!IsValidIndex(index))
            {
                return;
            }

            _auxiliaryStructures[index].Focus();
        }

        private bool IsValidIndex(int index)
        {
            int count = _auxiliaryStructures.Count;

            return index >= 0 && index < count;
        }

        /// <summary>
        /// The first item's button appends a new blank item, and any other item's button removes
        /// that item, so the first item is never removed this way. The change event is raised after
        /// either action.
        /// </summary>
        private void AddRemoveAuxiliaryStructure(object sender, EventArgs e)
        {
            var aux = sender as AuxiliaryStructure;
            if (aux == null)
            {
                return;
            }

            if (aux.IsAddItem)
            {
                AddBlankAuxiliaryStructure();
            }
            else
            {
                RemoveAuxiliaryStructure(aux, true);
            }

            OnAuxiliaryStructuresControlChanged();
        }

        /// <summary>
        /// Rebuilds an item's question controls for its currently selected structure tag. It looks
        /// up that tag's input, clears the old items, creates one control per question and hands
        /// the new list to the item. It does nothing when the data has no inputs.
        /// </summary>
        private void ResetLayoutForNewAuxiliaryStructure(AuxiliaryStructure auxStruct)
        {
            AuxiliaryStructureInputs inputs = _xvData.AuxStructInputs;
            if (inputs == null)
            {
                return;
            }

            string structTag = auxStruct.GetSelectedStructureTag();
            // A tag with no matching input yields a new empty input rather than null.
            AuxiliaryStructureInput auxInput = GetInputData(structTag, inputs);

            // loads and adds the controls
            List<string> questions = auxInput.Questions;
            auxStruct.ClearItems();
            List<Control> controls = LoadControlsIntoAuxiliaryStructure(auxStruct, questions);
            auxStruct.SetControlsList(controls);
            auxStruct.AddControls();

            auxStruct.AdjustHeight();
            SetFocus(_auxiliaryStructures.IndexOf(auxStruct));
        }

        /// <summary>
        /// Each question tag is uppercased before lookup. Questions missing from the question
        /// table, or of a type other than Count or List, produce no control, and nothing is built
        /// if either table is null. The returned list keeps the question order. ShowError is read
        /// here, so a later change to it only affects controls built afterwards.
        /// </summary>
        private List<Control> LoadControlsIntoAuxiliaryStructure(AuxiliaryStructure auxStruct, IEnumerable<string> questions)
        {
            List<Control> controls = new List<Control>();

            AuxiliaryStructureQuestions auxQuestions = _xvData.AuxStructQuestions;
            AuxiliaryStructureListQuestions listQuestions = _xvData.AuxStructListQuestions;

            if (auxQuestions != null && listQuestions != null)
            {
                foreach (string question in questions)
                {
                    string questionTag = question.ToUpper();

                    if (auxQuestions.ContainsKey(questionTag))
                    {
                        AuxiliaryStructureQuestion auxQuestion = auxQuestions[questionTag];

                        AuxiliaryStructureQuestionType type = auxQuestion.Type;

                        switch (type)
                        {
                            case AuxiliaryStructureQuestionType.Count:
                                AuxiliaryStructureCountItem countItem = new AuxiliaryStructureCountItem();
                                string desc = _xvWrit.Translator.IHEldaVioRealToDisp(auxQuestion.Desc, _xvWrit.ProfileCode);
                                countItem.Initialize(auxQuestion.Tag, desc, ShowError);
                                auxStruct.AddCountItem(countItem);
                                auxStruct.RegisterAuxiliaryStructureCountItemChangedEvent(countItem);

                                controls.Add(countItem);
                                break;
                            case AuxiliaryStructureQuestionType.List:
                                AuxiliaryStructureListItem listItem = new AuxiliaryStructureListItem();
                                string listItemDesc = _xvWrit.Translator.IHEldaVioRealToDisp(auxQuestion.Desc, _xvWrit.ProfileCode);
                                // A List question also needs its options, read from the
                                // list-question table under the same uppercased tag.
                                AuxiliaryStructureQuestionLists listQuestion = listQuestions[questionTag];
                                listItem.Initialize(auxQuestion.Tag, listItemDesc, GetListQuestionInfo(listQuestion), ShowError);
                                auxStruct.AddListItem(listItem);
                                auxStruct.RegisterAuxiliaryStructureListItemChangedEvent(listItem);

                                controls.Add(listItem);
                                break;
                        }
                    }
                }
            }

            return controls;
        }

        /// <summary>
        /// Turns the options into pairs of tag and translated description, kept in their original
        /// order, to serve as the list item's choices.
        /// </summary>
        private List<KeyValuePair<string, string>> GetListQuestionInfo(IEnumerable<AuxiliaryStructureListQuestion> listQuestions)
        {
            List<KeyValuePair<string, string>> outputList = new List<KeyValuePair<string, string>>();

            foreach (AuxiliaryStructureListQuestion q in listQuestions)
            {
                string tag = q.Tag;

                string desc = _xvWrit.Translator.IHEldaVioRealToDisp(q.Desc, _xvWrit.ProfileCode);

                KeyValuePair<string, string> keyValPair = new KeyValuePair<string, string>(tag, desc); 

                outputList.Add(keyValPair);
            }

            return outputList;
        }

        /// <summary>
        /// Uses a case-sensitive ordinal match, and the first input with an equal tag wins.
        /// </summary>
        private static AuxiliaryStructureInput GetInputData(string tag, IEnumerable<AuxiliaryStructureInput> inputs)
        {
            AuxiliaryStructureInput auxInput = new AuxiliaryStructureInput();

            foreach (AuxiliaryStructureInput input in inputs)
            {
                string inputTag = input.Tag;

                if (String.CompareOrdinal(inputTag, tag) == 0)
                {
                    auxInput = input;
                    break;
                }
            }

            return auxInput;
        }

        /// <summary>
        /// Restacks the items, then sets this control's height to the last item's Bottom plus 4.
        /// For example, items of height 100 and 80 sit at y 0 and 104, so the second ends at 184
        /// and Height becomes 188. With no items, the height is left as it was.
        /// </summary>
        private void AdjustOverallHeight()
        {
            if (_auxiliaryStructures.Count == 0)
            {
                return;
            }

            AdjustControls();

            int bottom = GetOverallBottom();

            Height = bottom;
        }

        /// <summary>
        /// Item 0 keeps its position. Each later item goes 4 pixels below the previous item's
        /// Bottom, working down in list order so that each one uses its predecessor's already
        /// updated position.
        /// </summary>
        private void AdjustControls()
        {
            // adjust all the controls (but the first one)

            int count = _auxiliaryStructures.Count;
            for (int i = 0; i < count; i++)
            {
                if (i != 0)
                {
                    AuxiliaryStructure aux = _auxiliaryStructures[i];

                    int bottom = _auxiliaryStructures[i - 1].Bottom + 4;

                    aux.Location = new Point(0, bottom);
                }
            }
        }

        /// <summary>
        /// Removes every item without changing the list inside the loop, then empties the list
        /// once. Each removal also triggers a reflow and a focus attempt.
        /// </summary>
        public void Clear()
        {
            foreach (AuxiliaryStructure auxStruct in _auxiliaryStructures)
            {
                RemoveAuxiliaryStructure(auxStruct, false);
            }

            _auxiliaryStructures.Clear();
        }

        /// <summary>
        /// Stripes the items: even indexes use this control's background and odd indexes the system
        /// Control colour. For example, items 0 and 2 match the parent while item 1 uses the
        /// Control colour.
        /// </summary>
        private void ResetColors()
        {
            int count = _auxiliaryStructures.Count;
            for (int i = 0; i < count; i++)
            {
                AuxiliaryStructure aux = _auxiliaryStructures[i];
                
                aux.BackColor = (i % 2 == 0) ? BackColor : Color.FromKnownColor(KnownColor.Control);
            }
        }

        /// <summary>
        /// Unhooks and disposes every item before disposing the designer components and the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_auxiliaryStructures.Count > 0)
            {
                foreach (AuxiliaryStructure aux in _auxiliaryStructures)
                {
                    // remove the wired up events
                    aux.AddRemoveClicked -= AddRemoveAuxiliaryStructure;
                    aux.SizeChanged -= AuxiliaryStructureSizeChanged;
                    aux.AuxiliaryStructureChanged -= AuxiliaryStructureControlChangedResponse;
                    aux.AuxiliaryStructureTagChanged -= AuxiliaryStructureTagChangedResponse;

                    // remove the control from the form
                    Controls.Remove(aux);
                    aux.Dispose();
                }
                _auxiliaryStructures.Clear();    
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
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AuxiliaryStructuresControl";
            Size = new Size(549, 315);
            ResumeLayout(false);
        }

    }
}
