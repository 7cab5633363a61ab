/*
 * Defines five small lookup entries, each holding two strings set once by its constructor in
 * readonly fields, so values cannot change after creation.
 */
namespace Ixrerio.App.ImportExportAPI {
    public class AddressTypeItem {

        public readonly string Code;

        public readonly string Description;


        /// <summary>
        /// Arguments are stored as given, with no null or empty check, so a null code stays null.
        /// </summary>
        public AddressTypeItem(string code, string description) {
            Code = code;
            Description = description;
        }

    }

    public class PhoneTypeItem {

        public readonly string Code;

        public readonly string Description;


        public PhoneTypeItem(string code, string description) {
            Code = code;
            Description = description;
        }

    }

    public class ProfileItem {

        public readonly string Code;

        public readonly string Name;


        public ProfileItem(string code, string name) {
            Code = code;
            Name = name;
        }

    }

    /// <summary>
    /// Unlike the other four entries, this one is keyed by a name rather than a code.
    /// </summary>
    public class EstimateItem {

        public readonly string Name;

        public readonly string Description;


        public EstimateItem(string name, string description) {
            Name = name;
            Description = description;
        }

    }

    public class EstimatorItem {

        public readonly string Code;

        public readonly string Name;


        public EstimatorItem(string code, string name) {
            Code = code;
            Name = name;
        }

    }

}
