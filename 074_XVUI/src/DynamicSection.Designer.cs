using System;

namespace XV.UI
{
	public partial class DynamicSection
	{
        #region Delegates and Events

        public event DynamicSectionGotFocusEventHandler DynamicSectionGotFocus;

        public event DynamicSectionPicklistChangedEventHandler DynamicSectionPicklistChanged;

        #endregion

        private global::System.ComponentModel.Container components = null;

        protected void AddPickList(Core.UI.Picklist pickList)
        {
            this._pickLists.Add(pickList);
            this._card.Controls.Add(pickList);

            // track users interaction with the picklist elements
            pickList.GotFocus += new global::System.EventHandler(OnGotFocus);
            pickList.Resize += new global::System.EventHandler(this._picklist_Resize);
            pickList.PicklistChanged += new global::Core.UI.PicklistChangedEventHandler(Picklist_PicklistChanged);
            pickList.Enabled = IsEnabled;
            
        }

        protected void AddSectionTag(string tag)
        {
            this._sectionTags.Add(tag);
        }

        protected void AddLabel(System.Windows.Forms.Label label)
        {
            _labels.Add(label);
            _card.Controls.Add(label);
        }

        protected void AddLabelVisible(bool visible)
        {
            this._labelsVisible.Add(visible); 
        }

        protected void AddQuestionSection(int questionSection)
        {
            _questionSections.Add(questionSection);
        }

        #region Properties

        public System.Collections.Generic.List<int> QuestionSections
        {
            get { return this._questionSections; }
        }

        public System.Collections.Generic.List<Core.UI.Picklist> PickLists
        {
            get { return this._pickLists; }
        }

        public BalconySection Balcony
        {
            get { return this._balcony;  }
        }

        public string Header
        {
            get { return this._header; }
        }

        public string SectionTag
        {
            get { return this._sectionTag; }
        }
        #endregion

        #region Event Handlers
        protected void OnGotFocus(object sender, System.EventArgs e)
        {
            if (this.DynamicSectionGotFocus != null)
            {
                this.DynamicSectionGotFocus(this, new DynamicSectionEventArgs(SectionTag));
            }
        }

        public void AddQuestion(int questionSection, string sectionTag, string group, string tag, string desc,
            double quantity, int limit, Core.UI.PicklistItemType type, bool percent, bool allowUnder100, bool showErrorIcons, 
            bool requiresNewPicklist, bool allowPast100, int increment, bool requiresLabel, bool allowZero)
        {
            Core.UI.Picklist picklist = null;
            int sectionCount = this._sectionTags.Count;
            for (int i = 0; i < sectionCount; ++i)
            {
                if (this._sectionTags[i] == sectionTag && !requiresNewPicklist)
                {
                    picklist = (Core.UI.Picklist)this._pickLists[i];
                }
            }
            if (picklist != null)
            {
                if (!string.IsNullOrEmpty(group))
                {
                    picklist.AddPicklistItem(group, desc, tag, quantity, true, limit, type, increment);
                }
                else
                {
                    picklist.AddPicklistItem(desc, tag, quantity, true, limit, type, increment);
                }
            }
            else
            {
                Core.UI.Picklist newPicklist = new Core.UI.Picklist();
                newPicklist.Initialize(this._picklist);
                newPicklist.Percent = percent;
                if (percent) 
                {
                    newPicklist.AllowUnder100 = allowUnder100;
                    newPicklist.AllowPast100 = allowPast100;
                    newPicklist.ShowErrorIcons = showErrorIcons;
                    if (showErrorIcons)
                    {
                        newPicklist.SetTotalPercent();
                    }
                    newPicklist.UpDownMax = 100;
                    newPicklist.UpDownMaxLength = 3;
                    newPicklist.UpDownIncrement = 5;
                }

                newPicklist.AllowZero = allowZero;

                if (!string.IsNullOrEmpty(group))
                {
                    newPicklist.AddPicklistItem(group, desc, tag, quantity, true, limit, type, increment);
                }
                else
                {
                    newPicklist.AddPicklistItem(desc, tag, quantity, true, limit, type, increment);
                }


                System.Windows.Forms.Label newLabel = new System.Windows.Forms.Label();                
                if (!requiresLabel)
                {
                    newLabel.Hide();
                    newPicklist.Top = _pickLists[_pickLists.Count - 1].Bottom + BOTTOM_SPACE;
                }
                else
                {
                    newLabel.Font = this._label.Font;
                    newLabel.Location = this._label.Location;
                    newLabel.Text = sectionTag;
                    newLabel.AutoSize = true;
                    newLabel.Top = this._pickLists[_pickLists.Count - 1].Bottom + BOTTOM_SPACE;
                    newPicklist.Top = newLabel.Bottom + BOTTOM_SPACE;
                }
                newPicklist.Resize += new global::System.EventHandler(this._picklist_Resize);                
                AddPickList(newPicklist);
                AddLabel(newLabel);
                AddLabelVisible(requiresLabel);
                AddSectionTag(sectionTag);
                AddQuestionSection(questionSection);
            }
        }

        public void AddBalcony(BalconySection balcony)
        {
            _balconyLabel = new System.Windows.Forms.Label();
            _balconyLabel.Font = _label.Font;
            _balconyLabel.Location = _label.Location;
            _balconyLabel.AutoSize = true;
            _balconyLabel.Text = global::Ixrerio.Data.XVRes.XVRS.EXTERIOR_BALCONIES;

            if (_pickLists.Count > 0)
            {
                _balconyLabel.Top = (_pickLists[_pickLists.Count - 1]).Bottom;
            }

            balcony.Left += 16;
            balcony.Top = _balconyLabel.Bottom;
            _balcony = balcony;
            _card.Controls.Add(_balcony);
            _card.Controls.Add(_balconyLabel);
            _balcony.Resize += new global::System.EventHandler(this._picklist_Resize);
            _balcony.Enabled = IsEnabled;
        }
        #endregion
        #region Resizing
        private void _picklist_Resize(object sender, System.EventArgs e)
        {
            _skipHeightResize = false;
            if (ResizeHeightToContents)
            {
                ResetHeightToContents();
            }
            _skipWidthResize = false;
            if (ResizeWidthToContents)
            {
                ResetWidthToContents();
            }
        }
        private void ResetHeightToContents()
        {
                if (!_skipHeightResize)
                {
                    int height = 0;
                    Core.UI.Picklist prevPicklist = null;
                    for (int i = 0, n = _pickLists.Count; i < n; ++i)
                    {
                        Core.UI.Picklist curPicklist = (Core.UI.Picklist)_pickLists[i];
                        System.Windows.Forms.Label curLabel = _labels[i];
                        bool labelVisible = true;
                        if (i < _labelsVisible.Count)
                        {
                            labelVisible = (bool)_labelsVisible[i];
                        }

                        height += BOTTOM_SPACE + curPicklist.Height;
                        if (labelVisible)
                            height += curLabel.Height;

                        if (prevPicklist == null)
                        {
                            curLabel.Top = HEADER_SPACE;
                            if (labelVisible)
                                curPicklist.Top = _labels[i].Bottom + BOTTOM_SPACE;
                            else
                                curPicklist.Top = curLabel.Top;
                        }
                        else
                        {
                            if (labelVisible)
                            {
                                curLabel.Top = prevPicklist.Bottom + BETWEEN_SPACE;
                                curPicklist.Top = _labels[i].Bottom;
                            }
                            else
                            {
                                curLabel.Top = prevPicklist.Bottom + BETWEEN_SPACE;
                                curPicklist.Top = curLabel.Top;
                            }
                        }
                        prevPicklist = curPicklist;
                    }

                    if (_balcony != null)
                    {
                        height += _balcony.Height;
                        height += _balconyLabel.Height;

                        if (_pickLists.Count > 0)
                            _balconyLabel.Top = _pickLists[_pickLists.Count - 1].Bottom + BOTTOM_SPACE;

                        _balcony.Top = _balconyLabel.Bottom;
                    }

                    _skipWidthResize = true;
                    this.Height = height + HEADER_SPACE + BOTTOM_SPACE;
                }
                else
                    _skipHeightResize = false;
        }
        private void ResetWidthToContents()
        {
                if (!_skipWidthResize)
                {
                    int width = 0;
                    foreach (Core.UI.Picklist picklist in this._pickLists)
                    {
                        if (width < picklist.Width)
                        {
                            width = picklist.Width;
                        }
                    }

                    _skipHeightResize = true;

                    if (_balcony != null)
                        if (width < _balcony.Width)
                            width = _balcony.Width;

                    this.Width = SIDE_SPACE + width + SIDE_SPACE;
                }
                else
                    _skipWidthResize = false;
        }

        void Picklist_PicklistChanged(object sender, Core.UI.PicklistChangedEventArgs e)
        {
            if (this.DynamicSectionPicklistChanged != null)
            {
                Core.UI.Picklist picklist = (Core.UI.Picklist)sender;
                int sectionIndex = this._sectionIndex;
                int pickListIndex = this.PickLists.IndexOf(picklist);
                int questionSection = (int)this._questionSections[pickListIndex];
                this.DynamicSectionPicklistChanged(this, new Core.UI.PicklistChangedEventArgs(e.Tag), sectionIndex, questionSection);
            }
        }

        private void DynamicSection_Resize(object sender, System.EventArgs e)
        {
            if (!_skipWidthResize && ResizePicklistWidthToFit)
            {
                foreach (Core.UI.Picklist pickList in this._pickLists)
                {
                    this.SetPickListWidthToFit(pickList);
                }
            }
            if (!_skipHeightResize && ResizeHeightToContents)
            {
                ResetHeightToContents();
            }
            if (!_skipWidthResize && ResizeWidthToContents)
            {
                ResetWidthToContents();
            }
            _skipHeightResize = false;
            _skipWidthResize = false;
        }

        private void SetPickListWidthToFit(Core.UI.Picklist pickList)
        {   
            int difference = this.Width - SIDE_SPACE - pickList.Width;;
            int increase = pickList.Width + difference;
            if (increase > MAX_PICKLIST_WIDTH)
            {
                difference -= (increase - MAX_PICKLIST_WIDTH);
                increase = MAX_PICKLIST_WIDTH;
            }
            else if (increase < MIN_PICKLIST_WIDTH)
            {
                difference += (MIN_PICKLIST_WIDTH - increase);
                increase = MIN_PICKLIST_WIDTH;
            }


            pickList.Width = increase;
            pickList.ComboBoxWidth += (difference / 2);
            pickList.CheckBoxWidth += (difference / 2);
            pickList.Left = (this.Width - pickList.Width) / 2;
        }

        public virtual void SetQuestionWidths(int groupWidth, int descWidth)
        {
            foreach (Core.UI.Picklist pickList in this._pickLists)
            {
                pickList.CheckBoxWidth = groupWidth;      
                pickList.ComboBoxWidth = descWidth;       
            }
            ResetWidthToContents();
        }
        #endregion
        private void DynamicSection_LocationChanged(object sender, EventArgs e)
        {
        }
	}
}
