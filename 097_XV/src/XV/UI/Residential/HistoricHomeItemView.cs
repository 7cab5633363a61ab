/*
 * Shows one group as a bold header, Select All / Remove All links and one auto-sized checkbox per
 * item, stacked 20 pixels apart. Initialize builds a presenter from the id, header and items and
 * subscribes to its events, through which the presenter adds checkboxes, sets the height, checks
 * or clears every box and signals changes. Each checkbox toggle is passed to the presenter through
 * UpdateGroupInfo, and the presenter's change event is raised again as HistHomeItemChanged for the
 * enclosing control. Initialize must come before any link click or toggle, since those call
 * _presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.XV;
using Ixrerio.MP.Proj.Model.SoldeFen;
using Ixrerio.MP.Proj.Presenter.SoldeFen;

namespace XV.UI.Residential
{
    public class HistoricHomeItemView : UserControl
    {
        /// <summary>
        /// Checkboxes added by AddCheckboxItem, in display order; their count sets both the next
        /// checkbox's Top and the control's height.
        /// </summary>
        private readonly List<CheckBox> _checkboxes = new List<CheckBox>();
        private HistoricHomeItemPresenter _presenter;

        private IContainer components;
        private Label _lblGroupName;
        private LinkLabel _lblSelectAll;
        private Label _lblSlash;
        private LinkLabel _lblRemoveAll;

        public HistoricHomeItemView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public delegate void HistHomeItemChangedDelegate();
        public event HistHomeItemChangedDelegate HistHomeItemChanged;

        public void Initialize(int id, string groupHeader, List<CheckboxSectionData.ItemInfo> groupInfo)
        {
            _presenter = new HistoricHomeItemPresenter(new HistoricHomeItemModel(id, groupHeader, groupInfo));
            _presenter.AddHistHomeCheckboxPresenterEvent += AddCheckboxItem;
            _presenter.AdjustHistHomeItemHeightPresenterEvent += AdjustHeight;
            _presenter.HistHomeSetAllCheckboxesPresenterEvent += SetAllCheckboxValues;
            _presenter.HistHomeCheckboxChangedPresenterEvent += OnHistHomeItemChanged;
            _presenter.Initialize();
            // The header is read after presenter initialization and replaces the designer's
            // placeholder text.
            _lblGroupName.Text = _presenter.GetGroupHeader();
        }

        private void RegisterEvents(CheckBox cb)
        {
            cb.CheckedChanged += CheckboxCheckedChangedResponse;
        }

        private void ClearEvents(CheckBox cb)
        {
            cb.CheckedChanged -= CheckboxCheckedChangedResponse;
        }

        private int GetBottom()
        {
            // With the designer layout the links end at 17 + 13 = 30, so three checkboxes give 30
            // + 60 + 4 = 94; the 4-pixel term pads the first row away from the links.
            return (_lblSelectAll.Bottom + _checkboxes.Count * 20 + 4);
        }

        private void ClearCheckboxes()
        {
            if (_checkboxes.Count <= 0)
            {
                return;
            }
            foreach (CheckBox checkbox in _checkboxes)
            {
                ClearEvents(checkbox);
                Controls.Remove(checkbox);
                checkbox.Dispose();
            }
            _checkboxes.Clear();
        }

        private void _lblSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _presenter.SetAllCheckboxValues(true);
        }

        private void _lblRemoveAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _presenter.SetAllCheckboxValues(false);
        }

        private void CheckboxCheckedChangedResponse(object sender, EventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox == null)
            {
                return;
            }
            // The checkbox Text, copied from the item's Desc in AddCheckboxItem, is what
            // identifies the item to the presenter.
            _presenter.UpdateGroupInfo(checkbox.Text, checkbox.Checked);
        }

        private void OnHistHomeItemChanged()
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null reference.
            var histHomeItemChanged = HistHomeItemChanged;
            histHomeItemChanged?.Invoke();
        }

        private void AddCheckboxItem(CheckboxSectionData.ItemInfo groupInfoItem)
        {
            // Measured before the new box joins the list, so the first box gets Top 30 + 0 + 4 =
            // 34 and each later one sits 20 pixels lower.
            var bottom = GetBottom();
            var checkbox = new CheckBox
                               {
                                   Text = groupInfoItem.Desc,
                                   Checked = groupInfoItem.IsChecked,
                                   Left = 30,
                                   Top = bottom,
                                   AutoSize = true,
                               };
            RegisterEvents(checkbox);
            _checkboxes.Add(checkbox);
            Controls.Add(checkbox);
            _presenter.AdjustHeight();
        }

        private void SetAllCheckboxValues(bool isChecked)
        {
            foreach (CheckBox checkbox in _checkboxes)
            {
                // Setting Checked raises CheckedChanged only for boxes whose value actually
                // changes, and each such event reports through UpdateGroupInfo.
                checkbox.Checked = isChecked;
            }
        }

        private void AdjustHeight()
        {
            Height = GetBottom();
        }

        protected override void Dispose(bool disposing)
        {
            ClearCheckboxes();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _lblGroupName = new Label();
            _lblSelectAll = new LinkLabel();
            _lblSlash = new Label();
            _lblRemoveAll = new LinkLabel();
            SuspendLayout();
            // 
            // _lblGroupName
            // 
            _lblGroupName.AutoSize = true;
            _lblGroupName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblGroupName.Location = new Point(15, 0);
            _lblGroupName.Name = "_lblGroupName";
            _lblGroupName.Size = new Size(105, 13);
            _lblGroupName.TabIndex = 0;
            _lblGroupName.Text = "Exterior Features";
            // 
            // _lblSelectAll
            // 
            _lblSelectAll.AutoSize = true;
            _lblSelectAll.Location = new Point(15, 17);
            _lblSelectAll.Name = "_lblSelectAll";
            _lblSelectAll.Size = new Size(50, 13);
            _lblSelectAll.TabIndex = 1;
            _lblSelectAll.TabStop = true;
            _lblSelectAll.Text = "Select All";
            _lblSelectAll.LinkClicked += _lblSelectAll_LinkClicked;
            // 
            // _lblSlash
            // 
            _lblSlash.AutoSize = true;
            _lblSlash.Location = new Point(64, 17);
            _lblSlash.Name = "_lblSlash";
            _lblSlash.Size = new Size(11, 13);
            _lblSlash.TabIndex = 2;
            _lblSlash.Text = "/";
            // 
            // _lblRemoveAll
            // 
            _lblRemoveAll.AutoSize = true;
            _lblRemoveAll.Location = new Point(74, 17);
            _lblRemoveAll.Name = "_lblRemoveAll";
            _lblRemoveAll.Size = new Size(60, 13);
            _lblRemoveAll.TabIndex = 3;
            _lblRemoveAll.TabStop = true;
            _lblRemoveAll.Text = "Remove All";
            _lblRemoveAll.LinkClicked += _lblRemoveAll_LinkClicked;
            // 
            // HistoricHomeItemView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_lblRemoveAll);
            Controls.Add(_lblSlash);
            Controls.Add(_lblSelectAll);
            Controls.Add(_lblGroupName);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Name = "HistoricHomeItemView";
            Size = new Size(799, 36);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
