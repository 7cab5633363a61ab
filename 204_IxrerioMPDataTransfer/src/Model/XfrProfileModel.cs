/*
 * Holds the state of a profile choice dialog: the injected application state, an optional set of
 * allowed profiles, the list of profile names shown, the chosen name, the dialog result and three
 * export scope flags. The class has no logic of its own; a presenter or view reads and writes
 * these properties, and the constructor supplies the starting values.
 */
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Interface.ITables;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class XfrProfileModel : IModel
    {
        #region Properties

        [NotNull]
        public string LastProfileSelectedItem { get; internal set; }

        public Result DialogResult { get; set; }

        #endregion

        #region Constructors

        public XfrProfileModel([NotNull] IXm8State xm8State, [CanBeNull] IEnumerable<string> allowedProfiles)
        {
            Xm8State = xm8State;
            AllowedProfiles = allowedProfiles;
            ProfilesList = new ObservableCollection<string>();
            // Starts with an empty selection rather than null, and with Cancel as the result, so
            // closing the dialog without confirming counts as a cancel.
            ProfileSelectedItem = "";
            DialogResult = Result.Cancel;
            // Of the three export scope flags only the single-item one starts set; the model does
            // not keep the three exclusive, so whoever sets one must clear the others.
            ItemOnlyChecked = true;
        }

        #endregion

        #region Private Fields

        private string _currentProfile;
        private IEnumerable<string> _allowedProfiles;
        private IXm8State _xm8State;
        private ObservableCollection<string> _profilesList;
        private string _profileSelectedItem;

        #endregion

        #region Fields to Handle Application State

        [NotNull]
        public string CurrentProfile
        {
            get { return _currentProfile; }
            set { _currentProfile = value; }
        }

        [CanBeNull]
        public IEnumerable<string> AllowedProfiles
        {
            get { return _allowedProfiles; }
            set { _allowedProfiles = value; }
        }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _xm8State; }
            set { _xm8State = value; }
        }
        #endregion

        #region Profile List and Selection

        [NotNull]
        public ObservableCollection<string> ProfilesList
        {
            get { return _profilesList; }
            set { _profilesList = value; }
        }

        [NotNull]
        public string ProfileSelectedItem
        {
            get { return _profileSelectedItem; }
            set { _profileSelectedItem = value; }
        }
        #endregion

        #region Export Options

        public bool ItemOnlyChecked { get; set; }

        public bool AllItemsOfSameProfileChecked { get; set; }

        public bool AllItemsChecked { get; set; }

        #endregion
    }
}
