/*
 * Wraps the historic-home groups in a card with an Apply costs checkbox that shows or hides the
 * group list. Initialize stores the writer and subscribes to presenter events that set height,
 * enablement and the checkbox, and that fill or clear the embedded HistoricHomeControlView;
 * LoadData, SaveData and ClearData then drive the presenter. While LoadData runs, _onLoad
 * suppresses change tracking so values set during loading are not recorded as user edits. Later
 * group or checkbox changes mark the writer as changed, and group changes also mark the section as
 * edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.XV;
using Ixrerio.MP.Proj.Model.SoldeFen;
using Ixrerio.MP.Proj.Presenter.SoldeFen;
using Core.UI;
using Core.Sys;

namespace XV.UI.Residential
{
    public class HistoricHomeSectionView : UserControl
    {
        private HistoricHomeSectionPresenter _presenter;
        private XVWriterRes _xvWrit;
        /// <summary>
        /// True only while LoadData runs; both change handlers return early while it is set.
        /// </summary>
        private bool _onLoad;

        private IContainer components;
        private Card _crdHistoricHomes;
        private CheckBox _chkApplyCosts;
        private HistoricHomeControlView _historicHomeControlView;

        public HistoricHomeSectionView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public void Initialize(XV.XVDataRes xvData, XVWriterRes xvWrit)
        {
            _xvWrit = xvWrit;
            _presenter = new HistoricHomeSectionPresenter(new HistoricHomeSectionModel(xvData));
            _presenter.AdjustHistHomeSectionPresenterEvent += AdjustHeight;
            _presenter.HistHomeSectionEnabledPresenterEvent += SetEnabled;
            _presenter.HistHomeSectionSetApplyCostsPresenterEvent += SetApplyCosts;
            _presenter.InitHistHomeControlPresenterEvent += InitHistHomeControl;
            _presenter.ClearHistHomeControlPresenterEvent += ClearHistHomeControl;
        }

        public void LoadData()
        {
            _onLoad = true;
            using (new WaitIndicator())
            {
                _presenter.LoadData();
                // Editing is enabled only when the writer is not read-only.
                _presenter.SetEnabled(!_xvWrit.IsReadOnly);
                _presenter.AdjustHeight();
            }
            _onLoad = false;
        }

        public void SaveData(bool clearData)
        {
            using (new WaitIndicator())
            {
                _presenter.SaveData(clearData);
            }
        }

        public void ClearData()
        {
            _presenter.ClearData();
        }

        private void AdjustHeight(bool applyCosts)
        {
            // The group list is visible only when costs apply; otherwise the section collapses to
            // 32 pixels, and when shown it extends 12 pixels past the list, for example 26 + 271 +
            // 12 = 309.
            _historicHomeControlView.Visible = applyCosts;
            if (applyCosts)
            {
                Height = (_historicHomeControlView.Top + _historicHomeControlView.Height) + 12;
            }
            else
            {
                Height = 32;
            }
        }

        private void SetEnabled(bool enabled)
        {
            _historicHomeControlView.Enabled = enabled;
            _chkApplyCosts.Enabled = enabled;
        }

        private void InitHistHomeControl(List<KeyValuePair<string, List<CheckboxSectionData.ItemInfo>>> groupInfos)
        {
            // Subscribed before Initialize, so change events raised while the groups are built
            // still reach HistHomeGroupChanged, where _onLoad filters them.
            _historicHomeControlView.HistHomeControlChanged += HistHomeGroupChanged;
            _historicHomeControlView.Initialize(groupInfos);
        }

        private void ClearHistHomeControl()
        {
            _historicHomeControlView.ClearItems();
        }

        private void SetApplyCosts(bool isChecked)
        {
            _chkApplyCosts.Checked = isChecked;
        }

        private void HistHomeGroupChanged()
        {
            if (_onLoad)
            {
                return;
            }
            _presenter.PutSectionEdited(true);
            _xvWrit.SetChanged(true);
        }

        private void _chkApplyCosts_CheckedChanged(object sender, EventArgs e)
        {
            if (_onLoad)
            {
                return;
            }
            _xvWrit.SetChanged(true);
            // Height is recomputed only after the presenter is given the new value, so the list
            // shows or hides to match the checkbox.
            _presenter.SetApplyCosts(_chkApplyCosts.Checked);
            _presenter.AdjustHeight();
        }

        protected override void Dispose(bool disposing)
        {
            _historicHomeControlView.HistHomeControlChanged -= HistHomeGroupChanged;
            if (disposing && (components != null))
            {
                components.Dispose(); 
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _crdHistoricHomes = new Card();
            _historicHomeControlView = new HistoricHomeControlView();
            _chkApplyCosts = new CheckBox();
            _crdHistoricHomes.SuspendLayout();
            SuspendLayout();
            // 
            // _crdHistoricHomes
            // 
            _crdHistoricHomes.CardBackColor = Color.White;
            _crdHistoricHomes.CardForeColor = Color.Empty;
            _crdHistoricHomes.Collapsible = false;
            _crdHistoricHomes.Controls.Add(_historicHomeControlView);
            _crdHistoricHomes.Controls.Add(_chkApplyCosts);
            _crdHistoricHomes.Dock = DockStyle.Fill;
            _crdHistoricHomes.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _crdHistoricHomes.Location = new Point(0, 0);
            _crdHistoricHomes.Name = "_crdHistoricHomes";
            _crdHistoricHomes.Size = new Size(799, 131);
            _crdHistoricHomes.TabIndex = 0;
            _crdHistoricHomes.TabStop = false;
            _crdHistoricHomes.Text = "Original Period/Restored Finishes";
            // 
            // _historicHomeControlView
            // 
            _historicHomeControlView.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _historicHomeControlView.Location = new Point(3, 26);
            _historicHomeControlView.Name = "_historicHomeControlView";
            _historicHomeControlView.Size = new Size(793, 85);
            _historicHomeControlView.TabIndex = 1;
            // 
            // _chkApplyCosts
            // 
            _chkApplyCosts.AutoSize = true;
            _chkApplyCosts.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _chkApplyCosts.Location = new Point(311, 3);
            _chkApplyCosts.Name = "_chkApplyCosts";
            _chkApplyCosts.Size = new Size(81, 17);
            _chkApplyCosts.TabIndex = 0;
            _chkApplyCosts.Text = "Apply costs";
            _chkApplyCosts.UseVisualStyleBackColor = true;
            _chkApplyCosts.CheckedChanged += _chkApplyCosts_CheckedChanged;
            // 
            // HistoricHomeSectionView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_crdHistoricHomes);
            Name = "HistoricHomeSectionView";
            Size = new Size(799, 131);
            _crdHistoricHomes.ResumeLayout(false);
            _crdHistoricHomes.PerformLayout();
            ResumeLayout(false);
        }
    }
}
