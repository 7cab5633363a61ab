/*
 * Keeps contacts keyed by quick code in a dictionary. The dictionary is loaded from a JSON file
 * when the object is constructed and written back whole to the same file after changes. Each
 * mutating method takes a flush flag. Nested calls pass false, so one public call writes the file
 * at most once. SetDefault clears the first contact found with IsDefault before it marks the new
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Shared.Data
{
    public class ContactsJSONDataSource
    {
        private Dictionary<string, ContactJSON> _contacts = new Dictionary<string, ContactJSON>();
        private string _filePath;

        public ContactsJSONDataSource(string filePath)
        {
            _filePath = filePath;
            Read();
        }

        private void Read()
        {
            // A missing file leaves the empty dictionary from the field initializer. Text that
            // fails to parse is logged with the file path and also leaves the existing dictionary.
            if (System.IO.File.Exists(_filePath))
            {
                string contactsString = System.IO.File.ReadAllText(_filePath);
                try
                {
                    _contacts = JsonConvert.DeserializeObject<Dictionary<string, ContactJSON>>(contactsString);
                }
                catch (System.Exception ex)
                {
                    Shared.IoC.IoCContainer.Instance.Resolve<Logging.IMobileLogger>().LogException(Logging.ExceptionLevel.Exception, ex, new Dictionary<string, string>(){ { Logging.AnalyticsStrings.LoggingKey.FilePath, _filePath } });
                }
            }
            // Deserialization can return null, for example for the JSON text null. This line keeps
            // _contacts non-null for every later method.
            _contacts = _contacts ?? new Dictionary<string, ContactJSON>();
        }

        private void Write()
        {
            // Rewrites the entire file from the in-memory dictionary. Serialization and file
            // errors are not caught here.
            string contactsString = JsonConvert.SerializeObject(_contacts);
            System.IO.File.WriteAllText(_filePath, contactsString);
        }

        private void CheckFlush(bool flush)
        {
            if (flush)
            {
                Write();
            }
        }

        /// <summary>
        /// An existing entry under key is removed first without writing, then the new contact is
        /// added. Example: AddOrUpdate("A", c) while "B" is the default sets B.IsDefault to false
        /// and c.IsDefault to true, then writes the file once.
        /// </summary>
        public void AddOrUpdate(string key, ContactJSON contactJSON, bool setDefault = true, bool flush = true)
        {
            if (_contacts.ContainsKey(key))
            {
                Remove(key, false);
            }
            _contacts.Add(key, contactJSON);
            if (setDefault)
            {
                SetDefault(key, false);
            }
            CheckFlush(flush);
        }

        public void Remove(string key, bool flush = true)
        {
            _contacts.Remove(key);
            CheckFlush(flush);
        }

        public void SetDefault(string key, bool flush = true)
        {
            var defaultContact = GetDefaultContactOrNull();
            if (defaultContact != null)
            {
                defaultContact.IsDefault = false;
            }
            // The key must already exist. An absent key throws KeyNotFoundException, after the
            // previous default has already been unset in memory.
            _contacts[key].IsDefault = true;
            CheckFlush(flush);
        }

        //Currently using the contacts dictionary for two purposes.
        /// <summary>
        /// 1. Key = QuickCode. 2. Value = ContactData. 
        /// </summary>
        public Dictionary<string, ContactJSON> GetContacts()
        {
            // Returns the live dictionary, not a copy. Edits made through it reach the file only
            // on the next call that flushes.
            return _contacts;
        }

        /// <summary>
        /// Returns contact data given the quick code if it exists, null if it does not
        /// </summary>
        public ContactJSON GetContactOrNull(string key)
        {
            if (_contacts.ContainsKey(key))
            {
                return _contacts[key];
            }
            return null;
        }

        public ContactJSON GetDefaultContactOrNull()
        {
            // Returns the first contact with IsDefault set, or null when none has it.
            // GetDefaultQuickCodeOrNull does the same search but returns the key.
            return _contacts.Values.FirstOrDefault(contact => contact.IsDefault);
        }

        public string GetDefaultQuickCodeOrNull()
        {
            foreach (var contact in _contacts)
            {
                if (contact.Value.IsDefault)
                {
                    return contact.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets all currently stored quick codes.
        /// </summary>
        public List<string> GetQuickCodes()
        {
            // Builds a new list from the keys, so later changes to the dictionary do not alter the
            // returned list.
            return _contacts.Keys.ToList();
        }
    }
}
