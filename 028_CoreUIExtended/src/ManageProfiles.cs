/*
 * Shows a dialog for choosing, per profile, which stored version that profile should move to, and
 * builds and saves the resulting desired-versions document. Initialize loads a ManageProfilesData,
 * builds and fills an Xceed grid with one row per ProfileAnswer, and either runs the OK path at
 * once or leaves the form to be shown. Each row's hidden ID cell links it back to its answer. On
 * OK, combo picks are copied back into the answers, profiles needing confirmation are confirmed,
 * and the document is saved asynchronously. The three legend panels are shown only for statuses
 * that CheckInfo has seen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Xceed.Grid;
using Core.Data;
using Xceed.Editors;
using Xceed.Grid.Editors;
using System.Drawing;
using Core.Busi;
using Core.Sys;
using Core.Interface.ITables;
using System.ComponentModel;
using Core.Data.Res;

namespace Core.UI.Extended
{
    public partial class ManageProfiles : CoreForm
	{
        /// <summary>
        /// Holds the loaded profile answers and version maps; created fresh on each Initialize
        /// call.
        /// </summary>
        private ManageProfilesData _data;

        /// <summary>
        /// Legend flags set by CheckInfo when any answer has the matching status. Nothing in this
        /// class sets them back to false, so they only accumulate.
        /// </summary>
        private bool _showNoVersionMove;
        private bool _showMove;
        private bool _showStay;

        /// <summary>
        /// With _confirmOnly, needUserInput is always reported false, and a cancelled confirmation
        /// does not keep the dialog open.
        /// </summary>
        private bool _confirmOnly;
        /// <summary>
        /// Passed to ConfirmIfNeeded, where it makes the confirmation succeed without asking the
        /// user.
        /// </summary>
        private bool _confirmOKOnly;

        /// <summary>
        /// Outcome of the last DoOK. It starts as Cancel in Initialize, so it stays Cancel if the
        /// OK path never runs.
        /// </summary>
        private DialogResult _result;

		public ManageProfiles() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

            // Called after InitializeComponent, once the designer's controls exist.
            this.ReplaceLanguage();
		}

        /// <summary>
        /// Returns false only when loading fails; in that case needUserInput is false and result is
        /// Cancel. Otherwise it fills the grid, reports whether the user must choose, and sets up
        /// the legend and message texts. When forceUI is false and no input is needed, DoOK runs
        /// here, so the changes are saved without the form being shown.
        /// </summary>
        public bool Initialize (ICoreState coreState, string servicePackActualVersion, bool forceUI, 
            out bool needUserInput, out DialogResult result, bool confirmOnly, bool confirmOKOnly)
        {
            // Reset before anything can fail, so an early return reports Cancel.
            _result = DialogResult.Cancel;
            _confirmOnly = confirmOnly;
            _confirmOKOnly = confirmOKOnly;

            base.Initialize(coreState);

            _data = new ManageProfilesData(servicePackActualVersion);
            string errorMessage;
            // On failure the error message is discarded and the grid is never built.
            if (!_data.Load(coreState, out errorMessage))
            {
                needUserInput = false;
                result = _result;
                return false;
            }

            this.CreateGrid();
            this.FillGrid();

            // Needing input but being in confirmOnly mode still reports false, which lets the
            // non-UI OK path below run.
            if (_data.NeedUserInput())
                needUserInput = !_confirmOnly;
            else
                needUserInput = false;

            if (!forceUI && !needUserInput)
            {
                DoOK();
            }

            // Read after the possible DoOK call, so the caller gets the confirmation outcome of
            // the automatic OK.
            result = _result;

            // Runs after FillGrid and any DoOK, because those are what call CheckInfo and set the
            // flags.
            _movePnl.Visible = _showMove;
            _noVersionMovePnl.Visible = _showNoVersionMove;
            _stayPnl.Visible = _showStay;

            string label = String.Empty;
            // The service-pack sentence is prefixed only when a service-pack version was passed
            // in; otherwise only the selection message appears.
            if (_data.ServicePackActualVersion != null)
            {
                label += RS.SERVICE_PACK_MESSAGE(_data.StoredOrActualToDisplay(_data.ServicePackActualVersion, null));
            }
            label += RS.PROFILE_VERSION_SELECTION_MESSAGE;
            _labelMessage.Text = label;

            _moveLbl.Text = RS.MOVE_ACTION;
            _noVersionLbl.Text = RS.NO_VERSION_ACTION;
            _stayLbl.Text = RS.STAY_ACTION;

            return true;
        }

        /// <summary>
        /// Called only for its side effect on the _show flags; the link text is discarded.
        /// </summary>
        private void CheckAllInfo()
        {
            foreach (ProfileAnswer answer in _data.ProfileAnswers.Values)
            {
                string linkText;
                CheckInfo(answer, out linkText);
            }
        }

        /// <summary>
        /// Returns OK without any prompt while a service pack is being applied, or when
        /// needsConfirm is empty. Otherwise it builds one header per version followed by "- name"
        /// lines. It then either returns OK directly (confirmOKOnly) or asks a yes/no question,
        /// where Yes maps to OK and No maps to Cancel.
        /// </summary>
        public static DialogResult ConfirmIfNeeded (SysSortedList<string, KeyList> needsConfirm, bool confirmOKOnly)
        {
            if (ServicePackData.IsServicePacking)
                return DialogResult.OK;
            DialogResult result = DialogResult.OK;
            if (needsConfirm.Count > 0)
            {
                string prefix = RS.PROFILES_NOT_AVAILABLE;
                StringBuilder text = new StringBuilder();
                foreach (string version in needsConfirm.Keys)
                {
                    text.Append(RS.PROFILES_NOT_AVAILABLE_VERSION(version));
                    foreach (string profileName in needsConfirm[version])
                    {
                        text.AppendFormat("- {0}\n", profileName);
                    }
                }
                if (confirmOKOnly)
                    result = DialogResult.OK;
                else
                {
                    prefix += RS.PROFILES_NOT_AVAILABLE_CONTINUE;
                    // Trailing newlines are trimmed so the last "- name\n" does not leave a blank
                    // line at the end of the message.
                    result = MessageBoxOld.YesNoQuestionNoParent(prefix, text.ToString().TrimEnd(new char[] { '\n' })) == DialogResult.Yes ? DialogResult.OK : DialogResult.Cancel;
                }
            }
            return result;
        }

        /// <summary>
        /// Shared by the OK button and by the automatic path in Initialize.
        /// </summary>
        private void DoOK()
        {
            // Must run before GetDesiredProfilesDoc, so the document reflects what the user picked
            // in the combos rather than the loaded defaults.
            TakeChosenVersions();
            SysSortedList<string, KeyList> needsConfirm;
            DesiredProfileVersionsDoc desiredDoc = _data.GetDesiredProfilesDoc(out needsConfirm);

            CheckAllInfo();

            _result = ConfirmIfNeeded(needsConfirm, _confirmOKOnly);
            if (_result == DialogResult.OK)
            {
                // Saved only on OK, with an empty callback, so nothing here waits for or reacts to
                // the save.
                _data.SaveDesiredProfileChangesAsync(desiredDoc, CoreState.CoreTables.Shared.SharedInstanceData, delegate(bool result) { });
            }
            else if (!_confirmOnly)
                this.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Copies the version picked in each row's move-to combo back to its answer, so the saved
        /// document holds the user's choice. The cell holds display text, which is matched
        /// against the answer's allowed versions.
        /// </summary>
        private void TakeChosenVersions()
        {
            foreach (DataRow row in _gridControl.DataRows)
            {
                // The hidden ID column is the only link from a row back to its answer in the
                // ProfileAnswers map.
                ProfileAnswer answer = _data.ProfileAnswers[(int)row.Cells[_colID.Index].Value];
                object chosen = row.Cells[_colMoveToVersion.Index].Value;
                // If the cell still shows the current move-to version, the answer is already
                // correct and is skipped.
                if (Equals(chosen, GetDisplayFromAllowedVersion(answer, answer.MoveToStoredVersion)))
                    continue;
                // The cell holds display text, so it is mapped back to a stored key by searching
                // the allowed versions. If no display text matches, the answer is left unchanged.
                foreach (KeyValuePair<string, string> pair in answer.AllowedStoredVersions)
                {
                    if (Equals(chosen, pair.Value))
                    {
                        answer.MoveToStoredVersion = pair.Key;
                        SetImageAndLink(row, answer);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the grid in code inside BeginInit/EndInit and docks it into _gridPanel. Each
        /// column must be Initialized with its type before being added.
        /// </summary>
        private void CreateGrid()
        {
            _gridControl = new Xceed.Grid.GridControl();
            _gridControl.BeginInit();
            _gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _gridControl.ScrollBars = 0;
            _gridPanel.Controls.Add(_gridControl);

            //
            // Modify the row templates' backcolors if desired.
            _gridControl.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
            // Two row template styles make the rows alternate between the window color and
            // WhiteSmoke.
            _gridControl.DataRowTemplateStyles.Add(new Xceed.Grid.VisualGridElementStyle());
            _gridControl.DataRowTemplateStyles[0].BackColor = SystemColors.Window;
            _gridControl.DataRowTemplateStyles[1].BackColor = Color.WhiteSmoke;

            _cmRow = new Xceed.Grid.ColumnManagerRow();
            this._colID = new Xceed.Grid.Column();
            this._colImage = new Xceed.Grid.Column();
            this._colProfile = new Xceed.Grid.Column();
            this._colCurrentVerison = new Xceed.Grid.Column();
            this._colMoveToVersion = new Xceed.Grid.Column();
            this._colVersionLink = new Xceed.Grid.Column();

            this._cmRow.ShowFixedColumnSplitter = Xceed.Grid.ShowFixedColumnSplitter.Never;

            // Hidden integer ID column; it carries the ProfileAnswer key for every lookup from a
            // row.
            this._colID.CanBeSorted = true;
            this._colID.CellEditorManager = null;
            this._colID.CellViewerManager = null;
            this._colID.ReadOnly = true;
            this._colID.SortDirection = Xceed.Grid.SortDirection.None;
            this._colID.Title = "ID";
            this._colID.Visible = false;
            this._colID.VisibleIndex = 0;
            this._colID.Width = 10;
            this._colID.Initialize("_colID", typeof(System.Int32));

            this._colImage.SortDirection = Xceed.Grid.SortDirection.None;
            this._colImage.CellEditorManager = null;
            this._colImage.Title = RS.COL_NEW;
            this._colImage.VisibleIndex = 1;
            this._colImage.Width = 40;
            this._colImage.ReadOnly = true;
            this._colImage.Initialize("_colImage", typeof(System.Drawing.Image));

            // Rows are displayed sorted by profile name, not in the order of the answer map.
            this._colProfile.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this._colProfile.CellEditorManager = null;
            this._colProfile.Title = RS.COL_PROFILE;
            this._colProfile.VisibleIndex = 2;
            this._colProfile.Width = 150;
            this._colProfile.ReadOnly = true;
            this._colProfile.Initialize("_colProfile", typeof(System.String));

            this._colCurrentVerison.SortDirection = Xceed.Grid.SortDirection.None;
            this._colCurrentVerison.CellEditorManager = null;
            this._colCurrentVerison.Title = RS.COL_CURRENT_VERSION;
            this._colCurrentVerison.VisibleIndex = 3;
            this._colCurrentVerison.Width = 170;
            this._colCurrentVerison.ReadOnly = true;
            this._colCurrentVerison.Initialize("_colCurrentVerison", typeof(System.String));

            // The only column not marked ReadOnly; its editor is set per row in UpdateRow.
            this._colMoveToVersion.SortDirection = Xceed.Grid.SortDirection.None;
            this._colMoveToVersion.CellEditorManager = null;
            this._colMoveToVersion.Title = RS.COL_MOVE_TO_VERSION;
            this._colMoveToVersion.VisibleIndex = 4;
            this._colMoveToVersion.Width = 170;
            this._colMoveToVersion.Initialize("_colMoveToVersion", typeof(System.String));

            this._colVersionLink.SortDirection = Xceed.Grid.SortDirection.None;
            this._colVersionLink.CellEditorManager = null;
            this._colVersionLink.Title = RS.COL_VERSION_LINK;
            // Hidden, although SetImageAndLink still fills it and wires its mouse handler.
            this._colVersionLink.Visible = false;
            this._colVersionLink.VisibleIndex = 0;
            this._colVersionLink.Width = 190;
            this._colVersionLink.Initialize("_colVersionLink", typeof(System.String));

            this._gridControl.FixedHeaderRows.Add(this._cmRow);
            this._gridControl.Columns.Add(this._colID);
            this._gridControl.Columns.Add(this._colImage);
            this._gridControl.Columns.Add(this._colProfile);
            this._gridControl.Columns.Add(this._colCurrentVerison);
            this._gridControl.Columns.Add(this._colMoveToVersion);
            this._gridControl.Columns.Add(this._colVersionLink);
            this._gridControl.FixedColumnSplitter.AllowRepositioning = false;
            this._gridControl.FixedColumnSplitter.Width = 0;
            this._gridControl.RowSelectorPane.Visible = false;
            this._gridControl.SelectionMode = SelectionMode.One;
            this._gridControl.EndInit();
        }

        /// <summary>
        /// Adds one row per answer; with no answers the grid stays empty.
        /// </summary>
        private void FillGrid()
        {
            if (_data.ProfileAnswers.Count == 0)
                return;

            DataRow row;
            foreach (ProfileAnswer answer in _data.ProfileAnswers.Values)
            {
                row = this._gridControl.DataRows.AddNew();
                this.UpdateRow(row, answer);
            }
        }

        /// <summary>
        /// Fills every cell of one row. SetImageAndLink runs here and records each answer's status
        /// for the legend flags.
        /// </summary>
        private void UpdateRow(DataRow row, ProfileAnswer answer)
        {
            CellList cells = row.Cells;
            cells[_colImage.Index].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            cells[_colVersionLink.Index].ForeColor = SystemColors.Highlight;

            cells[this._colID.Index].Value = answer.ID;
            cells[this._colProfile.Index].Value = answer.ProfileName;

            cells[_colCurrentVerison.Index].Value = GetDisplayFromAllowedVersion(answer, answer.CurrentStoredVersion);

            SetImageAndLink(row, answer);

            cells[_colMoveToVersion.Index].CellEditorManager = null;
            // With zero or one allowed version there is nothing to choose, so the row is read-only
            // and no editor is shown.
            if (answer.AllowedStoredVersions.Count <= 1)
            {
                row.ReadOnly = true;
                cells[_colMoveToVersion.Index].CellEditorDisplayConditions = CellEditorDisplayConditions.None;
            }
            else
            {
                row.ReadOnly = false;
                ComboBoxEditor moveToVersionCombo;
                CreateCombo(out moveToVersionCombo, answer);
                cells[_colMoveToVersion.Index].CellEditorManager = moveToVersionCombo;
                // The combo appears only in the focused cell; other rows show plain text.
                cells[_colMoveToVersion.Index].CellEditorDisplayConditions = CellEditorDisplayConditions.FocusedCell;
            }
            cells[_colMoveToVersion.Index].Value = GetDisplayFromAllowedVersion(answer, answer.MoveToStoredVersion);

            // Commits the row created by AddNew.
            row.EndEdit();
        }

        /// <summary>
        /// Returns the display text for a stored version key. An allowed key uses the answer's own
        /// text; any other key, such as a current version that is not a target, is formatted by
        /// _data.StoredOrActualToDisplay.
        /// </summary>
        private string GetDisplayFromAllowedVersion(ProfileAnswer answer, string storedVersion)
        {
            if (!answer.AllowedStoredVersions.ContainsKey(storedVersion))
                return _data.StoredOrActualToDisplay(storedVersion, null);
            return answer.AllowedStoredVersions[storedVersion];
        }

        /// <summary>
        /// Creates a single-column combo of display strings. ValueMember is Column1, so the cell
        /// value is a display string, which is why TakeChosenVersions matches on display text.
        /// </summary>
        private static void CreateCombo(out ComboBoxEditor moveToVersionCombo, ProfileAnswer answer)
        {
            // Create and add the ComboBoxEditor
            moveToVersionCombo = new ComboBoxEditor();
            WinComboBox TheControl = moveToVersionCombo.TemplateControl;
            // Free text is off, so only the listed versions can be entered.
            TheControl.AllowFreeText = false;
            TheControl.BorderStyle = Xceed.Editors.EnhancedBorderStyle.None;
            TheControl.Controls.Add(TheControl.TextBoxArea);
            TheControl.DisplayFormat = "%Column1%";
            TheControl.DropDownControl.TabIndex = 0;
            TheControl.ImagePadding = new Xceed.Editors.Margins(0, 1, 0, 0);
            TheControl.Location = new System.Drawing.Point(0, 0);
            TheControl.Name = "";
            TheControl.TabIndex = 0;
            TheControl.ColumnWidthAdjustment = Xceed.Editors.ColumnWidthAdjustment.AdjustToTextAndImageHeight;
            TheControl.DropDownControl.Width = 170;
            TheControl.DropDownControl.Height = 100;
            TheControl.DropDownResizable = true;
            TheControl.ValueMember = "Column1";

            moveToVersionCombo.Validating += new ValidatingEditorEventHandler(_moveToVersionCombo_Validating);

            foreach (KeyValuePair<string, string> pair in answer.AllowedStoredVersions)
            {
                moveToVersionCombo.Items.Add(new Xceed.Editors.ComboBoxItem(new object[] { pair.Value }));
            }

            // Items are sorted by their display text, not by stored key.
            TheControl.DropDownControl.Columns["Column1"].SortDirection = Xceed.Grid.SortDirection.Ascending;
        }

        /// <summary>
        /// Refreshes the status image and link text of a row. It can run more than once per row
        /// (from UpdateRow and TakeChosenVersions).
        /// </summary>
        private void SetImageAndLink(DataRow row, ProfileAnswer answer)
        {
            // The handler is removed first so repeated calls do not attach it twice; it is
            // re-added only when there is link text.
            row.Cells[_colVersionLink.Index].MouseDown -= new MouseEventHandler(VersionLink_MouseDown);
            string linkText;
            ProfileAnswerStatusEnum status = CheckInfo(answer, out linkText);
            row.Cells[_colVersionLink.Index].Value = linkText;
            if (linkText.Length > 0)
                (row.Cells[_colVersionLink.Index]).MouseDown += new MouseEventHandler(VersionLink_MouseDown);

            // Image indices follow the designer's image list order: 0 for NoVersion, 1 for Move
            // and 2 for Stay. Any other status falls back to 0.
            int imageIndex = 0;
            switch (status)
            {
                case ProfileAnswerStatusEnum.NoVersion:
                    imageIndex = 0;
                    break;
                case ProfileAnswerStatusEnum.Move:
                    imageIndex = 1;
                    break;
                case ProfileAnswerStatusEnum.Stay:
                    imageIndex = 2;
                    break;
            }
            row.Cells[_colImage.Index].Value = _imageList.Images[imageIndex];
        }

        /// <summary>
        /// Wraps _data.CheckInfo and records which statuses were seen, which decides later which
        /// legend panels are visible.
        /// </summary>
        private ProfileAnswerStatusEnum CheckInfo(ProfileAnswer answer, out string linkText)
        {
            ProfileAnswerStatusEnum status = _data.CheckInfo(answer, out linkText);
            switch (status)
            {
                case ProfileAnswerStatusEnum.Stay:
                    _showStay = true;
                    break;
                case ProfileAnswerStatusEnum.Move:
                    _showMove = true;
                    break;
                case ProfileAnswerStatusEnum.NoVersion:
                    _showNoVersionMove = true;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Acts only on a non-empty cell in the link column, and looks up the answer through the
        /// row's ID cell.
        /// </summary>
        private void VersionLink_MouseDown(object sender, MouseEventArgs e)
        {
            Cell cell = sender as Cell;
            if (cell == null)
                return;
            if (cell.ParentColumn == _colVersionLink && (cell.Value != null) && ((string)cell.Value).Length > 0)
            {
                int id = (int)(cell.ParentRow).Cells[_colID.Index].Value;
                ProfileAnswer answer = _data.ProfileAnswers[id];
                bool web = true;
                // web stays true unless the target's actual version compares greater than the
                // greatest version in ActualToStoredVersions.
                if (VersionData.CompareVersions(_data.StoredToActualVersion(answer.MoveToStoredVersion), _data.ActualToStoredVersions.GetGreatestVersion()) > 0)
                    web = false;
                string url = CoreState.CoreTables.ProfileMethods.GetVersionDownloadURL(GetDisplayFromAllowedVersion(answer, answer.MoveToStoredVersion), web);
                string schemeRetVal = null;
                // On failure, the ref value is shown to the user as the warning text.
                if (!WebBrowser.ShowWebBrowser(url, true, true, new System.Drawing.Rectangle(), ref schemeRetVal))
                    MessageBox.Warning(null, schemeRetVal, null);
            }
        }

        /// <summary>
        /// Accepts every value; with free text off, the only possible values are the combo items.
        /// </summary>
        private static void _moveToVersionCombo_Validating(object sender, ValidatingEditorEventArgs e)
        {
            e.Valid = true;
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes after this handler unless DoOK
        /// resets DialogResult to None.
        /// </summary>
        private void _okBtn_Click(object sender, EventArgs e)
        {
            DoOK();
        }
    }
}
