/*
 * Drop-down picker for an underlay level. Its list holds a fixed auto-below entry with ID -1,
 * followed by the levels passed to SetLevels. Initialize sets the levels first so that UnderlayID
 * can find the requested ID among them. A matching ID is selected in the list later through the
 * dispatcher. The list's selection handler then shows the level's name, stores its ID and forwards
 * the event to SelectionChanged subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.UI;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.UI.Controls
{
    public partial class UnderlayCombo
    {
        private long _underlayID;
        private readonly LevelPropData _autoBelow;
        public event SelectionChangedEventHandler SelectionChanged;
        private readonly List<LevelPropData> _levels = new List<LevelPropData>();
        public UnderlayCombo()
        {
            InitializeComponent();

            // Pseudo-level with ID -1, always first in _levels. SetLevels falls back to it when
            // the current ID is absent.
            _autoBelow = new LevelPropData
            {
                Code = string.Empty,
                Editable = false,
                Elevation = Double.NaN,
                ID = -1,
                Name = RC.GetStr("UNDERLAY_COMBO_AUTO_BELOW"),
                IsExteriorLevel = false,
                ExtLvlChecked = false,
                ExtLvlChkVisible = false
            };

            LanguageReplacer.Replace(this);
        }

        public void Initialize(List<LevelPropData> levels, long underlayID)
        {
            SetLevels(levels);
            UnderlayID = underlayID;
        }

        public long UnderlayID
        {
            get { return _underlayID; }
            // IDs not in _levels and unchanged IDs are ignored. The selection is posted to the
            // dispatcher, so it takes effect after the caller returns, and
            // ListBox_SelectionChanged then updates Content.
            set
            {
                LevelPropData underlay = FindLevelByID(value);
                if (underlay != null && _underlayID != value)
                {
                    _underlayID = value;
                    Dispatcher.BeginInvoke(new Action(() => ((ListBox)DropDownContent).SelectedItem = underlay));
                }
            }
        }

        public void SetLevels(List<LevelPropData> levels)
        {
            if (levels == null || levels.Count == 0)
            {
                return;
            }

            // Names are bracketed in place on the caller's objects, so each call adds a pair of
            // angle brackets to whatever name an object holds.
            for (int i = 0; i < levels.Count; i++)
            {
                string name = levels[i].Name;
                string bracketedName = "<" + name + ">";
                levels[i].Name = bracketedName;
            }

            _levels.Clear();
            _levels.Add(_autoBelow);
            _levels.AddRange(levels);

            var items = (ListBox)DropDownContent;

            _settingLevels = true;//This will prevent the selection changed from firing during combobox setup
            items.Items.Clear();
            _settingLevels = false;

            foreach (var level in _levels)
            {
                items.Items.Add(level);
            }

            // Keeps the current ID if the new list contains it, otherwise falls back to -1. On the
            // first call _underlayID is 0, so unless a level has ID 0 the auto-below entry gets
            // selected.
            var l = _levels.FirstOrDefault(level => level.ID == _underlayID);
            UnderlayID = l == null
                ? -1
                : l.ID;
        }

        private LevelPropData FindLevelByID(long id)
        {
            return _levels.FirstOrDefault(level => level.ID == id);
        }

        private bool _settingLevels;
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(_settingLevels)
            {
                return;
            }
            // The drop-down closes on every selection change. Content and the ID change only when
            // exactly one item was added. The field is written directly so the setter does not
            // post another selection.
            IsOpen = false;
            if (e.AddedItems.Count == 1)
            {
                var item = (LevelPropData) e.AddedItems[0];
                Content = item.Name;
                _underlayID = item.ID;
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }
    }
}
