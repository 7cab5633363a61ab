/*
 * Keeps profile rows in the order they are added, each a setting name with a checked flag. Rows
 * are read back by index, and counts are given for all rows and for checked rows.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Models
{
    public class ProfileListModel
    {
        private readonly List<ProfileCellModel> _profileList = new List<ProfileCellModel>();

        public void Add(ProfileCellModel cellModel)
        {
            _profileList.Add(cellModel);
        }

        public ProfileCellModel GetProfile(int row)
        {
            // Rows at or past the end give null, not an exception; for example, row 3 of a
            // three-row list.
            if (row >= _profileList.Count)
            {
                return null;
            }

            return _profileList[row];
        }

        public int SelectedProfileCount
        {
            // Recounted on each read, so it reflects flags changed since the rows were added.
            get { return _profileList.Count(profile => profile.CheckedState); }
        }

        public int Count
        {
            get { return _profileList.Count; }
        }
    }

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
}
