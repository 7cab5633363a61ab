/*
 * Edits one level's name, ceiling height and joist height. Initialize picks metric or non-metric
 * units and spinner limits from DimDefs and fills the controls. The OK handler checks the name,
 * clamps both heights to those limits, sets DlgResult and closes. The caller then reads DlgResult
 * and builds the result from the LevelData property.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    public partial class LevelDataDlg : Core.UI.UIWindowBase
    {
        private Namespace _nsNames;
        /// <summary>
        /// Kept so the OK handler can fetch the same DimDefs limits that Initialize used.
        /// </summary>
        private bool _isMetric;

        public LevelDataDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// nsNames holds names that are already taken. OK rejects any name found in it.
        /// </summary>
        public void Initialize(LevelData data, bool isMetric, Namespace nsNames)
        {
            _nsNames = nsNames;

            _isMetric = isMetric;
            // Outside metric mode, the spinners keep the unit and increment set in XAML.
            if (isMetric)
            {
                _spCeilingHeight.Unit = SketchDimensionUnit.Meter;

                _spCeilingHeight.Increment = 50.0;
                _spJoistHeight.Unit = SketchDimensionUnit.Meter;

                _spJoistHeight.Increment = 50.0;
            }

            DimDefs ddefs = DimDefs.GetDimDef(isMetric);
            // The double-to-long-to-double cast drops any fractional part of the limits.
            _spCeilingHeight.Minimum = (double)(long)ddefs.MinCeilingHeight;
            _spCeilingHeight.Maximum = (double)(long)ddefs.MaxCeilingHeight;
            _spJoistHeight.Minimum = 0;
            _spJoistHeight.Maximum = (double)(long)ddefs.MaxCeilingHeight;

            _tbName.Text = data.LevelName;
            // A stored ceiling height at or below the minimum is shown as the minimum itself.
            _spCeilingHeight.Value = (data.CeilingHeight > ddefs.MinCeilingHeight) ? data.CeilingHeight : ddefs.MinCeilingHeight;
            _spJoistHeight.Value = data.JoistHeight;
        }

        public LevelData LevelData
        {
            get
            {
                LevelData data = new LevelData(_tbName.Text, _spCeilingHeight.Value, _spJoistHeight.Value);
                return data;
            }
        }

        /// <summary>
        /// Only the OK handler sets this to true, and only when the name is non-empty and not
        /// already used.
        /// </summary>
        public bool DlgResult { get; set; }

        private void _btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DlgResult = false;
            this.Close();
        }

        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            DlgResult = true;
            // An empty name takes precedence, so the uniqueness check runs only on a non-empty
            // name.
            if (_tbName.Text.Length == 0)
            {
                RadWindow.Alert(Sketch.Data.Res.RC.GetStr("LEVEL_NAME_REQUIRED"));
                DlgResult = false;
            }
            else if (_nsNames.Contains(_tbName.Text))
            {
                RadWindow.Alert(string.Format(Sketch.Data.Res.RC.GetStr("LEVEL_NAME_MUST_BE_UNIQUE"), _tbName.Text));
                DlgResult = false;
            }

            // Clamping runs whether or not the name passed. Ceiling height is kept within the min
            // and max ceiling heights. Joist height is kept between 0 and the max ceiling height.
            DimDefs ddefs = DimDefs.GetDimDef(_isMetric);
            if (_spCeilingHeight.Value > ddefs.MaxCeilingHeight) _spCeilingHeight.Value = ddefs.MaxCeilingHeight;
            if (_spCeilingHeight.Value < ddefs.MinCeilingHeight) _spCeilingHeight.Value = ddefs.MinCeilingHeight;
            if (_spJoistHeight.Value > ddefs.MaxCeilingHeight) _spJoistHeight.Value = ddefs.MaxCeilingHeight;
            if (_spJoistHeight.Value < 0) _spJoistHeight.Value = 0;
            // The window closes even when a check failed. DlgResult is what tells the caller the
            // outcome.
            this.Close();
        }
    }
}
