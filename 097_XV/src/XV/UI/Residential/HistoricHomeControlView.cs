/*
 * Stacks one HistoricHomeItemView per group below an overview label and keeps its own height
 * fitted to that stack. Initialize builds a presenter over the group data and wires its events to
 * AddGroup, AdjustHeight and OnHistHomeControlChanged, so the presenter decides when groups are
 * added and when the outer event fires. A change inside any item goes through HandleControlChanged
 * to the presenter and comes back out as HistHomeControlChanged. Initialize must run before
 * AddGroup or HandleControlChanged, which both use _presenter.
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
    public class HistoricHomeControlView : UserControl
    {
        /// <summary>
        /// Items created by AddGroup, in top-to-bottom order; GetBottom walks this list to place
        /// the next item and to size the control.
        /// </summary>
        private readonly List<HistoricHomeItemView> _historicHomeItems = new List<HistoricHomeItemView>();
        private HistoricHomeControlPresenter _presenter;

        private IContainer components;
        private Label _lblOverview;

        public HistoricHomeControlView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public delegate void HistHomeControlChangedDelegate();
        public event HistHomeControlChangedDelegate HistHomeControlChanged;

        public void Initialize(List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> groupInfos)
        {
            _presenter = new HistoricHomeControlPresenter(new HistoricHomeControlModel(groupInfos));
            _presenter.AddHistHomeGroupPresenterEvent += AddGroup;
            _presenter.AdjustHistHomeControlHeightPresenterEvent += AdjustHeight;
            _presenter.HistHomeControlChangedPresenterEvent += OnHistHomeControlChanged;
            // Called after the handlers are attached, so any event it raises during setup already
            // reaches this view.
            _presenter.Initialize();
        }

        public void ClearItems()
        {
            if (_historicHomeItems.Count <= 0)
            {
                return;
            }
            foreach (HistoricHomeItemView historicHomeItemView in _historicHomeItems)
            {
                // Each item is unhooked, removed from Controls and disposed, so a cleared item can
                // no longer call back into this view.
                historicHomeItemView.HistHomeItemChanged -= HandleControlChanged;
                Controls.Remove(historicHomeItemView);
                historicHomeItemView.Dispose();
            }
            _historicHomeItems.Clear();
        }

        /// <summary>
        /// Adds the overview label's bottom, each item's height plus a 10-pixel gap, and a final
        /// 10-pixel margin; with the designer label (3 + 50 = 53) and two items of height 94 this
        /// gives 53 + 104 + 104 + 10 = 271.
        /// </summary>
        private int GetBottom()
        {
            var groupBottom = _lblOverview.Bottom;
            foreach (var item in _historicHomeItems)
            {
                groupBottom += (item.Height + 10);
            }
            groupBottom += 10;

            return groupBottom;
        }

        private void AddGroup(int id, string groupHeader, List<CheckboxSectionData.ItemInfo> groupInfo, int left)
        {
            var historicHomeItem = new HistoricHomeItemView();
            // The item is initialized before its Top is set and before it joins the list, so its
            // height already covers its checkboxes and GetBottom measures only earlier items; the
            // first item lands at 53 + 10 = 63.
            historicHomeItem.Initialize(id, groupHeader, groupInfo);
            historicHomeItem.Left = left;
            historicHomeItem.Top = GetBottom();
            historicHomeItem.HistHomeItemChanged += HandleControlChanged;
            _historicHomeItems.Add(historicHomeItem);
            Controls.Add(historicHomeItem);
            _presenter.AdjustHeight();
        }

        private void AdjustHeight()
        {
            Height = GetBottom();
        }

        private void HandleControlChanged()
        {
            _presenter.HandleControlChanged();
        }

        private void OnHistHomeControlChanged()
        {
            var linkGroupChanged = HistHomeControlChanged;
            linkGroupChanged?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            ClearItems();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(HistoricHomeControlView));
            _lblOverview = new Label();
            SuspendLayout();
            // 
            // _lblOverview
            // 
            _lblOverview.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _lblOverview.Location = new Point(3, 3);
            _lblOverview.Name = "_lblOverview";
            _lblOverview.Size = new Size(793, 50);
            _lblOverview.TabIndex = 2;
            _lblOverview.Text = resources.GetString("_lblOverview.Text");
            // 
            // HistoricHomeControlView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_lblOverview);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Name = "HistoricHomeControlView";
            Size = new Size(799, 85);
            ResumeLayout(false);
        }
    }
}
