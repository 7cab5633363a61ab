/*
 * Gives a user button view the signed-in user's name, formatted phone number, instance name,
 * address and language choices, all read through the IXm8State passed in. Name and phone are
 * worked out once in the constructor. Instance, UserRec and the default address are read fresh on
 * each access. The language dictionary and selection are filled later by an asynchronous callback.
 */
namespace Ixrerio.MP.ControlCenter.Model
{
    using System;
    using System.Collections.Generic;
    using Core.Busi;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.Windows;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Calculations;
    using Ixrerio.Interface.ITables;
    using PhoneFormats = Jalterel.Core.Project.PhoneFormats;
    using PhoneFormatting = Jalterel.Core.Project.Calculations.PhoneFormatting;


    public class UserButtonModel : IModel
    {
        #region Constructors

        public UserButtonModel(IXm8State xm8State)
        {
            _xm8State = xm8State;

            InitUserDetails();
            PopulateLanguages();
        }

        private void InitUserDetails()
        {
            var name = UserRec.Name;

            if (!string.IsNullOrEmpty(name))
            {
                // Only the first two space-separated words are kept. "Ana Maria Lopez" gives first
                // name "Ana" and last name "Maria"; "Cher" gives "Cher" and an empty last name.
                var split = name.Split(' ');
                _firstName = split.Length > 0 ? split[0] : "";
                _lastName = split.Length > 1 ? split[1] : "";
            }
            else
            {
                _firstName = "";
                _lastName = "";
            }

            // The phone format follows the version: global versions take the number as entered (free form)
            // and all others use the North American layout.
            PhoneFormatProperty = _xm8State.IsGlobalVersion ? PhoneFormats.FreeForm : PhoneFormats.NorthAmerica;

            var phoneNumber = UserRec.Phone;

            // Formatted once here, so later changes to UserRec.Phone or PhoneFormatProperty do not
            // update Phone.
            _phone = string.IsNullOrEmpty(phoneNumber)
                ? ""
                : PhoneFormatting.GetPhoneFormatted(phoneNumber, PhoneFormatProperty);
        }

        #endregion

        #region Properties

        public string FirstName => _firstName;

        public string LastName => _lastName;

        public string Instance
        {
            get
            {
                InstanceDoc result;
                // Looked up again on every read; when no instance document is returned, the result
                // is null.
                _xm8State.DeviceSettings.GetInstanceDoc(_xm8State.Instance, out result);
                return result?.InstanceName;
            }
        }

        public string Phone => _phone;

        public bool HasAlternateEmail => string.IsNullOrEmpty(UserRec.AlternateLogin) ? false : true;

        public bool HasPhoneNumber => string.IsNullOrEmpty(Phone) ? false : true;

        public UserRecord UserRec => _xm8State.UserRecord;

        public Dictionary<string, string> Languages
        {
            // Created lazily, so readers before the language callback runs get an empty dictionary
            // rather than null.
            get => _languages ?? (_languages = new Dictionary<string, string>());
            set => _languages = value;
        }

        public KeyValuePair<string, string> SelectedLanguage
        {
            get => _selectedLanguage;
            set => _selectedLanguage = value;
        }

        public string XactNetAddress
        {
            // When no value has been set, or it was set to null or empty, the address is built as
            // the user code, '@', and the address from IniFileRecord; the out value is discarded.
            get => _xactNetAddress.IsNullOrEmpty()
                ? $"{_xm8State.UserCode}@{IniFileRecord.GetXactNetAddress(_xm8State.CoreTables, out var _)}"
                : _xactNetAddress;
            set => _xactNetAddress = value;
        }

        #endregion

        #region Fields

        private readonly IXm8State _xm8State;

        private Dictionary<string, string> _languages;
        private KeyValuePair<string, string> _selectedLanguage;

        private string _firstName;
        private string _lastName;
        private string _phone;
        private string _xactNetAddress;
        public PhoneFormats PhoneFormatProperty;
        #endregion

        #region Methods

        private void PopulateLanguages()
        {
            // The callback replaces both properties at once. This class raises no change
            // notifications, so bindings have to re-read them after it completes.
            Utils.GetCurrentEnvironmentLanguagesWithDefaultSelectedAync(_xm8State,
                (languages, selectedLanguage) =>
                {
                    Languages = languages;
                    SelectedLanguage = selectedLanguage;
                });
        }

        #endregion
    }
}
