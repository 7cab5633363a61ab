/*
 * Holds a row-indexed list of profile settings, each a name with a checked flag, and reports how
 * many rows there are in total and how many are checked.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Models
{
    public class ProfileCellModel
    {
        public ProfileCellModel(string settingName, bool checkedState)
        {
            SettingName = settingName;
            CheckedState = checkedState;
        }

        public string SettingName { get; set; }
        public bool CheckedState { get; set; }
    }

    public class ProfileListModel
    {
        private readonly List<ProfileCellModel> _profileList = new List<ProfileCellModel>();

        public void Add(ProfileCellModel cellModel)
        {
            _profileList.Add(cellModel);
        }

        /// <summary>
        /// A row at or past Count gives null rather than an exception; e.g. with 3 profiles, row 3
        /// gives null.
        /// </summary>
        public ProfileCellModel GetProfile(int row)
        {
            return row < _profileList.Count ? _profileList[row] : null;
        }

        public int SelectedProfileCount
        {
            get
            {
                // Counted on each read by scanning every row, so a change to any row's
                // CheckedState shows up at once.
                return _profileList.Count(profile => profile.CheckedState);
            }
        }

        public int Count
        {
            get
            {
                return _profileList.Count;
            }
        }
    }
}
