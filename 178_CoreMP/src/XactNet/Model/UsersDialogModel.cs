/*
 * Holds the state behind a user-count dialog. The product name and the maximum licence count are
 * fixed when the object is built, while the current count and the setup flag stay writable through
 * their internal properties.
 */
using Core.Data;
using Core.Sys;

namespace Core.MP.XactNet.Model
{
    public class UsersDialogModel : IModel
    {
        /// <summary>
        /// Assigned only in the constructor and exposed unchanged through MaxUsers.
        /// </summary>
        [NotNull]
        private readonly LicenseCount _maxUsers;

        [NotNull]
        private readonly string _product;

        [NotNull]
        private LicenseCount _numUsers;

        private bool _useSetup;

        [NotNull]
        internal string Product
        {
            get
            {
                return _product;
            }
        }

        [NotNull]
        internal LicenseCount MaxUsers
        {
            get
            {
                return _maxUsers;
            }
        }

        [NotNull]
        internal LicenseCount NumUsers
        {
            get
            {
                return _numUsers;
            }
            set
            {
                _numUsers = value;
            }
        }

        internal bool UseSetup
        {
            get
            {
                return _useSetup;
            }
            set
            {
                _useSetup = value;
            }
        }

        /// <summary>
        /// UsersDialogModel constructor
        /// </summary>
        public UsersDialogModel([NotNull] string product,
            [NotNull] LicenseCount maxUsers, bool useSetup)
        {
            _product = product;
            _maxUsers = maxUsers;
            _useSetup = useSetup;
        }
    }
}
