/*
 * Holds the state of a login dialog: credentials, input length limit, casing, flags and the chosen
 * result. Only UserName, Password and CharacterCasing report changes, through the single
 * PropertyChanged delegate; the other properties are plain storage.
 */
using System.ComponentModel;
using System.Windows;
using Core.Sys;

namespace Core.MP.Model
{
    public class GenericLoginForm_Model : IModel
    {
        #region - - -  CTOR and Props.  - - - - - - - - - - - - - - - - - - - -
        /// <summary>
        /// This is a delegate property rather than an event, so assigning it replaces any earlier
        /// listener. While it is null, changes go unreported.
        /// </summary>
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        [NotNull]
        public string UserName
        {
            // Returns an empty string while unset or set to null, so readers never see null.
            get => _UserName ?? string.Empty;

            set
            {
                _UserName = value;
                OnChange(nameof(UserName));
            }
        }

        [NotNull]
        public string Password
        {
            // Same null-to-empty rule as UserName, so callers can compare or measure the password
            // without a null check.
            get => _Password ?? string.Empty;

            set
            {
                _Password = value;
                OnChange(nameof(Password));
            }
        }

        public bool DialogAccepted { get; set; }
        public int MaxLength { get; set; }

        public TextValidator.CharacterCasing CharacterCasing
        {
            get => _characterCasing;

            set
            {
                _characterCasing = value;
                // The name reported is "TypeCharacterCasing", not the property name, so listeners
                // must match that string.
                OnChange("TypeCharacterCasing");
            }
        }

        public Result DialogResult
        {
            get => _dialogResult;

            set
            {
                _dialogResult = value;
            }
        }

        public bool AutoShowHelp
        {
            get => _autoShowHelp;

            set
            {
                _autoShowHelp = value;
            }
        }

        public bool UserEnabled
        {
            get; set;
        }

        public bool ReadOnly
        {
            get; set;
        }

        public string Title
        {
            get;
            set;
        }

        #endregion - - -  CTOR and Props. - - - - - - - - - - - - - - - - - - -

        void OnChange(string propName)
        {
            PropertyChanged?.Invoke(propName);
        }

        #region - - - -  Private Variables  - - - - - - - - - - - - - - - - - - -

        /// <summary>
        /// Stays Cancel until the owner assigns another result.
        /// </summary>
        private Result _dialogResult = Result.Cancel;

        #endregion - - - Private Variables - - - - - - - - - - - - - - - - - - -

        #region - - - -  Private Variables  - - - - - - - - - - - - - - - - - - -
        private bool _autoShowHelp;
        private string /*?*/ _UserName;
        private string /*?*/ _Password;
        private TextValidator.CharacterCasing _characterCasing;
		#endregion - - - Private Variables - - - - - - - - - - - - - - - - - - -

		#region - - - -  Delegates  - - - - - - - - - - - - - - - - - - - - - - -

		internal delegate void OnPropertyChangedDelegate(string propertyName);

        #endregion - - - Delegates - - - - - - - - - - - - - - - - - - - - - - -
    }
}
